using UnityEngine;

public class testlinerenderjoint : MonoBehaviour
{
    private GameObject  pyssy;
    public  Transform hookkeri;
    private float matka;

    // Start is called before the first frame update
    void Start()
    {
       // Needs one object tagged "pysy" with a Rigidbody for the joint's connected body.
       pyssy = GameObject.FindGameObjectWithTag("pysy");
       RaycastHit hit;
       // The second argument is a direction, so it is taken from here toward the gun.
       Physics.Raycast(transform.position, pyssy.transform.position - transform.position, out hit);
       matka = hit.distance;

        hookkeri.gameObject.GetComponent<ConfigurableJoint>().connectedBody = pyssy.GetComponent<Rigidbody>(); // Jointin "alguspiste"
        
    }

    // Update is called once per frame
    void Update()
    {
        
        LineRenderer line = GetComponent<LineRenderer>();
        line.SetPosition(0, pyssy.transform.position);
        line.SetPosition(1, hookkeri.position);
        

        // The anchor is given in the hook's local space, so the gun's position is turned into it.
        hookkeri.gameObject.GetComponent<ConfigurableJoint>().anchor = hookkeri.InverseTransformPoint(pyssy.transform.position); // Jointin "loppupiste"
    }
}
