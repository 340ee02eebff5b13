/*
 * Shows only the tap hint while the player collides with this object, and hides all three hints
 * when any collider stops touching it.
 */
using UnityEngine;

public class TapInscructionWords : MonoBehaviour
{
    public GameObject tapWord, swipeUpWord, swipeDownWord;

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            ActivateTapWord();
        }
    }

    /// <summary>
    /// Exit does not check the Player tag, so any object leaving contact clears the hints.
    /// </summary>
    private void OnCollisionExit2D(Collision2D other)
    {
        DeactivateAll();
    }

    private void ActivateTapWord()
    {
        swipeDownWord.SetActive(false);
        swipeUpWord.SetActive(false);
        tapWord.SetActive(true);
    }

    private void DeactivateAll()
    {
        swipeDownWord.SetActive(false);
        swipeUpWord.SetActive(false);
        tapWord.SetActive(false);
    }

}
