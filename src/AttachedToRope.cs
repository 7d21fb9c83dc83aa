using UnityEngine;

/// <summary>
/// Attached, the player hangs on the rope where it caught it; Jump lets go.
/// </summary>
public class AttachedToRope : MonoBehaviour
{
    public bool attached;

    // Update is called once per frame
    void Update()
    {
        if (attached && Input.GetButtonDown("Jump"))
        {
            SetAttachRope(false);
        }
    }

    public void SetAttachRope(bool attach)
    {
        attached = attach;
        GetComponent<Rigidbody>().useGravity = !attach;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
    }
}
