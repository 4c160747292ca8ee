using System.Collections;
using UnityEngine;
public class MiniGame_FloatState : MonoBehaviour
{
    public float height = 3;

    void Start()
    {
        // Swings a value between height and -height and back every half second, for as long as the
        // object lives.
        iTween.ValueTo(gameObject, new Hashtable() { { "from", height }, { "to", -height }, 
            { "easeType", iTween.EaseType.linear }, {"loopType", iTween.LoopType.pingPong }, 
            {"onUpdate", "MoveAction"}, {"onUpdateTarget", gameObject }, { "time", 0.5f } });
    }

    private void MoveAction(float value)
    {
        Vector3 pos = transform.position;
        // Adds the value each update rather than setting it, so the shift builds up from frame to
        // frame instead of swinging around a fixed spot.
        pos.y += value;
        transform.position = pos;
    }
}
