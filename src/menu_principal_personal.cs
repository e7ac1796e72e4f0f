/*
 * Runs the main pause-menu panel: while it has focus and no player transition is waiting, the
 * arrow keys step a selector between limit_up and limit_down, and Z acts on the chosen option.
 * Option 1 opens the inventory panel and option 4 opens the exit panel, each by resetting that
 * panel's selector, giving it focus and hiding this one; those panels hand focus back through
 * setfocus. Every frame, even without focus, it also copies the player's current world data into
 * the info labels.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class menu_principal_personal : MonoBehaviour
{
     private bool focus;
     private GameObject menu;
     private Player player;
     [SerializeField] private GameObject selector;


     private menu_salida selector_salida;
     private menu_Inventario selector_inventario;
     private GameObject mundo_referencia;

     [SerializeField] private GameObject panelinventario;
     [SerializeField] private GameObject panelexit;
     [SerializeField] private Image player_sprite_menu;
     [SerializeField] private float limit_up, limit_down, move;
     [SerializeField] Sonidos sonido;
    private GameObject paneltransicion;
    // Start is called before the first frame update
    void Start()
    {
        // Relies on the hierarchy: this object's parent is the menu, and the menu's parent carries
        // the Player.
        menu = transform.parent.gameObject;
        player = menu.transform.parent.gameObject.GetComponent<Player>();

        selector_salida = panelexit.GetComponent<menu_salida>();
        selector_inventario = panelinventario.GetComponent<menu_Inventario>();
        // The transition panel is taken to be the menu's last child.
        paneltransicion = menu.transform.GetChild(menu.transform.childCount-1).gameObject;

        player_sprite_menu.sprite = player.temp;
        // The world info panel is found by fixed child indices; Update writes into its children by
        // index too.
        mundo_referencia = transform.GetChild(2).GetChild(2).gameObject;

    }
    /// <summary>
    /// 1-based number of the selected option, with 1 at the top; every move up decrements it and
    /// every move down increments it, so it stays in step with the selector.
    /// </summary>
    private int casos = 1;
    // Update is called once per frame

    

    void Update()
    {
        player_sprite_menu.sprite = player.temp;
        // Input is ignored during a transition, but the labels below still refresh.
        if (!player.Gettransitions().Gettransitionwait())
        {
            if (focus == true)
            {
                if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow))
                {

                    if (Input.GetKeyDown(KeyCode.UpArrow))
                    {
                        // Uses exact float equality, so the selector must land on the limits in
                        // whole steps of move: with limit_up 0, move 40 and limit_down -120 it
                        // stops at 0, -40, -80 and -120, which gives four options.
                        if (selector.transform.localPosition.y == limit_up)
                        {
                            sonido.Sonido(player.Getselector_negado_sonido(), player.transform.position, 1f);
                        }
                        else
                        {
                            selector.transform.localPosition = selector.transform.localPosition + new Vector3(0, move, 0);
                            sonido.Sonido(player.Getselector_normal_sonido(), player.transform.position, 1f);
                            casos--;
                        }
                    }
                    else if (Input.GetKeyDown(KeyCode.DownArrow))
                    {
                        if (selector.transform.localPosition.y == limit_down)
                        {
                            sonido.Sonido(player.Getselector_negado_sonido(), player.transform.position, 1f);
                        }
                        else
                        {
                            selector.transform.localPosition = selector.transform.localPosition + new Vector3(0, -move, 0);
                            sonido.Sonido(player.Getselector_normal_sonido(), player.transform.position, 1f);
                            casos++;
                        }
                    }
                }

                if (Input.GetKeyDown(KeyCode.Z))
                {
                    switch (casos)
                    {
                        case 1:
                            sonido.Sonido(player.Getaceptar_sonido(), player.transform.position, 1f);

                            selector_inventario.Devolverselectorinicio();
                            // focus was true here, so the toggle clears it; deactivating this
                            // object then stops its Update until a panel reactivates it.
                            focus = !focus;
                            selector_inventario.setfocus(true);
                            panelinventario.SetActive(true);
                            gameObject.SetActive(false);
                            break;
                        case 2:
                            // Options 2 and 3 only play the refusal sound.
                            sonido.Sonido(player.Getnegado_sonido(), player.transform.position, 1f);

                            break;
                        case 3:
                            sonido.Sonido(player.Getnegado_sonido(), player.transform.position, 1f);

                            break;
                        case 4:
                            sonido.Sonido(player.Getaceptar_sonido(), player.transform.position, 1f);

                            selector_salida.Devolverselectorinicio();
                            focus = !focus;
                            selector_salida.setfocus(true);
                            panelexit.SetActive(true);
                            gameObject.SetActive(false);
                            break;
                    }
                }
            }
          
        }
        // The label text is rebuilt from the Player's Mundo each frame: the effect count is the
        // length of its effects array, and the booleans and the map size enum print their names.
        mundo_referencia.transform.GetChild(1).gameObject.GetComponent<Text>().text = player.GetMundo().getnombre();
        mundo_referencia.transform.GetChild(3).gameObject.GetComponent<Text>().text = player.GetMundo().getefectos().Length.ToString();
        mundo_referencia.transform.GetChild(5).gameObject.GetComponent<Text>().text = player.GetMundo().geteventos().ToString();
        mundo_referencia.transform.GetChild(7).gameObject.GetComponent<Text>().text = player.GetMundo().getseguro().ToString();
        mundo_referencia.transform.GetChild(9).gameObject.GetComponent<Text>().text = player.GetMundo().getvisitado().ToString();
        mundo_referencia.transform.GetChild(11).gameObject.GetComponent<Text>().text = player.GetMundo().gettamaño_mapa().ToString();
        mundo_referencia.transform.GetChild(12).gameObject.GetComponent<Text>().text = player.GetMundo().getdescripcion();
        mundo_referencia.transform.GetChild(0).gameObject.GetComponent<RawImage>().texture = player.GetMundo().Getfotomapa();

    }

    /// <summary>
    /// Moves the selector up one step for each option above 1 and decrements casos, returning to
    /// option 1: from casos 4 it moves 3 steps of move up.
    /// </summary>
    public void Devolverselectorinicio()
    {

        for (int i = casos; i > 1; i--)
        {
            if(i == 1) 
            {
                break;
            }
            else
            {
                selector.transform.localPosition = selector.transform.localPosition + new Vector3(0, move, 0);
                casos--;
            }
        }
    }

    public void setfocus(bool focus) 
    {
        this.focus = focus;
    }
    
    public bool getfocus()
    {
        return focus;
    }
}
