/*
 * When a collider tagged cristal enters this trigger, tells its Cristal to start its ending glide,
 * and after five seconds loads the scene with build index escena.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Cristalreceiver : MonoBehaviour
{

    [SerializeField] private int escena;
    [SerializeField] private Image img;

    private float c;
    private bool ending;

    private void Awake()
    {
       
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "cristal")
        {
            collision.GetComponent<Cristal>().Ending();
            ending = true;
            StartCoroutine(nextscene());
        }
    }

    private void Update()
    {
        if(ending == true)
        {
            c += Time.deltaTime *10;
        }
    }

    IEnumerator nextscene()
    {
        // WaitForSeconds uses scaled time, so a pause that sets timeScale to 0 also delays the
        // load.
        yield return new WaitForSeconds(5f);
        SceneManager.LoadScene(escena);

    }
    
    
}
