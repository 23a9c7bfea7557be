/*
 * Checks each frame whether a small circle around the reference point overlaps the ground layer,
 * and exposes the result as onGround so the movement code can allow jumps. It also tracks the last
 * horizontal input direction and sets the sign of offset.x to match it.
 */
using UnityEngine;

public class Collision : MonoBehaviour
{
    [SerializeField] private float colRadius = 0.25f;
    [SerializeField] private LayerMask groundLayer;

    private Color colColor = Color.red;

    [SerializeField] private Transform referencia;

    public bool onGround;
    
    [SerializeField] private bool side;

    [SerializeField] private Vector2 offset;
    private void Awake()
    {
        side = true;
    }

    // Update is called once per frame
    void Update() // Ejecutado siempre..
    {
        if (Input.GetAxis("Horizontal") < 0)
        {
            side = false;
        }
        else if (Input.GetAxis("Horizontal") > 0)
        {
            side = true;
        }

        if(side == true)
        {
            offset.x = Mathf.Abs(offset.x);
        }
        else if(side == false)
        {
            offset.x = -Mathf.Abs(offset.x);
        }
        
        // Any collider on groundLayer within colRadius of the reference point counts as ground,
        // and the hit converts to true.
        onGround = Physics2D.OverlapCircle(referencia.position, colRadius, groundLayer); // overlapcircle se hara cada update
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(referencia.position, colRadius);
    }


}
