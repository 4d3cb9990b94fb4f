/*
 * Scales the object uniformly to newSizePerc while a pointer presses it, and back to oldSizePerc
 * on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonBeauty : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float newSizePerc = 0.8f; // your percentage (1f = 100%)
    public float oldSizePerc = 1f;

    public void OnPointerDown(PointerEventData eventData)
    {
        // Sets an absolute scale, so any scale the object had before is replaced rather than
        // multiplied.
        transform.localScale = new Vector3(newSizePerc, newSizePerc, newSizePerc);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        transform.localScale = new Vector3(oldSizePerc,oldSizePerc, oldSizePerc);
    }
}
