/*
 * Opens a fixed store listing page through Application.OpenURL when OpenAppRatePage is called.
 */
using UnityEngine;

public class RateButton : MonoBehaviour
{
    public void OpenAppRatePage(){
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.Ralnolix.TapTapSwipe");
    }    
}
