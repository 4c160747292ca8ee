/*
 * Keeps the score shown in scoreText and holds the main camera's x on the player's x every frame.
 * On GoToLastScreen the camera stops following and slides to lastScreenX over one second, then the
 * given action runs. Either game-over method stops the player and shows its panel.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 小遊戲控制器: the score, the camera that follows the player, the last screen and the two endings.
/// </summary>
public class MiniGame_Controller : MonoBehaviour
{
    public Transform background;
    public MiniGame_HeartLayout heartLayout;
    public MiniGame_Player player;
    public MiniGame_BOSS_HP_Bar bossHPBar;
    public Text scoreText;
    public GameObject gameOverFail;
    public GameObject gameOverSuccess;
    // 最后画面的相机x坐标
    public float lastScreenX;

    private int score;
    private bool isLastScreen;
    private Transform cameraTransform;
    private Action lastScreenCallback;

    private void Awake()
    {
        cameraTransform = GameObject.FindWithTag("MainCamera").transform;
    }

    private void Update()
    {
        // Nothing here clears isLastScreen, so once the last screen starts the camera never
        // follows the player again.
        if (isLastScreen) return;
        Vector3 position = cameraTransform.position;
        position.x = player.transform.position.x;
        cameraTransform.position = position;
    }

    public void AddScore(int value)
    {
        score += value;
        scoreText.text = score.ToString();
    }

    public void GameOverFail()
    {
        player.StopMove();
        gameOverFail.SetActive(true);
    }

    public void GameOverSuccess()
    {
        player.StopMove();
        gameOverSuccess.SetActive(true);
    }

    public void GoToLastScreen(Action callback)
    {
        isLastScreen = true;
        lastScreenCallback = callback;
        // Only x is given, so the camera's y and z stay put; iTween sends LastScreenComplete to
        // this object when the linear move ends.
        iTween.MoveTo(cameraTransform.gameObject, new Hashtable {
            { "x", lastScreenX }, { "easeType", iTween.EaseType.linear },
            { "onComplete", "LastScreenComplete" }, { "onCompleteTarget", gameObject }, { "time", 1f }
        });
    }

    private void LastScreenComplete()
    {
        lastScreenCallback();
    }
}
