using UnityEngine;

/// <summary>
/// Checkpoint: the first time the player enters the trigger it becomes the GameManager's respawn
/// point.
/// </summary>
public class RespawnPointScript : MonoBehaviour
{
    GameObject GameManager;
    continueGameScript contGame;
    public Transform continuegameobject;
    bool playerTouched;

    // Start is called before the first frame update
    void Start()
    {
        GameManager = GameObject.FindGameObjectWithTag("GameManager");
        contGame = continuegameobject.GetComponent<continueGameScript>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // playerTouched makes each checkpoint register only once, so walking back through an older
        // one does not move the respawn back.
        if(other.tag == "Player" && !playerTouched) {
            GameManager.GetComponent<GameManager>().CurrentRespawnPoint = gameObject;
            playerTouched = true;
        }

    }
}
