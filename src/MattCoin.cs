/*
 * Holds a hidden coin that unlocks a character once. Start hides it and decides whether it is
 * spawnable, the generator shows it through setCollactability, and a Player touch stores the
 * unlock and appends text to the loader's collected string.
 */
using UnityEngine;

public class MattCoin : MonoBehaviour
{   
    [SerializeField] private GameObject mainCam; //Nur beim Scene Start holen
    public bool spawnable;
    public bool collectable;
    private loadMapChar loader; //Nur beim Scene Start holen
    private SpriteRenderer SR; //Nur beim Scene Start holen

    // Start is called before the first frame update
    void Start()
    {
        loader = mainCam.GetComponent<loadMapChar>();
        SR = GetComponent<SpriteRenderer>();

        int playedTheGame = PlayerPrefs.GetInt("matt");

        int amountPlayed = PlayerPrefs.GetInt("played");

        setCollactability(false, true);
        spawnable = true;

        // The coin is spawnable only while the unlock flag is not 1 and at least 20 games have
        // been played.
        if (playedTheGame == 1 || amountPlayed < 20)
        {
            spawnable = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && collectable)
        {
            Debug.Log("MATTTT");
            PlayerPrefs.SetInt("matt", 1);
            PlayerPrefs.Save();
            // Hiding also blocks a second pickup, since the trigger checks collectable.
            setCollactability(false, false); //Remove it and set collectable off
            loader.collected = loader.collected + "+ Matt Freigeschaltet \n";
            spawnable = false;
        }
    }

    /// <summary>
    /// firstCall only silences the log line; the sprite and collectable always switch on or off
    /// together.
    /// </summary>
    public void setCollactability(bool Collactability, bool firstCall)
    {
        if (Collactability)
        {
            if (!firstCall)
            {
                Debug.Log("ON");
            }
            this.collectable = true;
            this.SR.enabled = true;
        }
        else
        {
            this.collectable = false;
            this.SR.enabled = false;
        }
    }
}
