/*
 * Once Ending is called, removes the crystal's Rigidbody2D so physics stops moving it. Each frame
 * after that, it slides the crystal toward wheretogo at 10 units per second and turns it toward
 * that rotation at 10 degrees per second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cristal : MonoBehaviour
{
    public Transform wheretogo;
    private bool ending;

    private float c;
    private void Awake()
    {
        
    }
    // Update is called once per frame
    void Update()
    {
        if(ending == true)
        {
            c += Time.deltaTime;
            transform.position = Vector3.MoveTowards(transform.position, wheretogo.position, Time.deltaTime * 10);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, wheretogo.rotation, Time.deltaTime * 10);
            Debug.Log("AAAAAAAA");
        }
    }

    public void Ending()
    {
        Destroy(gameObject.GetComponent<Rigidbody2D>());
        ending = true;
    }
}
