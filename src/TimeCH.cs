/*
 * Lets the player flip the world between present and past with E. It plays a sound and triggers
 * the player's transition animation. After half a second it emits a ripple at this object's screen
 * position. It then flips the static presente flag and raises Irpasado or Irpresente for
 * subscribers such as TileTimeCH and TimeReceiver. Another switch is allowed 1.35 seconds after
 * the event fires.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimeCH : MonoBehaviour
{
    public delegate void Tiempo();
    public static event Tiempo Irpasado;
    public static event Tiempo Irpresente;
    AudioSource As;
   /// <summary>
   /// Being static, this flag is shared across instances and outlives scene objects. Start sets it
   /// back to true so each load begins in the present.
   /// </summary>
   public static bool presente = true;
    Animator animator;
    RippleEffect Re;
    
    /// <summary>
    /// Cleared when a switch begins and set again only at the end of camaramove. This blocks
    /// overlapping switches.
    /// </summary>
    bool candoitagain;
    void Awake()
    {
        Re = GetComponent<RippleEffect>();
        As = GetComponent<AudioSource>();
        animator = GetComponent<Animator>();
    }
    void Start()
    {
        presente = true;
        candoitagain = true;
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && (candoitagain))
        {
            candoitagain = false;
            As.Play();
            StartCoroutine(ChangingTime());
        }
    }
    IEnumerator ChangingTime()
    {

        FindObjectOfType<Movement>().animator.SetTrigger("triggtansicion");

        yield return new WaitForSeconds(0.5f);
        // WorldToViewportPoint gives 0–1 screen coordinates, so the ripple is centred on this
        // object as seen by the main camera.
        Re.Emit(Camera.main.WorldToViewportPoint(transform.position));
        StartCoroutine(camaramove());
    }
    IEnumerator camaramove()
    {


        // presente true means the world is currently in the present, so this switch goes to the
        // past.
        if (presente)
        {
            presente = false;
            
            Irpasado.Invoke();
        }
        else
        {
            presente = true;
            Irpresente.Invoke();
          

        }
        animator.SetBool("booltiempo", true);
        yield return new WaitForSeconds(1.35f);
        animator.SetBool("booltiempo", false);
        candoitagain = true;
    }
}
