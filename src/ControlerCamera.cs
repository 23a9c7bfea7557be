/*
 * Follows the player with SmoothDamp on x and y separately, then clamps the result to the box
 * between posMin and posMax while keeping the camera's own z.
 */
using UnityEngine;

public class ControlerCamera : MonoBehaviour
{

    public GameObject playerObject;
   public Vector2 posMin;
   public Vector2 posMax;

   public float tiempoRetardo;
   private Vector2 velocity;
    void Start()
    {
       
    }

    
    void Update()
    {
        float posX = Mathf.SmoothDamp(transform.position.x, playerObject.transform.position.x, ref velocity.x, tiempoRetardo); //Pocision actual en la que estamos ahora, posicion en la que va a llegar,velocidad 
                                                                                                                               //tiempo de llegada

        float posY = Mathf.SmoothDamp(transform.position.y, playerObject.transform.position.y, ref velocity.y, tiempoRetardo); 

        // Clamping after smoothing stops the camera at the edge of the box even as the player
        // moves beyond it.
        transform.position = new Vector3(Mathf.Clamp(posX, posMin.x, posMax.x), Mathf.Clamp(posY, posMin.y, posMax.y), transform.position.z);
    }
}
