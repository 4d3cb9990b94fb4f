/*
 * Ends a run when the character's box touches a layer in bpLayerMask or the character drifts left
 * of x = -9.8, but only after the first preset has passed. It then works out a bonus from the
 * stored multiplier level, opens the end panel, and updates the play count, the score totals and
 * the high score in PlayerPrefs.
 */
using UnityEngine;

public class endProofer : MonoBehaviour
{   
    //Covered
    private generator Gen;
    private loadMapChar loader;
    private BoxCollider2D bC;
    private GamePanelSwitcher GPS;

    private float[] multiplierPercentage;

    [SerializeField] private LayerMask bpLayerMask;

    //Covered

    // Start is called before the first frame update
    void Start()
    {
        // Holds 65 percentages, one per multiplier level from 1 to 65, so level n reads index n -
        // 1.
        multiplierPercentage = new float[] { 5, 7.5f, 10, 12.5f, 15, 20, 25, 26f, 27f, 28f, 29f,30f ,31f, 32f, 33f, 34f, 35f, 35.5f, 36f, 36.5f, 37f, 38f, 38.5f, 39f,39.5f,40.25f,40.5f, 40.75f, 41f, 41.25f, 41.5f, 41.75f, 42f, 42.25f, 42.5f, 42.75f, 43f, 43.25f,43.5f,43.75f, 44f,44.25f,44.5f,44.75f,45f,45.25f,45.5f,45.75f,46f,46.25f,46.5f,46.75f,47f,47.25f,47.5f,47.75f,48f,48.25f,48.5f,48.75f,49f,49.25f,49.5f,49.75f,50f };

        Gen = GetComponent<generator>();
        loader = GetComponent<loadMapChar>();
        GPS = GetComponent<GamePanelSwitcher>();
    }

    void FixedUpdate()
    {
        if (isBad() || loader.charChar.transform.position.x < -9.8f)
        {
            if (Gen.firstObstPassed)
            {
                int multiplier = PlayerPrefs.GetInt("multiplier");
                float multiplierInDecimalm = 0f;
                // Example: level 3 gives 10 * 0.01 = 0.1, and a score of 42 yields a bonus of
                // RoundToInt(4.2) = 4; levels above 65 cap at 50 percent, and 0 or below give no
                // bonus.
                if (multiplier >= 1 && multiplier <= 65)
                {
                    multiplierInDecimalm = multiplierPercentage[multiplier - 1] * 0.01f;
                }
                else if (multiplier > 65)
                {
                    multiplierInDecimalm = 0.5f;
                }
                int additionalScore = Mathf.RoundToInt(Gen.score * multiplierInDecimalm);

                GPS.switchToEnd(additionalScore);

                int highScore = PlayerPrefs.GetInt("highScore");
                PlayerPrefs.SetInt("played", PlayerPrefs.GetInt("played") + 1);

                PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + Gen.score);

                // ScoreInv receives the bonus as well, while TotalScore counts only the raw score.
                PlayerPrefs.SetInt("ScoreInv", PlayerPrefs.GetInt("ScoreInv") + Gen.score + additionalScore);
                
                if (Gen.score > highScore) //Wenn neuer HighScore ist -> neuen setzen
                {
                    PlayerPrefs.SetInt("highScore", Gen.score);
                    PlayerPrefs.Save();
                }
            }
        }
    }

    public bool isBad()
    {
        bC = loader.charChar.GetComponent<BoxCollider2D>();
        // Casting the box's own size over a tiny distance works as an overlap test against
        // bpLayerMask.
        RaycastHit2D raycastHit = Physics2D.BoxCast(bC.bounds.center, bC.bounds.size, 0f, Vector2.right, .0000001f, bpLayerMask);
        return raycastHit.collider != null;
    }
}
