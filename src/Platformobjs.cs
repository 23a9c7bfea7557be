/*
 * Shows or hides this object depending on the time period. On Awake it subscribes to TimeCH's
 * Irpasado and Irpresente events. On Start and on each event, it enables its sprites and box
 * colliders only when presentelocal equals TimeCH.presente.
 */
using UnityEngine;

public class Platformobjs : MonoBehaviour
{
    private BoxCollider2D bc2d;
    [SerializeField] private bool presentelocal;

    private void Awake()
    {
       bc2d = GetComponent<BoxCollider2D>();
        TimeCH.Irpasado += TimeCH_Irpasado;
        TimeCH.Irpresente += TimeCH_Irpresente;
       

    }
    private void OnDestroy()
    {
        TimeCH.Irpasado -= TimeCH_Irpasado;
        TimeCH.Irpresente -= TimeCH_Irpresente;
    }
    private void Start()
    {
        Change();
    }
    private void TimeCH_Irpresente()
    {
        Change();
    }

    private void TimeCH_Irpasado()
    {
        Change();
    }
    private void Change()
    {
        // For example, with presentelocal false the object is visible and solid while
        // TimeCH.presente is false, and absent in the present.
        if (presentelocal == TimeCH.presente)
        {
            Debug.Log("entroaca a presente" + gameObject.transform.name);
            bc2d.enabled = true;
            foreach (SpriteRenderer item in GetComponentsInChildren<SpriteRenderer>())
            {
                item.enabled = true;
            }
            // GetComponents covers every BoxCollider2D on this object, including bc2d, but none on
            // children, unlike the sprite loop above.
            foreach (BoxCollider2D item in GetComponents<BoxCollider2D>())
            {
                item.enabled = true;
            }
        }
        else
        {
            Debug.Log("entroaca2");
            bc2d.enabled = false;
            foreach (SpriteRenderer item in GetComponentsInChildren<SpriteRenderer>())
            {
                item.enabled = false;
            }
            foreach (BoxCollider2D item in GetComponents<BoxCollider2D>())
            {
                item.enabled = false;
            }
        }
    }
}
