/*
 * Base class for pickups. Trigger contacts are sent by tag to the subclass's player or ground
 * handler, and TakeScore credits the controller and shows a floating score.
 */
using UnityEngine;

public abstract class MiniGame_Item : MonoBehaviour
{
    public int score;

    public AudioClip clip;

    protected abstract void TouchGroundEvent(Collider2D collision);
    protected abstract void TouchPlayerEvent(Collider2D collision);

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Other tags are ignored.
        switch (collision.gameObject.tag)
        {
            case "Player":
                TouchPlayerEvent(collision);
                break;
            case "Ground":
                TouchGroundEvent(collision);
                break;
        }
    }

    protected void TakeScore()
    {
        // A score of zero skips both the controller and the text, but the item is still destroyed.
        if (score != 0)
        {
            GameObject.FindGameObjectWithTag("Controller").GetComponent<MiniGame_Controller>().AddScore(score);
            CreateScoreText();
        }

        Destroy(gameObject);
    }

    private void CreateScoreText()
    {
        var prefab = Resources.Load("Prefabs/MiniGame/ScoreText") as GameObject;
        GameObject scoreText = Instantiate(prefab, transform);
        scoreText.GetComponent<MiniGame_ScoreText>().score = score;

        MiniGame_Controller controller = GameObject.FindWithTag("Controller").GetComponent<MiniGame_Controller>();

        // The text is moved under the background, so it outlives the item and keeps the item's
        // world position.
        scoreText.transform.SetParent(controller.background);
    }
    
}
