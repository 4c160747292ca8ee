/*
 * One choice in the event selection list. It shows the localized "map" name of its MapEvent and
 * toggles an arrow for selection; when handled, it passes the callback on to that event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SelectEventItem : MonoBehaviour
{
    public Text text;
    public GameObject arrow;
    // constant
    private MapEvent mapEvent;

    public void Init(MapEvent mapEvent)
    {
        this.mapEvent = mapEvent;
        this.text.text = LocaleManager.GetLocaleText("map", mapEvent.eventName);
    }

    public void SetUnActiveStatus()
    {
        arrow.SetActive(false);
    }

    public void SetActiveStatus()
    {
        arrow.SetActive(true);
    }

    public void Handle(Action callback)
    {
        mapEvent.Handle(callback);
    }
}
