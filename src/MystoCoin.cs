using UnityEngine;

/// <summary>
/// A collectible counted up to 100 times. It is eligible after 5 games played.
/// </summary>
public class MystoCoin : MonoBehaviour
{
    [SerializeField] private GameObject mainCam; //Nur beim Scene Start holen
    public bool spawnable;
    public bool collectable;
    public int mystoScore;
    private loadMapChar loader; //Nur beim Scene Start holen
    private SpriteRenderer SR; //Nur beim Scene Start holen


    // Start is called before the first frame update
    void Start()
    {
        loader = mainCam.GetComponent<loadMapChar>();
        SR = GetComponent<SpriteRenderer>();

        // Read again every frame in Update, so a pickup this scene stops further spawns once 100
        // is reached.
        mystoScore = PlayerPrefs.GetInt("mysto");
        int playTimes = PlayerPrefs.GetInt("played");

        setCollactability(false, true);
        spawnable = true;

        // Update re-arms the coin only while the preset is past x = 14, the count is under 100 and
        // 5 games have been played.
        if (mystoScore >= 100 || playTimes < 5)
        {
            spawnable = false;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && collectable)
        {
            Debug.Log("MYSTOOO");
            PlayerPrefs.SetInt("mysto", PlayerPrefs.GetInt("mysto") + 1);
            PlayerPrefs.Save();
            setCollactability(false, false); //Remove it and set collectable off
            loader.collected = loader.collected + "+ Mysto Coin";
            spawnable = false;
        }
    }

    private void Update()
    {
        mystoScore = PlayerPrefs.GetInt("mysto");
        // Spawnable is set true on every frame past x = 14, so the roll below happens once per
        // pass of the preset.
        if (this.gameObject.transform.parent.gameObject.transform.position.x > 14 && mystoScore < 100 && PlayerPrefs.GetInt("played") >= 5)
        {   //Because inside of screen area (xcoord will never be above 19)
            spawnable = true;
        }
        else if (spawnable)
        {   //First time it is outside of screen
            spawnable = false;
            // Range(1, 3) gives 1 or 2, so the coin shows on half of the passes.
            if (UnityEngine.Random.Range(1, 3) == 1)
            {
                setCollactability(true, false);
            }
        }
    }

    /// <summary>
    /// Toggles the trigger logic and the sprite renderer as a pair.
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
