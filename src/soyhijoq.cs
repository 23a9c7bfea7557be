/*
 * Detaches this object from its parent on Start, keeping its world position.
 */
using UnityEngine;

public class soyhijoq : MonoBehaviour
{
    private void Start()
    {
        gameObject.transform.SetParent(null, true);
    }
    // Update is called once per frame
    void Update()
    {
        

    }
}
