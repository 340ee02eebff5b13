using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDeath : MonoBehaviour
{
    public GameObject endScoreMenu;
    private void Start()
    {
        //Finding the end score menu
        endScoreMenu = GameObject.FindGameObjectWithTag("EndScoreCanvas");
    }

    /// <summary>
    /// Runs on this object; the player's components are reached through the collision.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            //Stop the player from falling, Stop the player from being rendered, and stop script
            other.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            other.gameObject.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            // Kinematic, zero velocity and asleep, so the body stays where it hit.
            other.gameObject.GetComponent<Rigidbody2D>().Sleep();

            other.gameObject.GetComponent<Renderer>().enabled = false;
            other.gameObject.GetComponent<PlayerJumper>().enabled = false;

            //Play death sound
            PlayDeathSound();

            //Here we are activating the smoke and dust cloud
            other.gameObject.transform.GetChild(0).gameObject.SetActive(true);


            //Make score screen delay so its not instant
            StartCoroutine(StartEndScoreScreen());
        }
    }

    IEnumerator StartEndScoreScreen()
    {
        yield return new WaitForSeconds(1.5f);
        // Shows the first child of the canvas found by tag in Start, 1.5 seconds after death.
        endScoreMenu.transform.GetChild(0).gameObject.SetActive(true);
    }

    //Function that plays death sound
    void PlayDeathSound()
    {
        //Stop the deafult sound of the AC, and instead play the deaht sound, to which we have assigned to the AC
        gameObject.GetComponent<AudioSource>().Stop();
        // Stopping first makes Play restart the clip from its beginning.
        gameObject.GetComponent<AudioSource>().Play();
    }
}
