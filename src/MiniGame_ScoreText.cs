/*
 * Shows a floating "+score" label. Start fixes the scale at 1, writes the text and fades the alpha
 * from 1 to 0 over time seconds, then Hiden destroys the object. Meanwhile Update raises it by
 * speed units per second. With the defaults it rises 10 units in its 1 s life.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MiniGame_ScoreText : MonoBehaviour
{
	/// <summary>
	/// 動畫時間.
	/// </summary>
	public float time = 1;

	/// <summary>
	/// 飛行速度.
	/// </summary>
	public float speed = 10;

	/// <summary>
	/// 分數.
	/// </summary>
	public int score;

	public Text text;

	void Start()
    {
		transform.localScale = new Vector3(1, 1, 1);
		// This replaces any Text set in the inspector with this object's own component.
		text = GetComponent<Text>();
		// score must be set before Start runs, meaning right after instantiation, or the label
		// shows +0.
		text.text = "+" + score.ToString();

		// 淡出
		iTween.ValueTo(
			gameObject, 
			new Hashtable{
				{ "from", 1f },
				{ "to", 0f },
				{ "easeType", iTween.EaseType.easeInOutCubic },
				{ "onUpdate", "UpdateColor" },
				{ "onUpdateTarget", gameObject },
				{ "onComplete", "Hiden" },
				{ "onCompleteTarget", gameObject },
				{ "time", time }
			}
		);
	}

	private void UpdateColor(float value)
	{
		text.color = new Color(1, 1, 1, value);
	}

	private void Hiden()
	{
		Destroy(gameObject);
	}

	private void Update()
	{
		// 向上移動
		var pos = transform.position;
		// The movement uses world-space position and is scaled by frame time, so the rise speed
		// does not depend on frame rate.
		pos.y += speed * Time.deltaTime;
		transform.position = pos;
	}
}
