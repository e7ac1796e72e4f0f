/*
 * Declares the Lado enum and a component that holds a portal's inspector-set scene name, animation
 * flag, side and position, readable only through getters; lugar defaults to (0,0,-1).
 */
using UnityEngine;

public enum Lado { arriba, abajo, derecha, izquierda, any }

public class Portales : MonoBehaviour
{
    [SerializeField] string escena;
    [SerializeField] bool anim;
    [SerializeField] Lado lado;
    [SerializeField] Vector3 lugar = new Vector3(0,0,-1);

    public string getescena()
    {
        return escena;
    } 

    public Lado getlado()
    {
        return lado;
    }

    public bool getanimation()
    {
        return anim;
    }

    public Vector3 getlugar()
    {
        return lugar;
    }
}
