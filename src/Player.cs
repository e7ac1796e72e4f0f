/*
 * Drives the single persistent player: input, top-down movement and animation, interaction with
 * dialogue, effect pickups and portals, and opening the two menus. The first Player to wake
 * becomes instancia, wires the InputMaster actions, caches its menu panels and components, and
 * survives scene loads. Any later Player passes the new scene's music and Mundo_Container to
 * instancia and then destroys itself. Trigger and collision callbacks set flags plus
 * objeto_en_colision, and Button_Aceptar acts on whichever flag is set. Most input is ignored
 * while Time_and_Transition reports a transition, and pause, toggled by those transitions through
 * ChangeGameRuningState, stops movement and time.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;

public class Player : MonoBehaviour
{
    /// <summary>
    /// Set by the first Player's Awake and kept across scenes; other scripts, such as
    /// Mundo_Container.Start, reach the player through it.
    /// </summary>
    public static Player instancia;

    //controls
    private Info_General info;
    private InputMaster controls;
    [Header("Basics comandos")]
    public float speed = 4f;// speed del player
    private Vector2 mov;// movimiento del player
    public InputMaster Controls 
    {
        get {return controls;} 
        set {controls =  value;} 
    }
    /// <summary>
    /// After Movement_logic each axis is -1, 0 or 1 and at most one of them is non-zero, so the
    /// player moves and faces in four directions only.
    /// </summary>
    private int x; //movimiento solo en x
    private int y; //movimiento solo en y
    public int X
    {
        get {return x;} 
        set {x =  value;} 
    }
    public int Y 
    {
        get {return y;} 
        set {y =  value;} 
    }
    public Vector2 Mov 
    {
        get {return mov;} 
        set {mov =  value;} 
    }

    private Rigidbody2D rb2d;
    [Header("cosas de anim")]
    public float efect;//efecto del player
    private int feelings;// sentimiento del player
    public Animator Animaciones_player 
    {
        get {return animaciones_player;} 
        set {animaciones_player =  value;} 
    }
    private Animator transitionanim;// anim de transiciones
    private Animator animaciones_player;// anim del player 
    public Sprite temp; // sprite de preview de el efecto del player
    public Sprite original;// sprite nomral del player y es donde se regresa

    //menus
    private GameObject menu;
    private GameObject panelprincipal;
    private GameObject panelInventario;
    private GameObject panelsalida;
    private GameObject paneltransicion;
    private menu_principal_personal selector_principal;
    private menu_Inventario inventario;
    private bool pause;
    private Time_and_Transition transitions;
    private Mundo_Container mundo_info; //controla la info del mundo
    //sonidos
    [Header("Sonidos")]
    [SerializeField]
    private GameObject aceptar;
    [SerializeField]
    private GameObject negado;
    [SerializeField]
    private GameObject selector_normal;
    [SerializeField]
    private GameObject selector_negado;
    [SerializeField]
    private GameObject pasos;
    [SerializeField]
    private Sonidos sonido; //script para sonidos
    private AudioSource musica; // musica que se usa
    [Header("new menu")]
    //nuevo menu
    [SerializeField]
    private GameObject menu_new;
    [SerializeField]
    private GameObject selector;
    [SerializeField]
    private GameObject panel_izquierda;
    [SerializeField]
    private GameObject panel_derecha;
    [SerializeField]
    private New_Menu menu_script;
    [Header("Prefabs de texto")]
    //text siempre
    [SerializeField]
    private TextDialoge system_text;
    //ui
    // variables para detectar si se esta tocando algun text o algun efecto o algun portal
    private bool text_enter;
    private bool efecto_collider;
    private bool portales_collider;
    private GameObject objeto_en_colision;

    private void Awake()
    {

        // Runs for every Player, duplicates included, so each scene load hands its "Music" child
        // and Mundo_Container to the surviving instance before the duplicate destroys itself.
        if (FindObjectOfType<Mundo_Container>() != null)
        {
            foreach (Transform child in FindObjectOfType<Mundo_Container>().gameObject.transform)
            {
                if (child.tag == "Music")
                {
                    musica = child.gameObject.GetComponent<AudioSource>();
                    if (instancia != null)
                    {
                        instancia.musica = musica;
                    }
                    break;
                }
            }

            mundo_info = FindObjectOfType<Mundo_Container>();
            if (instancia != null)
            {
                instancia.mundo_info = mundo_info;
            }
        }

        if (instancia == null)
        {
            // Only the first Player subscribes the input callbacks, so these lambdas stay bound to
            // the persistent object.
            Controls = new InputMaster();
            Controls.Enable();

            //controles de el input de los botones
            Controls.new_player.Movement.performed += contex => Movement_logic(contex.ReadValue<Vector2>().x, contex.ReadValue<Vector2>().y);// movimiento de el player
            Controls.new_player.Menu.performed += _ => Button_New_Menu();// menu
            Controls.new_player.Pausa.performed += _ => Button_Menu();// menu viejo


            Controls.new_player.Aceptar.performed += _ => Button_Aceptar();

            rb2d = GetComponent<Rigidbody2D>();

            // Relies on child order: menu is child 0 of the player, and inside it the main,
            // inventory, exit and transition panels are children 0 to 3.
            menu = gameObject.transform.GetChild(0).gameObject;

            panelprincipal = menu.transform.GetChild(0).gameObject;
            panelInventario = menu.transform.GetChild(1).gameObject;
            panelsalida = menu.transform.GetChild(2).gameObject;
            paneltransicion = menu.transform.GetChild(3).gameObject;
            pause = false;
            menu.SetActive(false);
            selector_principal = panelprincipal.GetComponent<menu_principal_personal>();
            // Despertar is called on the inventory before it is cached and later used by
            // AddEfecto.
            panelInventario.GetComponent<menu_Inventario>().Despertar();
            inventario = panelInventario.GetComponent<menu_Inventario>();
            transitionanim = paneltransicion.GetComponent<Animator>();
            Animaciones_player = GetComponent<Animator>();

            transitions = gameObject.GetComponent<Time_and_Transition>();
            feelings = 0;
            efect = 0;
            info = gameObject.GetComponent<Info_General>();
            instancia = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Controls = new InputMaster();
            Controls.Disable();
            // The survivor starts each new scene standing still, with its motion and "Moving" set
            // to zero. Its controls are re-enabled here after being disabled on entering a portal.
            instancia.Mov = Vector2.zero;
            instancia.Animaciones_player.SetFloat("Moving", 0);
            instancia.Controls.Enable();
            Destroy(gameObject);
        }


    }



    //Input logic
    private void Button_Aceptar()
    {
        // Does nothing while a transition runs. Only one interaction fires per press, chosen in
        // the order dialogue, effect, portal.
        if (!transitions.Gettransitionwait())
        {
            if (text_enter)
            {
                // Input is switched off while the text screen is open, and the animator is set to
                // idle so the walking pose stops.
                Controls.Disable();
                system_text.Pantalla_texto.SetActive(true);
                system_text.Firsttext(objeto_en_colision.GetComponent<componente_texto>()); // aki ase lo de el texto
                Animaciones_player.SetFloat("Moving", 0);
                Animaciones_player.SetFloat("Movx", 0);
                Animaciones_player.SetFloat("Movy", 0);
            }
            else if (efecto_collider)
            {
                if (objeto_en_colision.GetComponent<Efectos>() != null)
                {

                    AddEfecto(objeto_en_colision);
                    info.Agarrando_efectos(objeto_en_colision.GetComponent<Efectos>().getNombre());
                    inventario.RefrescarContenido();
                    // Removes only the Efectos component, not the object, so a second press on the
                    // same object fails the null check above and cannot add the effect twice.
                    Destroy(objeto_en_colision.GetComponent<Efectos>());
                }
            }
            else if (portales_collider)
            {

                // A portal with a side needs the player facing into it: "arriba" needs Y == 1,
                // "abajo" Y == -1, "derecha" X == 1, "izquierda" X == -1, and "any" accepts any
                // facing. Clearing portales_collider before the transition stops a second press
                // from starting another one.
                if (objeto_en_colision.GetComponent<Portales>().getlado().ToString().Equals("arriba"))
                {
                    if (Y == 1)
                    {
                        portales_collider = false;
                        Controls.Disable();
                        StartCoroutine(transitions.TransicionInPortal(objeto_en_colision.GetComponent<Portales>().getescena(), objeto_en_colision.GetComponent<Portales>().getlugar()));
                    }
                }
                else if (objeto_en_colision.GetComponent<Portales>().getlado().ToString().Equals("abajo"))
                {
                    if (Y == -1)
                    {
                        portales_collider = false;
                        Controls.Disable();
                        StartCoroutine(transitions.TransicionInPortal(objeto_en_colision.GetComponent<Portales>().getescena(), objeto_en_colision.GetComponent<Portales>().getlugar()));
                    }
                }
                else if (objeto_en_colision.GetComponent<Portales>().getlado().ToString().Equals("derecha"))
                {
                    if (X == 1)
                    {
                        portales_collider = false;
                        Controls.Disable();
                        StartCoroutine(transitions.TransicionInPortal(objeto_en_colision.GetComponent<Portales>().getescena(), objeto_en_colision.GetComponent<Portales>().getlugar()));
                    }
                }
                else if (objeto_en_colision.GetComponent<Portales>().getlado().ToString().Equals("izquierda"))
                {
                    if (X == -1)
                    {
                        portales_collider = false;
                        Controls.Disable();
                        StartCoroutine(transitions.TransicionInPortal(objeto_en_colision.GetComponent<Portales>().getescena(), objeto_en_colision.GetComponent<Portales>().getlugar()));
                    }
                }
                else if (objeto_en_colision.GetComponent<Portales>().getlado().ToString().Equals("any"))
                {
                    portales_collider = false;
                    Controls.Disable();
                    StartCoroutine(transitions.TransicionInPortal(objeto_en_colision.GetComponent<Portales>().getescena(), objeto_en_colision.GetComponent<Portales>().getlugar()));
                }
            }
        }
    }
    private void Button_Menu()
    {
        if (!transitions.Gettransitionwait())
        {
            // Toggles the old menu. Closing resumes the music and runs TransicionOut, which
            // unpauses at once. Opening pauses the music, shows the menu and runs TransicionIn,
            // which pauses only after its half-second animation.
            if (pause)
            {
                if (musica != null)
                {
                    musica.Play();
                }

                StartCoroutine(transitions.TransicionOut());
            }
            else
            {
                if (musica != null)
                {
                    musica.Pause();

                }
                menu.SetActive(true);

                StartCoroutine(transitions.TransicionIn());
            }
            sonido.Sonido(aceptar, transform.position, 1);//sonido de aceptar
        }
    }

    private void Button_New_Menu()
    {
        // Unlike the old menu, this is not blocked by a running transition. Controls are disabled
        // while the two side panels slide in over 0.5 s, and selectorchange runs when the right
        // panel finishes.
        Controls.Disable();
        menu_new.SetActive(true);
        sonido.Sonido(aceptar, Vector3.zero, 1);//sonido de aceptar
        LeanTween.moveLocalX(panel_izquierda, -275, .5f);
        LeanTween.moveLocalX(panel_derecha, 300, .5f).setOnComplete(selectorchange);

    }

    public void pasos_player()
    {
        sonido.Sonido(pasos, gameObject.transform.position, .5f);
    }

    private void selectorchange()
    {
        selector.SetActive(true);
        // EventSystem ignores a request to select the object that is already selected, so clearing
        // first makes the inventory button get selected again each time the menu opens.
        EventSystem.current.SetSelectedGameObject(null);

        EventSystem.current.SetSelectedGameObject(menu_script.Boton_inventario);
    }

    private void Movement_logic(float x_input, float y_input)
    {
        if (!transitions.Gettransitionwait())
        {
            if (!pause)
            {
                //logica de input para el movimiento en x y en y
                //antes de la animacion para que salga el ultimo movimiento
                if (x_input == -1 || x_input == 1 || y_input == -1 || y_input == 1)
                {
                    Animaciones_player.SetFloat("Moving", 1);
                }
                // Pure up, down, right or left input sets that direction directly. For a diagonal,
                // the newly pressed axis wins: moving right (X = 1) and then adding up gives input
                // (1,1); X already equals 1, so X becomes 0, Y becomes 1 and the player turns up.
                // If neither axis matches the current one, X and Y stay as they were.
                if (x_input == 0 && y_input == 1)
                {
                    X = 0;
                    Y = 1;
                }
                else if (x_input == 0 && y_input == -1)
                {
                    X = 0;
                    Y = -1;
                }
                else if (x_input == 1 && y_input == 0)
                {
                    X = 1;
                    Y = 0;
                }
                else if (x_input == -1 && y_input == 0)
                {
                    X = -1;
                    Y = 0;
                }
                else if (X == (int)x_input)
                {
                    X = 0;
                    Y = (int)y_input;
                }
                else if (Y == (int)y_input)
                {
                    X = (int)x_input;
                    Y = 0;
                }
                // Zero input always stops the player and the walk animation, whatever the branches
                // above chose.
                if (x_input == 0 && y_input == 0)
                {
                    X = 0;
                    Y = 0;
                    Animaciones_player.SetFloat("Moving", 0);
                }
                Mov = new Vector2(X, Y);

                
                // manda la informacion a el animator
                Animaciones_player.SetFloat("Movx", X);
                Animaciones_player.SetFloat("Movy", Y);
                // AntMovx and AntMovy keep the last non-zero direction, because they are not
                // updated when the player stops.
                if (X != 0 || Y != 0)
                {
                    Animaciones_player.SetFloat("AntMovx", Animaciones_player.GetFloat("Movx"));
                    Animaciones_player.SetFloat("AntMovy", Animaciones_player.GetFloat("Movy"));
                }
            }
        

        }
    }



    private void FixedUpdate()
    {
        if (!pause)//logica de menu
        {

            // Velocity is Mov scaled by speed; for example, Mov (0,-1) with speed 4 gives 4 units
            // per second downward. While paused, the velocity is left as last set.
            rb2d.velocity = Mov * speed;//movimiento de el player


            //efectos en los sprites
            Animaciones_player.SetFloat("Efect", efect);
            Animaciones_player.SetFloat("Feeling", feelings);
        }
    }

    //logica de las colisiones


    private void OnTriggerEnter2D(Collider2D coll)
    {
        // A portal whose getanimation is true sends the player on contact; any other portal only
        // arms portales_collider and waits for Aceptar.
        if (coll.gameObject.tag.Equals("Portal"))
        {
            if (coll.gameObject.GetComponent<Portales>().getanimation())
            {
                portales_collider = false;
                Controls.Disable();
                StartCoroutine(transitions.TransicionInPortal(coll.gameObject.GetComponent<Portales>().getescena(), coll.gameObject.GetComponent<Portales>().getlugar()));
            }
            else
            {
                objeto_en_colision = coll.gameObject;
                portales_collider = true;
            }
        }
        else if (coll.gameObject.tag == "Efectos")//preparacion para saber si estas en un trigger de efecto
        {
            objeto_en_colision = coll.gameObject;
            efecto_collider = true;
        }
        else if (coll.gameObject.tag == "Portal")//preparacion para saber si estas en un trriger de portal
        {
            objeto_en_colision = coll.gameObject;
        }
    }
    private void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Efectos")//preparativo para cuando te sales de un efecto
        {
            efecto_collider = false;
        }
        else if (coll.gameObject.tag == "Portal")//preparativo para cuando te sales de un portal
        {
            portales_collider = false;
        }
    }


    /// <summary>
    /// Dialogue objects are solid colliders rather than triggers, so collision callbacks are used,
    /// and Stay sets the flag again on every physics step of contact.
    /// </summary>
    private void OnCollisionStay2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Text_Dialogo") //preparativo para saber si estas en el texto
        {
            objeto_en_colision = coll.gameObject;
            text_enter = true;
        }
    }
    private void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Text_Dialogo")// preparativo para salirte del texto
        {
            text_enter = false;
        }
    }

    public void ChangeGameRuningState()// para saber si estas en el mennu o no
    {
        // A timeScale of 0 halts physics steps and scaled time, which is why the transitions wait
        // with WaitForSecondsRealtime.
        pause = !pause;
        if (pause)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Puts a picked-up effect in the first empty inventory slot. A clone of the object is made as
    /// a child of the slot and hidden. The slot takes the effect's name, description, textures and
    /// value, and the count of active slots rises by one. When every slot is full, nothing is
    /// added.
    /// </summary>
    public void AddEfecto(GameObject efecto_objeto)
    {
        Efectos efecto_actual = efecto_objeto.GetComponent<Efectos>();
        GameObject[] Slotsini = inventario.getSlots();

        for (int i = 0; i < inventario.getnumero_de_slots(); i++)// cuando agarras un efecto te lleva su valor y el objeto a su casilla
        {

            if (Slotsini[i].GetComponent<Slot>().getEmpty())
            {
                GameObject efecto_new = Instantiate(efecto_objeto, Slotsini[i].transform);
                efecto_actual.setAgarrado(true);
                Slotsini[i].GetComponent<Slot>().setEfecto(efecto_new);
                efecto_new.SetActive(false);
                Slotsini[i].GetComponent<Slot>().setUsando(false);
                Slotsini[i].GetComponent<Slot>().setAgarrado(efecto_actual.getAgarrado());
                Slotsini[i].GetComponent<Slot>().setDescripcion(efecto_actual.getDescripcion());
                Slotsini[i].GetComponent<Slot>().setNombre(efecto_actual.getNombre());
                Slotsini[i].GetComponent<Slot>().setTexture_Objeto(efecto_actual.getTexture_Objeto());
                Slotsini[i].GetComponent<Slot>().setSprite_Player(efecto_actual.getSprite_Player());
                Slotsini[i].GetComponent<Slot>().setefecto_num(efecto_actual.getefecto());
                Slotsini[i].GetComponent<Slot>().setEmpty(false);
                inventario.setSlots(Slotsini);
                inventario.setslotsactivados(inventario.getslotsactivados() + 1);
                break;
            }
        }
    }

    /// <summary>
    /// Accessors that Time_and_Transition uses to show and hide the menu panels and play their
    /// animations.
    /// </summary>
    public GameObject GetMenu()
    {
        return menu;
    }
    public GameObject Getpanelprincipal()
    {
        return panelprincipal;
    }
    public GameObject GetpanelInventario()
    {
        return panelInventario;
    }
    public GameObject Getpanelsalida()
    {
        return panelsalida;
    }
    public GameObject Getpaneltransicion()
    {
        return paneltransicion;
    }
    public menu_principal_personal Getselector_principal()
    {
        return selector_principal;
    }
    public Animator Gettransitionanim()
    {
        return transitionanim;
    }

    public Time_and_Transition Gettransitions()
    {
        return transitions;
    }
    public Sprite GetOriginal()
    {
        return original;
    }
    public Mundo_Container GetMundo()
    {
        return mundo_info;
    }

    public Info_General getinfo()
    {
        return info;
    }

    public GameObject Getselector_negado_sonido()
    {
        return selector_negado;
    }

    public GameObject Getselector_normal_sonido()
    {
        return selector_normal;
    }

    public GameObject Getaceptar_sonido()
    {
        return aceptar;
    }
    public GameObject Getnegado_sonido()
    {
        return negado;
    }

}
