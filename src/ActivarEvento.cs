/*
 * Reveals the button once the Narrando component reports its narration finished.
 */
using UnityEngine;

public class ActivarEvento : MonoBehaviour
{
    public GameObject button;

    void Update()
    {
        if (FindObjectOfType<Narrando>().isFindeNaracion)
        { 
            button.SetActive(true);
        }

    }
}
