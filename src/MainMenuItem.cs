/*
 * One main menu entry. It shows the localized "ui" text for its key and shows or hides an arrow to
 * mark the selection; Handle switches on the key, and its only case, savefile, takes no action.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuItem : MonoBehaviour
{
    public Text text;
    public GameObject arrow;
    // constant
    private string key;

    public void Init(string key)
    {
        this.key = key;
        this.text.text = LocaleManager.GetLocaleText("ui", key);
    }

    public void SetUnActiveStatus()
    {
        arrow.SetActive(false);
    }

    public void SetActiveStatus()
    {
        arrow.SetActive(true);
    }

    public void Handle()
    {
        switch (key)
        {
            case "savefile":
                break;
        }
    }
}
