/*
 * Copies the Rigidbody2D's vertical velocity into the public field velocidadCaida every frame.
 */
using UnityEngine;

public class TimeLife1 : MonoBehaviour
{

    public float velocidadCaida;
    Rigidbody2D rb2d;

    // Start is called before the first frame update
    void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        velocidadCaida = rb2d.velocity.y;
        


    }
}
