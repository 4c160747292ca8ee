using System.Collections;
using UnityEngine;
public class MiniGame_FloatState : MonoBehaviour
{
    public float height = 3;
    private float lastValue;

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
        // Adds the change since the last update, so the object swings around its own spot.
        pos.y += value - lastValue;
        lastValue = value;
        transform.position = pos;
    }
}
