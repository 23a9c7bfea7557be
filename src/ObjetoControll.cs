/*
 * Tracks whether this object is carried and by which transform. HagameHijo reparents the object,
 * records padre only when the new parent is a PlayerControll, and adds a Rigidbody2D when the
 * object is released. Each frame, a held object drops itself once it is farther than rango from
 * padre or more than half a unit below it. On that drop it resets its PermTimeChange Gc and the
 * player's agarrando flag.
 */
using UnityEngine;

public class ObjetoControll : MonoBehaviour
{

    public bool estoyAgarrado;
    public Transform padre;
    public int rango;
    // Update is called once per frame
    void Update()
    {
        Debug.Log("v: " + IsUp());
        if(Input.GetKeyDown(KeyCode.P))
        {
            Debug.Log(gameObject.transform.position);
            Debug.Log(gameObject.transform.localPosition);
        }
        // Both checks require estoyAgarrado, so an object that is not held skips them.
        if ((estoyAgarrado == true && (CalculaDistancia() > rango) || (estoyAgarrado == true && IsUp())))
        {
            HagameHijo(null);

            estoyAgarrado = false;
            PermTimeChange timeChange = GetComponent<PermTimeChange>();
            timeChange.Gc = 0;
            Debug.Log(timeChange.Gc);
            FindObjectOfType<PlayerControll>().agarrando = false;
            gameObject.AddComponent<Rigidbody2D>();
            Debug.Log("sali");
            
        }
    }

    public float CalculaDistancia()
    {
        return Vector2.Distance(padre.position, transform.position);
    }

    public bool IsUp()
    {


        if (padre != null)
        {
            // For example, padre at y 2 and the object at y 1.4 gives -0.6, which is below -0.5,
            // so the object counts as sunk.
            if ((this.transform.position - padre.position).y <= -0.5f)
            {
                return true;
            }


            else
            {
                return false;
            }



        }
        else
        {
            return false;
        }
        
    }

    public void HagameHijo(Transform _padre)
    {
        Debug.Log("Se hizo este metodo");

        // Passing true for worldPositionStays keeps the object at the same world position when its
        // parent changes.
        gameObject.transform.SetParent(_padre, true);



        if (_padre != null && _padre.GetComponent<PlayerControll>())
        {
            padre = _padre;
        }else if(_padre == null)
        {
            padre = null;
            estoyAgarrado = false;
        }
        


        if (padre == null)
        {
            gameObject.AddComponent<Rigidbody2D>();
            estoyAgarrado = false;
            Debug.Log("entro aca ");
        }
        else
        {
            estoyAgarrado = true;
        }

    }
}
