/*
 * Plays a chest-opening reward. OpenChest, called from LobbyPanelSwitcher.openChest, takes 100
 * from ScoreInv and starts a coroutine. After one second the coroutine swaps the closed chest for
 * the open one, picks one card by weighted random, adds one to that card's PlayerPrefs count, and
 * sets animating. Update then shrinks the open chest and grows the cards each frame until both are
 * done and sets animationEnded. The next tap or click then resets all scales and returns to the
 * chests panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chest : MonoBehaviour
{
    public GameObject closedChest;
    public GameObject openChest;

    [SerializeField] private GameObject cardJumpBoost;
    [SerializeField] private GameObject cardMultiplier;
    [SerializeField] private GameObject cardFreeze;
    [SerializeField] private GameObject mainCam;
    /// <summary>
    /// Together with animating this forms a cycle: idle (both false), animating, then ended and
    /// waiting for a tap.
    /// </summary>
    [SerializeField] private bool animationEnded;
    [SerializeField] private bool animating;
    private List<GameObject> cards;
    
    public float speed;

    void Start()
    {
        closedChest.SetActive(true);
        openChest.SetActive(false);
        animationEnded = false;
        animating = false;
        cards = new List<GameObject>() {cardJumpBoost, cardMultiplier, cardFreeze};
    }

    // Update is called once per frame
    void Update()
    {
        // Reacts to a touch or a left mouse press, but only once animationEnded is set, so input
        // during the wait or the animation is ignored.
        if ((Input.touchCount > 0) || Input.GetKeyDown(KeyCode.Mouse0))
        {
            if (animationEnded)
            {
                mainCam.GetComponent<LobbyPanelSwitcher>().switchToChests();
                closedChest.SetActive(true);
                openChest.SetActive(false);
                // The open chest returns to full size and the cards return to zero scale, so the
                // next opening starts from the same state.
                openChest.transform.localScale = new Vector3(1,1,1);
                foreach(GameObject cardItem in cards)
                {
                    cardItem.SetActive(false);
                    cardItem.transform.localScale = new Vector3(0, 0, 0);
                }
                animationEnded = false;
            }
        }
        if (animating)
        {
            if (openChest.transform.localScale.x > 0)
            {
                // Steps by speed per frame, not scaled by deltaTime, so the duration depends on
                // frame rate. For example, a speed of 0.05 takes 20 frames.
                openChest.transform.localScale = new Vector3(openChest.transform.localScale.x-speed,openChest.transform.localScale.y-speed,0);
            }
            // Only cardJumpBoost's scale is checked, because all three cards grow together even
            // though only one of them is active.
            if (cardJumpBoost.transform.localScale.x < 1)
            {
                foreach(GameObject cardItem in cards)
                {
                    cardItem.transform.localScale = new Vector3(cardItem.transform.localScale.x+speed,cardItem.transform.localScale.y+speed,0);
                }
            }
            // The animation ends only after both the shrinking and the growing have passed their
            // limits.
            if (openChest.transform.localScale.x <= 0 && cardJumpBoost.transform.localScale.x >= 1)
            {
                animating = false;
                animationEnded = true;
            }
        }
    }

    public void OpenChest()
    {
        // There is no balance check here; the caller only calls this at 100 or more.
        PlayerPrefs.SetInt("ScoreInv", PlayerPrefs.GetInt("ScoreInv") - 100);
        StartCoroutine(openfinally());
    }

    private IEnumerator openfinally()
    {
        // Card 1 -> Jump Boost jumpBoost
        // Card 2 -> Multiplier multiplier
        // Card 3 -> Freeze freeze

        yield return new WaitForSeconds(1);
        
        closedChest.SetActive(false);
        openChest.SetActive(true);
        int upperIndex = 12 + 4 + 3; // JumpB., Multiplier, Freeze
        // The integer Random.Range excludes 19, so rnd is 0 to 18: jump boost 12 of 19, multiplier
        // 4, freeze 3.
        int rnd = Random.Range(0, upperIndex);
        // For example, rnd 14 falls in 12 to 15 and gives a multiplier, and rnd 17 gives a freeze.
        if (rnd < 12)
        {
            cardJumpBoost.SetActive(true);
            PlayerPrefs.SetInt("jumpBoost", PlayerPrefs.GetInt("jumpBoost") + 1);
        }else if (rnd > 11 && rnd < 16)
        {
            cardMultiplier.SetActive(true);
            PlayerPrefs.SetInt("multiplier", PlayerPrefs.GetInt("multiplier") + 1);
        } else if (rnd > 15)
        {
            cardFreeze.SetActive(true);
            PlayerPrefs.SetInt("freeze", PlayerPrefs.GetInt("freeze") + 1);
        }
        // From here Update runs the scaling animation.
        animating = true;
        
    }
}
