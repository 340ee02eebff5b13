using UnityEngine;

public class MakeTransparent : MonoBehaviour
{
    public GameObject player;
    public bool startTrans;
    /// <summary>
    /// Alpha units per second, so an opaque box fades out in about half a second.
    /// </summary>
    private float transparentFadeSpeed = 2f;

    void Update()
    {
        if (startTrans)
        {
            BoxTransparency();
        }
    }


    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            startTrans = true;
            //We get the player gameobject, so we can change the player's bool that is dependent on a box staying ontop of him
            player = other.gameObject;
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        startTrans = false;
    }

    void BoxTransparency()
    {
        Color newColour = gameObject.GetComponent<Renderer>().material.color;
        newColour.a -= transparentFadeSpeed * Time.deltaTime;

        gameObject.GetComponent<Renderer>().material.color = newColour;

        // Alpha is restored to 1 before deactivation so the pooled box comes back opaque.
        if(newColour.a <= 0)
        {
            //Player cant jump because there is no platform to jump on!
            player.GetComponent<PlayerJumper>().canJump = false;
            startTrans = false;
            newColour.a = 1f;
            gameObject.GetComponent<Renderer>().material.color = newColour;
            gameObject.SetActive(false);
        }
    }
}
