/*
 * Sets pausing when the pointer enters the collider; nothing here resets it.
 */
using UnityEngine;

public class onPauseButton : MonoBehaviour
{   
    public bool pausing;

    private void OnMouseEnter()
    {
        pausing = true;
    }
}
