/*
 * Drives the player's Rigidbody2D from input. FixedUpdate sets horizontal velocity from the
 * Horizontal axis and flips the sprite by negating localScale.x. Update toggles the animator's
 * IsPowering flag on G, passes speed and vertical velocity to the animator, starts a jump only
 * when the sibling Collision reports ground, and then adds extra gravity to shape the jump arc.
 * PlayerControll reads the flipped scale to aim its grab ray.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{

    [SerializeField] private float speed = 20f; // se puede inicializar
     private PlayerControll PC;

    private AudioSource As;

    [SerializeField]
    private float jumpForce = 7;

    [SerializeField]
    private float fullJump = 2.5f;
    [SerializeField]
    private float lowJump = 2f;

    public Animator animator;

    private Collision col;

    private bool facingRigth = true; // Saber si el personaje esta viendo a la derecha o no
    private Rigidbody2D rb;

    private void Awake()
    {
        As = GetComponent<AudioSource>();
        PC = GetComponent<PlayerControll>();
        col = GetComponent<Collision>();
        rb = GetComponent<Rigidbody2D>();
    }

    private void FixedUpdate()
    {
        Vector2 move_ = new Vector2(Input.GetAxis("Horizontal"), 0); // En vector2 q
        Walk(move_);

    }



    private void Update()
    {
        
        if (animator.GetBool("IsPowering"))
        {
            if (Input.GetKeyDown(KeyCode.G))
            {
                animator.SetBool("IsPowering", false);
            }
        }
        else if (!animator.GetBool("IsPowering") && Input.GetKeyDown(KeyCode.G))
        {
            animator.SetBool("IsPowering", true);
        }



        animator.SetFloat("Speed", Mathf.Abs(rb.velocity.x));
        animator.SetFloat("IsFalling", rb.velocity.y);

        if (Input.GetButtonDown("Jump") && col.onGround) 
        {
            animator.SetTrigger("IsJumping");

            Jump();

            
        }
        BetterJump();
    }


    private void Walk(Vector2 dir_) // vector2 es la direccion
    {
        //Mover el personaje en x e y

        rb.velocity = new Vector2(dir_.x * speed, rb.velocity.y); // damos la velocidad en x, en y sigue siendo la velocidad en y (queda igual)


        if (dir_.x > 0 && !facingRigth)
        {
            Flip();
        }else if(dir_.x < 0 && facingRigth)
        {
            Flip();
        }
        
    }

    private void Jump()
    {
        
            // This replaces the whole velocity, so horizontal speed is zero until the next
            // FixedUpdate's Walk sets it again.
            rb.velocity = Vector2.up * jumpForce; // Vector2.up es lo mismo que (0,1)
            As.Play();
    }

    private void BetterJump()
    {
        if (rb.velocity.y < 0) // Mientras está cayendo
        {
            // While falling, this adds gravity scaled by fullJump minus one. With fullJump 2.5 and
            // gravity -9.81, that is about 14.7 units per second squared on top of normal gravity.
            rb.velocity += Vector2.up * Physics2D.gravity.y * (fullJump - 1) * Time.deltaTime;
        }
        else if (rb.velocity.y > 0 && !Input.GetButton("Jump")) // mientras está subiendo y se deja de empujar el boton para saltar
        {
            // Releasing Jump while rising adds lowJump minus one times gravity, which cuts the
            // jump short. Holding Jump lets the rise run at normal gravity.
            rb.velocity += Vector2.up * Physics2D.gravity.y * (lowJump - 1) * Time.deltaTime;
        }
    }

    private void Flip() // Voltear
    {
        facingRigth = !facingRigth;

        Vector3 flipeado = transform.localScale;
        flipeado.x *= -1;
        transform.localScale = flipeado;
        Debug.Log("Se flipeo" + flipeado + " bool ; "  + facingRigth);
    }
}
