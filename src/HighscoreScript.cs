using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the stored "Highscore" (seconds) as m:ss; UIManager reads minute and second for the end
/// screen.
/// </summary>
public class HighscoreScript : MonoBehaviour
{
    public int minute;
    public int second;

    // Update is called once per frame
    void Update()
    {
        float highscore = PlayerPrefs.GetFloat("Highscore");
        minute = Mathf.FloorToInt(highscore / 60F);
        second = Mathf.FloorToInt(highscore - minute * 60);
        gameObject.GetComponent<Text>().text = string.Format("{0:0}:{1:00}", minute, second);
    }
}
