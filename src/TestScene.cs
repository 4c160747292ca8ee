/*
 * A MonoBehaviour that loads the locale setting in Awake and logs a message when destroyed.
 */
using UnityEngine;

public class TestScene : MonoBehaviour {
    private AudioSource audioSource;
    public AudioClip bgm;
    bool pressed = false;
    private void Awake() {
        LocaleManager.LoadLocaleSetting();
    }
    private void Start() {
    }
    private void OnDestroy() {
        Debug.Log("test aa");
    }
}
