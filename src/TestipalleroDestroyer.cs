using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Test projectile removed after 3 seconds or on the next right click, whichever comes first.
/// </summary>
public class TestipalleroDestroyer : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DestroyPallero());
    }

    // Update is called once per frame
    void Update()
    {
        
            if(Input.GetKeyDown(KeyCode.Mouse1))
            {
                Destroy(gameObject);
            }
        
    }
    IEnumerator DestroyPallero()
    {
        yield return new WaitForSeconds(3f);
        Destroy(gameObject);
    }
}
