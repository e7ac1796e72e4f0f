/*
 * An asset type, made from the Create menu, that stores an effect's name, description, textures,
 * number and flag behind read-only getters, plus one flag that can be set at run time.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Efecto", menuName = "Efectos")]
public class Efectos_scrptable : ScriptableObject
{
    [SerializeField] private string nombre;
    [TextArea] [SerializeField] private string descripcion;
    [SerializeField] private Texture sprite_objeto;
    [SerializeField] private Sprite sprite_player;
    [SerializeField] private float efecto_num;
    [SerializeField] private bool util;
    /// <summary>
    /// Not serialized, so it is never saved in the asset; setting it changes the shared asset
    /// instance that every reference sees.
    /// </summary>
    private bool agarrado;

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

    public void setAgarrado(bool agarrado)
    {
        this.agarrado = agarrado;
    }

}
