/*
 * Manages one tile block of a world. When the world loops, the block hides its tile colliders
 * until the player touches it. It then asks the parent Mundo_Container to spawn the blocks around
 * it and turns its colliders back on. Once it is farther than distancia from the player, it
 * deactivates itself and removes its position from the container's list, so that spot can be
 * spawned again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;

public class Map : MonoBehaviour
{
    private Player player;
    private Mundo_Container mundo;
    private  BoxCollider2D tamano;
    private TilemapCollider2D colliders;
    [SerializeField]
    private int distancia;
    // Start is called before the first frame update
    void Start()
    {
        player= Player.instancia;
        mundo = this.gameObject.transform.parent.GetComponent<Mundo_Container>();
        if(mundo.getloop()){
           foreach(Transform child in this.gameObject.transform){
            if(child.tag=="Background"){
                tamano = child.gameObject.GetComponent<BoxCollider2D>();
                // Expects the Background child to hold the tilemap collider as the first child of
                // its first child.
                colliders= child.GetChild(0).GetChild(0).GetComponent<TilemapCollider2D>();
                colliders.enabled=false;
                break;
            }
           }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(mundo.getloop()){
        // Uses the straight-line distance in the XY plane. For example, offsets of 3 and 4 give 5.
        Double distancia_objeto= Math.Sqrt(Math.Pow(this.gameObject.transform.position.x-player.transform.position.x, 2)+Math.Pow(this.gameObject.transform.position.y-player.transform.position.y, 2));
        if(distancia_objeto>this.distancia){
            this.gameObject.SetActive(false);
            List<Vector3> posiciones = mundo.Getposiciones();
            // The container's list is edited and written back, and the position must match a
            // stored entry exactly.
            posiciones.RemoveAt(posiciones.IndexOf(this.gameObject.transform.position));
            mundo.Setposiciones(posiciones);
        }
        }

    }

    void OnTriggerEnter2D(Collider2D coll){
        // The loop check comes first, so colliders, set only for looping worlds, is never used
        // when it is null.
        if(coll.tag=="Player" && mundo.getloop()){
            mundo.Generarloop(this.gameObject.transform.position);
            colliders.enabled=true;
        }
    }

    public float getTamanox(){
        return tamano.size.x;
    }
    public float getTamanoy(){
        return tamano.size.y;
    }
}
