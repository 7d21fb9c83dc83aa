/*
 * Moves a player rigidbody in three ways. While grounded, walking sets velocity from the input
 * axes during collisions. While airborne and hooked, input adds swing forces. A jump press is
 * caught in Update and applied in FixedUpdate. Being grounded needs both a short downward raycast
 * and a collision contact reported since the last failed check.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{

    public float jumpForce;

    public float horizontalSpeed;

    public float verticalSpeed;

    public bool grounded;

    private bool isitGrounded;

    public GameObject shotpoint;

    private distanceJoint3D dJ3D;

    public float flyMplier = 0.4f;

    private bool jumping = false;

    public Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        dJ3D = GetComponent<distanceJoint3D>();
        if (rb == null)
        {
            Debug.LogError("PlayerMovement doesn't have a rigidbody", this);
        }
   }

    // Update is called once per frame
    void Update()
    {
        // GetButtonDown is true only on the press frame, so the flag keeps the press until the
        // next physics step uses it.
        if (Input.GetButtonDown("Jump"))
        {
            jumping = true;
        }

        // The ray alone is not enough; isitGrounded must also have been set by OnCollisionStay.
        if (Physics.Raycast(rb.position, Vector3.down, 1.3f ) && isitGrounded == true)
        {
            grounded = true;
        }
        else
        {
            grounded = false;
            // Clearing this means grounding can return only after a fresh collision contact.
            isitGrounded = false;
        }
    }
    void FixedUpdate()
    {


        // Swing forces apply only while airborne and while hookkohta's parent is pysy's transform.
        if (grounded == false && shotpoint.GetComponent<RaycastDistancejoint>().hookkohta.transform.parent == shotpoint.GetComponent<RaycastDistancejoint>().pysy.transform)
        {
            if (Input.GetAxis("Vertical") > 0)
            {
                rb.AddForce(transform.forward * dJ3D.verticalswing * flyMplier);
            }
            if (Input.GetAxis("Vertical") < 0)
            {
                rb.AddForce(transform.forward * dJ3D.verticalswing * -flyMplier);
            }
            if (Input.GetAxis("Horizontal") > 0)
            {
                rb.AddForce(transform.right * dJ3D.horizontalswing * flyMplier);
            }
            if (Input.GetAxis("Horizontal") < 0)
            {
                rb.AddForce(transform.right * dJ3D.horizontalswing * -flyMplier);
            }
        }
        if (jumping == true)
        {
            jumping = false;
            float distToGround = 1.2f;
            // The 1.2 jump ray is shorter than the 1.3 grounded ray, and jumping is refused while
            // distanceJoint3D is enabled.
            if (Physics.Raycast(rb.position, new Vector3(0, -1, 0), distToGround) && gameObject.GetComponent<distanceJoint3D>().enabled == false)
            {
                // With jumpForce 50, this gives an upward force of 500.
                Vector3 a = new Vector3(0, 10, 0) * jumpForce;
                rb.AddForce(a);
            }
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (grounded)
        {
            float xaxis = Input.GetAxis("Horizontal");
            float yaxis = Input.GetAxis("Vertical");

            // Keeping the current y velocity leaves gravity and jumps intact. The x and z parts
            // are local and are turned into world space below.
            Vector3 addedvalues = new Vector3(xaxis * horizontalSpeed, rb.velocity.y, yaxis * verticalSpeed);
            addedvalues = transform.TransformDirection(addedvalues);
            rb.velocity = addedvalues;
        }

        isitGrounded = true;
    }
}
