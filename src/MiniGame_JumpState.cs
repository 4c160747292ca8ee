/*
 * Plays a looping three-leg hop with iTween, where each leg's onComplete names the next method to
 * run: Jump, Jump_2, Jump_3, JumpEnd, then Jump again. The animator's isJump flag stays on for the
 * first two legs. After the last cycle, the object slides left instead.
 */
using System.Collections;
using UnityEngine;

public class MiniGame_JumpState : FR_TimeManager
{
    private Animator animator;
    private int count = 0;

    void Awake () {
		animator=this.GetComponent<Animator>();
	}
	void Start () {
		Jump();
	}
    private void JumpAction(Vector3 pos, string callback, float time)
    {
        Hashtable jump = new Hashtable();
        jump.Add("position", pos);
        jump.Add("isLocal", true);
        jump.Add("easeType", iTween.EaseType.linear);
        // iTween calls this method by name on onCompleteTarget, which is what chains the legs
        // together.
        jump.Add("onComplete", callback);
        jump.Add("onCompleteTarget", this.gameObject);
        jump.Add("time", time);
        iTween.MoveTo(this.gameObject, jump);
    }
    void Jump()
    {
        count++;
        // count is 1 on the first call, so 17 full hops run before the 18th call exits.
        if(count==18)
        {
            GoAway();
            return;
        }
        animator.SetBool("isJump", true);
        JumpAction(new Vector3(-334, -179, 0), "Jump_2", 0.25f);
    }
    void Jump_2()
    {
        JumpAction(new Vector3(-298, -240, 0), "Jump_3", 0.25f);
    }
    void Jump_3()
    {
        animator.SetBool("isJump", false);
        JumpAction(new Vector3(-425, -240, 0), "JumpEnd", 0.5f);
    }
    void JumpEnd()
    {
        Jump();
    }
    void GoAway()
    {
       Hashtable go = new Hashtable();
       go.Add("x", -300);
       go.Add("easeType", iTween.EaseType.linear);
       go.Add("time", 1.5f);
       iTween.MoveBy(this.gameObject, go);
    }
}
