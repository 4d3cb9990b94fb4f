using UnityEngine;

/// <summary>
/// Ground check for the character, plus vertical camera stepping that follows it.
/// </summary>
public class onChar : MonoBehaviour
{   
    [SerializeField] float magnitudeOffSet = 1f;

    private BoxCollider2D bC;

    [SerializeField]
    private LayerMask pLayerMask;
    [SerializeField]
    private Camera mainCam;

    //Covered

    // Start is called before the first frame update
    void Start()
    {
        bC = GetComponent<BoxCollider2D>();
    }

    public bool isGrounded()
    {
        // Casts the collider's own box 0.1 units down against pLayerMask. Any hit counts as
        // grounded.
        RaycastHit2D raycastHit = Physics2D.BoxCast(bC.bounds.center, bC.bounds.size, 0f, Vector2.down, .1f, pLayerMask);
        return raycastHit.collider != null;
    }

    private void Update()
    {
        // Above 60% of screen height, the camera moves up one step every frame until the character
        // drops below that line.
        if (mainCam.WorldToScreenPoint(transform.position).y > Screen.height * 0.6f) // Wenn man in den oberen 40 Prozent vom Bildschirm ist -> geh eine Ebene hoch
        {
            mainCam.transform.position += new Vector3(0, magnitudeOffSet, 0);
        }
        // The downward step is 3.5 times larger, and the camera never goes below y = 0.
        if (mainCam.WorldToScreenPoint(transform.position).y < Screen.height * 0.3f && mainCam.transform.position.y > 0) // Wenn man in den unteren 30 % vom Bildschirm ist -> geh eine Ebene runter
        {
            mainCam.transform.position -= new Vector3(0, magnitudeOffSet * 3.5f, 0);
        }
    }
}
