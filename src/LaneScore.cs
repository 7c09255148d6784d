/*
 * Shows a score that floats upward and fades out. NewScore stores the value and requests a reset,
 * and Update then puts the text back at its starting position at full opacity. After that it rises
 * and fades a little each frame until it is invisible.
 */
using UnityEngine;

public class LaneScore : MonoBehaviour
{
    private enum TextState
    {
        None,
        Reset,
        Float
    }

    Transform cachedTrans;
    SpriteText scoreText;

    Vector3 startPosition;

    int currentScore;

    bool _isHi;

    TextState state;

    public float fadeRate = 1.0f;
    public float riseSpeed = 1.0f;
    float transparency = 1.0f;

    GameManager gameManager;

    // Use this for initialization
    void Start ()
    {
        // Start must run before NewScore is called with hi true, because gameManager is only
        // assigned here.
        GameObject manager = GameObject.Find("Game Manager");

        gameManager = manager.GetComponent<GameManager>();

        cachedTrans = transform;

        startPosition = cachedTrans.position;

        scoreText = GetComponent<SpriteText>();

        scoreText.Text = "";
	}
	
    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case TextState.None:
                break;

            case TextState.Reset:
                transparency = 1.0f;
                cachedTrans.position = startPosition;
                state = TextState.Float;
                break;

            case TextState.Float:
                // Movement and fade are per frame and not scaled by time. With fadeRate 1, alpha
                // drops 0.01 a frame and reaches zero after about 100 frames.
                cachedTrans.position += new Vector3(0, riseSpeed, 0);
                transparency -= .01f * fadeRate;

                if (transparency <= 0)
                    state = TextState.None;

                if (_isHi)
                {
                    scoreText.color = new Color(255, 0, 0, transparency);
                }
                else
                {
                    scoreText.color = new Color(255, 255, 255, transparency);
                }

                scoreText.Text = "" + currentScore;

                break;
        }
    }

    public void NewScore(int score, bool hi)
    {
        _isHi = hi;
        currentScore = score;
        state = TextState.Reset;
        if (hi)
        {
            gameManager.PlayMaxPoints();
        }
    }
}
