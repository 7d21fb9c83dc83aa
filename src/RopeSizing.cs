using UnityEngine;

// HOW TO
//1. Set transform scale Y to 1. (script went wrong if set 0)

public class RopeSizing : MonoBehaviour {

    // references
    public GameObject Player;
    public GameObject AttachPoint;

    // private
    float RopeLenght;


    // Start is called before the first frame update
    void Start() 
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        // Measured once in Start, so the rope keeps its spawn length if the player later moves.
        RopeLenght = Vector3.Distance(Player.transform.position, AttachPoint.transform.position);
        Debug.Log(RopeLenght);
        transform.LookAt(Player.transform);
        // LookAt points the local Z axis at the player; the -90 tilt lines up the local Y axis,
        // which the scale stretches.
        transform.Rotate(-90, 0, 0);
        Debug.Log("rope is about to spawn");
        // Y scale is twice the distance, matching a mesh whose Y extent is half its scale.
        gameObject.GetComponent<Transform>().localScale = new Vector3(transform.localScale.x, RopeLenght * 2, transform.localScale.z);
        Debug.Log(gameObject.GetComponent<HingeJoint>().anchor);
    }

    // Update is called once per frame
    void Update() {
        
    }
}
