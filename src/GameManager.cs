using UnityEngine;

/// <summary>
/// Holds the checkpoint that RespawnPointScript registered last.
/// </summary>
public class GameManager : MonoBehaviour
{
    public GameObject CurrentRespawnPoint;
}
