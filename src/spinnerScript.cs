/*
 * Orbits the player around hookkohta, with gravity off, while the RaycastDistancejoint in its
 * children reports spinning. Spinning also starts a one-second timer; when it runs out,
 * releasehookpls is raised, and RaycastDistancejoint releases the hook and clears the flag. The
 * first step after spinning ends gives an upward push of 50 and turns gravity back on. Every step
 * also eases the player's pitch and roll toward upright.
 */
using UnityEngine;

public class spinnerScript : MonoBehaviour
{
    RaycastDistancejoint rcDjoint;
    public Transform spinME;
    public GameObject playeri;
    public GameObject hookkohta;
    public float rotationSpeed = -250f;
    bool spinnering;
    bool spinned;
    private float timer = 1f;
    bool timerb;
    public bool releasehookpls;
    Rigidbody bodi;
    // Start is called before the first frame update
    void Start()
    {
        rcDjoint = GetComponentInChildren<RaycastDistancejoint>();
        bodi = GetComponent<Rigidbody>();
        if(playeri == null) {
            playeri = GameObject.FindGameObjectWithTag("Player");
        }
        if(hookkohta == null){
            hookkohta = GameObject.FindGameObjectWithTag("hookkohta");
        }
    }

    void FixedUpdate()
    {
        // timerb is set on every spinning step, so the count runs from the first spin step and
        // restarts at 1 after firing.
        if (timerb) {
            timer -= Time.deltaTime;
            if (timer <= 0f) {
                releasehookpls = true;
                timerb = false;
                timer = 1f;
            } else {
                releasehookpls = false;
                Debug.Log("irtisaatana");
            }
        }

        spinME.transform.Rotate(-1, 0, 0);
        spinnering = rcDjoint.spinning;
        if (spinnering)
        {
            // At -250 degrees per second, this is 5 degrees per step at 50 Hz.
            playeri.transform.RotateAround(hookkohta.transform.position, -spinME.transform.right, rotationSpeed * Time.deltaTime);
            spinned = true;
            timerb = true;
            bodi.useGravity = false;
        }



        // The first step after spinning adds an upward push and re-enables gravity here.
        if (spinned && !spinnering)
        {

            GetComponent<Rigidbody>().AddForce(playeri.transform.up * 50f);
            spinned = false;
            bodi.useGravity = true;
        }
       
        // Compares the quaternion's x component, not an Euler angle; the Slerp target keeps only
        // the yaw.
        if (playeri.transform.rotation.x > 0 || playeri.transform.rotation.x < 0)
        {
            playeri.transform.rotation = Quaternion.Slerp(playeri.transform.rotation, Quaternion.Euler(0f, playeri.transform.rotation.eulerAngles.y, 0f), 4f * Time.deltaTime);

        }


    }

    void OnCollisionEnter(Collision collision)
    {
        // A timer at 0.5 or below means at least half a second of spin has passed. The player is
        // also lifted up to 0.5 units toward a point 1 unit above.
        if(spinnering && collision.transform.tag == "Ground" && timer <= 0.5f) {

            releasehookpls = true;
            Vector3 target = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
            transform.position = Vector3.MoveTowards(transform.position, target, 0.5f);


        }
    }
}
