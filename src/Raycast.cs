/*
 * Detects each frame whether the player stands on this box and which box lies to its right, and
 * passes a combined tag string to the player's PlayerJumper. An upward ray, with a length chosen
 * by the box's tag, sets playerIsOnBox. Only while that is true does a rightward ray build
 * onBoxToBox from this box's tag and the hit collider's tag. Both rays start from sourceRay, a
 * point just below the box's position.
 */
using UnityEngine;

public class Raycast : MonoBehaviour
{
    private float rightRayDistance;
    private float upRayDistance;
    private Vector2 sourceRay;
    private float smallBoxUpDistance;
    private float mediumBoxUpDistance;
    private float largeBoxUpDistance;
    public bool playerIsOnBox;
    public string onBoxToBox;

    // Use this for initialization
    void Start()
    {
        rightRayDistance = 1.3f;
        UpRayDistance();
        playerIsOnBox = false;
    }

    // Update is called once per frame
    void Update()
    {
        // The order matters: CastRayUp hands the player the onBoxToBox built by the previous
        // frame's CastRayRight. Both rays also use the origin set by the previous frame's
        // SourceRayOrigin, so on the first frame they start from the default (0,0).
        CastRayUp();
        CastRayRight();
        SourceRayOrigin();
    }

    private void SourceRayOrigin()
    {
        if (gameObject.tag == "Large")
        {
            sourceRay = new Vector2(transform.position.x, transform.position.y - 1);
        }
        else
        {
            sourceRay = new Vector2(transform.position.x, transform.position.y - 0.3f);
        }
        
    }

    private void UpRayDistance()
    {
        if (gameObject.tag == "Small")
        {
            upRayDistance = 0.8f;
        }
        else if (gameObject.tag == "Medium")
        {
            upRayDistance = 1.22f;
        }

        else if (gameObject.tag == "Large")
        {
            upRayDistance = 2.85f;
        }
        else
        {
            upRayDistance = 2.2f;
        }
    }

    void CastRayRight()
    {
        if (playerIsOnBox == true)
        {
            Debug.DrawRay(sourceRay, transform.right * rightRayDistance, Color.green);

            RaycastHit2D hitRight = Physics2D.Raycast(sourceRay, Vector2.right, rightRayDistance, LayerMask.GetMask("BoxAndPlayerLayer"));

            if (hitRight == true && hitRight.collider != null && playerIsOnBox == true)
            {
                // For example, a box tagged Small whose right ray hits a collider tagged Large
                // yields SmallToLarge.
                onBoxToBox = gameObject.tag + "To" + hitRight.collider.tag;
            }
            else
            {
                onBoxToBox = string.Empty;
            }
        }

    }


    void CastRayUp()
    {
        Debug.DrawRay(sourceRay, transform.up * upRayDistance, Color.green);

        RaycastHit2D hitUp = Physics2D.Raycast(sourceRay, Vector2.up, upRayDistance, LayerMask.GetMask("BoxAndPlayerLayer"));

        if (hitUp == true && hitUp.collider != null && hitUp.collider.tag == "Player")
        {
            playerIsOnBox = true;
            hitUp.collider.gameObject.GetComponent<PlayerJumper>().playerOnBoxToBox = onBoxToBox;
        }
        else
        {
            playerIsOnBox = false;
            onBoxToBox = string.Empty;
        }
    }
}
