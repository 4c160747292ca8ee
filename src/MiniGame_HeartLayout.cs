/*
 * Builds one heart icon per point of the player's maximum HP and updates the icon that matches the
 * player's current HP.
 */
using System.Collections.Generic;
using UnityEngine;

public class MiniGame_HeartLayout : MonoBehaviour
{
    [HideInInspector]
    public MiniGame_Player player;

    private List<MiniGame_Heart> hearts = new List<MiniGame_Heart>();

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<MiniGame_Player>();
        Init();
    }

    public void UpdateLast(bool result)
    {
        MiniGame_Heart heart = GetCurrentHeart();
        heart.SetActive(result);
    }

    MiniGame_Heart GetCurrentHeart()
    {
        // The index is currentHP - 1, so callers must update before lowering HP and after raising
        // it. With 3 HP it touches hearts[2]. currentHP must be between 1 and the number of
        // hearts.
        int index = player.currentHP - 1;
        return hearts[index];
    }

    private void Init()
    {
        Debug.Log(player.maxHP);
        for (int i = 0; i < player.maxHP; i++)
        {
            CreateHeart();
        }
    }

    private void CreateHeart()
    {
        var prefab = Resources.Load("Prefabs/MiniGame/Heart") as GameObject;
        var heart = Instantiate(prefab, transform);
        hearts.Add(heart.GetComponent<MiniGame_Heart>());
    }
}
