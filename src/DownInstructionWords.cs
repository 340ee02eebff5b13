/*
 * Shows the swipe-down hint and hides the tap and swipe-up hints while the player touches this
 * collider, then hides all three hints when a collision ends.
 */
using UnityEngine;

public class DownInstructionWords : MonoBehaviour
{
    public GameObject tapWord;
    public GameObject swipeUpWord;
    public GameObject swipeDownWord;

    void OnCollisionEnter2D(Collision2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            ActivateSwipeDownWord();
        }
    }

    /// <summary>
    /// The tag is not checked here, so any object leaving contact clears the hints.
    /// </summary>
    void OnCollisionExit2D(Collision2D other)
    {
        DeactivateAll();
    }

    void ActivateSwipeDownWord()
    {
        swipeDownWord.SetActive(true);
        swipeUpWord.SetActive(false);
        tapWord.SetActive(false);
    }

    void DeactivateAll()
    {
        swipeDownWord.SetActive(false);
        swipeUpWord.SetActive(false);
        tapWord.SetActive(false);
    }
}
