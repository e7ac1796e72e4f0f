/*
 * Builds a world scene's runtime data from a Mundo asset and, for looping worlds, keeps a pool of
 * copies of the child map to place around the player. Awake copies the asset's values into fields
 * and finds the first child tagged "Mapa". When loop is set, Awake also makes numero_mapas - 1
 * inactive clones and a list of occupied positions that starts with the original map's position.
 * Generarloop is then called with a tile position and fills any of the eight neighbouring tiles
 * not yet occupied, taking inactive clones through GenerarMapa and Buscarmapainactivo. Start tells
 * the persistent Player's Info_General that this world has been entered.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class Mundo_Container : MonoBehaviour
{
    [SerializeField]
    private Mundo mundo_info;
    private string nombre ;
    private string tamaño_mapa ;
    private string descripcion ;
    private bool visitado;
    private bool seguro;
    private Texture foto_mapa;
    private bool sueniomap;
    [SerializeField]
    private Efectos_scrptable[] efectos;
    private int eventos;
    private Vector2 Maximo;
    private Vector2 Minimo;

    private bool loop;
    private GameObject mapa;
    private Map mapa_script;
    [SerializeField]
    int numero_mapas = 20;
    /// <summary>
    /// Pool of map tiles: index 0 is the original child and the rest are clones. Both lists are
    /// created only when loop is true, so Generarloop needs a looping world.
    /// </summary>
    private List<GameObject> mapas; 
    /// <summary>
    /// Centres of tiles already placed, checked before placing so that two tiles never share a
    /// spot.
    /// </summary>
    private List<Vector3> posiciones;

    void Awake()
    {
        {
            nombre = mundo_info.getnombre();
            tamaño_mapa = mundo_info.gettamaño_mapa().ToString();
            descripcion = mundo_info.getdescripcion();
            visitado = mundo_info.getvisitado();
            seguro = mundo_info.getseguro();
            foto_mapa = mundo_info.Getfotomapa();
            sueniomap = mundo_info.getSueniomap();
            // Replaces whatever array was set on the serialized efectos field in the Inspector
            // with the asset's array.
            efectos = mundo_info.getefectos();
            eventos = mundo_info.geteventos();
            Maximo = mundo_info.getMaximo();
            Minimo = mundo_info.getMinimo();
            
            loop = mundo_info.getloop();
            foreach (Transform child in gameObject.transform)
            {
                if (child.tag == "Mapa")
                {
                    mapa = child.gameObject;
                    break;
                }
            }

            if(loop)
            {
                
                mapa_script = mapa.GetComponent<Map>();
                mapas = new List<GameObject>();
                posiciones = new List<Vector3>();
                mapas.Add(mapa);

                // Starts at 1 because the original map already fills slot 0, so the pool holds
                // numero_mapas tiles in total, 20 by default.
                for(int i = 1 ; i < numero_mapas ; i ++)
                {
                    GameObject temp = Instantiate(mapa);
                    temp.transform.parent = gameObject.transform;
                    // Clones start inactive, and being inactive is what marks a tile as free for
                    // Buscarmapainactivo.
                    temp.SetActive(false);
                    mapas.Add(temp);
                }
                posiciones.Add(mapa.transform.position);

            }
            
        }
    }

    void Start()
    {
        // Runs in Start rather than Awake so that, on the first scene, Player.Awake has already
        // set instancia.
        Player.instancia.getinfo().entrando_a_otro_mundo(nombre);
    }

    public void Generarloop(Vector3 posicion)
    {
        // Checks the eight tiles around posicion, offset by the map's width and height. With a 10
        // by 8 map at (0,0,0) the candidates are (±10,0), (0,±8) and (±10,±8). Each is placed only
        // if List.Contains finds no equal Vector3 in posiciones, so the offsets must add up to the
        // same float values each time.
        if(!posiciones.Contains(new Vector3(posicion.x + mapa_script.getTamanox(),posicion.y, posicion.z)))
        {
            GenerarMapa(new Vector3(posicion.x + mapa_script.getTamanox(),posicion.y, posicion.z));
        }
        if(!posiciones.Contains(new Vector3(posicion.x - mapa_script.getTamanox(),posicion.y, posicion.z)))
        {
            GenerarMapa(new Vector3(posicion.x - mapa_script.getTamanox(),posicion.y, posicion.z));
        }

        if(!posiciones.Contains(new Vector3(posicion.x,posicion.y + mapa_script.getTamanoy(), posicion.z)))
        {
            GenerarMapa(new Vector3(posicion.x,posicion.y + mapa_script.getTamanoy(), posicion.z));
        }
        if(!posiciones.Contains(new Vector3(posicion.x,posicion.y - mapa_script.getTamanoy(), posicion.z)))
        {
            GenerarMapa(new Vector3(posicion.x,posicion.y - mapa_script.getTamanoy(), posicion.z));
        }

        if(!posiciones.Contains(new Vector3(posicion.x + mapa_script.getTamanox(), posicion.y + mapa_script.getTamanoy(), posicion.z)))
        {
            GenerarMapa(new Vector3(posicion.x+ mapa_script.getTamanox(),posicion.y + mapa_script.getTamanoy(), posicion.z));
        }
        if(!posiciones.Contains(new Vector3(posicion.x- mapa_script.getTamanox(), posicion.y + mapa_script.getTamanoy(), posicion.z)))
        {
            GenerarMapa(new Vector3(posicion.x- mapa_script.getTamanox(),posicion.y + mapa_script.getTamanoy(), posicion.z));
        }

        if(!posiciones.Contains(new Vector3(posicion.x + mapa_script.getTamanox(), posicion.y - mapa_script.getTamanoy(), posicion.z)))
        {
            GenerarMapa(new Vector3(posicion.x+ mapa_script.getTamanox(),posicion.y - mapa_script.getTamanoy(), posicion.z));
        }
        if(!posiciones.Contains(new Vector3(posicion.x- mapa_script.getTamanox(), posicion.y - mapa_script.getTamanoy(), posicion.z)))
        {
            GenerarMapa(new Vector3(posicion.x - mapa_script.getTamanox(),posicion.y - mapa_script.getTamanoy(), posicion.z));
        }

    }

    private void GenerarMapa(Vector3 posicion)
    {
        // The position is recorded only when a free clone exists. Once the pool is used up nothing
        // changes, and the same spot is tried again on a later Generarloop call.
        GameObject temp = Buscarmapainactivo();
        if(temp != null)
        {
            temp.transform.position = posicion;
            temp.SetActive(true);
            posiciones.Add(posicion);
        }


    }

    private GameObject Buscarmapainactivo()
    {
        // Returns the first inactive tile in list order, or null once every tile is active.
        for(int i = 0; i < mapas.Count;i++)
        {
            if(!mapas[i].activeInHierarchy)
            {
                return mapas[i];
            }
        }
        return null;
    }

    

    public string getnombre()
    {
        return nombre;
    }

    public string gettamaño_mapa()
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

    public void setvisitado(bool visitado)
    {
        this.visitado = visitado;
    }

    public void setefectos(Efectos_scrptable[] efectos)
    {
        this.efectos = efectos;
    }

    /// <summary>
    /// Replaces the list reference itself, so Generarloop afterwards reads and grows the caller's
    /// list.
    /// </summary>
    public void Setposiciones(List<Vector3> posiciones)
    {
        this.posiciones = posiciones;
    }

    /// <summary>
    /// Returns the live list, not a copy, so changes made by the caller affect which tiles
    /// Generarloop treats as occupied.
    /// </summary>
    public List<Vector3> Getposiciones()
    {
        return posiciones;
    }
}
