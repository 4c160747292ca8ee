using UnityEngine;

public class MainScene : FR_TimeManager { 

    void Awake()
    {
        LocaleManager.LoadLocaleSetting();
    }

    void Start()
    {
        // The game always begins in this map at this position, facing left.
        MapManager.GoToMap("01_AceRoom", 0, -0.8f, Direct.LEFT);
    }
}
