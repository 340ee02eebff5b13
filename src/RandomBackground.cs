/*
 * Picks one of seven sprites at random when the object starts and shows it on the object's
 * SpriteRenderer.
 */
using UnityEngine;

public class RandomBackground : MonoBehaviour
{         
    void Start(){        
        // The integer Random.Range excludes its upper bound, so this yields 1 through 7, each
        // equally likely. Adding a background means raising 8 and adding a branch and a field.
        randomBackgroundNumber = Random.Range(1,8);
        if(randomBackgroundNumber == 1){
            gameObject.GetComponent<SpriteRenderer>().sprite = Background1;
        } else if (randomBackgroundNumber == 2) {            
            gameObject.GetComponent<SpriteRenderer>().sprite = Background2;
        } else if (randomBackgroundNumber == 3) {            
            gameObject.GetComponent<SpriteRenderer>().sprite = Background3;
        }  else if (randomBackgroundNumber == 4) {            
            gameObject.GetComponent<SpriteRenderer>().sprite = Background4;
        }  else if (randomBackgroundNumber == 5) {            
            gameObject.GetComponent<SpriteRenderer>().sprite = Background5;
        }  else if (randomBackgroundNumber == 6) {            
            gameObject.GetComponent<SpriteRenderer>().sprite = Background6;
        }  else if (randomBackgroundNumber == 7) {            
            gameObject.GetComponent<SpriteRenderer>().sprite = Background7;
        }
    }

    public Sprite Background1;
    public Sprite Background2;
    public Sprite Background3;
    public Sprite Background4;
    public Sprite Background5;
    public Sprite Background6;
    public Sprite Background7;

    private int randomBackgroundNumber;
}
