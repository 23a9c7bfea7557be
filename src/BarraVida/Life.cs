/*
 * Watches the player's fall speed each frame and ends the game with a red curtain warning after a
 * fall lasts too long. Update reads the downward velocity of the Rigidbody2D. Once that speed
 * passes velocidadMaxmaSegura, the FadeDeadUI coroutine starts. It pulses the curtain's alpha and
 * counts time. If time reaches timeExtra, YouDead pauses time and tells SceneControll it is game
 * over. If the fall stops first, the coroutine clears its state instead. Pressing R undoes all of
 * this and puts the Movement object back at the respawn point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace BarraVida
{
    public class Life : MonoBehaviour
    {
        public float velocidadCaida;
        public float velocidadMaxmaSegura;
        Rigidbody2D rb2d;
        public Vector2 respawn;
        public bool isStartTime;

        public float timeExtra;
        public float time;
        public float fadeSpeed;
        public Image curtain;

        public bool isCambio;

        IEnumerator anim;
        public bool isActive;

        private void Awake()
        {
            // The respawn point is wherever the Movement object is when this component wakes, not
            // this object's own position.
            respawn = FindObjectOfType<Movement>().transform.position;
            rb2d = GetComponent<Rigidbody2D>();
        }
        private void Update()
        {
            if (Input.GetKeyDown(KeyCode.R))
            {
               ResetNivel();
            }
            // Only downward motion counts. Rising or standing still sets velocidadCaida to 0, and
            // FadeDeadUI treats that as landing.
            if (rb2d.velocity.y < 0)
            {
                velocidadCaida = Mathf.Abs(rb2d.velocity.y);
                
                CorreTiempo();
                
            }
            else
            {
                velocidadCaida = 0;
                
            }
        }

        void CorreTiempo()
        {
            Debug.Log("cae");
            // isActive keeps a second fade coroutine from starting while one is running.
            // FadeDeadUI clears it after a landing, and ResetNivel clears it on R.
            if (velocidadCaida > velocidadMaxmaSegura && !isActive)
            {
                Debug.Log("muere");
                isStartTime = true;
                
               
                if (isStartTime)
                {
                    isStartTime = false;
                    isActive = true;
                    StartChangeScene();

                }
            }
        }
        public void StartChangeScene()
        {
            anim = FadeDeadUI();
            StartCoroutine(anim);
            
        }
        IEnumerator Cambiarcolor()
        {
            Color inColor = new Color(0, 0, 0, 0);
            while (true)
            {
                curtain.color = new Color(curtain.color.r, curtain.color.g, curtain.color.b, curtain.color.a + fadeSpeed * Time.deltaTime);

                if (curtain.color.a >= 0.5f)
                {
                    curtain.color = inColor;

                    break;
                }

                yield return null;
            }
            
        }

        /// <summary>
        /// Red, fully transparent; assigning it on exit leaves the curtain hidden.
        /// </summary>
        IEnumerator FadeDeadUI()
        {
            Color inColor = new Color(1, 0, 0, 0);
            
            while (true)
            {
                
               

                // The alpha step is multiplied by the elapsed time, so the pulse speeds up the
                // longer the fall lasts. For example, with fadeSpeed 2 and time 0.25, the alpha
                // changes at 0.5 per second.
                if (!isCambio)
                {
                    curtain.color = new Color(curtain.color.r, curtain.color.g, curtain.color.b, curtain.color.a + time * fadeSpeed * Time.deltaTime);
                }
                else
                {
                    curtain.color = new Color(curtain.color.r, curtain.color.g, curtain.color.b, curtain.color.a - time * fadeSpeed * Time.deltaTime);

                }
                
                // Alpha bounces between 0 and 0.5: it rises until 0.5, then falls until 0, then
                // rises again.
                if (curtain.color.a >= 0.5)
                {
                    isCambio = true;
                }else if (curtain.color.a <= 0)
                {
                    isCambio= false;
                }

                // The loop ends either when the fall has run its full allowance or when Update
                // reports no downward speed. The check after the loop tells these two cases apart
                // by time.
                if (time >= timeExtra || velocidadCaida == 0)
                {
                    curtain.color = inColor;
                   
                    break;
                }

                time += Time.deltaTime;
                yield return null;
            }
            if (time >= timeExtra)
            {
                YouDead();
            }
            else
            {
                // Clearing time here matters because time is not cleared when a new fade starts.
                time = 0;
                isActive = false;
            }
        
            Debug.Log("End Fade");
        }
        public void YouDead()
        {
            Debug.Log("Has muerto \n inserte animacion aqui: ");
            // A time scale of 0 also freezes Time.deltaTime-driven movement and WaitForSeconds
            // coroutines until ResetNivel restores it.
            Time.timeScale = 0;
            FindObjectOfType<SceneControll>().isGameOver = true;
            

            FindObjectOfType<PlayerControll>().deshacermeref();
            FindObjectOfType<PlayerControll>().enabled = false;
            FindObjectOfType<TimeCH>().enabled = false;
           
            FindObjectOfType<SceneControll>().GameOver();
        }

        public void ResetNivel()
        {
            // Clears the fall timer and the isActive guard so the next dangerous fall can start a
            // fresh fade.
            time = 0;
            isActive = false;
            Time.timeScale = 1;
            FindObjectOfType<SceneControll>().isGameOver = false;

            FindObjectOfType<PlayerControll>().enabled = true;
            FindObjectOfType<TimeCH>().enabled = true;
            FindObjectOfType<Movement>().transform.position = respawn;
            FindObjectOfType<SceneControll>().Reiniciar();
        }
    }   
}
