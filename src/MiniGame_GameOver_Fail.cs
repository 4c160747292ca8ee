/*
 * Plays the failure screen. It records the result switch as false, slides the title up, and fades
 * in the body and bird. It then swings the bird back and forth and returns to the Game scene 3.5
 * seconds after Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
public class MiniGame_GameOver_Fail : MiniGame_GameOver
{
    public GameObject title;
    public GameObject bodyLayout;
    public Image body;
    public Image bird;

    void Start()
    {
        SavefileManager.SetSwitch(GameSwitchs.FC_GAME_RESULT, false);
        Wait(TitleMove, 0.5f);
        // Scheduled from Start independently of the animation chain, so the return does not wait
        // for it.
        Wait(GoToGame, 3.5f);
    }

    private void TitleMove() 
    {
        iTween.MoveBy(title, new Hashtable() { {"y", 150f }, { "easeType", iTween.EaseType.linear }, { "onComplete", "TitleMoveComplete" },
            { "onCompleteTarget", gameObject }, { "time", 1f } });
    }

    private void TitleMoveComplete() 
    {
        bodyLayout.SetActive(true);
        body.color = new Color(1, 1, 1, 0);
        bird.color = new Color(1, 1, 1, 0);
        // Fades the bird and body from alpha 0 to 1 over 0.75 seconds through BirdColor, then
        // starts BirdMove.
        iTween.ValueTo(gameObject, new Hashtable() { { "from", 0 }, { "to", 1f },
            { "easeType", iTween.EaseType.linear }, { "onUpdate", "BirdColor" },{ "onUpdateTarget", gameObject },
            { "onComplete", "BirdMove" }, { "onCompleteTarget", gameObject }, { "time", 0.75f } });

    }

    private void BirdColor(float value)
    {
        bird.color = new Color(1, 1, 1, value);
        body.color = new Color(1, 1, 1, value);
    }

    private void BirdMove() 
    {
        // With pingPong looping, iTween calls onComplete at the end of each pass, so
        // BirdMoveComplete mirrors the bird at every turn.
        iTween.MoveBy(bird.gameObject, new Hashtable() { { "x", 100f },
            { "easeType", iTween.EaseType.linear }, { "loopType", iTween.LoopType.pingPong},
            { "onComplete", "BirdMoveComplete" }, { "onCompleteTarget", gameObject },{ "time", 0.5f } });
    }

    private void BirdMoveComplete() 
    {
        Vector3 scale = bird.gameObject.transform.localScale;
        scale.x *= -1;
        bird.gameObject.transform.localScale = scale;
    }
}
