/*
 * Drives an inventory grid inside a Unity UI menu. Despertar caches the slot objects, the
 * selector, the description panel and the Player found above the main panel, and writes a fixed
 * instructions entry into the first slot. While focus is set, Update moves the selector with the
 * arrow keys in steps of moveX and moveY and keeps casos, a 1-based slot number, in step with it,
 * three slots per row. Z passes the chosen slot's sprite and effect to CambiodeSprites, which
 * alternately applies them to the player and restores the original. X hands focus back to the main
 * menu, and every frame the description panel shows the chosen slot's text and texture. Despertar
 * must run before the panel gets focus, because Update reads the slots array and the references
 * filled there.
 */
using UnityEngine.UI;
using UnityEngine;

public class menu_Inventario : MonoBehaviour
{
    /// <summary>
    /// Player component on the parent of panelprincipal's parent, fetched in Despertar. It supplies
    /// the selector sounds and the position they play at, and its efect, temp and original fields
    /// are what CambiodeSprites swaps.
    /// </summary>
    private Player player;
    /// <summary>
    /// Gates all input handling in Update: while false, no keys are read and the description panel
    /// is not refreshed. It is set through setfocus and cleared here when X returns to the main
    /// menu.
    /// </summary>
    private bool focus = false;
    /// <summary>
    /// True while a slot's sprite and effect are applied to the player. CambiodeSprites flips it on
    /// every call, so the next accepted Z press undoes the previous one.
    /// </summary>
    private bool efectopuesto = false;
    /// <summary>
    /// 1-based number of the selected slot, so slots[casos - 1] is the selected object. It starts
    /// at slot 1 and changes by 1 for Left or Right and by 3 for Up or Down, which matches a grid
    /// three columns wide.
    /// </summary>
    private int casos = 1;

    /// <summary>
    /// Child count of the inventory panel when Despertar ran. It sizes the slots array and bounds
    /// the loop in RefrescarContenido.
    /// </summary>
    private int numero_de_slots;
    /// <summary>
    /// Highest slot number the selector may reach: Down and Right refuse any move that would take
    /// casos past it. Despertar resets it to 0 and RefrescarContenido raises it to 1 for the
    /// instructions entry. Any larger value comes only through setslotsactivados.
    /// </summary>
    private int slotsactivados = 0;
    /// <summary>
    /// First child of this object's first child. Its children, in sibling order, are the slots.
    /// </summary>
    private GameObject panelInventario;
    /// <summary>
    /// Slot objects in sibling order. Index i is the slot that casos i + 1 selects.
    /// </summary>
    private GameObject[] slots;
    /// <summary>
    /// Second child of this object. Its child 0 holds the description Text and its child 1 the item
    /// RawImage, and Update fills both every frame.
    /// </summary>
    private GameObject descripcion_efecto;

    /// <summary>
    /// Overwritten in Despertar with the third child of this object's first child, so the Inspector
    /// value only counts until Despertar runs.
    /// </summary>
    [SerializeField] private GameObject selector;
    /// <summary>
    /// Main menu panel that X re-activates. It also carries the menu_principal_personal that
    /// receives focus back, and its parent's parent carries the Player.
    /// </summary>
    [SerializeField] private GameObject panelprincipal;

    /// <summary>
    /// Texture that the description panel shows for the instructions entry written into slot 0.
    /// </summary>
    [SerializeField] private Texture icono_instrucciones;

    /// <summary>
    /// Plays the accepted and the refused selector sounds at the player's position.
    /// </summary>
    [SerializeField] private Sonidos sonido;
    /// <summary>
    /// Selector local coordinates at which moves stop. They are compared with == against the
    /// selector's position, so the start position plus whole steps of moveX and moveY must land on
    /// these values exactly for an edge to be detected.
    /// </summary>
    [SerializeField] float limit_up;
    [SerializeField] float limit_down;
    [SerializeField] float limit_right;
    [SerializeField] float limit_left;
    /// <summary>
    /// Step sizes in local units: moveX for one column and moveY for one row of the grid.
    /// </summary>
    [SerializeField] float moveX;
    [SerializeField] float moveY;

    /// <summary>
    /// Main menu component, read from panelprincipal, whose focus is turned back on when X closes
    /// this panel.
    /// </summary>
    private menu_principal_personal selector_principal;


    /// <summary>
    /// Initialisation that must run before the panel takes focus. It finds everything by child
    /// index, so reordering children under this object or under its first child changes what each
    /// field refers to. Each call rebuilds the slots array and resets slotsactivados, but leaves
    /// casos and the selector position alone; Devolverselectorinicio resets those two.
    /// </summary>
    public void Despertar()
    {
        panelInventario = gameObject.transform.GetChild(0).GetChild(0).gameObject;
        // The Player sits two levels above panelprincipal in the hierarchy.
        player = panelprincipal.transform.parent.parent.gameObject.GetComponent<Player>();
        // Every child of the inventory panel counts as a slot, so any other object placed under it
        // would be treated as one.
        numero_de_slots = panelInventario.transform.childCount;
        // Replaces the serialized selector, so the moving object is always this child, whatever
        // the Inspector held.
        selector = gameObject.transform.GetChild(0).GetChild(2).gameObject;
        slots = new GameObject[numero_de_slots];
        selector_principal = panelprincipal.GetComponent<menu_principal_personal>();
        // Description panel whose children Update writes into for the selected slot.
        descripcion_efecto = gameObject.transform.GetChild(1).gameObject;
        // Reset on every call, so the instructions block below always runs.
        slotsactivados = 0;

        //    meter todos los slots en el array
        for (int i = 0; i < numero_de_slots; i++)
        {
            slots[i] = panelInventario.transform.GetChild(i).gameObject;
        }
        // Always true here because of the reset above. Slot 0 is therefore rewritten on every
        // call, whatever it held before.
        if (slotsactivados == 0)
        {
            // Slot 0 becomes a fixed, non-empty entry with no player sprite and effect 0. Z on
            // casos 1 never reads it, so these null values never reach the player.
            Slot slot = panelInventario.transform.GetChild(0).gameObject.GetComponent<Slot>();
            slot.setAgarrado(true);
            slot.setDescripcion("Contiene una detallada descripción sobre los componentes basicos del juego");
            slot.setEfecto(null);
            slot.setNombre("Instrucciones");
            slot.setSprite_Player(null);
            slot.setefecto_num(0);
            slot.setTexture_Objeto(icono_instrucciones);
            slot.setUsando(false);
            // Marking it non-empty is what lets RefrescarContenido write its name and lets Update
            // show its description and icon.
            slot.setEmpty(false);

            // Writes slot names into their labels and lifts slotsactivados from 0 to 1, so the
            // selector counts the instructions slot as reachable.
            RefrescarContenido();
        }
    }

    /// <summary>
    /// Does nothing unless focus is set. Otherwise each frame handles at most one arrow move, then
    /// Z, then X, and finally refreshes the description panel for the slot in casos. If several
    /// arrows go down in the same frame, the else-if order gives Up priority over Down, Down over
    /// Left and Left over Right.
    /// </summary>
    void Update()
    {

        if (focus == true)
        {
            // The outer check groups the four arrows so that the else-if chain inside picks
            // exactly one direction per frame.
            if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    // Up checks only the top edge. The slot above always has a smaller number than
                    // one already allowed, so slotsactivados needs no check here.
                    if (selector.transform.localPosition.y == limit_up)
                    {
                        // Refused move: the selector stays put and the refused sound plays instead
                        // of the normal one.
                        sonido.Sonido(player.Getselector_negado_sonido(), player.transform.position, 1);

                    }
                    else
                    {
                        selector.transform.localPosition += new Vector3(0, moveY, 0);
                        sonido.Sonido(player.Getselector_normal_sonido(), player.transform.position, 1);
                        // One row up is three slots back; for example, casos 5 becomes 2.
                        casos = casos - 3;
                    }
                }
                else if (Input.GetKeyDown(KeyCode.DownArrow))
                {

                    // Down is refused at the bottom edge, or when the slot below is not active
                    // yet. With slotsactivados 5, casos 2 may go down because 2 + 3 = 5 is not
                    // greater than 5, while casos 3 is refused because 6 > 5.
                    if (selector.transform.localPosition.y == limit_down)
                    {
                        sonido.Sonido(player.Getselector_negado_sonido(), player.transform.position, 1);
                    }
                    else if (casos + 3 > slotsactivados)
                    {
                        sonido.Sonido(player.Getselector_negado_sonido(), player.transform.position, 1);
                    }
                    else
                    {
                        // moveY is subtracted here and added for Up, so positive moveY means the
                        // row above sits at a higher local y.
                        selector.transform.localPosition += new Vector3(0, -moveY, 0);
                        sonido.Sonido(player.Getselector_normal_sonido(), player.transform.position, 1);
                        casos = casos + 3;
                    }
                }
                else if (Input.GetKeyDown(KeyCode.LeftArrow))
                {

                    // Left checks only the left edge, because casos - 1 is always a lower-numbered
                    // slot.
                    if (selector.transform.localPosition.x == limit_left)
                    {
                        sonido.Sonido(player.Getselector_negado_sonido(), player.transform.position, 1);
                    }
                    else
                    {
                        selector.transform.localPosition += new Vector3(-moveX, 0, 0);
                        sonido.Sonido(player.Getselector_normal_sonido(), player.transform.position, 1);
                        casos--;
                    }
                }
                else if (Input.GetKeyDown(KeyCode.RightArrow))
                {

                    // Right is refused at the right edge, or when the next slot is past
                    // slotsactivados. With slotsactivados 1 (only the instructions), 1 + 1 = 2 >
                    // 1, so the selector cannot leave the first slot.
                    if (selector.transform.localPosition.x == limit_right)
                    {
                        sonido.Sonido(player.Getselector_negado_sonido(), player.transform.position, 1);

                    }
                    else if (casos + 1 > slotsactivados)
                    {
                        sonido.Sonido(player.Getselector_negado_sonido(), player.transform.position, 1);
                    }
                    else
                    {
                        // Position and casos change together in every accepted branch, which keeps
                        // the selector's place and the slot number in step.
                        selector.transform.localPosition += new Vector3(moveX, 0, 0);
                        sonido.Sonido(player.Getselector_normal_sonido(), player.transform.position, 1);
                        casos++;
                    }
                }
            }
            // Z applies or removes the selected slot's look on the player. Case n reads slots[n -
            // 1]; empty slots are skipped, and a casos outside 1 to 30 matches no case, so nothing
            // happens.
            if (Input.GetKeyDown(KeyCode.Z))
            {
                switch (casos)
                {
                    // The instructions slot has no sprite or effect, so Z does nothing on it and
                    // efectopuesto is left unchanged.
                    case 1:
                        break;
                    case 2:
                        // On an empty slot no toggle happens, so efectopuesto keeps its current
                        // value.
                        if (slots[1].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        // Passes the slot's player sprite and effect number. Whether they are
                        // applied or the original is restored depends on efectopuesto, not on
                        // which slot is selected.
                        CambiodeSprites(slots[1].GetComponent<Slot>().getSprite_Player(), slots[1].GetComponent<Slot>().getefecto());
                        break;
                    // This case repeats case 2's steps for slots[2]; every later case does the
                    // same with index casos - 1.
                    case 3:
                        if (slots[2].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[2].GetComponent<Slot>().getSprite_Player(), slots[2].GetComponent<Slot>().getefecto());
                        break;
                    case 4:
                        if (slots[3].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[3].GetComponent<Slot>().getSprite_Player(), slots[3].GetComponent<Slot>().getefecto());
                        break;
                    case 5:
                        if (slots[4].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[4].GetComponent<Slot>().getSprite_Player(), slots[4].GetComponent<Slot>().getefecto());
                        break;
                    case 6:
                        if (slots[5].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[5].GetComponent<Slot>().getSprite_Player(), slots[5].GetComponent<Slot>().getefecto());
                        break;
                    case 7:
                        if (slots[6].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[6].GetComponent<Slot>().getSprite_Player(), slots[6].GetComponent<Slot>().getefecto());
                        break;
                    case 8:
                        if (slots[7].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[7].GetComponent<Slot>().getSprite_Player(), slots[7].GetComponent<Slot>().getefecto());
                        break;
                    case 9:
                        if (slots[8].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[8].GetComponent<Slot>().getSprite_Player(), slots[8].GetComponent<Slot>().getefecto());
                        break;
                    case 10:
                        if (slots[9].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[9].GetComponent<Slot>().getSprite_Player(), slots[9].GetComponent<Slot>().getefecto());
                        break;
                    case 11:
                        if (slots[10].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[10].GetComponent<Slot>().getSprite_Player(), slots[10].GetComponent<Slot>().getefecto());
                        break;
                    case 12:
                        if (slots[11].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[11].GetComponent<Slot>().getSprite_Player(), slots[11].GetComponent<Slot>().getefecto());
                        break;
                    case 13:
                        if (slots[12].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[12].GetComponent<Slot>().getSprite_Player(), slots[12].GetComponent<Slot>().getefecto());
                        break;
                    case 14:
                        if (slots[13].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[13].GetComponent<Slot>().getSprite_Player(), slots[13].GetComponent<Slot>().getefecto());
                        break;
                    case 15:
                        if (slots[14].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[14].GetComponent<Slot>().getSprite_Player(), slots[14].GetComponent<Slot>().getefecto());
                        break;
                    case 16:
                        if (slots[15].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[15].GetComponent<Slot>().getSprite_Player(), slots[15].GetComponent<Slot>().getefecto());
                        break;
                    case 17:
                        if (slots[16].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[16].GetComponent<Slot>().getSprite_Player(), slots[16].GetComponent<Slot>().getefecto());
                        break;
                    case 18:
                        if (slots[17].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[17].GetComponent<Slot>().getSprite_Player(), slots[17].GetComponent<Slot>().getefecto());
                        break;
                    case 19:
                        if (slots[18].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[18].GetComponent<Slot>().getSprite_Player(), slots[18].GetComponent<Slot>().getefecto());
                        break;
                    case 20:
                        if (slots[19].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[19].GetComponent<Slot>().getSprite_Player(), slots[19].GetComponent<Slot>().getefecto());
                        break;
                    case 21:
                        if (slots[20].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[20].GetComponent<Slot>().getSprite_Player(), slots[20].GetComponent<Slot>().getefecto());
                        break;
                    case 22:
                        if (slots[21].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[21].GetComponent<Slot>().getSprite_Player(), slots[21].GetComponent<Slot>().getefecto());
                        break;
                    case 23:
                        if (slots[22].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[22].GetComponent<Slot>().getSprite_Player(), slots[22].GetComponent<Slot>().getefecto());
                        break;
                    case 24:
                        if (slots[23].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[23].GetComponent<Slot>().getSprite_Player(), slots[23].GetComponent<Slot>().getefecto());
                        break;
                    case 25:
                        if (slots[24].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[24].GetComponent<Slot>().getSprite_Player(), slots[24].GetComponent<Slot>().getefecto());
                        break;
                    case 26:
                        if (slots[25].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[25].GetComponent<Slot>().getSprite_Player(), slots[25].GetComponent<Slot>().getefecto());
                        break;
                    case 27:
                        if (slots[26].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[26].GetComponent<Slot>().getSprite_Player(), slots[26].GetComponent<Slot>().getefecto());
                        break;
                    case 28:
                        if (slots[27].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[27].GetComponent<Slot>().getSprite_Player(), slots[27].GetComponent<Slot>().getefecto());
                        break;
                    case 29:
                        if (slots[28].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[28].GetComponent<Slot>().getSprite_Player(), slots[28].GetComponent<Slot>().getefecto());
                        break;
                    // Last Z case. Slots past the thirtieth have no entry here, so Z does nothing
                    // for them.
                    case 30:
                        if (slots[29].GetComponent<Slot>().getEmpty())
                        {
                            break;
                        }
                        CambiodeSprites(slots[29].GetComponent<Slot>().getSprite_Player(), slots[29].GetComponent<Slot>().getefecto());
                        break;
                }
            }
            // X returns to the main menu: it shows the main panel, takes focus from this panel,
            // gives focus to the main menu and then deactivates this object, which stops later
            // Update calls. SetActive does not leave the method, so the description switch below
            // still runs once in this frame.
            if (Input.GetKeyDown(KeyCode.X))
            {
                panelprincipal.SetActive(true);
                focus = false;
                selector_principal.setfocus(true);
                // Deactivated last, after focus has been handed over, so the main menu is ready to
                // take input next frame.
                gameObject.SetActive(false);
            }

            // Runs every frame while focused, so the description panel follows the selector
            // without any event. Case n shows the description and texture of slots[n - 1]. For an
            // empty slot nothing is written, and the panel keeps whatever was shown last.
            switch (casos)
            {
                case 1:
                    if (!slots[0].GetComponent<Slot>().getEmpty())
                    {

                        // Children of the description panel by index: 0 is the Text and 1 is the
                        // RawImage.
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[0].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[0].GetComponent<Slot>().getTexture_Objeto();
                        // Sets the image alpha to 1 and keeps its r, g and b, so the texture is
                        // drawn opaque even if the image was transparent before.
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);

                    }
                    break;
                // Same steps as case 1, applied to slots[1].
                case 2:
                    if (!slots[1].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[1].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[1].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 3:
                    if (!slots[2].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[2].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[2].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 4:
                    if (!slots[3].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[3].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[3].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 5:
                    if (!slots[4].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[4].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[4].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 6:
                    if (!slots[5].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[5].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[5].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 7:
                    if (!slots[6].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[6].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[6].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 8:
                    if (!slots[7].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[7].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[7].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 9:
                    if (!slots[8].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[8].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[8].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 10:
                    if (!slots[9].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[9].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[9].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 11:
                    if (!slots[10].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[10].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[10].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 12:
                    if (!slots[11].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[11].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[11].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 13:
                    if (!slots[12].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[12].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[12].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 14:
                    if (!slots[13].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[13].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[13].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 15:
                    if (!slots[14].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[14].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[14].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 16:
                    if (!slots[15].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[15].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[15].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 17:
                    if (!slots[16].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[16].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[16].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 18:
                    if (!slots[17].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[17].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[17].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 19:
                    if (!slots[18].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[18].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[18].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 20:
                    if (!slots[19].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[19].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[19].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 21:
                    if (!slots[20].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[20].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[20].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 22:
                    if (!slots[21].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[21].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[21].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 23:
                    if (!slots[22].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[22].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[22].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 24:
                    if (!slots[23].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[23].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[23].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 25:
                    if (!slots[24].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[24].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[24].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 26:
                    if (!slots[25].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[25].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[25].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 27:
                    if (!slots[26].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[26].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[26].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 28:
                    if (!slots[27].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[27].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[27].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                case 29:
                    if (!slots[28].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[28].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[28].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
                // Last description case. For casos above 30 the panel is left unchanged.
                case 30:
                    if (!slots[29].GetComponent<Slot>().getEmpty())
                    {
                        Text desc = descripcion_efecto.transform.GetChild(0).gameObject.GetComponent<Text>();
                        RawImage imagen = descripcion_efecto.transform.GetChild(1).gameObject.GetComponent<RawImage>();
                        desc.text = slots[29].GetComponent<Slot>().getDescripcion();
                        imagen.texture = slots[29].GetComponent<Slot>().getTexture_Objeto();
                        imagen.color = new Vector4(imagen.color.r, imagen.color.g, imagen.color.b, 1);
                    }
                    break;
            }
        }

    }
    /// <summary>
    /// Puts the selector back on the first slot. The position is a fixed value in code rather than
    /// one taken from the limits, so it must match where slot 1 sits in the layout. casos is reset
    /// together with it so that position and number stay in step.
    /// </summary>
    public void Devolverselectorinicio()
    {
        selector.transform.localPosition = new Vector3(-240, 119, 0);
        casos = 1;
    }

    /// <summary>
    /// Writes each non-empty slot's name into the first Text found on it or its children, and
    /// leaves empty slots' text as it is. It only ever raises slotsactivados from 0 to 1 and never
    /// recounts, so any larger count has to come through setslotsactivados.
    /// </summary>
    public void RefrescarContenido()
    {
        // The loop is bounded by numero_de_slots, so the slots array must hold at least that many
        // entries.
        for (int i = 0; i < numero_de_slots; i++)
        {
            if (!slots[i].GetComponent<Slot>().getEmpty())
            {

                slots[i].GetComponentInChildren<Text>().text = slots[i].GetComponent<Slot>().getNombre();

            }
        }
        if (slotsactivados == 0)
        {
            // After Despertar this makes the count 1, which covers only the instructions slot.
            // Later calls leave any count above 0 untouched.
            slotsactivados++;
        }
    }
    /// <summary>
    /// Alternates between the slot's look and the player's original. The first call sets
    /// player.efect to efecto and player.temp to sprite. The next call sets efect to 0 and temp
    /// back to player.original, whatever arguments it gets. For example, Z on slot 2 applies slot
    /// 2, Z on slot 3 then restores the original, and a further Z on slot 3 applies slot 3.
    /// </summary>
    private void CambiodeSprites(Sprite sprite, float efecto)
    {
        if (!efectopuesto)
        {
            player.efect = efecto;
            player.temp = sprite;
        }
        else
        {
            // The restore branch ignores both arguments; the effect goes back to 0 and the sprite
            // to the player's original.
            player.efect = 0;
            player.temp = player.original;
        }
        // Flipped after either branch, so calls strictly alternate between applying and restoring.
        efectopuesto = !efectopuesto;

    }

    /// <summary>
    /// Update ignores every key while this is false, so this is how input is handed to the panel.
    /// </summary>
    public void setfocus(bool focus)
    {
        this.focus = focus;
    }

    /// <summary>
    /// Reports whether Update is currently processing keys for this panel.
    /// </summary>
    public bool getfocus()
    {
        return focus;
    }

    public int getnumero_de_slots()
    {
        return numero_de_slots;
    }

    /// <summary>
    /// Changes only the count. The slots array keeps its length, and RefrescarContenido loops up to
    /// this value over it, so the two must stay consistent.
    /// </summary>
    public void setnumero_de_slots(int numero_de_slots)
    {
        this.numero_de_slots = numero_de_slots;
    }

    /// <summary>
    /// Upper bound that Down and Right use for casos.
    /// </summary>
    public int getslotsactivados()
    {
        return slotsactivados;
    }

    /// <summary>
    /// Sets the highest slot number reachable with Down or Right. Keep it within numero_de_slots,
    /// since Update indexes slots[casos - 1].
    /// </summary>
    public void setslotsactivados(int slotsactivados)
    {
        this.slotsactivados = slotsactivados;
    }

    /// <summary>
    /// Returns the array itself, not a copy, so changes to its elements affect this menu directly.
    /// </summary>
    public GameObject[] getSlots()
    {
        return slots;
    }

    /// <summary>
    /// Replaces the array without touching numero_de_slots. Both must agree, since
    /// RefrescarContenido and the switches in Update index the array by slot number.
    /// </summary>
    public void setSlots(GameObject[] slots)
    {
        this.slots = slots;
    }
}
