using UnityEngine;
using TMPro;

public class TapToBeginFading : MonoBehaviour
{
    public TextMeshProUGUI tapToBeginTxt;

    private float alpha;
    private float fadeSpeed = 0.5f;

    private void Awake()
    {
        tapToBeginTxt = gameObject.GetComponent<TextMeshProUGUI>();
    }

    private void FixedUpdate()
    {
        // Time.deltaTime here is the fixed timestep; at 0.5 per second, opacity is full after two
        // seconds and stays full.
        alpha = Mathf.Min(alpha + fadeSpeed * Time.deltaTime, 1f);
        Color32 color = tapToBeginTxt.color;
        color.a = (byte)(alpha * 255);
        tapToBeginTxt.color = color;

    }
}
