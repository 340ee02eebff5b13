/*
 * Loads the scene named level, replacing the current scene, when PlayLevel is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class PressPlay : MonoBehaviour
{   
    public void PlayLevel(){
        SceneManager.LoadScene("level");
    }
}
