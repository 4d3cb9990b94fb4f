using UnityEngine;

/// <summary>
/// Bobs the object between its start y and 10 units below at 30 units per second, moving down
/// first.
/// </summary>
public class translateFromToFrom : MonoBehaviour
{
    private float FirstPostionY;
    private float SecondPostionY;
    private float speed;
    private bool up;
    private bool firstFrame;
   

    // Start is called before the first frame update
    void Awake()
    {
        // Awake captures the position before any other script's Start can move it.
        FirstPostionY = this.gameObject.transform.position.y; //IMPORTANT TO HAVE THE FIRST POINT AS THE ORIGINAL POINT
        SecondPostionY = FirstPostionY - 10;
        Debug.Log("First: " + FirstPostionY.ToString());
        Debug.Log("Second: " + SecondPostionY.ToString());
        speed = 30;
        up = true;
    }

    // Update is called once per frame
    void Update()
    {
        // At start y is equal to the top, so the first move is downward.
        if (this.gameObject.transform.position.y >= FirstPostionY)
        {
            up = false;
        }
        // Overshoot past either bound is not clamped. The next frame simply reverses direction.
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
