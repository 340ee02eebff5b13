/*
 * Shows the current score and keeps a stored high score, refreshing both every frame from
 * playersScore, which PlayerJumper writes.
 */
using UnityEngine;
using TMPro;

public class Points : MonoBehaviour
{
    void Start(){
        playersScore = 0;
    }

    void Update(){
        scoreDisplay.text = playersScore.ToString();
        endScoreDisplay.text = playersScore.ToString();
        // The best score is stored in PlayerPrefs under HighScore, defaulting to 0, and is saved
        // on each new best. Example: with 5 stored and a score of 6, it saves 6, and the next
        // frame shows the stored 6.
        if(playersScore > PlayerPrefs.GetInt("HighScore", 0)){
            endHighScoreDisplay.text = playersScore.ToString();
            PlayerPrefs.SetInt("HighScore", playersScore);
        } else {
            endHighScoreDisplay.text = PlayerPrefs.GetInt("HighScore", 0).ToString();
        }
    }

    public int playersScore;
    public TextMeshProUGUI scoreDisplay;
    public TextMeshProUGUI endHighScoreDisplay;
    public TextMeshProUGUI endScoreDisplay;
}
