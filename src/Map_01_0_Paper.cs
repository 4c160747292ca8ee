/*
 * Plays the note animation as a chain of iTween steps. Awake ties the canvas to the main camera,
 * hides lastText and starts a game event. Init stores the close callback and begins the chain.
 * Each step stores the next step in callback, then starts a tween whose onComplete calls
 * ChangeComplete, which invokes it. The order is m, n and e rotating (each delayed 0.5 s, 1 s
 * long), r_2 sliding, then lastText fading in. With all steps at 1 s, the end comes about 8.5 s
 * after Init: 3 × 1.5 + 1 + 1 + 2.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 01地圖便條紙.
/// </summary>
public class Map_01_0_Paper : FR_TimeManager
{
	public GameObject m;

	public GameObject o;

	public GameObject n;

	public GameObject s;

	public GameObject t;

	public GameObject e;

	public GameObject r_1;

	public GameObject r_2;

	public Text lastText;

	/// <summary>
	/// Holds the next step of the chain. It must be assigned before that step's tween starts,
	/// because ChangeComplete reads it when the tween finishes.
	/// </summary>
	private System.Action callback;

	/// <summary>
	/// 關閉事件.
	/// </summary>
	private System.Action closeCallback;

	private Canvas canvas;

	private void Awake()
	{
		canvas = GetComponent<Canvas>();
		// Points the canvas at the object named "Main Camera", so that object must exist when the
		// prefab is instantiated.
		canvas.worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
		lastText.color = new Color(1f, 1f, 1f, 0f);

		// This is paired with the GameManager.EventEnd call in AllComplete, which only runs if
		// Init starts the chain.
		GameManager.EventStart();
	}

	/// <summary>
	/// Call this once, after instantiation. closeCallback is later invoked without a null check, so
	/// pass a non-null action. Map_01_AceRoomChange passes ZeroClock.
	/// </summary>
	public void Init(System.Action closeCallback)
	{
		this.closeCallback = closeCallback;
		WordM();
	}

	/// <summary>
	/// Waits 0.5 s, then rotates target to the given z angle over 1 s. The z is absolute, so 90
	/// means facing 90 degrees, not 90 more.
	/// </summary>
	private void StartAnimate(GameObject target, float z)
	{
		// 轉動文字
		Wait(() =>
		{
			iTween.RotateTo(
			target, new Hashtable
			{
				{ "z", z },
				{ "easeType", iTween.EaseType.easeInOutCubic },
				{ "onComplete", "ChangeComplete" },
				{ "onCompleteTarget", gameObject },
				{ "time", 1f },
			});
		}, 0.5f);
	}

	/// <summary>
	/// iTween reaches this by its method name via onCompleteTarget, so the name must not change.
	/// </summary>
	private void ChangeComplete()
	{
		callback?.Invoke();
	}

	private void WordM()
	{
		// Steps m, n and e each hand their successor to callback, so one finished tween starts
		// exactly the next.
		callback = WordN;
		StartAnimate(m, 90);
	}

	private void WordN()
	{
		callback = WordE;
		StartAnimate(n, 90);
	}

	private void WordE()
	{
		callback = WordR;
		StartAnimate(e, 180);
	}

	private void WordR()
	{
		// Unlike the other steps, this one has no 0.5 s wait. It moves r_2 to local x 311 over 1
		// s.
		callback = AllWordCombine;

		// 移動文字
		iTween.MoveTo(
			r_2, new Hashtable
			{
				{ "x", 311f },
				{ "isLocal", true },
				{ "easeType", iTween.EaseType.easeInOutCubic },
				{ "onComplete", "ChangeComplete" },
				{ "onCompleteTarget", gameObject },
				{ "time", 1f },
			});
	}

	private void Fade(float value)
	{
		lastText.color = new Color(1f, 1f, 1f, value);
	}

	private void AllWordCombine()
	{
		callback = null;
		// callback was cleared above, so ChangeComplete does nothing afterward. This tween ends
		// through AllComplete instead, while Fade sets lastText's alpha from 0 to 1.
		iTween.ValueTo(
			lastText.gameObject,
			new Hashtable
			{
				{ "from", 0f },
				{ "to", 1f },
				{ "easeType", iTween.EaseType.easeInOutCubic },
				{ "onUpdate", "Fade" },
				{ "onUpdateTarget", gameObject },
				{ "onComplete", "AllComplete" },
				{ "onCompleteTarget", gameObject },
				{ "time", 1f },
			});
	}

	/// <summary>
	/// Holds the finished note for 2 s, then ends the game event, hands control back to the caller
	/// and destroys the note object.
	/// </summary>
	private void AllComplete()
	{
		Wait(() =>
		{
			GameManager.EventEnd();
			closeCallback();
			Destroy(gameObject);
		}, 2f);
	}
}
