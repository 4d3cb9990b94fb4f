/*
 * Records a lobby selection. Each select method moves a marker image onto the chosen option's
 * object, writes the option's number to "char" or "map" in PlayerPrefs, and saves at once.
 * Characters 1 to 4 use selectImageChar, characters 5 to 8 use selectImageChar1, and maps use
 * selectImageMap. LobbyPanelSwitcher replays the stored choice through these methods when a panel
 * opens, and loadMapChar reads the same keys in the game scene, so the numbers written here must
 * match loadMapChar's branches.
 */
using UnityEngine;

public class selectThing : MonoBehaviour
{
    [SerializeField]
    private GameObject selectImageChar;
    [SerializeField]
    private GameObject selectImageMap;
    /// <summary>
    /// The marker for the second character page, which holds characters 5 to 8.
    /// </summary>
    [SerializeField]
    private GameObject selectImageChar1;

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

    public void selectChar1() {
        selectImageChar.transform.position = char1.transform.position;
        selectImageChar.SetActive(true);
        // Saving immediately means the choice persists even if the app closes before the game
        // scene loads.
        PlayerPrefs.SetInt("char", 1);
        PlayerPrefs.Save();
    }

    public void selectChar2() {
        selectImageChar.transform.position = char2.transform.position;
        selectImageChar.SetActive(true);
        PlayerPrefs.SetInt("char", 2);
        PlayerPrefs.Save();
    }

    public void selectChar3() {
        selectImageChar.transform.position = char3.transform.position;
        selectImageChar.SetActive(true);
        PlayerPrefs.SetInt("char", 3);
        PlayerPrefs.Save();
    }

    public void selectChar4() {
        selectImageChar.transform.position = char4.transform.position;
        selectImageChar.SetActive(true);
        PlayerPrefs.SetInt("char", 4);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Uses the second marker because this option sits on the second page, where
    /// LobbyPanelSwitcher.switchToChar1 shows selectImageChar1.
    /// </summary>
    public void selectChar5() {
        selectImageChar1.transform.position = charRicky.transform.position;
        selectImageChar1.SetActive(true);
        PlayerPrefs.SetInt("char", 5);
        PlayerPrefs.Save();
    }

    public void selectChar6() {
        selectImageChar1.transform.position = charMatt.transform.position;
        selectImageChar1.SetActive(true);
        PlayerPrefs.SetInt("char", 6);
        PlayerPrefs.Save();
    }

    public void selectChar7() {
        selectImageChar1.transform.position = charHypno.transform.position;
        selectImageChar1.SetActive(true);
        PlayerPrefs.SetInt("char", 7);
        PlayerPrefs.Save();
    }

    public void selectChar8() {
        selectImageChar1.transform.position = charMysto.transform.position;
        selectImageChar1.SetActive(true);
        PlayerPrefs.SetInt("char", 8);
        PlayerPrefs.Save();
    }

    public void selectMap1() {
        // Unlike the character markers, the map marker is moved but never activated here.
        selectImageMap.transform.position = map1.transform.position;
        PlayerPrefs.SetInt("map", 1);
        PlayerPrefs.Save();
    }

    public void selectMap2() {
        selectImageMap.transform.position = map2.transform.position;
        // 2 is also the map loadMapChar falls back to for any value other than 1.
        PlayerPrefs.SetInt("map", 2);
        PlayerPrefs.Save();
    }
}
