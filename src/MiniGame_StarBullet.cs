using UnityEngine;

/// <summary>
/// Bullet that flies horizontally at a fixed speed in the direction its shooter faces.
/// </summary>
public class MiniGame_StarBullet : MiniGame_Bullet
{
	/// <summary>
	/// 飛行速度.
	/// </summary>
	public float speed = 1000f;

	/// <summary>
	/// 飛行方向.
	/// </summary>
	private float direct;

	// Start is called before the first frame update
	void Start()
    {
		// The shooter's x scale sign sets the direction, so a mirrored shooter (scale -1) fires
		// left.
		direct = attacker.transform.localScale.x;
    }

	protected override void MoveEvent()
	{
		// Vertical velocity is kept so only the horizontal speed is forced each move.
		rb.velocity = new Vector2(speed * direct, rb.velocity.y);
	}

	
	public override void Invalidate()
	{
	}
}
