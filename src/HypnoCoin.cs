using UnityEngine;

/// <summary>
/// A collectible counted up to 20 times. It can show only once 10 games have been played.
/// </summary>
public class HypnoCoin : MonoBehaviour
{
    [SerializeField] private GameObject mainCam; //Nur beim Scene Start holen
    public bool spawnable;
    public bool collectable;
    public int HypnoScore;
    private loadMapChar loader; //Nur beim Scene Start holen
    private SpriteRenderer SR; //Nur beim Scene Start holen
                                            

    // Start is called before the first frame update
    void Start()
    {
        loader = mainCam.GetComponent<loadMapChar>();
        SR = GetComponent<SpriteRenderer>();

        HypnoScore = PlayerPrefs.GetInt("hypno");
        int playTimes = PlayerPrefs.GetInt("played");

        // Starts hidden. Only Update or a hit can change that.
        setCollactability(false, true);
        spawnable = true;

        // Counts are fixed at scene start, so a coin collected now does not change this until
        // reload.
        if (HypnoScore >= 20 || playTimes < 10)
        {
            spawnable = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && collectable)
        {
            Debug.Log("MATTTT");
            PlayerPrefs.SetInt("hypno", PlayerPrefs.GetInt("hypno") + 1);
            PlayerPrefs.Save();
            setCollactability(false, false); //Remove it and set collectable off
            loader.collected = loader.collected + "+ Hypno Coin";
            spawnable = false;
        }
    }

    private void Update()
    {
        HypnoScore = PlayerPrefs.GetInt("hypno");
        // While the parent preset sits past x = 14, the coin re-arms after 10 games. Once it moves
        // left, it rolls once.
        if (this.gameObject.transform.parent.gameObject.transform.position.x > 14 && HypnoScore < 20 && PlayerPrefs.GetInt("played") >= 10)
        {   //Because inside of screen area (xcoord will never be above 19)
            spawnable = true;
        }
        else if(spawnable)
        {   //First time it is outside of screen
            spawnable = false;
            // Range(1, 20) gives 1..19, so the chance is 1 in 19 each pass.
            if (UnityEngine.Random.Range(1, 20) == 1)
            {
                setCollactability(true, false);
            }
        }
    }

    /// <summary>
    /// firstCall only suppresses the log. It always sets visibility together with collectability.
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
