/*
 * Counts elapsed play time while active and shows it as minutes and seconds on the Text component
 * of this same object. SetTimer turns counting on or off. The count is zeroed only on the first
 * activation, so after a stop it carries on from its old value if switched on again.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public GameObject Highscore;
    public bool TimerActive;
    public bool TimerPaused;
    public bool TimerStarted;
    public float PlayerTime; 
    float TimeWhenStopped;
    public int minutes;
    public int seconds;

    void Start()
    {
        TimerActive = false;
        TimerPaused = false;
        TimerStarted = false;
        gameObject.GetComponent<Text>().text = "0:00";
    }
    void Update()
    {
        if (TimerActive == true)
        {
            if(TimerStarted == false)
            {
                PlayerTime = Time.time - Time.time;
                TimerStarted = true;
            }

            PlayerTime = (PlayerTime + Time.deltaTime);

            minutes = Mathf.FloorToInt(PlayerTime / 60F);
            seconds = Mathf.FloorToInt(PlayerTime - minutes * 60);

            gameObject.GetComponent<Text>().text = string.Format("{0:0}:{1:00}", minutes, seconds);
        }
    }
    public void SetTimer(bool onOff)
    {
        TimerActive = onOff;
        if (onOff == false)
        {
            TimeWhenStopped = Time.time;
            TimerPaused = true;
        }
    }
}
