/*
 * Each frame, sets the camera's x to the assigned player's x and leaves y and z as they are. Until
 * SetPlayer is called, Follow does nothing.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private Player player;

    public void SetPlayer(Player player) 
    {
        this.player = player;
    }

    void Update()
    {
        Follow();
    }

    public void Follow()
    {   
        if(player == null) return;
        Vector3 position = transform.position;
        position.x = player.transform.position.x;
        transform.position = position;
    }
}
