using UnityEngine;

public class PlayerTriggerZoneDetection : MonoBehaviour
{
    

    public GameObject ParentPlayer;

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
        // Only Rope-tagged colliders attach; ParentPlayer must carry AttachedToRope.
        if (other.tag == "Rope")
        {
            ParentPlayer.GetComponent<AttachedToRope>().SetAttachRope(true);
        }


    }

}
