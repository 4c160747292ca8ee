/*
 * A stack-managed UI window whose canvas renders through the scene object named "Main Camera".
 */
using UnityEngine;

public class Window : StackComponent
{

    private Canvas canvas;

    private void Awake()
    {
        // 设置摄像机渲染空间
        canvas = GetComponent<Canvas>();
        canvas.worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
    }
}
