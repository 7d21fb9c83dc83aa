/*
 * Right mouse, after a cooldown, casts 50 units from the camera. A hit becomes hookPos, snaps the
 * hook back to pysy and removes its SpringJoint. Each frame after that, the hook flies hookSpeed
 * units toward hookPos and gets a new SpringJoint on arrival. Space cancels and parks the hook,
 * and holding the left mouse pulls the player 0.2 units per frame toward hookPos. The line is
 * drawn from pysy to the hook every frame.
 */
using UnityEngine;

public class raycastshoot : MonoBehaviour
{
    public float shootingCD = 0.5f;
    public GameObject swingPoint;
    public GameObject hookki;
    public float hookSpeed = .2f;
    public Transform shootpoint;
    private float shootCD;
    private Transform camT;
    public GameObject pleijjeri;
    private GameObject hookkohta;
    public GameObject pysy;
    private float dist;
    public Vector3 hookPos;
    private bool hookPosNew;
    

    // Start is called before the first frame update
    void Start()
    {
        if(pleijjeri == null) {
            pleijjeri = GameObject.FindGameObjectWithTag("Player");
        }
        
        hookkohta = GameObject.FindGameObjectWithTag("hookkohta");
        // The hook starts parked at pysy's origin, the same state that Space and every new shot
        // return it to.
        hookkohta.transform.parent = pysy.transform;
        hookkohta.transform.localPosition = new Vector3(0, 0, 0);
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
                RaycastHit hit;
                if (Physics.Raycast(new Ray(camT.position, camT.forward), out hit, 50f))
                {
                    Debug.Log("Hit something! - shootin hook");
                    // kohta johon hooki ottaa käsket:
                    hookPos = hit.point;
                    hookPosNew = true;
                    if (hookPosNew) {
                        hookkohta.transform.parent = pysy.transform;
                        hookkohta.transform.localPosition = new Vector3(0, 0, 0);
                        // Destroy takes effect at the end of this frame, so from the next frame
                        // the arrival check can add a fresh joint.
                        Destroy(hookkohta.GetComponent<SpringJoint>());
                    }

                }
                shootCD = shootingCD;
            }
            else
            {
                Debug.Log("shoot CD!");
            }


        }
        if (hookPosNew) {
            // Movement is per frame: 0.2 units per frame is 12 units per second at 60 fps.
            hookkohta.transform.parent = null;
            hookkohta.transform.position = Vector3.MoveTowards(hookkohta.transform.position, hookPos, hookSpeed);
            if (hookkohta.transform.position == hookPos) {
                hookkohta.transform.position = hookPos;
                hookPosNew = true;
                // The null check keeps the hook at one joint no matter how many frames it sits at
                // hookPos.
                if(hookkohta.GetComponent<SpringJoint>() == null) {
                    hookkohta.AddComponent<SpringJoint>();
                    Debug.Log("springjoint added");
                }
            }
        }
        if (Input.GetKeyDown(KeyCode.Space)) {
            hookPosNew = false;       
            Destroy(hookkohta.GetComponent<SpringJoint>());
            
            hookkohta.transform.parent = pysy.transform;
            hookkohta.transform.localPosition = new Vector3(0, 0, 0);
        }
        

        if (Input.GetKey(KeyCode.Mouse0) && hookPosNew)
        {
            
            pleijjeri.transform.position = Vector3.MoveTowards(pleijjeri.transform.position, hookPos, .2f);
            if (hookkohta.GetComponent<SpringJoint>() != null) {
                // The anchor is in the hook's local space, so hookPos is converted before it is
                // assigned.
                hookkohta.GetComponent<SpringJoint>().anchor = hookkohta.transform.InverseTransformPoint(hookPos);
            }

        }

        if (hookkohta.GetComponent<SpringJoint>() != null && hookPosNew)
        {

            dist = Vector3.Distance(pleijjeri.transform.position, hookkohta.transform.position);
        }

            // Drawn every frame, including while the hook is parked at pysy.
            LineRenderer line = hookkohta.GetComponent<LineRenderer>();
            line.SetPosition(0, pysy.transform.position);
            line.SetPosition(1, hookkohta.transform.position);
        
        
    }
}
