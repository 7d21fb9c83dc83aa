using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public GameObject EndPlayerTime;
    public GameObject EndBestTime;
    public GameObject EndUI;
    public GameObject Timer;
    public GameObject Highscore;

    // Start is called before the first frame update
    void Start()
    {
        EndUI.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void GoalReached()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        EndUI.SetActive(true);
        EndPlayerTime.GetComponent<Text>().text = string.Format("{0:0}:{1:00}", Timer.GetComponent<Timer>().minutes, Timer.GetComponent<Timer>().seconds);
        // With no stored score any run time beats it, so the first run is a new highscore.
        if (Timer.GetComponent<Timer>().PlayerTime < PlayerPrefs.GetFloat("Highscore", float.MaxValue))
        {
            EndBestTime.GetComponent<Text>().text = "New Highscore!";
            PlayerPrefs.SetFloat("Highscore", Timer.GetComponent<Timer>().PlayerTime);
        }
        else
        {
            // Shows the best time from HighscoreScript rather than the value just compared.
            EndBestTime.GetComponent<Text>().text = string.Format("{0:0}:{1:00}", Highscore.GetComponent<HighscoreScript>().minute, Highscore.GetComponent<HighscoreScript>().second);
        }
    }
}
