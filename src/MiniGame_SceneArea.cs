/*
 * Logs every collider that leaves this trigger area. When the collider is tagged "Bullet", it also
 * destroys that collider's GameObject; any other tag is only logged.
 */
using UnityEngine;

/// <summary>
/// 小遊戲場景範圍觸發器.
/// </summary>
public class MiniGame_SceneArea : MonoBehaviour
{
	private void OnTriggerExit2D(Collider2D collision)
	{
		Debug.Log(collision.gameObject.name + "离开场景");
		// Tag matching is exact and case-sensitive, so only "Bullet" reaches BulletEvent.
		switch (collision.gameObject.tag)
		{
			case "Bullet": // 子彈事件
				BulletEvent(collision);
				break;
		}
	}

	/// <summary>
	/// 子彈離開範圍事件.
	/// </summary>
	private void BulletEvent(Collider2D collision)
	{
		Destroy(collision.gameObject);
	}
}
