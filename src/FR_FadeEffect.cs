/*
 * Drives a full-screen colour fade on a canvas image. Init stores the actions, colour and timings,
 * marks an event as started and picks the start and end alpha. StartAnimate then runs the init
 * action and tweens the alpha, and Fade paints each step onto bg. When the tween finishes,
 * Complete waits delayTime, ends the event, runs the callback and, for a fade-in, destroys the
 * overlay. Init must run before StartAnimate, because the tween reads the alphas that Init sets.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FR_FadeEffect : FR_TimeManager
{
    public Image bg;
    private Action initAction;
    private Action callbackAction;
    private float fadeTime;
    private float delayTime;
    private float fromAlpha;
    private float toAlpha;
    private Color color;
    private string type;
    private Canvas canvas;

    private void Awake()
    {
        canvas = GetComponent<Canvas>();
        // The canvas renders through the camera found under the name "Main Camera"; if none
        // exists, Find returns null and this line throws.
        canvas.worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
    }

    public void Init(string type, Action initAction, Action callbackAction, Color color, float fadeTime, float delayTime)
    {
        this.type = type;
        this.initAction = initAction;
        this.callbackAction = callbackAction;
        this.fadeTime = fadeTime;
        this.delayTime = delayTime;
        this.color = color;
        GameManager.EventStart();
        SetAlpha(type);
    }


    private void SetAlpha(string type)
    {
        // Lower-casing lets "FadeIn" match "fadein"; any other type leaves both alphas unchanged,
        // which is zero on first use, so nothing becomes visible.
        this.type = type.ToLower();

        switch (this.type)
        {
            case "fadein":
                fromAlpha = 1.0f;
                toAlpha = 0.0f;
                break;

            case "fadeout":
                fromAlpha = 0.0f;
                toAlpha = 1.0f;
                break;
        }

        color.a = fromAlpha;
    }

    public void StartAnimate()
    {
        if (initAction != null)
        {
            initAction();
        }

        // The alpha goes linearly from fromAlpha to toAlpha over fadeTime, and each step calls
        // Fade.
        iTween.ValueTo(gameObject, new Hashtable {
            { "from", fromAlpha },
            { "to", toAlpha },
            { "easeType", iTween.EaseType.linear },
            { "onUpdate", "Fade" },
            { "onUpdateTarget", gameObject },
            { "onComplete", "Complete" },
            { "onCompleteTarget", gameObject },
            { "time", fadeTime }
        });
    }

    void Fade(float value)
    {
        bg.color = new Color(color.r,color.g,color.b, value);
    }

    void Complete()
    {
        Wait(()=> {
            GameManager.EventEnd();
            // A fade-out keeps the object, so the opaque overlay stays on screen after the
            // callback has run.
            callbackAction();
            if (type == "fadein")
            {
                Destroy(gameObject);
            }
        },
        delayTime);
    }
}
