/*
 * Sets a one-time unlock when the Player touches it, and switches itself off at Start if the
 * unlock is already stored or fewer than 150 games have been played.
 */
using UnityEngine;

public class RickyCoin : MonoBehaviour
{   
    //Alles beim Scene start holen (Millisekunden only Pog)
    [SerializeField] private GameObject mainCam;

    private loadMapChar loader;

    // Start is called before the first frame update
    void Start()
    {
        loader = mainCam.GetComponent<loadMapChar>();
        
        int playedTheGame = PlayerPrefs.GetInt("ricky");

        int amountPlayed = PlayerPrefs.GetInt("played");

        if(playedTheGame == 1 || amountPlayed < 150)
        {
            this.gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            Debug.Log("RICKYYY");
            PlayerPrefs.SetInt("ricky", 1);
            loader.collected = loader.collected + "+ Ricky Freigeschaltet \n";
            // Deactivating the object stops further triggers, so the unlock text is appended once
            // per scene.
            this.gameObject.SetActive(false);
        }
    }
}
