/*
 * Waits for the first input, a touch that ends or the right arrow key. It then makes the player's
 * body dynamic, shows the score and instruction canvas, and hides this start object.
 */
using UnityEngine;

public class TapToBegin : MonoBehaviour
{
    public GameObject scoreObj, player, instructionWordsCanvas;

	void Update () {
        FirstTapTOUCH();
        FirstTapKeyboard();
    }

    private void FirstTap()
    {
        player.GetComponent<Rigidbody2D>().isKinematic = false;
        scoreObj.SetActive(true);
        // Disabling this object stops its Update from the next frame on, which ends the wait for a
        // first input.
        gameObject.SetActive(false);
        instructionWordsCanvas.SetActive(true);
    }

    private void FirstTapTOUCH()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);

            switch (touch.phase)
            {
                case TouchPhase.Ended:
                    FirstTap();
                    break;
            }
        }

    }

    private void FirstTapKeyboard()
    {
        if (Input.GetKeyDown("right"))
        {
            FirstTap();
        }
    }


}
