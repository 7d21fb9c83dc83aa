/*
 * A trigger volume that starts or stops the run timer when something tagged Player, or a collider
 * whose direct parent is tagged Player, enters it.
 */
using UnityEngine;

public class TimerStartAndStop : MonoBehaviour
{
    public bool TriggerStartsTimer;
    public GameObject Timer;
    public GameObject UIManager;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player" || (other.transform.parent != null && other.transform.parent.tag == "Player"))
        {
            if (TriggerStartsTimer == true)
            {
            Timer.GetComponent<Timer>().SetTimer(true);
            }
            else
            {
            // The timer stops before GoalReached runs, so the minutes and seconds it reads no
            // longer change.
            Timer.GetComponent<Timer>().SetTimer(false);
            UIManager.GetComponent<UIManager>().GoalReached();
            }
        }
    }
}
