/*
 * Tells any Bullet-tagged collider entering this trigger to run its MiniGame_Bullet HitEffect.
 */
using UnityEngine;

/// <summary>
/// 小遊戲水管觸發事件.
/// </summary>
public class MiniGame_WaterTube : MonoBehaviour
{
	
	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.CompareTag("Bullet"))
		{
			collision.GetComponent<MiniGame_Bullet>().HitEffect();
		}
	}
}
