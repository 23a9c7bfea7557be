/*
 * Keeps an object visible, solid and dynamic only in the era stored in presentel, and reacts to
 * TimeCH's Irpasado and Irpresente events. While ObjetoControll reports the object as held, those
 * events copy TimeCH.presente into presentel instead, so the object takes on the current era. The
 * G key alternates Gc between 0 and 1: the first press removes the Rigidbody2D if the object is
 * held, and the second adds one back.
 */
using UnityEngine;

public class PermTimeChange : MonoBehaviour
{
    public LayerMask objeto;
    SpriteRenderer sR;
    ObjetoControll objctrl;
    BoxCollider2D bc2d;
    Rigidbody2D rb2d;
    /// <summary>
    /// 0 means the next G press removes the body, and 1 means it restores one. Gc still increments
    /// when nothing was held, so that press removes nothing.
    /// </summary>
    public int Gc;
    [SerializeField]
    bool presentel;
    bool transported;
    
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.G))
        {
            if (Gc < 1)
            {
                if (objctrl.estoyAgarrado)
                {
                    Destroy(GetComponent<Rigidbody2D>());
                }
                Gc++;

            }
            else
            {
                if (!gameObject.GetComponent<Rigidbody2D>())
                {
                    gameObject.AddComponent<Rigidbody2D>();
                }
                Gc = 0;
            }
        }
    }

    public bool active = true;

    private void Awake()
    {
        rb2d = GetComponent<Rigidbody2D>();
        bc2d = GetComponent<BoxCollider2D>();
        // Both handlers read objctrl, sR and bc2d, so these lookups must run before any era event
        // arrives.
        objctrl = GetComponent<ObjetoControll>();
        sR = GetComponent<SpriteRenderer>();
        TimeCH.Irpasado += TimeCH_Irpasado;
        TimeCH.Irpresente += TimeCH_Irpresente;
    }

    private void OnDestroy()
    {
        TimeCH.Irpasado -= TimeCH_Irpasado;
        TimeCH.Irpresente -= TimeCH_Irpresente;
    }

    private void TimeCH_Irpresente()
    {
        if (objctrl.estoyAgarrado)
        {
            // While held, visibility is left unchanged, and the object is recorded as belonging to
            // the era just entered.
            presentel = TimeCH.presente;
            Debug.Log(presentel);
        }
        else
        {
            if (presentel)
            {
                sR.enabled = true;
                bc2d.enabled = true;
                if (GetComponent<Rigidbody2D>())
                {
                    this.rb2d = GetComponent<Rigidbody2D>();
                    this.rb2d.bodyType = RigidbodyType2D.Dynamic;
                }
                active = true;
            }
            else
            {
                sR.enabled = false;
                bc2d.enabled = false;
                // The body is fetched again because G may have removed or re-added it. Static
                // stops a hidden object from falling or being pushed.
                this.rb2d = GetComponent<Rigidbody2D>();
                if (this.rb2d)
                {
                    this.rb2d.bodyType = RigidbodyType2D.Static;
                }
                active = false;
            }
        }
    }

    private void TimeCH_Irpasado()
    {
        if (objctrl.estoyAgarrado)
        {
            // This mirrors the held case in TimeCH_Irpresente.
            presentel = TimeCH.presente;
            Debug.Log(presentel);
        }
        else
        {
            if (!presentel)
            {
                sR.enabled = true;
                bc2d.enabled = true;
                if (GetComponent<Rigidbody2D>())
                {
                    this.rb2d = GetComponent<Rigidbody2D>();
                    this.rb2d.bodyType = RigidbodyType2D.Dynamic;
                }
                active = true;
            }
            else
            {
                sR.enabled = false;
                bc2d.enabled = false;
                this.rb2d = GetComponent<Rigidbody2D>();
                if (this.rb2d)
                {
                    this.rb2d.bodyType = RigidbodyType2D.Static;
                }
                active = false;
            }
            
            
        }
    }
    public void SetTransported(bool value)
    {
        if (objctrl.estoyAgarrado)
        {
            transported = value;
            // Example: presentel true becomes false, so the next unheld era event shows the object
            // only in the past.
            presentel = !presentel;
        }
    }
}
