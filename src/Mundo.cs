using UnityEngine;

[CreateAssetMenu(fileName = "New Mundo", menuName = "Mundos")]
public class Mundo : ScriptableObject
{
    [Header("Basico")]
    [SerializeField] private string nombre;
    [SerializeField] private Tamanio_map tamaño_mapa;
    [TextArea] [SerializeField] private string descripcion;
    [SerializeField] private bool visitado;
    [SerializeField] private bool seguro;
    [SerializeField] private Texture foto_mapa;
    [SerializeField] private bool sueniomap;
    [SerializeField] private bool loop;

    [Header("efectos")]
    [SerializeField] private Efectos_scrptable[] efectos;

    [Header("eventos")]
    [SerializeField] private int eventos;

    [Header("tamaño hasta donde va la camara")]
    [SerializeField] private Vector2 Maximo;
    [SerializeField] private Vector2 Minimo;

    //voy a poner para que esto sirve.
    //descripcion es la descripcion del mundo de como es el mundo y bla bla bla
    //visitado es para ver si ya fue visitado o no
    //foto_mapa es para ver la foto del mapa
    //loop es para poder hacer un mundo infino o que no.




    public string getnombre()
    {
        return nombre;
    }

    public Tamanio_map gettamaño_mapa()
    {
        return tamaño_mapa;
    }

    public string getdescripcion() 
    {
        return descripcion;
    }

    public bool getvisitado()
    {
        return visitado; 
    }

    public bool getseguro()
    {
        return seguro;
    }

    public Efectos_scrptable[] getefectos()
    {
        return efectos;
    }

    public int geteventos()
    {
        return eventos;
    }

    public Texture Getfotomapa()
    {
        return foto_mapa;
    }

    public Vector2 getMaximo()
    {
        return Maximo;
    }

    public Vector2 getMinimo()
    {
        return Minimo;
    }

    public bool getSueniomap()
    {
        return sueniomap;
    }
    public bool getloop()
    {
        return loop;
    }

    public enum Tamanio_map
    {
        Pequeño = 0,Medio = 1,Grande = 2
    }
}
