/*
 * Follows the mouse in world space so the player can drag a held object with it. A left click on
 * the player, while the player's ObjetoControll child is held, reparents that object to this
 * transform. Releasing the button hands the object back to the player's transform.
 */
using UnityEngine;

public class Empty : MonoBehaviour
{
    public bool agarradom;
    Transform padre;
    private ObjetoControll objctrl;
    // Update is called once per frame
    void Update()
    {
        Ray posmouse = Camera.main.ScreenPointToRay(Input.mousePosition); //ray creado en raton;
        transform.position = posmouse.origin;

        if (Input.GetMouseButtonDown(0))
        {

            RaycastHit2D rc = Physics2D.Raycast(posmouse.origin, posmouse.direction, Mathf.Infinity);
            Debug.DrawRay(transform.position, posmouse.direction * 10);
            if (rc == true)
            {
                Debug.Log(rc.transform.name);


                if(rc.transform.GetComponent<PlayerControll>() != null)
                {
                    if(rc.transform.GetComponentInChildren<ObjetoControll>().estoyAgarrado == true) { 
                    Debug.Log("click");
                    objctrl = rc.transform.GetComponentInChildren<ObjetoControll>();

                    // The release branch needs padre to be non-null, and padre is only set here
                    // when a grab succeeds.
                    padre = objctrl.padre;

                    objctrl.HagameHijo(transform);

                    }
                }
               
                
            }
        }

        if(Input.GetMouseButtonUp(0) && objctrl != null )
        {
            if(objctrl.estoyAgarrado == true &&  padre != null)
            {
                agarradom = false;
                Debug.Log(padre.name);
                // Calling HagameHijo with a PlayerControll transform sets padre to the player
                // again and keeps estoyAgarrado true.
                objctrl.HagameHijo(FindObjectOfType<PlayerControll>().transform);

            }
            
            
            
        }
    }
}
