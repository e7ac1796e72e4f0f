/*
 * Holds one effect's data on a scene object, copied once in Start from a shared scriptable asset.
 * Other scripts read it through the getters and mark it as picked up with setAgarrado.
 */
using UnityEngine;

public class Efectos: MonoBehaviour
{
    [SerializeField]
    private Efectos_scrptable efecto_info;
    //datos del efectop
    private string nombre, descripcion;
    private Texture sprite_objeto;
    private Sprite sprite_player;
    private float efecto_num;
    private bool util, agarrado;



    /// <summary>
    /// Until Start has run, every getter returns its default value, such as null, 0 or false.
    /// </summary>
    void Start()
    {
        nombre = efecto_info.getNombre();
        descripcion = efecto_info.getDescripcion();
        sprite_objeto= efecto_info.getTexture_Objeto();
        sprite_player= efecto_info.getSprite_Player();

        efecto_num= efecto_info.getefecto();
        util= efecto_info.getUtil();
        agarrado= efecto_info.getAgarrado();
    }
     public string getNombre()
    {
        return nombre;
    }
    public string getDescripcion()
    {
        return descripcion;
    }

    public Texture getTexture_Objeto()
    {
        return sprite_objeto;
    }
     public Sprite getSprite_Player()
    {
        return sprite_player;
    }
     public float getefecto()
    {
        return efecto_num;
    }
    public bool getUtil()
    {
        return util;
    }
     public bool getAgarrado()
    {
        return agarrado;
    }
    /// <summary>
    /// Changes only this object's copy; the asset and other objects using it keep their own value.
    /// </summary>
    public void setAgarrado(bool agarrado)
    {
        this.agarrado=agarrado;
    }

}
