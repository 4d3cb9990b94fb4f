using UnityEngine;

/// <summary>
/// Same bobbing range as translateFromToFrom, but it starts moving up from its start point.
/// </summary>
public class translateFromToFromReverse : MonoBehaviour
{   
    private float FirstPostionY;
    private float SecondPostionY;
    private float speed;
    private bool up;

    // Start is called before the first frame update
    void Awake()
    {
        FirstPostionY = this.gameObject.transform.position.y; //IMPORTANT TO HAVE THE FIRST POINT AS THE ORIGINAL POINT
        SecondPostionY = FirstPostionY - 10;
        speed = 30;
        up = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Only above the start does it turn down, so the first move from the start is upward.
        if (this.gameObject.transform.position.y > FirstPostionY)
        {
            up = false;
        }
        if (this.gameObject.transform.position.y <= SecondPostionY)
        {
            up = true;
        }
        if (up)
        {
            this.gameObject.transform.Translate(Vector2.up * speed * Time.deltaTime);
        }
        else
        {
            this.gameObject.transform.Translate(-Vector2.up * speed * Time.deltaTime);
        }
    }
}
