/*
 * Runs a two-sided card duel between an ally side and an enemy side as a phase machine that
 * advances one step each time estadosboton is called. Each call handles the current Estado
 * (drawing, attack and defense cards placed in the shop areas, selling for money, two buying
 * steps, round end), then sets the next state and its labels. Life, shields and money exist only
 * as integers in UI Text fields and are read back with int.Parse, while each round's combat
 * numbers sit in private fields that VerificarAtaque_Defensa resolves and resetvalues clears.
 * Cards picked by both sides become ties settled by rock-paper-scissors through Empate, the choice
 * buttons, panel_empate_resultados and empate_finish, which then return to the state saved in
 * ant_ronda.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem.OnScreen;
using UnityEngine.UI;

public class CardGame : MonoBehaviour
{
    
    /// <summary>
    /// Phases of a round. Efecto1, Efecto2 and Empate do nothing when estadosboton is called, and
    /// Ataque2 and Defensa2 share their branches with Ataque1 and Defensa1.
    /// </summary>
    public enum Estado
    {
        Agarrarcartas, Efecto1, Ataque1, Defensa1, Venta, Compra1, Compra2, Efecto2, Ataque2, Defensa2, Fin, Empate
    }
    /// <summary>
    /// Rock, paper or scissors, used for the enemy's random choice in each tie.
    /// </summary>
    public enum P_P_T
    {
        Piedra,Papel,Tijera
    }
    /// <summary>
    /// Starts at Agarrarcartas, the enum's first member and default value. It is compared by its
    /// ToString text, so renaming a member would silently stop its branch in estadosboton from
    /// matching.
    /// </summary>
    private Estado estado;
    [Header("aliado")]
    [SerializeField] private Mazos mazo_origen_aliado;
    /// <summary>
    /// Each side has three Mazos: the origin deck that feeds the shop, a personal deck that swaps
    /// its Ficha_ataque flag between rounds, and a cemetery that receives non-special cards won in
    /// ties.
    /// </summary>
    [SerializeField] private Mazos deck_personal_aliado;
    [SerializeField] private Mazos cementerio_aliado;

    [Header("enemigo")]
    [SerializeField] private Mazos mazo_origen_enemigo;
    [SerializeField] private Mazos deck_personal_enemigo;
    [SerializeField] private Mazos cementerio_enemigo;

    [Header("areas")]
    [SerializeField] private GameObject area_tienda_aliada;
    [SerializeField] private GameObject area_tienda_enemigo;
    [SerializeField] private Text tienda_texto_aliado;
    [SerializeField] private Text tienda_texto_enemigo;

    [Header("UI aliado")]
    [SerializeField] private Text alcancia;
    [SerializeField] private Text turno;
    [SerializeField] private Text vida_aliado;
    [SerializeField] private Text escudo_aliado;

    [Header("UI enemigo")]
    [SerializeField] private Text alcancia_enemiga;
    [SerializeField] private Text vida_enemigo;
    [SerializeField] private Text escudo_enemigo;

    [Header("Empate")]
    [SerializeField] private GameObject empate_panel;
    /// <summary>
    /// The card shown in the tie panel. Its mazo_origen decides which side wins when both sides
    /// pick the same option.
    /// </summary>
    [SerializeField] private Card carta_example;

    [Header("Empate_resultados")]
    [SerializeField] private GameObject panel_resultados;
    [SerializeField] private Text titulo;
    [SerializeField] private GameObject imagen_player;
    [SerializeField] private GameObject imagen_enemigo;
    /// <summary>
    /// Receives a copy of carta_example's Carta when a choice is made, so the results panel shows
    /// the disputed card.
    /// </summary>
    [SerializeField] private Card carta_example_resultado;
    [SerializeField] private Sprite piedra;
    [SerializeField] private Sprite papel;
    [SerializeField] private Sprite tijera;

    
    [Header("Resultados Piedra Papel Tijeras")]
    [SerializeField] private Empate_ScriptableObject piedra_piedra_ganaste;
    [SerializeField] private Empate_ScriptableObject piedra_piedra_perdiste;
    [SerializeField] private Empate_ScriptableObject piedra_papel;
    [SerializeField] private Empate_ScriptableObject piedra_tijera;
    [SerializeField] private Empate_ScriptableObject papel_papel_ganaste;
    [SerializeField] private Empate_ScriptableObject papel_papel_perdiste;
    [SerializeField] private Empate_ScriptableObject papel_tijera;
    [SerializeField] private Empate_ScriptableObject papel_piedra;
    [SerializeField] private Empate_ScriptableObject tijera_tijera_ganaste;
    [SerializeField] private Empate_ScriptableObject tijera_tijera_perdiste;
    [SerializeField] private Empate_ScriptableObject tijera_piedra;
    [SerializeField] private Empate_ScriptableObject tijera_papel;


    //la parte de combate

    private int ataque_aliado = 0;
    /// <summary>
    /// Life taken from the enemy each time desangre runs while desangre_turno_aliado is above zero.
    /// resetvalues does not clear it, so bleed carries across rounds.
    /// </summary>
    private int desangre_aliado = 0;

    /// <summary>
    /// Number of desangre calls still left to apply desangre_aliado. Each call that applies damage
    /// lowers it by one.
    /// </summary>
    private int desangre_turno_aliado = 0;
    private int defensa_aliado = 0;
    private int curacion_aliado = 0;
    /// <summary>
    /// A percentage. VerificarAtaque_Defensa divides it by 100, so 30 turns 30% of the enemy's
    /// attack back on the enemy.
    /// </summary>
    private int porcentaje_contraatque_aliado = 0;


    private int ataque_enemigo = 0;
    private int desangre_enemigo = 0;

    private int desangre_turno_enemigo = 0;
    private int defensa_enemigo = 0;
    private int curacion_enemigo = 0;
    private int porcentaje_contraatque_enemigo = 0;

    
    /// <summary>
    /// Counts completed rounds. It goes up in the Fin branch, and Agarrarcartas skips combat while
    /// it is below 2.
    /// </summary>
    private int ronda = 0;

    // este empate es CANCIONNNN de piedra, papel o tijera
    
    private List<GameObject> cards_empate;
    /// <summary>
    /// Holds the enemy's choice for each tie card at the same index as cards_empate. Both lists
    /// lose their first entry together in panel_empate_resultados.
    /// </summary>
    private List<P_P_T> opciones_empate_enemigo;
    /// <summary>
    /// The state to go back to once every tie card is settled. Compra1 and Compra2 set it before
    /// any tie starts.
    /// </summary>
    private Estado ant_ronda;

    /// <summary>
    /// Set by EmpateCompra2. When true, the next Compra2 call skips the card-count delay.
    /// </summary>
    private bool empate;
    
    /// <summary>
    /// Gives the ally personal deck the attack token and the enemy the defense token, creates the
    /// tie lists and shows the Agarrarcartas labels.
    /// </summary>
    private void Start()
    {
        deck_personal_aliado.Ficha_ataque = true;
        tienda_texto_aliado.text = "Ataque";
        deck_personal_enemigo.Ficha_ataque = false;
        tienda_texto_enemigo.text = "Defensa";
        cards_empate = new List<GameObject>();
        opciones_empate_enemigo = new List<P_P_T>();
        turno.text = "Agarrarcartas";
        tienda_texto_aliado.text = "Agarrar cartas";
        tienda_texto_enemigo.text = "Agarrar cartas";
    }

    /// <summary>
    /// Polls each origin deck's Cartas_en_tienda flag every frame. The flag is cleared before
    /// ActualizarCartas runs, so each raise triggers one refresh using that side's current money
    /// and the opposing origin deck's drop area.
    /// </summary>
    private void Update()
    {
        if(mazo_origen_aliado.Cartas_en_tienda)
        {
            mazo_origen_aliado.Cartas_en_tienda = false;
            mazo_origen_aliado.ActualizarCartas(int.Parse(alcancia.text),mazo_origen_enemigo.getarea_dropeo(),true);
        }

        if (mazo_origen_enemigo.Cartas_en_tienda)
        {
            mazo_origen_enemigo.Cartas_en_tienda = false;
            mazo_origen_enemigo.ActualizarCartas(int.Parse(alcancia_enemiga.text),mazo_origen_aliado.getarea_dropeo(),false);
        }
    }

    /// <summary>
    /// Advances the phase machine one step. Each branch does its work for the current state, then
    /// writes the next state and the turno and shop labels.
    /// </summary>
    public void estadosboton() {

        if (estado.ToString() == "Agarrarcartas")
        {
            deck_personal_aliado.Cardstothemazo(true, false);
            deck_personal_aliado.ponerCartas(false);
            deck_personal_enemigo.Cardstothemazo(false,false);
            deck_personal_enemigo.ponerCartas(false);
            // Rounds 0 and 1 go straight to selling with no combat. From round 2 on, a round opens
            // with Ataque1.
            if(ronda < 2)
            {
                turno.text = "Venta";
                estado = Estado.Venta;
                tienda_texto_aliado.text = "Venta";
                tienda_texto_enemigo.text = "Venta";
            }
            else
            {
                turno.text = "Ataque";
                estado = Estado.Ataque1;
            }
            
        }
        else if (estado.ToString() == "Efecto1" || estado.ToString() == "Efecto2")
        {
        }
        else if (estado.ToString() == "Ataque1" || estado.ToString() == "Ataque2")
        {
            // A card counts only when exactly one object sits in the side's shop area. With zero
            // or several, that side's attack stays as it was, and the phase still moves on.
            if (area_tienda_aliada.transform.childCount == 1)
            {
                Verificarcartaataque(true);
            }

            if (area_tienda_enemigo.transform.childCount == 1)
            {
                Verificarcartaataque(false);
            }
            turno.text = "Defensa";
            // Ataque1 and Ataque2 both lead to Defensa1.
            estado = Estado.Defensa1;
        }
        else if (estado.ToString() == "Defensa1" || estado.ToString() == "Defensa2")
        {
            if (area_tienda_aliada.transform.childCount == 1)
            {
                Verificarcartadefensa(true);
            }

            if (area_tienda_enemigo.transform.childCount == 1)
            {
                Verificarcartadefensa(false);
            }

            // Runs after both defense cards so that Negacion, Reduccion, Contraataque and Curacion
            // are already set when damage is worked out.
            VerificarAtaque_Defensa();

            turno.text = "Venta";
            estado = Estado.Venta;
            tienda_texto_aliado.text = "Venta";
            tienda_texto_enemigo.text = "Venta";
        }
        else if (estado.ToString() == "Venta")
        {
            // Venta replaces each side's money with the sale value of its shop area instead of
            // adding to it.
            Venta(area_tienda_aliada,alcancia);
            Venta(area_tienda_enemigo,alcancia_enemiga);
            turno.text = "compra 1";
            estado = Estado.Compra1;
            // The delays are measured from the shop areas before the origin decks' Cardstothemazo
            // calls. The longer of the two sides' delays holds back PonerCartasEspeciales.
            float timeforcomprar1aliado = Timeforcardsquantity(area_tienda_aliada);
            float timeforcomprar1enemigo = Timeforcardsquantity(area_tienda_enemigo);

            mazo_origen_aliado.Cardstothemazo(true,true);
            mazo_origen_enemigo.Cardstothemazo(false,true);
            // StartCoroutine with a string finds the coroutine by method name, so renaming
            // PonerCartasEspeciales or EmpateCompra2 breaks these calls without a compile error.
            StartCoroutine("PonerCartasEspeciales",Mathf.Max(timeforcomprar1aliado,timeforcomprar1enemigo));
            tienda_texto_aliado.text = "Compra";
            tienda_texto_enemigo.text = "Compra";
        }
        else if (estado.ToString() == "Compra1")
        {
            // Applies or removes the special cards in both drop areas first, which fills each
            // side's Cards_empate with cards picked by both sides before Empate collects them.
            Destroycardsespeial(mazo_origen_aliado);
            Destroycardsespeial(mazo_origen_enemigo);
            // After a tie the state comes back to Compra1, so the next call runs this branch
            // again. With the tie lists cleared by empate_finish, it then moves on to Compra2 and
            // resolves combat, including values added by won tie cards.
            ant_ronda = Estado.Compra1;

            // Empate returns false when there are no tie cards, having already switched to
            // Compra2. Only then is combat resolved with the values special cards added.
            if (!Empate("compra2",Estado.Compra2))
            {
                VerificarAtaque_Defensa();
                mazo_origen_aliado.ponerCartas(false);
                mazo_origen_enemigo.ponerCartas(false);

            }
        }
        else if (estado.ToString() == "Compra2")
        {
            float timeforcomprar2aliado = Timeforcardsquantity(area_tienda_aliada);
            float timeforcomprar2enemigo = Timeforcardsquantity(area_tienda_enemigo);
            mazo_origen_aliado.Cardstothemazo(true,false);
            mazo_origen_enemigo.Cardstothemazo(false,false);

            // After a tie in Compra2 the state returns here, and the cards are not delayed again.
            if (!empate)
            {
                StartCoroutine("EmpateCompra2",Mathf.Max(timeforcomprar2aliado,timeforcomprar2enemigo));
            }
            else
            {
                StartCoroutine("EmpateCompra2", 0f);
            }
            // StartCoroutine runs EmpateCompra2 only up to its first yield, so this assignment
            // happens before Empate can start a tie, even with a zero delay.
            ant_ronda = Estado.Compra2;
        }
        else if (estado.ToString() == "Empate")
        {
        }
        else if (estado.ToString() == "Fin")
        {
            // Money resets each round. Bleed ticks once per round here, and leftover tie lists on
            // both origin decks are emptied before drawing again.
            alcancia.text = "0";
            alcancia_enemiga.text = "0";

            deck_personal_aliado.Cardstothemazo(true, false);
            deck_personal_enemigo.Cardstothemazo(false, false);

            desangre();
            mazo_origen_aliado.Cards_empate.Clear();
            mazo_origen_enemigo.Cards_empate.Clear();

            turno.text = "Agarrarcartas";
            tienda_texto_aliado.text = "Agarrar cartas";
            tienda_texto_enemigo.text = "Agarrar cartas";
            estado = Estado.Agarrarcartas;
            ronda++;
        }
    }
    /// <summary>
    /// Adds up getvalorventa over every card in the area and writes the total as this side's money.
    /// For values 3, -1 and 2 the text becomes "4". A negative total is written as "0", and an
    /// empty area also gives "0".
    /// </summary>
    public void Venta(GameObject area, Text alcancia)
    {
        int venta = 0;
        GameObject cartadeleliminar;
        int childCount = area.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            cartadeleliminar = area.transform.GetChild(i).gameObject;
            venta += cartadeleliminar.GetComponent<Card>().getvalorventa();
        }

        if(venta < 0)
        {
            alcancia.text = "0";
            return;
        }

        alcancia.text = venta.ToString();
    }

    /// <summary>
    /// Both branches subtract resta: a positive 4 takes 10 to 6, and a negative -3 takes 5 to 8.
    /// Afterward the side's shop is refreshed against the new amount and the opposing drop area.
    /// </summary>
    public void ActualizarAlcancia(int resta,bool isally)
    {
        if (isally)
        {
            if(resta >= 0)
            {
                alcancia.text = (int.Parse(alcancia.text) - resta).ToString();
            }
            else
            {
                alcancia.text = (int.Parse(alcancia.text) + resta *-1).ToString();
            }
            
            mazo_origen_aliado.ActualizarCartas(int.Parse(alcancia.text),mazo_origen_enemigo.getarea_dropeo(),true);
        }
        else
        {
            if (resta >= 0)
            {
                alcancia_enemiga.text = (int.Parse(alcancia_enemiga.text) - resta).ToString();
            }
            else
            {
                alcancia_enemiga.text = (int.Parse(alcancia_enemiga.text) + resta * -1).ToString();
            }
            mazo_origen_enemigo.ActualizarCartas(int.Parse(alcancia_enemiga.text),mazo_origen_aliado.getarea_dropeo(),false);
        }
    }

    /// <summary>
    /// Applies one round of bleed in each direction. With desangre_aliado 2 and 3 turns, the enemy
    /// loses 2 life on three calls. On the fourth call the turn count is 0, so the amount is reset
    /// instead. Win and loss are only logged.
    /// </summary>
    public void desangre()
    {
        if(desangre_turno_aliado > 0)
        {
            desangre_turno_aliado--;
            vida_enemigo.text= (int.Parse(vida_enemigo.text) - desangre_aliado).ToString();
        }
        else
        {
            desangre_aliado = 0;
        }
        if (desangre_turno_enemigo > 0)
        {
            desangre_turno_enemigo--;
            vida_aliado.text = (int.Parse(vida_aliado.text) - desangre_enemigo).ToString();
        }
        else
        {
            desangre_enemigo = 0;
        }

        if (int.Parse(vida_enemigo.text) <= 0)
        {
            Debug.Log("ganaste");
        }
        if (int.Parse(vida_aliado.text) <= 0)
        {
            Debug.Log("perdiste");
        }
    }

    /// <summary>
    /// Clears the per-round combat values for both sides. The bleed amounts and turn counts are
    /// left alone so bleed can outlast the round.
    /// </summary>
    public void resetvalues()
    {
        ataque_aliado = 0;

        defensa_aliado = 0;
        curacion_aliado = 0;
        porcentaje_contraatque_aliado = 0;

        ataque_enemigo = 0;
  
        defensa_enemigo = 0;
        curacion_enemigo = 0;
        porcentaje_contraatque_enemigo = 0;
    }

    //el comienzo

    //desde aqui comienza la parte de verifcacion de las cartas y su ataque o defensa

    public void Verificarcartaataque(bool isally)
    {
        GameObject cartadeleliminar;

        if (isally)
        {
            cartadeleliminar = area_tienda_aliada.transform.GetChild(0).gameObject;
        }
        else
        {
            cartadeleliminar = area_tienda_enemigo.transform.GetChild(0).gameObject;
        }


        //importamos el script de la carta que esta en el juego
        string tipo = cartadeleliminar.GetComponent<Card>().gettipo2();
        //hacemos un if que verifique que clase de carta es
        if (tipo == "Daño")
        {
            if (isally)
            {
                ataque_aliado =  cartadeleliminar.GetComponent<Card>().getAtaque();
            }
            else
            {
                ataque_enemigo = cartadeleliminar.GetComponent<Card>().getAtaque();
            }
        }
        else if(tipo == "Desangre")
        {
            if (isally)
            {
                ataque_aliado =  cartadeleliminar.GetComponent<Card>().getAtaque();
                desangre_aliado = cartadeleliminar.GetComponent<Card>().getDesangre();
                // Bleed starts only when the card is resolved here. The damage is applied later,
                // in desangre during Fin.
                desangre_turno_aliado = cartadeleliminar.GetComponent<Card>().getDesangre_Rondas();
            }
            else
            {
                ataque_enemigo = cartadeleliminar.GetComponent<Card>().getAtaque();
                desangre_enemigo = cartadeleliminar.GetComponent<Card>().getDesangre();
                desangre_turno_enemigo = cartadeleliminar.GetComponent<Card>().getDesangre_Rondas();
            }
        }
        else if(tipo == "condicionalmitadvida")
        {
            int ataque = cartadeleliminar.GetComponent<Card>().getAtaque();
            if (isally)
            {
                // The attack is halved when the target has 5 life or less. Mathf.Round sends
                // halves to the even number, so an attack of 5 gives 2 and an attack of 7 gives 4.
                if (int.Parse(vida_enemigo.text) <= 5)
                {
                    ataque_aliado =  (int)Mathf.Round(cartadeleliminar.GetComponent<Card>().getAtaque() / 2f);
                }
                else
                {
                    ataque_aliado =  cartadeleliminar.GetComponent<Card>().getAtaque();
                }
            }
            else
            {
                if (int.Parse(vida_aliado.text) <= 5)
                {
                    ataque_enemigo = (int)Mathf.Round(cartadeleliminar.GetComponent<Card>().getAtaque() / 2f);
                }
                else
                {
                    ataque_enemigo = cartadeleliminar.GetComponent<Card>().getAtaque();
                }
            }
        }
        
        // After resolving, the side's origin deck gets Cardstothemazo with the side flag and true,
        // whatever the card type was.
        if (isally)
        {
            mazo_origen_aliado.Cardstothemazo(true, true);
        }
        else
        {
            mazo_origen_enemigo.Cardstothemazo(false,true);
        }
        
    }

    /// <summary>
    /// Reads the single card in the side's shop area and sets one defensive value by its gettipo2
    /// text. Shields add to the shown total, while reduction, healing and counter percent replace
    /// that side's field.
    /// </summary>
    public void Verificarcartadefensa(bool isally)
    {
        GameObject cartadeleliminar;

        if (isally)
        {
            cartadeleliminar = area_tienda_aliada.transform.GetChild(0).gameObject;
        }
        else
        {
            cartadeleliminar = area_tienda_enemigo.transform.GetChild(0).gameObject;
        }

        string tipo = cartadeleliminar.GetComponent<Card>().gettipo2();

        if (tipo == "Escudos")
        {
            if (isally)
            {
                escudo_aliado.text = (int.Parse(escudo_aliado.text) + cartadeleliminar.GetComponent<Card>().getescudos()).ToString();
            }
            else
            {
                escudo_enemigo.text = (int.Parse(escudo_enemigo.text) + cartadeleliminar.GetComponent<Card>().getescudos()).ToString();
            }
        }
        else if (tipo == "Reduccion")
        {
            if (isally)
            {
                defensa_aliado = cartadeleliminar.GetComponent<Card>().getdefensa();
            }
            else
            {
                defensa_enemigo = cartadeleliminar.GetComponent<Card>().getdefensa();
            }
        }
        else if(tipo == "Curacion")
        {
            if (isally)
            {
                curacion_aliado = cartadeleliminar.GetComponent<Card>().getcuraciones();
            }
            else
            {
                curacion_enemigo = cartadeleliminar.GetComponent<Card>().getcuraciones();
            }
        }
        else if (tipo == "Contraataque")
        {
            if (isally)
            {
                porcentaje_contraatque_aliado = cartadeleliminar.GetComponent<Card>().getporcentaje_contraataque();
            }
            else
            {
                porcentaje_contraatque_enemigo = cartadeleliminar.GetComponent<Card>().getporcentaje_contraataque();
            }
        }
        else if (tipo == "Negacion")
        {
            // Negacion clears the opponent's attack and bleed set during the attack phase. Because
            // defense runs after attack, the opposing card's effect is cancelled before
            // VerificarAtaque_Defensa.
            if (isally)
            {
                ataque_enemigo = 0;
                desangre_enemigo = 0;
                desangre_turno_enemigo = 0;
            }
            else
            {
                ataque_aliado = 0;
                desangre_aliado = 0;
                desangre_turno_aliado = 0;
            }
        }

        if (isally)
        {
            mazo_origen_aliado.Cardstothemazo(true, true);
        }
        else
        {
            mazo_origen_enemigo.Cardstothemazo(false, true);
        }
    }

    /// <summary>
    /// Resolves one exchange. Counters come first, then each attack minus the target's reduction,
    /// then shields and life, then healing, and finally all per-round values are reset.
    /// </summary>
    public void VerificarAtaque_Defensa()
    {
        if (porcentaje_contraatque_aliado > 0)
        {
            // The ally counter replaces the ally's own attack with a share of the enemy's. With
            // enemy attack 10 and 30%, the ally deals 3 and the enemy keeps 7. The enemy counter
            // below then works from this updated ally attack.
            ataque_aliado = (int)Mathf.Round(ataque_enemigo * (porcentaje_contraatque_aliado/100f));
            ataque_enemigo -= ataque_aliado;
        }

        if (porcentaje_contraatque_enemigo > 0)
        {
            ataque_enemigo = (int)Mathf.Round(ataque_aliado * (porcentaje_contraatque_enemigo / 100f));
            ataque_aliado -= ataque_enemigo;
        }

        //aliado
        if (defensa_enemigo > 0)
        {
            // Reduction can lower an attack to 0 but never below it. With attack 4 and reduction
            // 6, the result is 0.
            ataque_aliado -= defensa_enemigo;
            if (ataque_aliado<0)
            {
                ataque_aliado = 0;
            }
        }
        


        // Shields soak damage first, and any overflow hits life. With shield 3 and attack 5, the
        // shield becomes -2, so life drops by 2 and the shield is set to "0". With no shield, life
        // takes the whole attack.
        if (int.Parse(escudo_enemigo.text) > 0)
        {
            escudo_enemigo.text = (int.Parse(escudo_enemigo.text) - ataque_aliado).ToString();

            if (int.Parse(escudo_enemigo.text) < 0)
            {
                vida_enemigo.text = (int.Parse(vida_enemigo.text) + int.Parse(escudo_enemigo.text)).ToString();
                escudo_enemigo.text = "0";
            }
        }
        else
        {
            vida_enemigo.text = (int.Parse(vida_enemigo.text) - ataque_aliado).ToString();
        }

        //enemigo

        if (defensa_aliado > 0)
        {
            ataque_enemigo -= defensa_aliado;
            if (ataque_enemigo < 0)
            {
                ataque_enemigo = 0;
            }
        }

        if (int.Parse(escudo_aliado.text) > 0)
        {
            escudo_aliado.text = (int.Parse(escudo_aliado.text) - ataque_enemigo).ToString();

            if (int.Parse(escudo_aliado.text) < 0)
            {
                vida_aliado.text = (int.Parse(vida_aliado.text) + int.Parse(escudo_aliado.text)).ToString();
                escudo_aliado.text = "0";
            }
        }
        else
        {
            vida_aliado.text = (int.Parse(vida_aliado.text) - ataque_enemigo).ToString();
        }


        //verificar si alguien sse curo
        if (curacion_aliado < 0)
        {
            curacion_aliado = ataque_enemigo;
        }
        if (curacion_enemigo < 0)
        {
            curacion_enemigo = ataque_aliado;
        }
        vida_aliado.text = (int.Parse(vida_aliado.text) + curacion_aliado).ToString();
        vida_enemigo.text = (int.Parse(vida_enemigo.text) + curacion_enemigo).ToString();

        if (int.Parse(vida_enemigo.text) <= 0)
        {
            Debug.Log("ganaste");
        }
        if (int.Parse(vida_aliado.text) <= 0)
        {
            Debug.Log("perdiste");
        }

        resetvalues();
    }

    //hasta aqui

    //esta cosa la voy a necesitar al destruirle cartas al jugador
    private void CardsEspecialValue(GameObject temp)
    {
        if (temp.GetComponent<Card>().gettipo2() == "Daño")
        {
            if (temp.GetComponent<Card>().getselected_aliado())
            {
                ataque_aliado += temp.GetComponent<Card>().getAtaque();
            }
            else if (temp.GetComponent<Card>().getselected_enemigo())
            {
                ataque_enemigo += temp.GetComponent<Card>().getAtaque();
            }
        }
        else if (temp.GetComponent<Card>().gettipo2() == "Curacion")
        {
            if (temp.GetComponent<Card>().getselected_aliado())
            {
                curacion_aliado += temp.GetComponent<Card>().getcuraciones();
            }
            else if (temp.GetComponent<Card>().getselected_enemigo())
            {
                curacion_enemigo += temp.GetComponent<Card>().getcuraciones();
            }
        }
        else if (temp.GetComponent<Card>().gettipo2() == "Escudos")
        {
            if (temp.GetComponent<Card>().getselected_aliado())
            {
                escudo_aliado.text = (int.Parse(escudo_aliado.text) + temp.GetComponent<Card>().getescudos()).ToString();
            }
            else if (temp.GetComponent<Card>().getselected_enemigo())
            {
                escudo_enemigo.text = (int.Parse(escudo_enemigo.text) + temp.GetComponent<Card>().getescudos()).ToString();
            }
        }
    }

    /// <summary>
    /// Empties a drop area. The child count is read once, and each pass takes child 0.
    /// </summary>
    public void Destroycardsespeial(Mazos mazo)
    {
        for (int i = mazo.getarea_dropeo().transform.childCount, j = 0; j < i; j++)
        {
            var temp = mazo.getarea_dropeo().transform.GetChild(0).gameObject;

            // The test is false only when both sides picked the card. Those cards go to the tie
            // list, and every other card has its value applied and is destroyed.
            if (!temp.GetComponent<Card>().getselected_aliado() || !temp.GetComponent<Card>().getselected_enemigo())
            {
                CardsEspecialValue(temp);
                
                temp.SetActive(false);
                // Destroy only takes effect later in the frame, so the card is moved out of the
                // drop area first. Without that, GetChild(0) would return the same card on the
                // next pass.
                temp.transform.parent = this.gameObject.transform.parent;
                
                Destroy(temp);
            }
            else
            {
                temp.SetActive(false);
                temp.transform.parent = null;
                // The card is detached and hidden so it leaves the drop area but stays alive for
                // the tie.
                mazo.Cards_empate.Add(temp);
            }

        }

    }

    /// <summary>
    /// Handles the ally's rock (0), paper (1) or scissors (2) choice against the enemy choice
    /// stored for the first tie card. Any other index applies no result but still opens the results
    /// panel.
    /// </summary>
    public void Piedra_Papel_Tijeras_buttons(int botonindex)
    {
        empate_panel.SetActive(false);
        carta_example_resultado.Carta = carta_example.Carta;
        if (botonindex == 0)
        {
            //oprimiste piedra
            if (opciones_empate_enemigo[0] == P_P_T.Piedra)
            {
                // On a matching choice, the card's origin deck decides the winner: the ally wins
                // when the card came from the ally origin deck.
                if(carta_example.getmazo_origen() == mazo_origen_aliado.gameObject)
                {
                    panel_empate_resultados(piedra_piedra_ganaste);
                }
                else
                {
                    panel_empate_resultados(piedra_piedra_perdiste);
                }
                
            }
            else if (opciones_empate_enemigo[0] == P_P_T.Papel)
            {
                panel_empate_resultados(piedra_papel);
            }
            else if (opciones_empate_enemigo[0] == P_P_T.Tijera)
            {
                panel_empate_resultados(piedra_tijera);
            }
        }
        else if (botonindex == 1)
        {
            //oprimiste papel
            if (opciones_empate_enemigo[0] == P_P_T.Papel)
            {
                if (carta_example.getmazo_origen() == mazo_origen_aliado.gameObject)
                {
                    panel_empate_resultados(papel_papel_ganaste);
                }
                else
                {
                    panel_empate_resultados(papel_papel_perdiste);
                }
            }
            else if (opciones_empate_enemigo[0] == P_P_T.Tijera)
            {
                panel_empate_resultados(papel_tijera);
            }
            else if (opciones_empate_enemigo[0] == P_P_T.Piedra)
            {
                panel_empate_resultados(papel_piedra);
            }
        }
        else if (botonindex == 2)
        {
            //oprimiste tijera
            if (opciones_empate_enemigo[0] == P_P_T.Tijera)
            {
                if (carta_example.getmazo_origen() == mazo_origen_aliado.gameObject)
                {
                    panel_empate_resultados(tijera_tijera_ganaste);
                }
                else
                {
                    panel_empate_resultados(tijera_tijera_perdiste);
                }
            }
            else if (opciones_empate_enemigo[0] == P_P_T.Piedra)
            {
                panel_empate_resultados(tijera_piedra);
            }
            else if (opciones_empate_enemigo[0] == P_P_T.Papel)
            {
                panel_empate_resultados(tijera_papel);
            }
        }
        panel_resultados.SetActive(true);
    }

    /// <summary>
    /// Fills the results panel from the asset. Only the titles "Victoria" and "Empate_Victoria"
    /// give the card to the ally, and any other title gives it to the enemy.
    /// </summary>
    private void panel_empate_resultados(Empate_ScriptableObject empate)
    {
        titulo.text = empate.Titulo1.ToString();
        imagen_player.GetComponent<RawImage>().texture = empate.Opcion_player;
        imagen_enemigo.GetComponent<RawImage>().texture = empate.Opcion_enemigo;

        if(empate.Titulo1.ToString().Equals("Victoria") || (empate.Titulo1.ToString().Equals("Empate_Victoria")))
        {
            // A special card takes effect for the winner through CardsEspecialValue. Any other
            // card moves under the winner's cemetery and into its cartas list, with both selection
            // flags cleared.
            if(cards_empate[0].GetComponent<Card>().gettipo() == "Especiales")
            {
                cards_empate[0].GetComponent<Card>().setselected_aliado(true);
                cards_empate[0].GetComponent<Card>().setselected_enemigo(false);
                CardsEspecialValue(cards_empate[0]);
            }
            else
            {
                cards_empate[0].transform.SetParent(cementerio_aliado.transform);
                cementerio_aliado.cartas.Add(cards_empate[0]);
                cards_empate[0].GetComponent<Card>().setselected_aliado(false);
                cards_empate[0].GetComponent<Card>().setselected_enemigo(false);
            }

        }
        else
        {
            if (cards_empate[0].GetComponent<Card>().gettipo() == "Especiales")
            {
                cards_empate[0].GetComponent<Card>().setselected_aliado(false);
                cards_empate[0].GetComponent<Card>().setselected_enemigo(true);
                CardsEspecialValue(cards_empate[0]);
            }
            else
            {
                cards_empate[0].transform.SetParent(cementerio_enemigo.transform);
                cementerio_enemigo.cartas.Add(cards_empate[0]);
                cards_empate[0].GetComponent<Card>().setselected_aliado(false);
                cards_empate[0].GetComponent<Card>().setselected_enemigo(false);
            }
        }

        // Removing the first entry from both lists together keeps each remaining card paired with
        // its enemy choice.
        cards_empate.RemoveAt(0);
        opciones_empate_enemigo.RemoveAt(0);

        
    }

    /// <summary>
    /// Runs when the results panel is closed. If tie cards remain, the next one is shown and the
    /// choice panel reopens. Otherwise the saved state and label come back and every tie list is
    /// emptied.
    /// </summary>
    public void empate_finish()
    {
        panel_resultados.SetActive(false);
        if(cards_empate.Count > 0)
        {
            carta_example.Carta = cards_empate[0].GetComponent<Card>().Carta;
            carta_example.setmazo_origen(cards_empate[0].GetComponent<Card>().getmazo_origen());
            empate_panel.SetActive(true);
        }
        else
        {
            turno.text = ant_ronda.ToString();
            estado = ant_ronda;
            cards_empate.Clear();
            mazo_origen_aliado.Cards_empate.Clear();
            mazo_origen_enemigo.Cards_empate.Clear();
        }
        
    }

    /// <summary>
    /// Delay in seconds before dealing, based on the number of cards in an area. It is 0 for none,
    /// then 0.8 for one card plus 0.2 for each further card up to six (three cards give 1.2), and
    /// 2.4 for seven or more.
    /// </summary>
    private float Timeforcardsquantity(GameObject cards_area)
    {
        if(cards_area.transform.childCount <= 0)
        {
            return 0f;
        }
        else if(cards_area.transform.childCount == 1)
        {
            return 0.8f;
        }
        else if (cards_area.transform.childCount == 2)
        {
            return 1f;
        }
        else if (cards_area.transform.childCount == 3)
        {
            return 1.2f;
        }
        else if (cards_area.transform.childCount == 4)
        {
            return 1.4f;
        }
        else if (cards_area.transform.childCount == 5)
        {
            return 1.6f;
        }
        else if (cards_area.transform.childCount == 6)
        {
            return 1.8f;
        }
        else if (cards_area.transform.childCount >= 7)
        {
            return 2.4f;
        }

        return 0f;
    }

    /// <summary>
    /// Gathers both origin decks' tie cards into cards_empate, ally cards first. With none, it sets
    /// the given label and state and returns false. Otherwise it enters Empate and returns true.
    /// </summary>
    private bool Empate(string texto_turno, Estado estado_turno)
    {
        cards_empate = mazo_origen_aliado.Cards_empate;
        for (int i = 0; i < mazo_origen_enemigo.Cards_empate.Count; i++)
        {
            cards_empate.Add(mazo_origen_enemigo.Cards_empate[i]);
        }

        if (cards_empate.Count == 0)
        {
            turno.text = texto_turno;
            estado = estado_turno;
            return false;
        }
        else
        {
            turno.text = "Empate";
            estado = Estado.Empate;


            for (int j = 0; j < cards_empate.Count; j++)
            {

                // The integer Random.Range excludes its upper bound, so the choice is 1, 2 or 3
                // with equal chance.
                int opcion = Random.Range(1, 4);
                if (opcion == 1)
                {
                    opciones_empate_enemigo.Add(P_P_T.Piedra);
                }
                else if (opcion == 2)
                {
                    opciones_empate_enemigo.Add(P_P_T.Papel);
                }
                else
                {
                    opciones_empate_enemigo.Add(P_P_T.Tijera);
                }

                // Every pass shows the same first tie card. Later cards are shown one at a time by
                // empate_finish.
                carta_example.Carta = cards_empate[0].GetComponent<Card>().Carta;
                carta_example.setmazo_origen(cards_empate[0].GetComponent<Card>().getmazo_origen());
                empate_panel.SetActive(true);
            }
            return true;
        }

    }
    IEnumerator PonerCartasEspeciales(float time)
    {
        yield return new WaitForSeconds(time);
        mazo_origen_aliado.ponerCartasEspeciales();
        mazo_origen_enemigo.ponerCartasEspeciales();
    }

    /// <summary>
    /// Waits for the dealing delay, then checks for ties with Fin as the next state. Only a round
    /// without a tie swaps both personal decks' Ficha_ataque, so the sides trade attack and
    /// defense.
    /// </summary>
    IEnumerator EmpateCompra2(float time)
    {
        yield return new WaitForSeconds(time);
        if (Empate("Fin", Estado.Fin))
        {
            empate = true;
        }
        else
        {
            empate=false;
            deck_personal_aliado.Ficha_ataque = !deck_personal_aliado.Ficha_ataque;
            deck_personal_enemigo.Ficha_ataque = !deck_personal_enemigo.Ficha_ataque;
        }
    }


    public Estado Getestado()
    {
        return estado;
    }

    /// <summary>
    /// Exposes the tie list and the matching enemy choices, which must stay the same length and in
    /// the same order.
    /// </summary>
    public List<GameObject> Cards_empate { get => cards_empate; set => cards_empate = value; }
    public List<P_P_T> Opciones_empate_enemigo { get => opciones_empate_enemigo; set => opciones_empate_enemigo = value; }
}
