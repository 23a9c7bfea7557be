/*
 * Runs the life timer for an attempt. Return starts it, and when time reaches totalTime minus
 * timeExtra, a coroutine pulses the curtain image's alpha for the remaining timeExtra seconds. It
 * then clears the curtain and calls YouDead, which disables movement, grabbing and time switching
 * and drops any carried object. R re-enables those components and moves the player back to the
 * position captured at Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class TimeLife : MonoBehaviour
{

    public Vector2 respawn;
    public bool isStartTime;
    public float totalTime;
    public float timeExtra;
    public float time;
    public float fadeSpeed;
    public Image curtain;

    public bool isCambio;
    private IEnumerator anim;

    private void Start()
    {
        // This is captured once, so respawn is the player's position when the scene starts.
        respawn = FindObjectOfType<Movement>().transform.position;
    }

    void Update()
    {

        if(Input.GetKeyDown(KeyCode.R))
        {
            ResetNivel();
        }
        if(Input.GetKeyDown(KeyCode.Return))
        {
            isStartTime = true;
        }

        CorreTiempo();
    }

    public void CorreTiempo()
    {
        if(isStartTime == true)
        {


        time += Time.deltaTime;
            // For example, totalTime 10 and timeExtra 3 start the fade at 7 seconds. Time is then
            // reset to 0 so the coroutine counts the last 3 seconds.
            if (time >= totalTime - timeExtra)
        {
                time = 0;
            StartChangeScene();
                isStartTime = false;
        }
        }
    }

    public void StartChangeScene()
    {
        anim = FadeDeadUI();
        StartCoroutine(anim);
    }

    IEnumerator FadeDeadUI()
    {
        Color InColor = new Color(1, 0, 0, 0);
        while (true)
        {
            time += Time.deltaTime;

            if (isCambio == false)
            {
                // Alpha changes by time times fadeSpeed times deltaTime, so each step grows as
                // time rises and the pulse speeds up toward the end.
                curtain.color = new Color(curtain.color.r, curtain.color.g, curtain.color.b,
                curtain.color.a + (time * fadeSpeed * Time.deltaTime));
            }
            else
            {
                curtain.color = new Color(curtain.color.r, curtain.color.g, curtain.color.b,
                curtain.color.a - (time * fadeSpeed * Time.deltaTime));
            }

            if (curtain.color.a >= 0.5f)
            {
                isCambio = true;
            }
            else if (curtain.color.a <= 0)
            {
                isCambio = false;
            }

            if (time >= timeExtra)
            {

                // The timer stops at 0, so it runs again only when Return starts the next attempt.
                isStartTime = false;
                time = 0;
                curtain.color = InColor;
                break;
            }
            yield return null;
        }

        YouDead();

        Debug.Log("End Fade");
    }

    public void YouDead()
    {
        Debug.Log("Has muerto \n inserte animacion aqui: ");


        FindObjectOfType<Movement>().enabled = false;
        FindObjectOfType<PlayerControll>().deshacermeref();
        FindObjectOfType<PlayerControll>().enabled = false;
        FindObjectOfType<TimeCH>().enabled = false;


    }

    public void ResetNivel()
    {
        FindObjectOfType<Movement>().enabled = true;
        FindObjectOfType<PlayerControll>().enabled = true;
        FindObjectOfType<TimeCH>().enabled = true;

        FindObjectOfType<Movement>().transform.position = respawn;
    }
}
