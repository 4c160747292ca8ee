/*
 * A static stack of StackComponents in which only the top one is enabled. Push disables the
 * current top before adding the new component, and Pop removes the top and re-enables the one now
 * exposed.
 */
using System.Collections;
using UnityEngine;

public class StackManager : MonoBehaviour
{
    public static Stack stacks = new Stack();

    public static void Pop()
    {
        Debug.Log("出栈");
        stacks.Pop();
        if(stacks.Count != 0) 
        {
            // Works as a peek: pops the new top, enables it and pushes the same item back.
            StackComponent component = stacks.Pop() as StackComponent;
            component.SetEnabled();
            stacks.Push(component);
        }
    }

    public static void Push(StackComponent component)
    {
        Debug.Log("入栈：" + component.gameObject.name);
        if(stacks.Count != 0) 
        {
            StackComponent component1 = stacks.Pop() as StackComponent;
            component1.SetDisabled();
            stacks.Push(component1);
        }
        component.SetEnabled();
        stacks.Push(component);
    }
}
