/*
 * Switches the in-game UI between a play, a pause and an end panel, and sets Time.timeScale to 0
 * or 1 so the game freezes or resumes with the panel. Each switch hides all three panels first, so
 * exactly one is visible afterwards. The end screen reads the score from the generator component
 * and the collected text from the loadMapChar component on the same GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GamePanelSwitcher : MonoBehaviour
{
    [SerializeField] private GameObject pausePanel;
    [SerializeField] private GameObject gamePanel;
    [SerializeField] private GameObject endPanel;
    [SerializeField] private Text score;
    [SerializeField] private Text bonusScore;
    [SerializeField] private Text collection;
    private generator Gen;
    private loadMapChar loader;
    
    void Start()
    {
        hideAllPanels();
        gamePanel.SetActive(true);
        Time.timeScale = 1;
        // Gen and loader are only looked up here, so switchToEnd must not run before Start.
        Gen = GetComponent<generator>();
        loader = GetComponent<loadMapChar>();
    }

    public void switchToPause() {
        hideAllPanels();
        pausePanel.SetActive(true);
        Time.timeScale = 0;
    }

    public void switchToGame() {
        hideAllPanels();
        gamePanel.SetActive(true);
        Time.timeScale = 1;
    }

    public void switchToEnd(int bonusScoreInt) {
        hideAllPanels();
        endPanel.SetActive(true);
        Time.timeScale = 0;
        score.text = Gen.score.ToString();
        // A bonus of zero or less clears the text instead of showing "+0".
        if (bonusScoreInt > 0) {
            bonusScore.text = "+" + bonusScoreInt.ToString();
        }else {
            bonusScore.text = "";
        }
        collection.text = loader.collected;
    }

    public void reOpen() {
        // Reloads the scene at build index 1, which also starts a fresh run because Start sets
        // timeScale back to 1.
        SceneManager.LoadScene(1);
    }

    public void hideAllPanels() {
        pausePanel.SetActive(false);
        gamePanel.SetActive(false);
        endPanel.SetActive(false);
    }
}
