/*
 * Holds one inventory slot's state: the hidden effect object placed in it, plus copies of that
 * effect's name, description, textures, numeric value and flags. Player.AddEfecto fills these
 * through the setters and then marks the slot as no longer empty.
 */
using UnityEngine;

public class Slot : MonoBehaviour
{
    /// <summary>
    /// The hidden clone made by AddEfecto, kept as a child of this slot.
    /// </summary>
    private GameObject efecto;
    /// <summary>
    /// New slots start empty, and an empty slot is what AddEfecto looks for when placing a pickup.
    /// </summary>
    private bool empty = true;
    //variables de el slot
    [SerializeField]
    private string nombre = "";
    [SerializeField]
    private string descripcion = "";
    private bool usando;
    [SerializeField]
    private Texture sprite_objeto;
    [SerializeField]
    private Sprite sprite_player;
    [SerializeField]
    private float efecto_num;
    [SerializeField]
    private bool util;
    [SerializeField]
    private bool agarrado;

    public GameObject getEfecto()
    {
        return efecto;
    }
    public void setEfecto(GameObject efecto)
    {
        this.efecto = efecto;
    }

    public bool getEmpty()
    {
        return empty;
    }
    public void setEmpty(bool empty)
    {
        this.empty = empty;
    }

    public bool getUsando()
    {
        return usando;
    }

    public void setUsando(bool usando)
    {
        this.usando = usando;
    }

    public string getNombre()
    {
        return nombre;
    }
    public void setNombre(string nombre)
    {
        this.nombre = nombre;
    }
    public string getDescripcion()
    {
        return descripcion;
    }
    public void setDescripcion(string descripcion)
    {
        this.descripcion = descripcion;
    }

    public Texture getTexture_Objeto()
    {
        return sprite_objeto;
    }
    public void setTexture_Objeto(Texture sprite_objeto)
    {
        this.sprite_objeto = sprite_objeto;
    }
    public Sprite getSprite_Player()
    {
        return sprite_player;
    }
    public void setSprite_Player(Sprite sprite_player)
    {
        this.sprite_player = sprite_player;
    }
    /// <summary>
    /// Returns the numeric effect value, not the stored object; getEfecto returns the object.
    /// </summary>
    public float getefecto()
    {
        return efecto_num;
    }
    public void setefecto_num(float efecto_num)
    {
        this.efecto_num = efecto_num;
    }

    public bool getUtil()
    {
        return util;
    }
    public void setUtil(bool util)
    {
        this.util = util;
    }

    public bool getAgarrado()
    {
        return agarrado;
    }
    public void setAgarrado(bool agarrado)
    {
        this.agarrado = agarrado;
    }
}
