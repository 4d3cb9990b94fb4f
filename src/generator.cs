/*
 * Scrolls obstacle presets left and recycles them. When the leading preset reaches its send-new x,
 * it becomes the old one and a fresh random preset starts moving. When the old one reaches its
 * reset x, it is moved back to its reset-to x, the score rises by one and a Matt coin may be
 * shown. Start picks the design colour from the loader, and play and stop gate all of this.
 */
using System.Collections.Generic;
using UnityEngine;

public class generator : MonoBehaviour
{
    [SerializeField] private GameObject[] optionsPink;
    [SerializeField] private GameObject[] optionsCyan;
    [SerializeField] private GameObject MattCoinPink;
    [SerializeField] private GameObject MattCoinCyan;
    [SerializeField] private GameObject finishObject;
    [SerializeField] private float speed;
    //Hide from view
    [Header("No Manip")]
    [SerializeField]
    private GameObject nowNewOn;
    private GameObject nowOldOn;
    /// <summary>
    /// Only the presets in this list are moved each frame.
    /// </summary>
    private List<GameObject> currentlyOnScreen;
    public int score;
    public bool firstObstPassed;
    public bool playing;
    private loadMapChar loader;
    private MattCoin mattCoinData;

    //Hide from view
    // Start is called before the first frame update
    void Start()
    {
        loader = GetComponent<loadMapChar>();
        if (loader.cyanDesign)
        {
            mattCoinData = MattCoinCyan.GetComponent<MattCoin>();
        }
        else
        {
            mattCoinData = MattCoinPink.GetComponent<MattCoin>();
        }

        nowNewOn = getRandomOption(loader.cyanDesign);
        // When this pick runs, nowOldOn is still unset, so it excludes only nowNewOn.
        nowOldOn = getRandomOption(loader.cyanDesign);

        currentlyOnScreen = new List<GameObject>();
        currentlyOnScreen.Add(nowNewOn);

        score = 0;
        firstObstPassed = false;

        play();
    }

    public void play()
    {
        playing = true;
    }

    public void stop()
    {
        playing = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (!playing)
        {
            return;
        }
        if (nowNewOn.transform.position.x <= nowNewOn.GetComponent<onPreset>().xCoordToSendNew)
        {
            nowOldOn = nowNewOn;
            nowNewOn = getRandomOption(loader.cyanDesign);
            currentlyOnScreen.Add(nowNewOn);
            // This is set when the first preset hands over, and endProofer ends a run only once it
            // is true.
            firstObstPassed = true;
        }
        if (nowOldOn.transform.position.x <= nowOldOn.GetComponent<onPreset>().xCoordToReset)
        {
            // The odds grow with the score: at score 0 the roll is 1 to 49, a 1 in 49 chance, and
            // at score 48 the range is 1 to 1, so it always hits.
            int mattCoinRoll = UnityEngine.Random.Range(1, Mathf.Abs(50 - score));
            Debug.Log("%: "+ mattCoinRoll.ToString());
            if (mattCoinRoll == 1 && mattCoinData.spawnable)
            {
                mattCoinData.setCollactability(true, false);
            }
            currentlyOnScreen.Remove(nowOldOn);
            // Only x changes, so the preset keeps its height when it is recycled.
            nowOldOn.transform.position = new Vector2(nowOldOn.GetComponent<onPreset>().xCoordToResetTo, nowOldOn.transform.position.y);
            score++;
        }
        foreach (GameObject gOn in currentlyOnScreen)
        {
            gOn.transform.position += (Vector3)Vector2.left * speed * Time.deltaTime;
        }
    }
    /// <summary>
    /// Excludes the two current presets so a pick never repeats them; the chosen colour's array
    /// needs at least one object besides those two.
    /// </summary>
    public GameObject getRandomOption(bool cyan)
    {
        GameObject gOn;
        if (cyan)
        {
            List<GameObject> normalOptions = new List<GameObject>();
            foreach (GameObject gOn2 in optionsCyan)
            {
                if (gOn2 != nowNewOn && gOn2 != nowOldOn)
                {
                    normalOptions.Add(gOn2);
                }
            }
            gOn = normalOptions[UnityEngine.Random.Range(0, normalOptions.Count)];
        }
        else
        {
            List<GameObject> normalOptions = new List<GameObject>();
            foreach (GameObject gOn2 in optionsPink)
            {
                if (gOn2 != nowNewOn && gOn2 != nowOldOn)
                {
                    normalOptions.Add(gOn2);
                }
            }
            gOn = normalOptions[UnityEngine.Random.Range(0, normalOptions.Count)];
        }
        return gOn;
    }
}
