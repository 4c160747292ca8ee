/*
 * When enabled, scrolls the text 1500 units up over ten seconds; on completion End calls GoAway on
 * success and destroys this panel.
 */
using System.Collections;
using UnityEngine;

public class MiniGame_BlackPanel : FR_TimeManager
{
    public GameObject text;
    public MiniGame_GameOver_Success success;

    private void OnEnable()
    {
        iTween.MoveBy(text, new Hashtable {
            { "y", 1500 },
            { "easeType", iTween.EaseType.linear },
            { "time", 10.0f },
            { "onComplete", "End" },
            { "onCompleteTarget", gameObject }
        });
    }

    private void End()
    {
        success.GoAway();
        Destroy(gameObject);
    }
}
