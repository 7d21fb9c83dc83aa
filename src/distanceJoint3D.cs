using UnityEngine;

/// <summary>
/// Rope joint on the player: while enabled it keeps the Rigidbody no farther than Distance from
/// the hook point, and holds the swing forces that PlayerMovement applies in the air.
/// </summary>
public class distanceJoint3D : MonoBehaviour
{
    public float Distance;
    public float verticalswing = 10f;
    public float horizontalswing = 10f;
    public GameObject hookkohta;
    Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        if (hookkohta == null)
        {
            hookkohta = GameObject.FindGameObjectWithTag("hookkohta");
        }
    }

    void FixedUpdate()
    {
        Vector3 fromHook = rb.position - hookkohta.transform.position;
        // Only a taut rope holds: farther out the player is put back at Distance and loses the
        // velocity away from the hook, so it swings.
        if (fromHook.magnitude > Distance)
        {
            rb.position = hookkohta.transform.position + fromHook.normalized * Distance;
            float away = Vector3.Dot(rb.velocity, fromHook.normalized);
            if (away > 0)
            {
                rb.velocity = rb.velocity - fromHook.normalized * away;
            }
        }
    }
}
