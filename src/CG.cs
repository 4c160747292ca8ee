/*
 * Shows one picture on a canvas. Awake binds the canvas to the scene object named "Main Camera".
 * Init loads a sprite from Resources under Sprites/CG/ and sizes the image to it. CloeseEvent
 * destroys the whole object.
 */
using UnityEngine;
using UnityEngine.UI;

public class CG : MonoBehaviour
{
    public Image image;
    private Canvas canvas;

    private void Awake()
    {
        // 设置摄像机渲染空间
        canvas = GetComponent<Canvas>();
        canvas.worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
    }

    public void Init(string path)
    {
        Sprite sprite = Resources.Load<Sprite>("Sprites/CG/" + path);
        if(sprite == null) {
            Debug.LogError("cg图片不存在：" + path);
            return;
        }
        image.sprite = sprite;
        // The image takes the sprite's native pixel size, so a 1280x720 sprite gets a 1280x720
        // rect.
        image.rectTransform.sizeDelta = sprite.rect.size;
    }
    
    public void CloeseEvent() 
    {
        Destroy(gameObject);
    }
}
