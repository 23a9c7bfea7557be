/*
 * On Awake, splits the Text's starting content into one-character strings and clears the label.
 * Once enter is set, it appends one character every timeAddText seconds and raises isFindeNaracion
 * after the last one, which other scripts poll.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Narrando : MonoBehaviour
{
    public Text text;
    public List<string> letras;
    public float timeAddText;
    public float time;
    public int r;
    public bool enter;
    public bool isFindeNaracion;
    private void Awake()
    {

        //separar una cadena de texto

        for (int i = 0; i < text.text.Length; i++)
        {
            
            
                char letA = text.text[i];
                letras.Add(letA.ToString());      
            
        }
        text.text = null;

    }
    void Update()
    {
        if (enter == true)
        {
            AddText();
        }  
    }

    public void AddText()
    {
        if (r < letras.Count)
        {
            time += Time.deltaTime;

            if (time >= timeAddText)
            {
                text.text += letras[r];
                r++;
                time = 0;
            }
        }
        else
        {
            // The flag stays true once set, and with an empty text it is raised on the first call.
            isFindeNaracion = true;
        }
    }
}
