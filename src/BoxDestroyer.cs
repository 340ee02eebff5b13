/*
 * Deactivates any object tagged Small, Medium or Large that enters this trigger, first setting its
 * material alpha back to 1 so the object is opaque if it is shown again.
 */
using UnityEngine;

public class BoxDestroyer : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Small" | other.gameObject.tag == "Medium" | other.gameObject.tag == "Large")
        {
            Color newColour = other.GetComponent<Renderer>().material.color;
            newColour.a = 1f;
            other.GetComponent<Renderer>().material.color = newColour;
            other.gameObject.SetActive(false);
        }
    }
}
