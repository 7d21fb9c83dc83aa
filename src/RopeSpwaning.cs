/*
 * Pressing T, checked each physics step, raycasts 100 units along this object's forward and spawns
 * one RopePrefab at the hit point. HasSpawned blocks further spawns until DeleteRope.
 */
using UnityEngine;

public class RopeSpwaning : MonoBehaviour 
{
    /*references*/
    public Vector3 RopeSpawnPoint;
    public GameObject RopePrefab;
    public GameObject CurrentRope;/*Komponentit*/
    /*Private*/
    bool HasSpawned;
    RaycastHit hit;

    // Start is called before the first frame update
    void Start()
    {
        HasSpawned = false;

    }
    void FixedUpdate()
    {
        if (Input.GetKey("t") && !HasSpawned)
        {
            SpawnRope();
        }

        // Looked up by tag every step, so DeleteRope destroys whichever object tagged RopePrefab
        // was found last.
        CurrentRope = GameObject.FindGameObjectWithTag("RopePrefab");
    }
    void SpawnRope()
    {
        if (Physics.Raycast(transform.position, transform.forward, out hit, 100.0f))
        {
            HasSpawned = true;
            Debug.Log("target is " + hit.point);
            RopeSpawnPoint = hit.point;
            Instantiate(RopePrefab, RopeSpawnPoint, Quaternion.identity);
        }
    }
    public void DeleteRope()
    {
        Destroy(CurrentRope);
        HasSpawned = false;
    }
}
