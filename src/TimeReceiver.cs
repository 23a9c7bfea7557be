/*
 * Tints this object's sprite green when TimeCH switches to the past and red when it returns to the
 * present. It listens to the static time events for as long as the object exists.
 */
using UnityEngine;

public class TimeReceiver : MonoBehaviour
{
    SpriteRenderer sprite;
    void Awake()
    {
        TimeCH.Irpasado += Time_Irpasado;
        TimeCH.Irpresente += Time_Irpresente;
        sprite = gameObject.GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Removing the handlers stops the static events from touching a destroyed SpriteRenderer.
    /// </summary>
    private void OnDestroy()
    {
        TimeCH.Irpasado -= Time_Irpasado;
        TimeCH.Irpresente -= Time_Irpresente;
    }

    private void Time_Irpresente()
    {
        sprite.color = new Color(1, 0, 0);
    }

    private void Time_Irpasado()
    {
        sprite.color = new Color(0, 1, 0);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
