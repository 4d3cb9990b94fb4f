/*
 * Loads a scene by build index 0 or 1 and resets Time.timeScale to 1.
 */
using UnityEngine;

public class sceneSwitcher : MonoBehaviour
{
    public void switchToLobby()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Time.timeScale = 1;
    }

    public void switchToGame()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(1);
        Time.timeScale = 1;
    }
}
