/*
 * Cycles a Text colour through yellow, green, cyan and red, changing every half second after a 0.1
 * second delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class logoColor : MonoBehaviour
{   
    public int interval = 1; // Needs to be set to 1

    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("repeatingColor", 0.1f, 0.5f);
    }

    void repeatingColor()
    {
        interval++;
        // Example: interval 4 steps to 5, wraps to 1 and shows red; starting from 1, the first
        // colour shown is yellow.
        if (interval == 5)
        {
            interval = 1;
        }
        if (interval == 1)
        {
            GetComponent<Text>().color = Color.red;
        }
        else if(interval == 2)
        {
            GetComponent<Text>().color = Color.yellow;
        }
        else if (interval == 3)
        {
            GetComponent<Text>().color = Color.green;
        }
        else if (interval == 4)
        {
            GetComponent<Text>().color = Color.cyan;
        }
    }
}
