/*
 * Shows an enemy's health as a slider ratio every frame; the float cast makes 30 of 120 give 0.25,
 * not 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniGame_BOSS_HP_Bar : MonoBehaviour
{
    public Slider slider;
    public MiniGame_Enemy monster;

    private void Start()
    {
        slider.value = 1;
    }

    private void Update()
    {
        slider.value = (float)monster.currentHP / monster.maxHP;
    }
}
