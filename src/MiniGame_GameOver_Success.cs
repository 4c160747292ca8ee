/*
 * Plays a scripted success ending as a chain of iTween tweens: the girl walks in, the scenery
 * fades in and starts scrolling, then the bird, ghost, ball and rubbish arrive one after another
 * until the black panel is shown. Each step starts the next through an iTween onComplete callback
 * named by a string, so the steps run in a fixed order, and renaming a step method breaks the
 * chain without a compile error. GoAway resumes the sequence from outside. It sends the companions
 * off, brings in the little girl and the doll, sets the result switch and finally calls GoToGame.
 * The isLock flag is shared with Update and lets the backgrounds scroll only between the scenery
 * fade-in and the doll handover.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MiniGame_GameOver_Success : MiniGame_GameOver
{

    /// <summary>
    /// Parallax layers. Every direct child of each layer must carry an Image, because their colours
    /// are faded together with the moon.
    /// </summary>
    public Transform secondBG;
    public Transform thirdBG;
    public Transform grassBG;

    /// <summary>
    /// Scroll speeds in world units per second, applied by MoveBG only while isLock is false.
    /// </summary>
    public float secondBGspeed;
    public float thirdBGspeed;
    public float grassBGspeed;

    public GameObject girl;
    public GameObject moon;
    public GameObject bird;
    public GameObject ghost;
    public GameObject ball;
    public GameObject rubbish;
    public GameObject littleGirl;
    public GameObject dollItem;
    public GameObject blackPanel;
    public GameObject lastBlack;
    public GameObject cover;

    private Animator animator;

    private Image currentImg;

    /// <summary>
    /// Images whose alpha Fade drives: the children of the three layers plus the moon.
    /// </summary>
    private List<Image> childrenImages;

    private void Awake()
    {
        animator = girl.GetComponent<Animator>();

        childrenImages = new List<Image>();
        GetBGAllChildren(secondBG, "second");
        GetBGAllChildren(thirdBG, "third");
        GetBGAllChildren(grassBG, "grass");

        // The whole chain starts from Awake, so the sequence begins as soon as this object wakes.
        StartAnimate();
    }

    private void GetBGAllChildren(Transform bg, string key)
    {
        foreach (Transform item in bg)
        {
            childrenImages.Add(item.GetComponent<Image>());
        }
        // The moon's Image is added on every call, so it appears once per layer in the list, and
        // Fade sets the same colour on it each time.
        childrenImages.Add(moon.GetComponent<Image>());
    }

    private void StartAnimate()
    {
        // The walk parameter is set before the tween, so the girl animates while she slides from x
        // -690 to -128 over one second.
        animator.SetFloat("horizontal", 1);
        girl.transform.localPosition = new Vector3(-690, -231);
        
        // Scenery and actors start hidden, and StartAnimateEnd and the later steps activate them
        // in turn.
        secondBG.gameObject.SetActive(false);
        thirdBG.gameObject.SetActive(false);
        grassBG.gameObject.SetActive(false);
        moon.SetActive(false);
        bird.SetActive(false);
        ball.SetActive(false);
        ghost.SetActive(false);
        rubbish.SetActive(false);
        littleGirl.SetActive(false);
        dollItem.SetActive(false);

        // iTween finds onComplete by method name on onCompleteTarget, which is how these private
        // methods are reached without any direct call.
        iTween.MoveTo(girl, new Hashtable()
        {
            { "position",new Vector3(-128,-231) },
            { "isLocal",true },
                    { "easeType",iTween.EaseType.linear },
                    { "onComplete","StartAnimateEnd" },
                    { "onCompleteTarget",gameObject },
                    { "time",1f },
        });
    }

    private void StartAnimateEnd()
    {
        Debug.Log("显示");
        secondBG.gameObject.SetActive(true);
        thirdBG.gameObject.SetActive(true);
        grassBG.gameObject.SetActive(true);
        moon.SetActive(true);

        // Alpha is zeroed before the tween starts, so the newly activated layers do not show at
        // full opacity for a frame.
        Fade(0f);

        // Unlocks Update, so the layers start scrolling while they fade in.
        isLock = false;

        iTween.ValueTo(gameObject, new Hashtable()
        {
            { "from",0 },
            { "to",1 },
            { "easeType",iTween.EaseType.linear },
            { "onUpdate","Fade" },
            { "onUpdateTarget",gameObject },
            { "onComplete","BirdBack" },
            { "onCompleteTarget",gameObject },
            { "time",1f },
        });
    }

    private void Fade(float value)
    {
        // The colour is white with the given alpha, so it replaces any tint the Images had, not
        // just their transparency.
        Color color = new Color(1, 1, 1, value);

        foreach (Image img in childrenImages)
        {
            img.color = color;
        }
    }

    private void BirdBack()
    {
        bird.SetActive(true);
        bird.transform.localPosition = new Vector3(-680, -151);
        iTween.MoveTo(bird, new Hashtable()
        {
            { "position",new Vector3(-198,-151) },
            { "isLocal",true },
                    { "easeType",iTween.EaseType.linear },
                    { "onComplete","GhostJoin" },
                    { "onCompleteTarget",gameObject },
                    { "time",1f },
        });
    }

    private void GhostJoin()
    {
        ghost.SetActive(true);
        ghost.transform.localPosition = new Vector3(-712, -94);
        iTween.MoveTo(ghost, new Hashtable()
        {
            { "position",new Vector3(-336,-94) },
            { "isLocal",true },
                    { "easeType",iTween.EaseType.linear },
                    { "onComplete","BallJoin" },
                    { "onCompleteTarget",gameObject },
                    { "time",1f },
        });
    }

    private void BallJoin()
    {
        ball.SetActive(true);
        // The ball is made invisible at once. After one second it jumps to x -425 and fades in
        // there instead of sliding.
        ball.GetComponent<Image>().color = new Color(1,1,1,0);
        ball.transform.localPosition = new Vector3(-692, -240);
        Wait(()=>
        {
            
            ball.transform.localPosition = new Vector3(-425, -240);
            // The tween runs on the ball, but onUpdateTarget points back here, so BallFade on this
            // component receives the 0 to 1 values.
            iTween.ValueTo(ball, new Hashtable()
            {
                { "from",0 },
                { "to",1 },
                { "easeType",iTween.EaseType.linear },
                { "onUpdate","BallFade" },
                { "onUpdateTarget",gameObject },
                { "onComplete","RubbishJoin" },
                { "onCompleteTarget",gameObject },
                { "time",1f },
            });
        }, 1);
    }

    private void BallFade(float value)
    {
        Color color = new Color(1, 1, 1, value);
        ball.GetComponent<Image>().color = color;
    }

    private void RubbishJoin()
    {
        rubbish.SetActive(true);
        rubbish.transform.localPosition = new Vector3(-698, -118);

        Animator sprite = rubbish.GetComponent<Animator>();
        // Both animator flags are set before the rubbish moves 167 units right in one second.
        sprite.SetBool("angry", true);
        sprite.SetBool("attack", true);
        iTween.MoveTo(rubbish, new Hashtable()
        {
            { "position",new Vector3(-531,-118) },
            { "isLocal",true },
                    { "easeType",iTween.EaseType.linear },
                    { "onComplete","ShowBlackPanel" },
                    { "onCompleteTarget",gameObject },
                    { "time",1f },
        });
    }

    /// <summary>
    /// The chain stops here; the panel calls GoAway when its text has scrolled by.
    /// </summary>
    private void ShowBlackPanel()
    {
        blackPanel.SetActive(true);
    }

    public void GoAway()
    {
        // The delays nest. The rubbish leaves 3.5 s after this call, the ghost 1.5 s after that,
        // and the bird 7.5 s after the rubbish. The bird therefore reaches (684, 264) about 13 s
        // in, and only then is MeetGirl called.
        Wait(()=>
        {
            // This is a relative move of -150 on x over 1.5 s, and the empty callback name chains
            // nothing.
            MoveAction(rubbish, -150, 1.5f, "");
            Wait(()=>
            {
                MoveAction(ghost, -450, 1.5f, "");
            }, 1.5f);
            Wait(()=>
            {
                iTween.MoveTo(bird, new Hashtable()
                {
                    { "position",new Vector3(684,264) },
                    { "isLocal",true },
                    { "easeType",iTween.EaseType.linear },
                    { "onComplete","MeetGirl" },
                    { "onCompleteTarget",gameObject },
                    { "time",2f },
                });
            }, 7.5f);
        },3.5f);
    }

    private void MeetGirl()
    {
        // All the companions are destroyed here, so no step after MeetGirl may touch the ghost,
        // ball, rubbish or bird.
        Destroy(ghost);
        Destroy(ball);
        Destroy(rubbish);
        Destroy(bird);

        littleGirl.SetActive(true);
        littleGirl.transform.localPosition = new Vector3(694, -230);
        iTween.MoveTo(littleGirl, new Hashtable()
        {
            { "position",new Vector3(24,-230) },
            { "isLocal",true },
            { "easeType",iTween.EaseType.linear },
            { "onComplete","GivenDool" },
            { "onCompleteTarget",gameObject },
            { "time",2f },
        });
    }

    private void GivenDool()
    {
        // Stops the girl's walk animation and locks Update again, which freezes the scenery for
        // the doll scene.
        animator.SetFloat("horizontal", 0);

        isLock = true;

        // The doll appears 1 s after the little girl arrives. 0.5 s later it slides 40 units right
        // over 1 s, then TouchDollItem runs.
        Wait(()=>
        {
            dollItem.SetActive(true);
            Wait(()=>
            {
                iTween.MoveBy(dollItem, new Hashtable()
                {
                    { "x",40f },
                    { "easeType",iTween.EaseType.linear },
                    { "onComplete","TouchDollItem" },
                    { "onCompleteTarget",gameObject },
                    { "time",1f },
                });
            }, 0.5f);
        }, 1);
    }

    private void TouchDollItem()
    {
        Destroy(dollItem);

        // The three delays all count from here: the black overlay shows at 1.5 s, the cover at 4 s
        // and GoToGame runs at 6 s.
        Wait(() =>
        {
            lastBlack.SetActive(true);
        }, 1.5f);

        Wait(()=>
        {
            cover.SetActive(true);
        }, 4f);

        // The result switch is written at once, before any of the delayed steps run.
        SavefileManager.SetSwitch(GameSwitchs.FC_GAME_RESULT, true);

        Wait(() =>
        {
            GoToGame();
        }, 6f);
    }


    private void MoveAction(GameObject target, float x, float time,string callback)
    {
        // Moves the target by x relative to where it is, on the same linear curve as the other
        // steps. The callback name is looked up on this object.
        iTween.MoveBy(target, new Hashtable()
        {
            { "x",x },
            { "easeType",iTween.EaseType.linear },
            { "onComplete",callback },
            { "onCompleteTarget",gameObject },
            { "time",time },
        });
    }

    /// <summary>
    /// Starts true so the layers stay still during the girl's walk-in. StartAnimateEnd clears it
    /// and GivenDool sets it again.
    /// </summary>
    bool isLock = true;

    private void MoveBG(Transform bg, float speed)
    {
        Vector3 v = bg.position;
        // Moves the layer's world x left by speed per second and wraps it to 0 once it reaches
        // -1280. At speed 200, for example, a layer wraps every 6.4 s.
        v.x -= speed * Time.deltaTime;

        if (v.x <= -1280)
        {
            v.x = 0;
        }

        bg.position = v;
    }


    void Update()
    {
        if (isLock) return;

        MoveBG(secondBG, secondBGspeed);
        MoveBG(thirdBG, thirdBGspeed);
        MoveBG(grassBG, grassBGspeed);
    }


}
