/*
 * Defines the text style enum, a serializable dialogue entry, and a component that holds two entry
 * lists sharing one Index. TextDialoge reads the entry at Index, advances it, and uses indexMayor
 * to choose between advancing and closing.
 */
using System.Collections.Generic;
using UnityEngine;

public enum Typetext { none, Shy, Shout, Angry, Scare, Horizontal, happy }

[System.Serializable]
public class Texto_SO
{
    [SerializeField] private string nombre;
    [SerializeField] Sprite personaje;
    [SerializeField] Texture marco, marco_nombre;
    [TextArea] [SerializeField] private string texto;
    /// <summary>
    /// TextDialoge turns these names into per-character delays.
    /// </summary>
    public enum VelocityText { Fast, Normal, Slow }
    [SerializeField] private VelocityText velocity;
    [SerializeField] private Typetext tipo_text;
    [SerializeField] private bool pass;
    [SerializeField] AudioClip audio;
   
    public string Texto { get => texto; set => texto = value; }
    public VelocityText Velocity { get => velocity; set => velocity = value; }
    public Typetext Tipo_text { get => tipo_text; set => tipo_text = value; }
    public bool Pass { get => pass; set => pass = value; }
    public string Nombre { get => nombre; set => nombre = value; }
    public Sprite Personaje { get => personaje; set => personaje = value; }
    public Texture Marco { get => marco; set => marco = value; }
    public Texture Marco_nombre { get => marco_nombre; set => marco_nombre = value; }
    public AudioClip Audio { get => audio; set => audio = value; }
}


public class componente_texto : MonoBehaviour
{    
    [SerializeField] List<Texto_SO> textos;
    [SerializeField] List<Texto_SO> textos_en;
    private int index;
    /// <summary>
    /// True when Index is on or past the last entry of the given list, and in that case Index is
    /// rewound to 0: with 3 entries, Index 2 returns true and Index 1 returns false; an empty list
    /// always returns true.
    /// </summary>
    public bool indexMayor(List<Texto_SO> textos) 
    {    
        if (index >= textos.Count - 1)
        {
            Index = 0;
            return true;
        }

        return false;
    }



    public int Index { get => index; set => index = value; }
    public List<Texto_SO> Textos { get => textos; set => textos = value; }
    public List<Texto_SO> Textos_en { get => textos_en; set => textos_en = value; }
}
