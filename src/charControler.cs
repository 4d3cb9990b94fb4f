using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives jumping for the character object taken from loadMapChar: a normal jump from the ground,
/// then an optional second jump in the air.
/// </summary>
public class charControler : MonoBehaviour
{   
    [SerializeField] private GameObject pauseButton;
    [SerializeField] private float jumpHeight;
    [SerializeField] private int rotationSpeed;

    [Header("Not Settings")]
    public bool jumpable = true;

    //Covered
    private GameObject charChar;
    private Rigidbody2D rb;
    private loadMapChar loader;

    //RotationSection
    private bool rotate;
    private int rotation;

    //JumpBoostSecion

    //High jump
    private int highJumpCard;
    private bool doubleJumped;
    private bool waitedForDJ;
    private bool touchingStopped;

    //Double Jump
    private int doubleJumpingEnabled;



    // Start is called before the first frame update
    void Start()
    {
        // Stored jump-boost level. The double jump needs at least 1, and the value also scales the
        // double-jump velocity.
        highJumpCard = PlayerPrefs.GetInt("jumpBoost");
        //Double Jump
        doubleJumpingEnabled = PlayerPrefs.GetInt("doubleJumping", 0); // 0 - Wenn ich will, False - Wenn ich nicht will 1

        loader = GetComponent<loadMapChar>();
        charChar = loader.charChar;
        // The Rigidbody belongs to the spawned character, not to this object, so loadMapChar must
        // set charChar before this Start runs.
        rb = charChar.GetComponent<Rigidbody2D>();

        //Double Jump
        doubleJumped = false;
        // Starts true so the first press after load is not treated as a held touch.
        touchingStopped = true;
    }

    /// <summary>
    /// Input is polled in FixedUpdate, so one press can span several physics steps. touchingStopped
    /// and waitedForDJ keep a held press from firing the double jump straight away.
    /// </summary>
    private void FixedUpdate()
    {
        if ((Input.touchCount > 0 || Input.GetKey(KeyCode.Space)) && jumpable)
        {
            if (rb.GetComponent<onChar>().isGrounded()) //If is grounded -> do normal jump
            {
                // Velocity is set rather than added, so every ground jump reaches the same height
                // whatever the fall speed was.
                rb.velocity = Vector2.up * jumpHeight;
                doubleJumped = false;
                waitedForDJ = false;
                touchingStopped = false;

                // The double jump is allowed only after this short delay, so the frames right
                // after lift-off, while the box may still count as grounded, cannot use it.
                StartCoroutine(waitAfterFirstJump());
            }
            else if (highJumpCard >= 1 && !doubleJumped && waitedForDJ && touchingStopped && doubleJumpingEnabled == 0) //If has highJumpCard -> do double jump (nur wenn sich der Spieler auch dafür investiert hat)
            {
                // Example: jumpHeight 10 and card 5 give 5 * (10 * 0.25) = 12.5 upward. A larger
                // jumpHeight makes this jump stronger.
                rb.velocity = Vector2.up * highJumpCard * (jumpHeight * 0.25f);
                doubleJumped = true;
                touchingStopped = false;
            }
        }
        else
        {
            // Any frame without input re-arms the double jump, so the player must release and
            // press again.
            touchingStopped = true;
        }
    }

    IEnumerator waitAfterFirstJump()
    {
        yield return new WaitForSeconds(0.05f);
        waitedForDJ = true;
    }
}
