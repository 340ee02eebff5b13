/*
 * Opens a fixed Facebook page through Application.OpenURL when OpenFacebookPage is called.
 */
using UnityEngine;

public class FacebookButton : MonoBehaviour
{
    public void OpenFacebookPage()
    {
        Application.OpenURL("https://www.facebook.com/ralnolix");
    }
}
