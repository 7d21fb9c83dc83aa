using UnityEngine;

/// <summary>
/// Test line drawn each frame from the gun to the hook point.
/// </summary>
public class testscriptlinerender : MonoBehaviour
{

    private GameObject pelaajanpyssy;
    public GameObject hookkeri; // tekee lienrenderer

    // Start is called before the first frame update
    void Start()
    {
        // Overrides any Inspector value, so both tags must exist in the scene.
        hookkeri = GameObject.FindGameObjectWithTag("hookkohta");
        pelaajanpyssy = GameObject.FindGameObjectWithTag("pysy");
        
    }

    // Update is called once per frame
    void Update()
    {

        LineRenderer line = GetComponent<LineRenderer>();
        line.SetPosition(0, pelaajanpyssy.transform.position);
        line.SetPosition(1, hookkeri.transform.position);
    }
}
