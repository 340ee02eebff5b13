/*
 * Shows only the swipe-up hint while the player collides with this object, and hides all three
 * hints when any collider stops touching it.
 */
using UnityEngine;

public class UpInstructionWords : MonoBehaviour
{
    public GameObject tapWord, swipeUpWord, swipeDownWord;


    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            ActivateSwipeUpWord();
        }
    }

    /// <summary>
    /// Exit skips the Player tag check, so any object leaving contact clears the hints.
    /// </summary>
    private void OnCollisionExit2D(Collision2D other)
    {
        DeactivateAll();
    }

    private void ActivateSwipeUpWord()
    {
        swipeDownWord.SetActive(false);
        swipeUpWord.SetActive(true);
        tapWord.SetActive(false);
    }

    private void DeactivateAll()
    {
        swipeDownWord.SetActive(false);
        swipeUpWord.SetActive(false);
        tapWord.SetActive(false);
    }
}
