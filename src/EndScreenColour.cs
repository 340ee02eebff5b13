/*
 * Hides the score display and tints this UI Image with a random light colour at alpha 0.76 when it
 * starts. Each of the six schemes fixes one channel at 1, one at 0.39 and takes the third from a
 * random value.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndScreenColour : MonoBehaviour
{
    public GameObject scoreDiplayObj;

    private float colourR;
    private float colourG;
    private float colourB;
    private int whichColour;

    void Start()
    {
        //We deactivate teh score text display, so it doesnt look odd when were changing colours
        scoreDiplayObj.SetActive(false);

        // Each value lies between 0.39 and 1, and only the one channel the chosen branch needs is
        // used.
        colourR = Random.Range(0.39f, 1f);
        colourG = Random.Range(0.39f, 1f);
        colourB = Random.Range(0.39f, 1f);

        // Integer Random.Range excludes its upper bound, so whichColour is 1 to 6 and one branch
        // always runs; for example, 4 gives (0.39, 1, colourB).
        whichColour = Random.Range(1, 7);
        if(whichColour == 1)
        {
            gameObject.GetComponent<Image>().color = new Color(1f, 0.39f, colourB, 0.76f);
        }

        else if (whichColour == 2)
        {
            gameObject.GetComponent<Image>().color = new Color(colourR, 0.39f, 1f, 0.76f);
        }

        else if (whichColour == 3)
        {
            gameObject.GetComponent<Image>().color = new Color(0.39f, colourG, 1f, 0.76f);
        }

        else if (whichColour == 4)
        {
            gameObject.GetComponent<Image>().color = new Color(0.39f, 1f, colourB, 0.76f);
        }

        else if (whichColour == 5)
        {
            gameObject.GetComponent<Image>().color = new Color(colourR, 1f, 0.39f, 0.76f);
        }
        else if (whichColour == 6)
        {
            gameObject.GetComponent<Image>().color = new Color(1f, colourG, 0.39f, 0.76f);
        }
    }
}
