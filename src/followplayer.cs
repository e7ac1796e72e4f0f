/*
 * Moves this object each frame to the player's x and y while keeping its own z; with
 * iscamaraborders set, each axis is clamped between the Mundo_Container's minimum and maximum, so
 * the followed position stops at those bounds.
 */
using UnityEngine;

public class followplayer : MonoBehaviour
{
    Player player;
    Mundo_Container mundo;
    [SerializeField] bool iscamaraborders;

    void Start()
    {
        player = Player.instancia;
        mundo = FindObjectOfType<Mundo_Container>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!iscamaraborders)
        {
            gameObject.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, gameObject.transform.position.z);
        }
        else
        {
            gameObject.transform.position = new Vector3(Mathf.Clamp(player.transform.position.x, mundo.getMinimo().x, mundo.getMaximo().x), Mathf.Clamp(player.transform.position.y, mundo.getMinimo().y, mundo.getMaximo().y), gameObject.transform.position.z);
        }
    }
}
