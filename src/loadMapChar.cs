/*
 * At scene start, hides every character and map object, then activates one map and one character
 * chosen by the "map" and "char" PlayerPrefs values that selectThing writes in the lobby. The
 * active character is exposed as charChar, which freeze uses to reach its Rigidbody2D, so freeze
 * relies on this Start having run. cyanDesign records which map is active. collected is read by
 * GamePanelSwitcher.switchToEnd as the end screen text.
 */
using UnityEngine;

public class loadMapChar : MonoBehaviour
{
    [SerializeField] private GameObject char1;
    [SerializeField] private GameObject char2;
    [SerializeField] private GameObject char3;
    [SerializeField] private GameObject char4;

    [SerializeField] private GameObject charRicky;
    [SerializeField] private GameObject charMatt;
    [SerializeField] private GameObject charHypno;
    [SerializeField] private GameObject charMysto;

    [SerializeField] private GameObject map1;
    [SerializeField] private GameObject map2;

    [SerializeField] public string collected;

    public GameObject charChar;
    public bool cyanDesign;

    // Start is called before the first frame update
    void Start()
    {
        // Everything is turned off first, so only the one map and character chosen below stay
        // active.
        allInactive();

        int selectedMap = PlayerPrefs.GetInt("map");
        int selectedChar = PlayerPrefs.GetInt("char");
        // A value of 1 picks map1. Any other value, including 0 for a missing key, falls back to
        // map2 with cyanDesign set.
        if (selectedMap == 1) 
        {
            map1.SetActive(true);
            cyanDesign = false;
        }
        else if (selectedMap == 2) 
        {
            map2.SetActive(true);
            cyanDesign = true;
        }else 
        {
            map2.SetActive(true);
            cyanDesign = true;
        }

        // Values 1 to 4 are the first lobby page and 5 to 8 the second, matching the numbers in
        // selectThing. Anything else, including a missing key, falls back to char1, so charChar is
        // assigned in every branch.
        if (selectedChar == 1) 
        {
            char1.SetActive(true);
            charChar = char1;
        }
        else if (selectedChar == 2)
        {
            char2.SetActive(true);
            charChar = char2;
        }
        else if (selectedChar == 3)
        {
            char3.SetActive(true);
            charChar = char3;
        }
        else if (selectedChar == 4)
        {
            char4.SetActive(true);
            charChar = char4;
        }
        else if (selectedChar == 5)
        {
            charRicky.SetActive(true);
            charChar = charRicky;
        } 
        else if (selectedChar == 6)
        {
            charMatt.SetActive(true);
            charChar = charMatt;
        } 
        else if (selectedChar == 7)
        {
            charHypno.SetActive(true);
            charChar = charHypno;
        } 
        else if (selectedChar == 8)
        {
            charMysto.SetActive(true);
            charChar = charMysto;
        } 
        else 
        {
            char1.SetActive(true);
            charChar = char1;
        }



    }

    public void allInactive() {
        char1.SetActive(false);
        char2.SetActive(false);
        char3.SetActive(false);
        char4.SetActive(false);
        charRicky.SetActive(false);
        charMatt.SetActive(false);
        charHypno.SetActive(false);
        charMysto.SetActive(false);
        map1.SetActive(false);
        map2.SetActive(false);
    }

}
