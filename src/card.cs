/*
 * Shows one side of a card at a time. switchCardSide flips between the front image and the
 * backside image, deciding by whether the front is active, and switchToMainSide forces the front,
 * as LobbyPanelSwitcher.switchToCards does for every card.
 */
using UnityEngine;
using UnityEngine.UI;

public class card : MonoBehaviour
{
    [SerializeField] private Image cardImg;
    [SerializeField] private Image cardBacksideImg;

    public void switchCardSide()
    {
        // The front's activeSelf alone decides the flip, so the two images stay opposite after any
        // call.
        if (cardImg.gameObject.activeSelf)
        {
            cardBacksideImg.gameObject.SetActive(true);
            cardImg.gameObject.SetActive(false);
        }else
        {
            cardBacksideImg.gameObject.SetActive(false);
            cardImg.gameObject.SetActive(true);
        }
    }

    public void switchToMainSide()
    {
        cardBacksideImg.gameObject.SetActive(false);
        cardImg.gameObject.SetActive(true);
    }
}
