/*
 * Right mouse, after a cooldown, casts 50 units from the camera and on any hit spawns the hookki
 * prefab at shootpoint. Every frame, it then finds the object tagged hookkohta; while the player
 * is at least 3 units from it, it moves the player 0.25 units toward it and adds a force toward
 * it.
 */
using UnityEngine;

public class raycastpiupiu : MonoBehaviour
{
    public float shootingCD = 1f;
    public GameObject hookki;
    public Vector3 conAnch = new Vector3(0f, 5f, 0f);
    public Vector3 anchori = new Vector3(0f, -2f, 0f);
    public Transform shootpoint;
    private float shootCD;
    private Transform camT;
    private GameObject pleijjeri;
    private GameObject hookkikohta;
    private float dist;
    
    // Start is called before the first frame update
    void Start()
    {

        pleijjeri = GameObject.FindGameObjectWithTag("Player");
        hookkikohta = GameObject.FindGameObjectWithTag("Player");

    }
    private void Awake() 
    {
        camT = Camera.main.transform;
      
    }

    // Update is called once per frame
    
    void Update()
    {
        shootCD -= Time.deltaTime;
        if (Input.GetKeyDown(KeyCode.Mouse1))
        {
            
            if (shootCD <= 0f)
            {

                // Only whether something was hit matters here. The hit point is not used, and the
                // hook starts from shootpoint.
                if (Physics.Raycast(new Ray(camT.position, camT.forward), 50f))
                {
                    Debug.Log("Hit something! - shootin hook");
                    Instantiate(hookki, shootpoint.position, shootpoint.rotation);
                }
                shootCD = shootingCD;
            }
            else
            {
                Debug.Log("shoot CD!");
            }


        }
        // Runs only when the currently held object has a SpringJoint. It links that joint to the
        // player's Rigidbody with fixed anchors, turning auto-configuration off so conAnch is
        // kept.
        if(hookkikohta.GetComponent<SpringJoint>()) // HOOKKI springjointin arvot kakseen pisteeseen, hookkohtaan (kohta mihin hooki iskeytyy)
        {
            hookkikohta = GameObject.FindGameObjectWithTag("hookkohta");
            hookkikohta.GetComponent<SpringJoint>().connectedBody = pleijjeri.GetComponent<Rigidbody>();
            hookkikohta.GetComponent<SpringJoint>().autoConfigureConnectedAnchor = false;
            hookkikohta.GetComponent<SpringJoint>().connectedAnchor = conAnch;
            hookkikohta.GetComponent<SpringJoint>().anchor = anchori;
        }

        if (GameObject.FindGameObjectWithTag("hookkohta"))
        {
            hookkikohta = GameObject.FindGameObjectWithTag("hookkohta");
            dist = Vector3.Distance(pleijjeri.transform.position, hookkikohta.transform.position);
            
            if (dist >= 3f)
            {
                // The move is per frame, so its speed follows the frame rate. The force scales
                // with distance: at 10 units away it is 12 times the frame time.
                pleijjeri.transform.position = Vector3.MoveTowards(pleijjeri.transform.position, hookkikohta.transform.position, 0.25f); // pull pleijjeri NEW! HAH
                // The force points from the player to the hook.
                pleijjeri.GetComponent<Rigidbody>().AddForce((hookkikohta.transform.position - pleijjeri.transform.position) * (Time.deltaTime * 1.2f));
            }





        }
        
    }
}
