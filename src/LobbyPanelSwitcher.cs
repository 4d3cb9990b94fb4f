/*
 * Drives the lobby menu. Each public switch method calls hideAllPanels, fills the target panel
 * from PlayerPrefs and then shows it, so only one panel is visible at a time. PlayerPrefs is the
 * shared store: "char" and "map" hold the current selection, which is replayed through the
 * selectThing component so its markers move. "highScore" and "played" unlock achievement images,
 * and "ScoreInv" gates chest opening. Pending card counts are folded into ability counts by
 * resetCards on Start, and chest opening is handed to the chest component.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LobbyPanelSwitcher : MonoBehaviour
{
    [SerializeField] private GameObject lobbyPanel;
    [SerializeField] private GameObject settingsPanel;
    [SerializeField] private GameObject charPanel;
    [SerializeField] private GameObject char1Panel;
    [SerializeField] private GameObject mapPanel;
    [SerializeField] private GameObject statsPanel;
    [SerializeField] private GameObject achsPanel;
    [SerializeField] private GameObject achs1Panel;
    [SerializeField] private GameObject achs2Panel;
    [SerializeField] private GameObject achsOrCardsPanel;
    [SerializeField] private GameObject cardsPanel;
    [SerializeField] private GameObject chestsPanel;
    [SerializeField] private GameObject chestPanel;



    [SerializeField] private GameObject achsImg1;
    [SerializeField] private GameObject achsImg2;
    [SerializeField] private GameObject achsImg3;
    [SerializeField] private GameObject achsImg4;
    [SerializeField] private GameObject achsImg5;
    [SerializeField] private GameObject achsimgImg6;

    [SerializeField] private GameObject achsPlayImg1;
    [SerializeField] private GameObject achsPlayImg2;
    [SerializeField] private GameObject achsPlayImg3;
    [SerializeField] private GameObject achsPlayImg4;
    [SerializeField] private GameObject achsPlayImg5;
    [SerializeField] private GameObject charRickyImg;
    [SerializeField] private GameObject charMattImg;
    [SerializeField] private GameObject charHypnoImg;
    [SerializeField] private GameObject charMystoImg;
    [SerializeField] private GameObject selectImageChar;
    [SerializeField] private GameObject selectImageChar1;
    [SerializeField] private Text played;
    [SerializeField] private Text score;
    [SerializeField] private Text totalScore;
    [SerializeField] private Text HypnoCoins;
    [SerializeField] private Text MystoCoins;
    [SerializeField] private Text scoreInv;
    [SerializeField] private GameObject chest;
    [SerializeField] private Text cardScoreJumpBoost;
    [SerializeField] private Text cardScoreMultiplier;
    [SerializeField] private Text cardScoreFreeze;
    [SerializeField] private List<card> cards;




    [SerializeField] private Toggle doubleJumpToggle;

    /// <summary>
    /// Found on the same GameObject in Start; switchToChar, switchToMap and switchToChar1 replay
    /// the stored choice through it.
    /// </summary>
    private selectThing sT;
    
    
    // Start is called before the first frame update
    void Start()
    {
        sT = GetComponent<selectThing>();
        hideAllPanels();
        lobbyPanel.SetActive(true);
        resetCards();
    }

    /// <summary>
    /// Folds pending card keys into ability totals and then zeroes the card keys. Jump boost gains
    /// half of cardJ plus cardB, multiplier gains half of cardMessi, and freeze gains all of
    /// cardHonig. Missing keys read as 0.
    /// </summary>
    public void resetCards()
    {
        int cardJCount = PlayerPrefs.GetInt("cardJ");
        int cardBCount = PlayerPrefs.GetInt("cardB");
        int cardMCount = PlayerPrefs.GetInt("cardMessi");
        int cardHCount = PlayerPrefs.GetInt("cardHonig");
        // Skips every write when nothing is pending.
        if (cardJCount + cardBCount + cardMCount + cardHCount != 0)
        {
            // The division is integer division before RoundToInt, so halves round down. For
            // example, cardJ 3 and cardB 2 give 5/2 = 2 jump boosts, and the odd card is dropped
            // when the keys are zeroed below.
            int jumpCount = Mathf.RoundToInt((cardJCount + cardBCount)/2);
            int multiCount = Mathf.RoundToInt(cardMCount/2);
            int freezeCount = cardHCount;
            int jumpCountMain = PlayerPrefs.GetInt("jumpBoost");
            int multiCountMain = PlayerPrefs.GetInt("multiplier");
            int freezeCountMain = PlayerPrefs.GetInt("freeze");
            PlayerPrefs.SetInt("jumpBoost", jumpCountMain + jumpCount);
            PlayerPrefs.SetInt("multiplier", multiCountMain + multiCount);
            PlayerPrefs.SetInt("freeze", freezeCountMain + freezeCount);
            // Zeroing after adding means a second call adds nothing until new cards are stored.
            PlayerPrefs.SetInt("cardJ", 0);
            PlayerPrefs.SetInt("cardB", 0);
            PlayerPrefs.SetInt("cardMessi", 0);
            PlayerPrefs.SetInt("cardHonig", 0);
            PlayerPrefs.Save();
        }
    }

    public void switchToSettings() {
        hideAllPanels();
        settingsPanel.SetActive(true);
        // A stored 0, or a missing key, turns the toggle on; any other value turns it off.
        if (PlayerPrefs.GetInt("doubleJumping", 0) == 0)
        {
            doubleJumpToggle.isOn = true;
        }else 
        {
            doubleJumpToggle.isOn = false;   
        }
    }

    public void switchToLobby() {
        hideAllPanels();
        lobbyPanel.SetActive(true);
    }

    public void switchToChar() {
        hideAllPanels();
        charPanel.SetActive(true);
        int selectedChar = PlayerPrefs.GetInt("char");
        // Values 5 to 8 belong to the second character page, which uses selectImageChar1, so this
        // page's marker is hidden.
        if (selectedChar > 4)
        {
            selectImageChar.SetActive(false);
        }else
        {
            selectImageChar.SetActive(true);
        }
        // Re-selecting saves the same value again and moves the marker onto it. A value of 0
        // matches no branch and leaves the marker active where it was.
        if (selectedChar == 1) {
            sT.selectChar1();
        }else if (selectedChar == 2) {
            sT.selectChar2();
        }else if (selectedChar == 3) {
            sT.selectChar3();
        }else if (selectedChar == 4) {
            sT.selectChar4();
        }else if (selectedChar > 4) {
            selectImageChar.SetActive(false);
        }
    }

    public void switchToMap() {
        hideAllPanels();
        mapPanel.SetActive(true);
        // Only 1 and 2 move the marker. A missing key leaves it in place, although loadMapChar
        // treats any value other than 1 as map2.
        int selectedMap = PlayerPrefs.GetInt("map");
        if (selectedMap == 1) {
            sT.selectMap1();
        }else if (selectedMap == 2) {
            sT.selectMap2();
        }
    }

    public void switchToStats() {
        hideAllPanels();
        statsPanel.SetActive(true);
        // Missing keys display as 0.
        string playedStr = PlayerPrefs.GetInt("played").ToString();
        string highScore = PlayerPrefs.GetInt("highScore").ToString();
        string TotalScore = PlayerPrefs.GetInt("TotalScore").ToString();
        played.text = playedStr;
        score.text = highScore;
        totalScore.text = TotalScore;
    }

    public void switchToAchOrCards() {
        hideAllPanels();
        achsOrCardsPanel.SetActive(true);
    }

    public void switchToCards() {
        hideAllPanels();
        cardScoreJumpBoost.text = PlayerPrefs.GetInt("jumpBoost").ToString();
        cardScoreMultiplier.text = PlayerPrefs.GetInt("multiplier").ToString();
        cardScoreFreeze.text = PlayerPrefs.GetInt("freeze").ToString();
        // Every card is turned front side up so that the panel always opens showing the fronts.
        foreach (card item in cards)
        {
            item.switchToMainSide();
        }
        cardsPanel.SetActive(true);
    }

    public void switchToChests() {
        hideAllPanels();
        // For example, 40 shows "40 / 100" in red, and any value of 100 or more turns green.
        scoreInv.text = PlayerPrefs.GetInt("ScoreInv").ToString() + " / 100";
        if (PlayerPrefs.GetInt("ScoreInv") >= 100)
        {
            scoreInv.color = Color.green;
        }else
        {
            scoreInv.color = Color.red;
        }
        chestsPanel.SetActive(true);
    }
    
    public void openChest() {
        // Uses the same threshold as switchToChests; below 100 the click does nothing.
        // chest.OpenChest subtracts the 100.
        if (PlayerPrefs.GetInt("ScoreInv") >= 100)
        {
            hideAllPanels();
            chestPanel.SetActive(true);
            chest.GetComponent<chest>().OpenChest();
        }
    }

    public void switchToAchs() {
        //laden
        hideAllPanels();
        // All images are reset first, so a lower stored score hides images again. Thresholds are
        // 1, 5, 10, 50 and 100; for example, a highScore of 12 shows the first three.
        int highScore = PlayerPrefs.GetInt("highScore");

        achsImg1.SetActive(false);
        achsImg2.SetActive(false);
        achsImg3.SetActive(false);
        achsImg4.SetActive(false);
        achsImg5.SetActive(false);

        if (highScore >= 1) { achsImg1.SetActive(true); }

        if (highScore >= 5) { achsImg2.SetActive(true); }
        
        if (highScore >= 10) { achsImg3.SetActive(true); }

        if (highScore >= 50) { achsImg4.SetActive(true); }

        if (highScore >= 100) { achsImg5.SetActive(true); }

        achsPanel.SetActive(true);
    }

     public void switchToAchs1() {
        //laden
        hideAllPanels();

        // This local shadows the Text field of the same name. Thresholds are 50, 100, 200, 500 and
        // 1000 games played.
        int played = PlayerPrefs.GetInt("played");

        achsPlayImg1.SetActive(false);
        achsPlayImg2.SetActive(false);
        achsPlayImg3.SetActive(false);
        achsPlayImg4.SetActive(false);
        achsPlayImg5.SetActive(false);

        Debug.Log(played);

        if (played >= 50) { achsPlayImg1.SetActive(true); }

        if (played >= 100) { achsPlayImg2.SetActive(true); }
        
        if (played >= 200) { achsPlayImg3.SetActive(true); }

        if (played >= 500) { achsPlayImg4.SetActive(true); }

        if (played >= 1000) { achsPlayImg5.SetActive(true); }

        achs1Panel.SetActive(true);
    }

     public void switchToAchs2() {
        //laden
        hideAllPanels();

        int highScore = PlayerPrefs.GetInt("highScore");

        achsimgImg6.SetActive(false);

        Debug.Log(highScore);


        // This page has a single image, unlocked at 500.
        if (highScore >= 500) { achsimgImg6.SetActive(true); }


        achs2Panel.SetActive(true);
    }

    public void switchToChar1() {
        hideAllPanels();

        // Ricky and Matt unlock only at a stored value of exactly 1. Hypno and Mysto show progress
        // such as "7/20" until they reach 20 or 100, and then the image is shown and the text
        // becomes the name.
        int ricky = PlayerPrefs.GetInt("ricky");
        int matt = PlayerPrefs.GetInt("matt");

        int hypno = PlayerPrefs.GetInt("hypno");
        int mysto = PlayerPrefs.GetInt("mysto");

        int selectedChar = PlayerPrefs.GetInt("char");

        charRickyImg.SetActive(false);
        charMattImg.SetActive(false);
        charHypnoImg.SetActive(false);
        charMystoImg.SetActive(false);

        HypnoCoins.text = hypno.ToString() + "/20";
        MystoCoins.text = mysto.ToString() + "/100";

        if (ricky == 1) {charRickyImg.SetActive(true);}
        if (matt == 1) {charMattImg.SetActive(true);}

        if (hypno >= 20) { charHypnoImg.SetActive(true); HypnoCoins.text = "Hypno"; }
        if (mysto >= 100) { charMystoImg.SetActive(true); MystoCoins.text = "Mysto"; }

        // Only values 5 to 8 are replayed here, so a selection from the first page stays
        // untouched.
        if (selectedChar == 5) {
            sT.selectChar5();
        }else if (selectedChar == 6) {
            sT.selectChar6();
        }else if (selectedChar == 7) {
            sT.selectChar7();
        }else if (selectedChar == 8) {
            sT.selectChar8();
        }

        // The second page's marker is shown only when the selection is above 4.
        if (selectedChar > 4){
            selectImageChar1.SetActive(true);
        } else {
            selectImageChar1.SetActive(false);
        }

        char1Panel.SetActive(true);
    }

    /// <summary>
    /// Hides every panel field. Each switch method calls this first, so a newly listed panel must
    /// be added here too or it stays visible.
    /// </summary>
    public void hideAllPanels() {
        lobbyPanel.SetActive(false);
        settingsPanel.SetActive(false);
        charPanel.SetActive(false);
        mapPanel.SetActive(false);
        statsPanel.SetActive(false);
        achsPanel.SetActive(false);
        achs1Panel.SetActive(false);
        char1Panel.SetActive(false);
        achs2Panel.SetActive(false);
        achsOrCardsPanel.SetActive(false);
        cardsPanel.SetActive(false);
        chestsPanel.SetActive(false);
        chestPanel.SetActive(false);
    }
}
