/*
 * Grabs or drops an object on G. If nothing is held, it casts a ray of length units in the facing
 * direction. On hitting an ObjetoControll, it removes that object's Rigidbody2D and parents it to
 * the player. If something is held, it releases it instead. agarrando flips on every press,
 * whether or not the ray hit anything.
 */
using UnityEngine;

public class PlayerControll : MonoBehaviour
{

    public int length;
    private int scaladir = 1;
    public bool agarrando;

    public ObjetoControll objCTR;

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.G))
        {
            // Multiplying by localScale.x, which Movement negates when flipping, makes the ray
            // point left when the player faces left.
            Vector2 dir = (transform.right * transform.localScale.x);
            RaycastHit2D rc = Physics2D.Raycast(transform.position, dir, length);
            Debug.DrawRay(transform.position, dir * length);
            
            if(agarrando == false)
            {
                if (rc == true && rc.transform.GetComponent<ObjetoControll>() != null)
                {
                    objCTR = rc.transform.GetComponent<ObjetoControll>();
                    Destroy(objCTR.GetComponent<Rigidbody2D>());
                    objCTR.HagameHijo(transform);
                }
            }else
            {
                deshacermeref();
            }
            
            agarrando = !agarrando;
        }

        

    }

    private void OnDrawGizmos()
    {
        
    }

    public void SetScale(int _scale)
    {
        scaladir = _scale;
    }

    public void deshacermeref()
    {
        if(objCTR != null)
        {
            objCTR.HagameHijo(null);
            objCTR = null;
           
        }

    }
}
