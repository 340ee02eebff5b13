/*
 * Places the next box in a row of boxes whenever stepCount becomes 1 or more. The field is public,
 * and this class only resets it. At Start, 17 inactive copies of each of the small, medium and
 * large prefabs are created. Each trigger picks a random size and reuses the first inactive box of
 * that size. The box goes 1.5 units right of the last one, at a height that depends on its size.
 */
using System.Collections.Generic;
using UnityEngine;

public class InstantiateNextBox : MonoBehaviour
{
    public int stepCount;
    /// <summary>
    /// Holds the x of the last placed box, so the first box lands at 10.5, then 12, and so on.
    /// </summary>
    private float lastBoxPos = 9f;
    private int whichBox;

    //We use object pooling to pool small, medium and large boxes.
    public GameObject smallBox;
    List<GameObject> smallBoxes;

    public GameObject mediumBox;
    List<GameObject> mediumBoxes;

    public GameObject largeBox;
    List<GameObject> largeBoxes;

    /// <summary>
    /// The pools never grow, so if all 17 boxes of the chosen size are active, no box is placed and
    /// lastBoxPos stays the same.
    /// </summary>
    int pooledAmount = 17;

    void Start()
    {
        InstantiatePoolsOfBoxes();
    }
    private void Update()
    {
        // Several increments before this frame still produce only one box, because the count is
        // reset to 0 instead of being decremented.
        if(stepCount >= 1)
        {
            WhichBoxNext();
            stepCount = 0;
        }
    }

    void InstantiatePoolsOfBoxes()
    {
        smallBoxes = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject smBox = Instantiate(smallBox);
            smBox.SetActive(false);
            smallBoxes.Add(smBox);
        }

        mediumBoxes = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject mdBox = Instantiate(mediumBox);
            mdBox.SetActive(false);
            mediumBoxes.Add(mdBox);
        }

        largeBoxes = new List<GameObject>();
        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject lgBox = Instantiate(largeBox);
            lgBox.SetActive(false);
            largeBoxes.Add(lgBox);
        }
    }

    void WhichBoxNext()
    {
        // Integer Random.Range excludes 4, so each size has an equal one-in-three chance.
        whichBox = Random.Range(1, 4);
        if (whichBox == 1)
        {
            for (int i = 0; i < smallBoxes.Count; i++)
            {
                if (!smallBoxes[i].activeInHierarchy)
                {
                    // The y position depends on the size: -4.45 for small, -4 for medium and -3.1
                    // for large. The x position always advances by 1.5.
                    smallBoxes[i].transform.position = new Vector2(lastBoxPos + 1.5f, -4.45f);
                    smallBoxes[i].SetActive(true);
                    lastBoxPos = smallBoxes[i].transform.position.x;
                    break;
                }
            }
        }

        else if (whichBox == 2)
        {
            for(int i=0; i < mediumBoxes.Count; i++)
            {
                if (!mediumBoxes[i].activeInHierarchy)
                {
                    mediumBoxes[i].transform.position = new Vector2(lastBoxPos + 1.5f, -4f);
                    mediumBoxes[i].SetActive(true);
                    lastBoxPos = mediumBoxes[i].transform.position.x;
                    // Stopping at the first inactive box makes each call activate at most one box.
                    break;
                }
            }
        }

        else if (whichBox == 3)
        {
            for (int i = 0; i < largeBoxes.Count; i++)
            {
                if (!largeBoxes[i].activeInHierarchy)
                {
                    largeBoxes[i].transform.position = new Vector2(lastBoxPos + 1.5f, -3.1f);
                    largeBoxes[i].SetActive(true);
                    lastBoxPos = largeBoxes[i].transform.position.x;
                    break;
                }
            }
        }
    }
}
