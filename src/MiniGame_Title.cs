/*
 * Runs a title screen whose start prompt blinks until any key is pressed, then plays a selection
 * sound and blinks the prompt with a shorter period. After two seconds it activates the minigame
 * object and destroys its own GameObject. Update handles the key check, and the isPressed flag
 * keeps later key presses from restarting the sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class MiniGame_Title : FR_TimeManager {

    /*--- 変数 ---*/
    #region Variable

    public GameObject miniGame;
    public GameObject startGame;

    /* ボタン押下 */
    public AudioClip selectedSe;
    bool isPressed;
    AudioSource audioSource;

    #endregion

    /*--- メソッド ---*/
    #region Method

    void Awake () {
        audioSource = GetComponent<AudioSource> ();
    }

    void Start () {
        //初期設定
        StartGameAnimate (0.5f);
    }

    /// <summary>
    /// Each call toggles the prompt after 0.5 seconds and calls itself again after time * 2; with
    /// time 0.5 that repeats every second.
    /// </summary>
    void StartGameAnimate (float time) {
        Wait (() => {
            //×文字点滅
            if (startGame.activeInHierarchy) {
                HidePressedKey ();
            } else {
                ShowPressedKey ();
            }
        }, 0.5f);
        Wait (() => {
            StartGameAnimate (time);
        }, time * 2);
    }

    void ShowPressedKey () {
        startGame.SetActive (true);
    }

    void HidePressedKey () {
        startGame.SetActive (false);
    }
    void PressedAnimate () {
        //ボタン押下 演出
        startGame.SetActive (true);
        StartGameAnimate (0.05f);
        audioSource.volume = 1f;
        audioSource.PlayOneShot (selectedSe);
        Wait (() => {
            StopAllCoroutines ();
            startGame.SetActive (false);
            StartGame ();
        }, 2f);
    }

    void StartGame () {
        //バトル　開始
        miniGame.SetActive (true);
        // Destroying this object also stops its Update and the blink loop.
        Destroy (this.gameObject);
    }

    void Update () {
        if(isPressed) { return; }
        if (Input.anyKeyDown) {
            // The flag is set first, so the press sequence runs once.
            isPressed = true;
            StopAllCoroutines();
            PressedAnimate ();
        }
    }

    #endregion
}
