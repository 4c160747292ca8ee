/*
 * A component that joins the window stack. Enabling it pushes it onto the stack and disables the
 * component below it; destroying it pops the stack. isEnabled tells subclasses whether they are
 * currently on top.
 */
using UnityEngine;

public class StackComponent : FR_TimeManager
{
    protected bool isEnabled = true;

    // 设置可用
    public void SetEnabled()
    {
        isEnabled = true;
    }

    // 设置不可用
    public void SetDisabled() 
    {
        isEnabled = false;
    }


    void OnEnable() 
    {
        StackManager.Push(this);
    }

    void OnDestroy() 
    {
        StackManager.Pop();
    }
}
