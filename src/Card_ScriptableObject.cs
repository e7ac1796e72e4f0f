/*
 * Defines a card asset that designers create from Unity's Create menu. Every stat is a private
 * serialized field filled in the inspector. The code only reads these values back through getters
 * and a single property, and never checks their ranges or signs.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "New Card", menuName = "Card")]
public class Card_ScriptableObject : ScriptableObject
{
    [Header("Cosas basicas de la carta")]
    [SerializeField] private string nombre;
    [TextArea] [SerializeField] private string descripcion;
    [SerializeField] private Tipo tipo;
    /// <summary>
    /// Main category of the card; it is kept separate from tipo2, and nothing here ties particular
    /// values of one enum to the other.
    /// </summary>
    public enum Tipo { Ataque, Defensa, Control, Tienda, Vacio,Especiales };
    [SerializeField] private TipoTipo tipo2;
    /// <summary>
    /// Second, finer category chosen independently of tipo; the getter gettipo2 returns it
    /// unchanged.
    /// </summary>
    public enum TipoTipo { Negacion, Desangre, condicionalmitadvida, Escudos, Curacion, Daño, Reduccion, Contraataque, Dinero};

    [Header("Valores")]
    [SerializeField] private int valor_venta;
    [SerializeField] private int valor_compra;

    [Header("arte")]
    [SerializeField] private Sprite art;

    [Header("ataque")]
    [SerializeField] private int ataque;
    [SerializeField] private int desangrado;
    [SerializeField] private int rondas_desangrado;

    [Header("defensa")]
    [SerializeField] private int defensa;
    [SerializeField] private int escudos;

    [SerializeField] private int curacion;

    /// <summary>
    /// Stored as a plain int; this class neither limits it to 0–100 nor applies it anywhere.
    /// </summary>
    [SerializeField] private int porcentaje_contraataque;

    /// <summary>
    /// The art sprite is the only value exposed as a property; every other value is read through a
    /// get method.
    /// </summary>
    public Sprite Art { get => art;  }

    public String getNombre()
    {
        return this.nombre;
    }
    public String getdescripcion()
    {
        return this.descripcion;
    }
    public Card_ScriptableObject.Tipo gettipo()
    {
        return this.tipo;
    }
    public Card_ScriptableObject.TipoTipo gettipo2()
    {
        return this.tipo2;
    }
    public int getvalorcompra()
    {
        return this.valor_compra;
    }
    public int getvalorventa()
    {
        return this.valor_venta;
    }
    public int getataque()
    {
        return this.ataque;
    }
    public int getdesangrado()
    {
        return this.desangrado;
    }
    public int getrondas_desangrado()
    {
        return this.rondas_desangrado;
    }
    public int getescudos()
    {
        return this.escudos;
    }
    public int getdefensa()
    {
        return this.defensa;
    }
    public int getcuraciones()
    {
        return this.curacion;
    }
    public int getporcentaje_contraataque()
    {
        return this.porcentaje_contraataque;
    }

}
