/*
 * Moves the platform back and forth at speed units per second. It heads for pointB first, and
 * whenever it comes within 0.25 units of its current target it switches to the other point.
 */
using UnityEngine;

public class PlatformMove : MonoBehaviour
{
    [SerializeField] private Transform pointA;
    [SerializeField] private Transform pointB;

    [SerializeField] private float speed;

    Vector3 point;

    private bool a;

    
    private void Awake()
    {
       
    }
    private void Start()
    {
        // Each point's position is read again at every switch, so moving the marker objects
        // changes the path.
        point = pointB.position; //El primer "A" m el inspector.
        a = false;
    }


    // Update is called once per frame
    void Update()
    {

         if(Vector2.Distance( transform.position, point) < 0.25f) // si las dos distancias entran en este rango:
         {
            if(a == false)
            {
                point = pointA.position;
                a = true;
            }
            else
            {
                point = pointB.position;
                a = false;
            }

         }

        transform.position = Vector2.MoveTowards(transform.position, point, Time.deltaTime * speed);
    }

   
}
