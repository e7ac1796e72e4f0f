/*
 * Shows one card's data from a Card_ScriptableObject on child Text and RawImage components and
 * handles pointer input for that card. A left click toggles selection for the allied side and a
 * right click for the enemy side. Each toggle reports the card's buy value, added or subtracted,
 * to the scene's CardGame through ActualizarAlcancia. Cards in hand can be dragged and are then
 * put back under a stored parent. flip collapses the card to zero width, swaps which children are
 * visible, then widens it again, and revelada records which face is up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Card : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{
    /// <summary>
    /// Set and cleared by left clicks; while true, hover enlarging and the out-of-hand shrink are
    /// skipped.
    /// </summary>
    [SerializeField] private bool selected_aliado;
    /// <summary>
    /// Same as selected_aliado, but driven by right clicks.
    /// </summary>
    [SerializeField] private bool selected_enemigo;
    /// <summary>
    /// Cards in hand shrink uniformly and can be dragged; cards out of hand store their parent in
    /// IniciarInfo and shrink to a flatter shape.
    /// </summary>
    [SerializeField] private bool inhand = true;
    /// <summary>
    /// When true, every hover, click and drag handler does nothing.
    /// </summary>
    [SerializeField] private bool template;
    /// <summary>
    /// False after flip2out or IniciarInfo, true after flip2in; it decides which half-flip runs
    /// next.
    /// </summary>
    private bool revelada;
    /// <summary>
    /// While true, hover scaling and all pointer handlers are ignored.
    /// </summary>
    private bool efecto_draw;
    /// <summary>
    /// A click can select the card only while the matching buyable flag is true; deselecting does
    /// not check it.
    /// </summary>
    private bool comprable_aliado;
    private bool comprable_enemigo;
    private CardGame juego;
    [SerializeField] private Card_ScriptableObject carta;
    private Text Nombre;
    private Text Descripccion;
    private Text tipo;
    private Text tipo2;
    private Text valor_venta;
    private Text valor_compra;
    private RawImage arte;
    private RawImage marco;
    private RawImage reverso;
    private Transform parenttoreturnto;
    private GameObject mazo_origen;
    private GameObject mazo_personal;

    /// <summary>
    /// On first activation Awake and then OnEnable both run IniciarInfo, so the setup happens twice
    /// and revelada is reset each time.
    /// </summary>
    void OnEnable()
    {
        IniciarInfo();
    }

    void Awake() {
        IniciarInfo();
    }

    /// <summary>
    /// Carta must be assigned before this runs, because every text is filled from it; children must
    /// be ordered back, art, frame, sell value, name, description, buy value, type, second type.
    /// </summary>
    void IniciarInfo(){

        revelada = false;

        // Cards in hand store their parent at drag start instead.
        if (!inhand)
        {
            parenttoreturnto = this.transform.parent;
        }

        this.reverso = this.gameObject.transform.GetChild(0).gameObject.GetComponent<RawImage>();
        this.arte = this.gameObject.transform.GetChild(1).gameObject.GetComponent<RawImage>();
        this.marco = this.gameObject.transform.GetChild(2).gameObject.GetComponent<RawImage>();

        this.valor_venta = this.gameObject.transform.GetChild(3).gameObject.GetComponent<Text>();
        this.valor_venta.text = this.Carta.getvalorventa().ToString();

        this.Nombre = this.gameObject.transform.GetChild(4).gameObject.GetComponent<Text>();
        this.Nombre.text = this.Carta.getNombre();

        this.Descripccion = this.gameObject.transform.GetChild(5).gameObject.GetComponent<Text>();
        this.Descripccion.text = this.Carta.getdescripcion();

        this.valor_compra = this.gameObject.transform.GetChild(6).gameObject.GetComponent<Text>();
        this.valor_compra.text = this.Carta.getvalorcompra().ToString();

        this.tipo = this.gameObject.transform.GetChild(7).gameObject.GetComponent<Text>();
        this.tipo.text = this.Carta.gettipo().ToString();

        this.tipo2 = this.gameObject.transform.GetChild(8).gameObject.GetComponent<Text>();
        this.tipo2.text = this.Carta.gettipo2().ToString();

        // Clicks send purchase totals to the first CardGame this finds.
        this.juego = FindObjectOfType<CardGame>();
    }

    public void big() { 
        // Selected cards are excluded so they keep the 0.75 scale set when they were selected.
        if (!this.selected_aliado && !this.selected_enemigo && !this.efecto_draw && !template) { 
            LeanTween.scale(this.gameObject, Vector3.one, 0.1f); 
        } 
    }

    public void small() { 
        if (!this.efecto_draw && !template) { 
            // Cards in hand shrink to 0.75 on both axes; other cards shrink to 0.75 by 0.6 unless
            // selected.
            if (inhand) 
            { 
                LeanTween.scale(this.gameObject, new Vector3(0.75f, 0.75f, 1.0f), 0.1f); 
            }
            else {
                if (!this.selected_aliado && !this.selected_enemigo)
                {
                    LeanTween.scale(this.gameObject, new Vector3(0.75f, 0.6f, 1.0f), 0.1f);
                }
            }
        }
    }
    public void OnPointerClick(PointerEventData eventData)
    {
        // With a buy value of 3, selecting adds 3 and deselecting adds -3, so a select and
        // deselect pair leaves the total unchanged; true marks the allied side.
        if (eventData.button.Equals(PointerEventData.InputButton.Left) && !this.efecto_draw && !template)
        {
            if (this.selected_aliado)
            {
                this.selected_aliado = false;
                this.juego.ActualizarAlcancia(-this.Carta.getvalorcompra(), true);
            }
            else {
                if (comprable_aliado) {
                    this.selected_aliado = true;
                    // Keeps selected cards at the square 0.75 size, which small leaves alone.
                    LeanTween.scale(this.gameObject, new Vector3(0.75f, 0.75f, 1.0f), 0.1f);
                    this.juego.ActualizarAlcancia(this.Carta.getvalorcompra(), true);
                }

            }
        }
        else if (eventData.button.Equals(PointerEventData.InputButton.Right) && !this.efecto_draw && !template)
        {
            // Mirrors the left-click branch, with false marking the enemy side.
            if (this.selected_enemigo) {
                this.selected_enemigo = false;
                this.juego.ActualizarAlcancia(-this.Carta.getvalorcompra(), false);
            }
            else {
                if (comprable_enemigo) 
                    {
                    this.selected_enemigo = true;
                    LeanTween.scale(this.gameObject, new Vector3(0.75f, 0.75f, 1.0f), 0.1f);
                    this.juego.ActualizarAlcancia(this.Carta.getvalorcompra(), false);
                }
            }

        }
    }
    /// <summary>
    /// The card leaves its container for the grandparent while moving, and disabling raycasts lets
    /// the objects under the pointer receive events; a CanvasGroup component is required.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (this.inhand && !this.efecto_draw && !template) {
            this.parenttoreturnto = this.transform.parent;
            this.transform.SetParent(this.transform.parent.parent);
            this.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (this.inhand && !this.efecto_draw && !template)
        {
            // Places the card at the pointer's screen position on every drag event.
            this.transform.position = eventData.position;
        }
    }

    /// <summary>
    /// This does not check inhand, so whatever parenttoreturnto holds now becomes the parent;
    /// setparenttoreturnto can change it before the drag ends.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!this.efecto_draw && !template)
        {
            this.transform.SetParent(this.parenttoreturnto);
            this.GetComponent<CanvasGroup>().blocksRaycasts = true;
            if(!inhand)
            {
                // Restores the flatter out-of-hand shape after a table card is dragged.
                LeanTween.scale(this.gameObject, new Vector3(0.75f, 0.6f, 1.0f), 0.1f);
            }
        }
    }

    /// <summary>
    /// The one-second move and the flip run together; efecto_draw is not changed here.
    /// </summary>
    public void DrawCardEffect(Vector3 hand)
    {
        LeanTween.move(this.gameObject, hand, 1);
        this.flip();
    }

    /// <summary>
    /// The first half collapses the width to 0 in 0.5s, and the completion callback is chosen from
    /// the current revelada.
    /// </summary>
    public void flip()
    {
        if (this.revelada)
        {
            LeanTween.scale(this.gameObject, new Vector3(0f, 0.75f, 1.0f), 0.5f).setOnComplete(flip2out);
        }
        else {
            LeanTween.scale(this.gameObject, new Vector3(0f, 0.75f, 1.0f), 0.5f).setOnComplete(flip2in);
        }

    }

    /// <summary>
    /// The children swap while the card has zero width, then it widens to 0.75 over 0.4s; revelada
    /// changes only after the swap, because the swap reads its old value.
    /// </summary>
    private void flip2in()
    {
        QuitarPonercomponentescartas();
        LeanTween.scale(this.gameObject, new Vector3(0.75f, 0.75f, 1.0f), 0.4f);
        this.revelada = true;
    }
    private void flip2out()
    {
        QuitarPonercomponentescartas();
        // A negative X scale mirrors the card while its back is shown.
        LeanTween.scale(this.gameObject, new Vector3(-0.75f, 0.75f, 1.0f), 0.4f);
        this.revelada = false;
    }

    /// <summary>
    /// It reads revelada before the flip updates it: a revealed card hides every face child and
    /// shows reverso, and a hidden card does the opposite.
    /// </summary>
    public void  QuitarPonercomponentescartas() {

        if (this.revelada)
        {

            this.valor_compra.gameObject.SetActive(false);
            this.valor_venta.gameObject.SetActive(false);

            this.Nombre.gameObject.SetActive(false);

            this.Descripccion.gameObject.SetActive(false);

            this.tipo.gameObject.SetActive(false);

            this.tipo2.gameObject.SetActive(false);

            this.arte.gameObject.SetActive(false);
            this.marco.gameObject.SetActive(false);

            this.reverso.gameObject.SetActive(true);
        }
        else {

            this.valor_compra.gameObject.SetActive(true);
            this.valor_venta.gameObject.SetActive(true);

            this.Nombre.gameObject.SetActive(true);

            this.Descripccion.gameObject.SetActive(true);

            this.tipo.gameObject.SetActive(true);

            this.tipo2.gameObject.SetActive(true);

            this.arte.gameObject.SetActive(true);
            this.marco.gameObject.SetActive(true);

            this.reverso.gameObject.SetActive(false);
        }

    }

    public GameObject getmazo_origen()
    {
        return this.mazo_origen;
    }

    public void setmazo_origen(GameObject mazo_origen)
    {
        this.mazo_origen = mazo_origen;
    }

    public Transform getparenttoreturnto()
    {
        return this.parenttoreturnto;
    }

    public void setparenttoreturnto(Transform parenttoreturnto)
    {
        this.parenttoreturnto = parenttoreturnto;
    }

    public bool getinhand()
    {
        return this.inhand;
    }

    public void setinhand(bool inhand)
    {
        this.inhand = inhand;
    }

    /// <summary>
    /// IniciarInfo refills the texts from the new asset and also resets revelada to false.
    /// </summary>
    public void setcard(Card_ScriptableObject carta)
    {
        this.Carta = carta;
        IniciarInfo();
    }

    public Card_ScriptableObject Carta { get => carta; set => carta = value; }
    public GameObject Mazo_personal { get => mazo_personal; set => mazo_personal = value; }
    public bool Revelada { get => revelada; set => revelada = value; }
    public bool Efecto_draw { get => efecto_draw; set => efecto_draw = value; }

    /// <summary>
    /// This reads the displayed text, which IniciarInfo filled from the asset's name.
    /// </summary>
    public string getnombre()
    {
        return this.Nombre.text;
    }

    /// <summary>
    /// Value and stat getters read the current Carta directly, not the displayed text.
    /// </summary>
    public int getvalorcompra() {
        return this.Carta.getvalorcompra();
    }

    public int getvalorventa()
    {
        return this.Carta.getvalorventa();
    }

    public bool getcomprable_aliado() {
        return this.comprable_aliado;
    }

    public void setcomprable_aliado(bool comprable_aliado) {
        this.comprable_aliado = comprable_aliado;
    }

    public bool getcomprable_enemigo()
    {
        return this.comprable_enemigo;
    }

    public void setcomprable_enemigo(bool comprable_enemigo)
    {
        this.comprable_enemigo = comprable_enemigo;
    }

    public bool getselected_aliado() {
        return this.selected_aliado;
    }

    public void setselected_aliado(bool selected_aliado)
    {
        this.selected_aliado = selected_aliado;
    }

    public bool getselected_enemigo() {
        return this.selected_enemigo;
    }

    public void setselected_enemigo(bool selected_enemigo)
    {
        this.selected_enemigo = selected_enemigo;
    }

    /// <summary>
    /// Both type getters return the asset's type values as strings, the same text IniciarInfo
    /// shows.
    /// </summary>
    public string gettipo() {
        return this.Carta.gettipo().ToString();
    }

    public string gettipo2()
    {
        return this.Carta.gettipo2().ToString();
    }

    public int getAtaque() {
        return this.Carta.getataque();
    }

    public int getDesangre() {
        return this.Carta.getdesangrado();
    }

    public int getDesangre_Rondas() {
        return this.Carta.getrondas_desangrado();
    }

    public int getescudos() {
        return this.Carta.getescudos();
    }

    public int getdefensa() {
        return this.Carta.getdefensa();
    }

    public int getcuraciones() {
        return this.Carta.getcuraciones();
    }

    public int getporcentaje_contraataque()
    {
        return this.Carta.getporcentaje_contraataque();
    }

}
