/*
 * Runs the main menu. Init builds one item per key under layout, highlights the first and disables
 * the player. Update moves the selection with the up and down arrows, wrapping at both ends, and Z
 * runs the selected item. X closes the menu: it calls the callback, enables the player again and
 * destroys the menu. After each move, input is ignored for a short cooldown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MainMenu : StackComponent
{
    public Transform layout;
    private List<MainMenuItem> mainMenuItems;
    /// <summary>
    /// Seconds of ignored input after a move; only Prev and Next set currentTime, so Z and X carry
    /// no cooldown.
    /// </summary>
    private float coolTime = 0.1f;
    private float currentTime;
    /// <summary>
    /// Starts at 0, which matches the item that InitStatus highlights.
    /// </summary>
    private int currentIndex;
    private Action closeCallback;

    public void Init(Action closeCallback)
    {
        this.closeCallback = closeCallback;
        mainMenuItems = new List<MainMenuItem>();

        var keys = new string[] { "item", "role", "equipment", "savefile" };

        foreach (var key in keys)
        {
            var item = GameManager.InstantiatePrefab("Prefabs/UI/MainMenuItem", layout)
                               .GetComponent<MainMenuItem>();
            item.Init(key);
            item.SetUnActiveStatus();
            mainMenuItems.Add(item);
        }

        InitStatus();
    }

    public void InitStatus()
    {
        mainMenuItems[0].SetActiveStatus();
        GameManager.DisablePlayer();
    }

    private void Prev()
    {
        currentTime = Time.time + coolTime;

        mainMenuItems[currentIndex].SetUnActiveStatus();
        currentIndex--;
        if (currentIndex < 0)
        {
            // With four items, moving up from index 0 wraps to 3.
            currentIndex = mainMenuItems.Count - 1;
        }
        mainMenuItems[currentIndex].SetActiveStatus();
    }

    private void Next()
    {
        currentTime = Time.time + coolTime;

        mainMenuItems[currentIndex].SetUnActiveStatus();
        currentIndex++;
        if (currentIndex >= mainMenuItems.Count)
        {
            // Moving down from index 3 wraps back to 0.
            currentIndex = 0;
        }
        mainMenuItems[currentIndex].SetActiveStatus();
    }

    private void Handle()
    {
        mainMenuItems[currentIndex].Handle();
    }

    private void CloseEvent()
    {
        if (closeCallback != null)
        {
            closeCallback();
        }

        GameManager.EnablePlayer();
        Destroy(gameObject);
    }

    private void Update()
    {
        // isEnabled is inherited from StackComponent; while it is false, every key is ignored.
        if (isEnabled == false 
            || Time.time <= currentTime)
        {
            return;
        }

        // At most one key is acted on per frame, checked in the order up, down, Z, X.
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            Prev();
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            Next();
        }
        else if (Input.GetKeyDown(KeyCode.Z))
        {
            Handle();
        }
        else if (Input.GetKeyDown(KeyCode.X))
        {
            CloseEvent();
        }
    }
}
