/*
 * A grappling hook built on the SpringJoint of heiluri. Pressing B casts a 50-unit ray from the
 * main camera, moves one of two bodies to the hit point and connects the joint to it, with a
 * one-second cooldown. The two bodies take turns as the hook end. Holding N pulls this object
 * toward the current hook body. A LineRenderer on heiluri draws the rope.
 */
using UnityEngine;

public class testskriptforspringjoint : MonoBehaviour
{
    public GameObject springyks;
    public GameObject springkaks;
    public GameObject heiluri;
    bool springyksConnected;
    /// <summary>
    /// This is the number of seconds until the next shot. It drops every frame with no floor, so it
    /// only needs to reach zero or below.
    /// </summary>
    float shootCD;
    /// <summary>
    /// This keeps the last hit point between shots, so a shot whose ray misses reuses it. Before
    /// any hit it is Vector3.zero.
    /// </summary>
    Vector3 hookPos;
    LineRenderer lineRenderer;
    Transform camT;

    // Start is called before the first frame update
    void Start()
    {
        
        // springyks is the current hook end at first; each shot moves the other body and flips this.
        springyksConnected = true;
        lineRenderer = heiluri.GetComponent<LineRenderer>();
        // Until the first shot, the rope ends on heiluri itself and has zero length.
        lineRenderer.SetPosition(1, heiluri.transform.position);
    }
    private void Awake()
    {
        camT = Camera.main.transform;
    }
    // Update is called once per frame
    void Update()
    {
        // The rope's start follows heiluri every frame. Its end is set only when a shot is fired.
        lineRenderer.SetPosition(0, heiluri.transform.position);
        shootCD = shootCD - Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.B) && shootCD <= 0 )
        {
            RaycastHit hit;
            if (Physics.Raycast(new Ray(camT.position, camT.forward), out hit, 50f) )
            {
                Debug.Log("Hit something! - shootin hook");
                hookPos = hit.point;
            }
            if (shootCD <= 0)
            {
                if (springyksConnected == true)
                {
                    // Moves the idle body to the hook point and then attaches the joint to it. The
                    // anchor sits half a unit up heiluri's local Y.
                    springkaks.GetComponent<Rigidbody>().position = hookPos;
                    heiluri.GetComponent<SpringJoint>().connectedBody = springkaks.GetComponent<Rigidbody>();
                    heiluri.GetComponent<SpringJoint>().anchor = new Vector3(0f, 0.5f, 0);
                    springyksConnected = false;
                    shootCD = 1;
                    lineRenderer.SetPosition(1, springkaks.transform.position);
                }
                else if (springyksConnected == false)
                {
                    springyks.GetComponent<Rigidbody>().position = hookPos;
                    heiluri.GetComponent<SpringJoint>().connectedBody = springyks.GetComponent<Rigidbody>();
                    heiluri.GetComponent<SpringJoint>().anchor = new Vector3(0f, 0.5f, 0);
                    springyksConnected = true;
                    shootCD = 1;
                    lineRenderer.SetPosition(1, springyks.transform.position);
                }
            }
            else
            {
                Debug.Log("swing dc lul");
            }
        }
            
        if (Input.GetKey(KeyCode.N))
        {
            if (springyksConnected == true)
            {
                // This moves at most 0.2 units per frame, so the speed depends on the frame rate:
                // about 12 units per second at 60 fps.
                transform.position = Vector3.MoveTowards(transform.position, springyks.transform.position, 0.2f);
                RaycastHit hit;
                if (Physics.Raycast(new Ray(transform.position, springyks.transform.position - transform.position), out hit) && Input.GetKeyUp(KeyCode.N))
                {

                    var spring = heiluri.GetComponent<SpringJoint>().connectedAnchor;
                    var currentDistance = hit.distance;
                }
            }
                    
            else if (springyksConnected == false)
            {
                // Mirrors the branch above, pulling toward springkaks instead.
                transform.position = Vector3.MoveTowards(transform.position, springkaks.transform.position, 0.2f);
                RaycastHit hit;
                if (Physics.Raycast(new Ray(transform.position, springkaks.transform.position - transform.position), out hit) && Input.GetKeyUp(KeyCode.N))
                {
                    heiluri.GetComponent<SpringJoint>().connectedAnchor = new Vector3(0f, -hit.distance, 0f);
                }             
            }
        }       
    }
}
