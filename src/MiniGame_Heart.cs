/*
 * Switches a heart icon between two sprites: index 1 when full, index 0 when empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGame_Heart : MonoBehaviour
{
    public Sprite[] sprites;
    private Image icon;

    private void Start()
    {
        icon = GetComponent<Image>();
        // Every heart starts full.
        SetActive(true);
    }

    public void SetActive(bool result)
    {
        int i = 0;
        if (result)
        {
            i = 1;
        }

        icon.sprite = sprites[i];
    }
}
