/*
 * Keeps the game's progress in four lists: effects picked up, worlds visited, events seen and the
 * current route. Worlds, events and the route are deduplicated or trimmed, and effects are simply
 * appended. The lists are created in Start, so calls made before Start would find them null.
 */
using UnityEngine;

public class Info_General : MonoBehaviour
{
    lista efectos;
    lista mundos;
    lista eventos;
    lista ruta;
    // Start is called before the first frame update
    void Start()
    {
        efectos = new lista();
        mundos= new lista();
        eventos= new lista();
        ruta= new lista();
    }

    /// <summary>
    /// Called on each world change. The first call, made while mundos is empty, seeds both lists
    /// with any name. After that, entering "Nexus" is always appended. Entering the world just
    /// before the last one trims the route. For example, with a route of Nexus, A, B, entering A
    /// removes B, leaving Nexus, A.
    /// </summary>
    public void entrando_a_otro_mundo(string otro_mundo){
        if(!mundos.EstaVacia()){ //si la lista no esta vacia
                if(otro_mundo.Equals("Nexus")){ //si el mundo que estoy entrando es igua a nexus solo inserta el objeto
                    ruta.InsertarUltimo(otro_mundo);
                }else if (ruta.Anterior(ruta.getUltimo()) != null && ruta.Anterior(ruta.getUltimo()).getDato().Equals(otro_mundo)){//contrario si el anterior del el objeto es igual al anterior
                    ruta.EliminarUltimo(); //se hace una ida y vuelta
                }else{
                    ruta.InsertarUltimo(otro_mundo); //caso caso inserta el objeto entrando
                }
        if(mundos.getObject(otro_mundo)==null){ //si no lo he visitado guardalo en la list 
            mundos.InsertarUltimo(otro_mundo);
        }

        }else{ //caso de nexus
            mundos.InsertarUltimo(otro_mundo);
            ruta.InsertarUltimo(otro_mundo);
        }
    }
     /// <summary>
     /// Has no duplicate check, unlike EntrandoEvento, so the same name can be stored more than
     /// once.
     /// </summary>
     public void Agarrando_efectos(string nombre_efecto)
     {
        //agrefa efecto a la lista
        efectos.InsertarUltimo(nombre_efecto);
     }
     public void EntrandoEvento(string nombre_evento){
        if(eventos.getObject(nombre_evento)==null){
        eventos.InsertarUltimo(nombre_evento);
        }
     }
    
    /// <summary>
    /// Returns false for an empty list. On a non-empty list a null name returns true, because only
    /// a non-null name is looked up.
    /// </summary>
    public bool efectos_en_lista(string efecto){ //comprobar si esta el efecto en la lista
        if(!efectos.EstaVacia()){
            if(efecto!=null && efectos.getObject(efecto)==null){
                return false;
            }else{
                return true;
            }
        }else{
            return false;
            }

    }

    public lista getruta(){
        return ruta;
    }
    public lista getmundos(){
        return mundos;
    }
    public lista getefectos(){
        return efectos;
    }

    public lista geteventos(){
        return eventos;
    }
}
