using UnityEngine;

/// <summary>
/// Marks that the app has been started at least once. The key stays 1 from then on.
/// </summary>
public class StartUp : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (PlayerPrefs.GetInt("firstTime") != 1)
        {
            PlayerPrefs.SetInt("firstTime", 1);
        }
    }
}
