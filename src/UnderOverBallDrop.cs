/*
 * When the player enters this trigger on an object tagged Under or Over, it is moved to this
 * object's x position and given a straight downward velocity of 5.
 */
using UnityEngine;

public class UnderOverBallDrop : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (gameObject.tag == "Under" || gameObject.tag == "Over")
            {
                other.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -5);
                other.gameObject.transform.position = new Vector2(gameObject.transform.position.x, other.gameObject.transform.position.y);
            }
        }
    }
}
