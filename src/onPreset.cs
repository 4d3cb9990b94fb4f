/*
 * Holds per-preset x thresholds that generator reads to hand over and recycle presets.
 */
using UnityEngine;

public class onPreset : MonoBehaviour
{   
    public float xCoordToSendNew = 2;
    public float xCoordToReset = -15.6f;
    public float xCoordToResetTo = 20.54f;
}
