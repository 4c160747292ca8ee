/*
 * Moves an enemy back and forth inside a rectangle centred on its starting point, turning at each
 * edge. It only moves after StartAction enables it, and bullet hits use the shared handling.
 */
using UnityEngine;

public class MiniGame_GhostMonster : MiniGame_Enemy
{
    public float moveSpeed = 10;

    public float width = 100;
    public float height = 50;
    float xMin;
    float xMax;

    float yMin;
    float yMax;

    int yDirect = 1;

    private bool isActive;

    private void Start()
    {
        Vector3 p = transform.localPosition;
        // The bounds come from the starting local position. Width 100 at x 0, for example, gives x
        // between -50 and 50.
        xMin = p.x - width / 2;
        xMax = p.x + width / 2;
        yMin = p.y - height / 2;
        yMax = p.y + height / 2;
    }


    private void ChangeDirect()
    {
        Vector3 l = transform.localScale;
        // Only x changes sign, and the y and z scale are reset to 1.
        transform.localScale = new Vector3(-1 * l.x, 1, 1);
    }

    protected override void MoveAction()
    {
        if (!isActive) return;

        Vector3 p = transform.localPosition;

        // Horizontal travel is opposite to the sign of the scale, so with scale 1 the ghost moves
        // left. At speed 10 it goes from x 0 to -50 in 5 s, then turns.
        p.x += Time.deltaTime * moveSpeed * transform.localScale.x * -1;
        p.y += Time.deltaTime * moveSpeed * yDirect;

        if (p.x >= xMax)
        {
            p.x = xMax;
            ChangeDirect();
        }
        else if (p.x <= xMin)
        {
            p.x = xMin;
            ChangeDirect();
        }

        if (p.y >= yMax)
        {
            p.y = yMax;
            yDirect *= -1;
        }
        else if (p.y <= yMin)
        {
            p.y = yMin;
            yDirect *= -1;
        }

        transform.localPosition = p;
    }

    protected override void TouchBullet(Collider2D collision)
    {
        NormalTakeBullet(collision);
    }

    public override void StartAction()
    {
        isActive = true;
    }
}
