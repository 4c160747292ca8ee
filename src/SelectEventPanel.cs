/*
 * Lets the player pick one of several map events from a list. Init starts an event, builds one
 * item per dictionary entry and highlights the first. Update moves the selection with the arrow
 * keys, wrapping at both ends, and ignores input briefly after each move. Z ends the event, hands
 * the close callback to the chosen MapEvent and destroys the panel. X ends the event, calls the
 * callback itself and destroys the panel. Each way out calls EventEnd to match the EventStart in
 * Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SelectEventPanel : Window
{
    public Transform layout;
    private List<SelectEventItem> selectEventItems;
    /// <summary>
    /// Seconds of ignored input after a move; Handle and CloseEvent set no cooldown.
    /// </summary>
    private float coolTime = 0.1f;
    private float currentTime;
    private int currentIndex;
    private Action closeCallback;

    public void Init(Dictionary<int,MapEvent> mapEvents, Action closeCallback)
    {
        GameManager.EventStart();
        this.closeCallback = closeCallback;
        selectEventItems = new List<SelectEventItem>();
        
        // Items follow the dictionary's enumeration order; an empty dictionary makes the index 0
        // access below throw.
        foreach(var id in mapEvents.Keys)
        {
            var item = GameManager.InstantiatePrefab("Prefabs/UI/SelectEventItem", layout)
                               .GetComponent<SelectEventItem>();
            item.SetUnActiveStatus();
            selectEventItems.Add(item);
            item.Init(mapEvents[id]);
        }

        selectEventItems[0].SetActiveStatus();
    }

    private void Prev()
    {
        currentTime = Time.time + coolTime;

        selectEventItems[currentIndex].SetUnActiveStatus();
        currentIndex--;
        if (currentIndex < 0)
        {
            currentIndex = selectEventItems.Count - 1;
        }
        selectEventItems[currentIndex].SetActiveStatus();
    }

    private void Next()
    {
        currentTime = Time.time + coolTime;

        selectEventItems[currentIndex].SetUnActiveStatus();
        currentIndex++;
        if (currentIndex >= selectEventItems.Count)
        {
            currentIndex = 0;
        }
        selectEventItems[currentIndex].SetActiveStatus();
    }

    private void Handle()
    {
        GameManager.EventEnd();
        // The callback is not called here; the chosen event receives it instead.
        selectEventItems[currentIndex].Handle(closeCallback);
        Destroy(gameObject);
    }

    private void CloseEvent()
    {
        GameManager.EventEnd();
        if (closeCallback != null)
        {
            closeCallback();
        }

        Destroy(gameObject);
    }

    private void Update()
    {
        if (isEnabled == false
            || Time.time <= currentTime)
        {
            return;
        }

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
