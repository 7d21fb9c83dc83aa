using UnityEngine;

/// <summary>
/// The Continue button: puts the player at the GameManager's current respawn point, at rest.
/// </summary>
public class continueGameScript : MonoBehaviour
{
    public void ContinueGame()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        player.transform.position = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManager>().CurrentRespawnPoint.transform.position;
        player.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
