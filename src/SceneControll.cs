/*
 * Handles menus and scene loading. P toggles a pause menu that freezes time and disables
 * PlayerControll and TimeCH. Return loads the scene named in nameScene. GameOver and
 * Reiniciar show and hide the game-over image.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SceneControll : MonoBehaviour
{

    public string nameScene;
    public Image menu;

    public Image gameOver;

    public bool isGameOver;


    private void Awake()
    {
        // Both images are hidden only when a menu is assigned, so gameOver must be set whenever
        // menu is.
        if(menu != null)
        {
            gameOver.gameObject.SetActive(false);
            menu.gameObject.SetActive(false);
        }
        
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.P))
        {
            Pausa();

        }

        // GetKeyDown is true only on the frame the key goes down, so holding Return loads once.
        if(Input.GetKeyDown(KeyCode.Return))
        {
            StartScene(nameScene);
        }
    }

    public void StartScene(string name)
    {
        SceneManager.LoadScene(name);

        
    }

    public void GameOver()
    {
        gameOver.gameObject.SetActive(true); 
        
    }
    public void Reiniciar()
    {
        gameOver.gameObject.SetActive(false);
    }

    public void Pausa()
    {
        // While isGameOver is true, or with no menu assigned, both pausing and unpausing are ignored.
        if(isGameOver == false && menu != null)
        {
            if (menu.gameObject.activeSelf)
            {
                menu.gameObject.SetActive(false);
                Time.timeScale = 1;
                FindObjectOfType<PlayerControll>().enabled = true;
                FindObjectOfType<TimeCH>().enabled = true;
            }
            else
            {
                menu.gameObject.SetActive(true);
                Time.timeScale = 0;
                FindObjectOfType<PlayerControll>().enabled = false;
                FindObjectOfType<TimeCH>().enabled = false ;
            }
        }
    }

    public void Exit()
    {
        Application.Quit();
    }
}
