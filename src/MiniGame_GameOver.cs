/*
 * Serves as a base for game-over screens: GoToGame fades to black, then loads the Game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MiniGame_GameOver : FR_TimeManager
{
    protected void GoToGame()
    {
        MapManager.FadeOut("black", 1.5f, 1f, GoToScene);
    }

    void GoToScene() 
    {
        SceneManager.LoadScene("Game");
    }
}
