/*
 * Reloads the level scene and, on every sixth reload counted across sessions in PlayerPrefs, shows
 * an interstitial ad first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Reseter : MonoBehaviour
{
    public GameObject mainCamera;
    private AdDisplay adDisplay;
    private int fullScreenAdCounter;

    // Use this for initialization
    void Start()
    {
        adDisplay = mainCamera.GetComponent<AdDisplay>();
        fullScreenAdCounter = PlayerPrefs.GetInt("interstitialAdCounter", 0);
    }

    public void ResetLevel()
    {
        // The count is read only in Start, and reloading the scene creates this object again, so
        // each reset sees the value the previous reset stored.
        if (fullScreenAdCounter >= 5)
        {
            PlayerPrefs.SetInt("interstitialAdCounter", 0);
            adDisplay.ShowInterstitial();
            SceneManager.LoadScene("level");
        }
        else
        {
            PlayerPrefs.SetInt("interstitialAdCounter", fullScreenAdCounter + 1);
            SceneManager.LoadScene("level");
        }



    }
}
