using UnityEngine;

/// <summary>
/// Shop toggle for the double jump.
/// </summary>
public class doubleJump : MonoBehaviour
{

    /// <summary>
    /// true stores 0 (on) and false stores 1 (off). charControler reads this stored value only in
    /// its Start.
    /// </summary>
    public void changeDoubleJump(bool newValue)
    {
        if (newValue) //If the newValue 1 -> you want to active Double Jumping
        {
            PlayerPrefs.SetInt("doubleJumping", 0);
            Debug.Log("dJV: 0");
        }
        else
        {
            PlayerPrefs.SetInt("doubleJumping", 1);
            Debug.Log("dJV: 1");
        }
    }
}
