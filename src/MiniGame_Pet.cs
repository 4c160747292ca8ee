/*
 * A companion that drifts toward the player while farther away than followDistance. Each frame it
 * covers a deltaTime*flySpeed share of the gap, about a sixth at 60 fps and speed 10.
 */
using UnityEngine;

public class MiniGame_Pet : MonoBehaviour
{
    public Transform player;

    public float flySpeed = 10;

    public float followDistance = 10;

    private void Update()
    {
        if (Vector3.Distance(player.position, transform.position) >= followDistance)
        {
            transform.position = Vector3.Lerp(transform.position, player.position, Time.deltaTime * flySpeed);
            transform.localScale = player.localScale;
        }
    }
}
