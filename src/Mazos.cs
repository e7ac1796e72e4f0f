/*
 * Runs one card pile in a UI card game, which can be the source/shop deck, a cemetery or a
 * personal deck. The pile's cards live both in the cartas list and as children of its transform.
 * Cards are drawn into area_cartas with animated coroutines, and cleared back out to this pile or
 * to a cemetery. The second half of every move runs in a coroutine 0.8 s later, so the list and
 * parent of an in-flight card are only updated at that point. Cartas_en_tienda becomes true once a
 * draw finishes. Selected cards are routed by who selected them, and cards selected by both sides
 * are set aside in Cards_empate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Mazos : MonoBehaviour
{
    /// <summary>
    /// The draw rules differ by role: only Mazo_origen adds Billete cards, and only Deck_personal
    /// refills from its cemetery and marks drawn cards as in hand.
    /// </summary>
    public enum Tipo_mazo { Mazo_origen, Cementerio, Deck_personal };
    [SerializeField] private Tipo_mazo mazo;
    /// <summary>
    /// Draw order: index 0 is always the next card drawn. Start also adds the children already
    /// present in the scene to this list.
    /// </summary>
    public List<GameObject> cartas;
    [SerializeField] private GameObject area_cartas;
    [SerializeField] private GameObject cementerio;
    [SerializeField] private GameObject cementerio_enemigo;
    [SerializeField] private GameObject prefab_cart_billete;
    [SerializeField] private GameObject prefab_cart_Ataqueplus;
    [SerializeField] private GameObject prefab_cart_Ataque;
    [SerializeField] private GameObject prefab_cart_Escudoplus;
    [SerializeField] private GameObject prefab_cart_Escudo;
    [SerializeField] private GameObject prefab_cart_Curacionplus;
    [SerializeField] private GameObject prefab_cart_Curacion;

    /// <summary>
    /// Cards that both sides selected while clearing the source deck; they are hidden and kept here
    /// instead of being moved.
    /// </summary>
    private List<GameObject> cards_empate;
    /// <summary>
    /// Number of cards each call to ponerCartas tries to draw; if the list runs out, the remaining
    /// iterations are skipped.
    /// </summary>
    private int drawcards = 5;
    private bool ficha_ataque;
    private bool cartas_en_tienda;
    void Start()
    {
        cards_empate = new List<GameObject>();
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            cartas.Add(gameObject.transform.GetChild(i).gameObject);
        }
        Revolvermazo();

    }

    // Update is called once per frame
    void Update()
    {
        // The pile's image is hidden whenever the transform has no children, which follows the
        // children and not the cartas list.
        if (gameObject.transform.childCount == 0)
        {
            gameObject.GetComponent<RawImage>().enabled = false;
        }
        else
        {
            gameObject.GetComponent<RawImage>().enabled = true;
        }
    }

    /// <summary>
    /// Walks each position and swaps it with a random index anywhere in the list, so an empty or
    /// one-card list is left as it is.
    /// </summary>
    public void Revolvermazo()
    {
        for (int i = 0; i < cartas.Count; i++)
        {
            GameObject temp = cartas[i];
            int random = Random.Range(0, cartas.Count);
            cartas[i] = cartas[random];
            cartas[random] = temp;
        }
    }
    public void ponerCartas(bool especiales)
    {
        // The coroutine is started by name, so renaming drawcardseffects would break this call
        // without any compile error.
        StartCoroutine("drawcardseffects", especiales);
    }
    public void Cardstothemazo(bool isally, bool venta)
    {
        // A coroutine started by name takes a single argument, so both flags are packed into an
        // array: [0] is isally and [1] is venta.
        bool[] parametros = new bool[] { isally, venta };
        StartCoroutine("Cardstomazodraweffect", parametros);
    }
    private void Fromcementeriotopersonaldeck()
    {
        // The count is taken first because each SetParent removes a child from the cemetery, so
        // childCount shrinks during the loop.
        int contador= cementerio.transform.childCount;
        for (int i = 0; i < contador; i++)
        {
            // Always takes child 0: the previous child 0 has just been reparented away, so the
            // next card moves up into that slot.
            GameObject temp = cementerio.transform.GetChild(0).gameObject;
            temp.transform.SetParent(gameObject.transform);
            cartas.Add(temp);
        }
        // The cemetery's list is emptied by hand because reparenting the objects does not update
        // that list.
        cementerio.GetComponent<Mazos>().cartas.Clear();
        Revolvermazo();
        // Resets the anchors to the centre and the position to (0,0,1) so the refilled cards stack
        // on the deck instead of keeping their layout from the cemetery.
        for (int i = 0; i < cartas.Count; i++)
        {
            cartas[i].GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
            cartas[i].GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            cartas[i].transform.localPosition = new Vector3(0, 0, 1);
        }
    }
    /// <summary>
    /// Marks each card in both areas as affordable for one side. For example, with alcancia 3, a
    /// card priced 3 becomes buyable and a card priced 4 does not; isally chooses whether the ally
    /// flag or the enemy flag is written.
    /// </summary>
    public void ActualizarCartas(int alcancia, GameObject area_cartas_enemigo, bool isally)
    {
        for (int i = 0; i < area_cartas.transform.childCount; i++)
        {
            GameObject temp = area_cartas.transform.GetChild(i).gameObject;
            if (alcancia >= temp.GetComponent<Card>().getvalorcompra())
            {
                if (isally)
                {
                    temp.GetComponent<Card>().setcomprable_aliado(true);
                }
                else
                {
                    temp.GetComponent<Card>().setcomprable_enemigo(true);
                }
            }
            else
            {
                if (isally)
                {
                    temp.GetComponent<Card>().setcomprable_aliado(false);
                }
                else
                {
                    temp.GetComponent<Card>().setcomprable_enemigo(false);
                }
            }

        }
        // The same pass is run over the opposing area, so one call updates affordability
        // everywhere for the side given by isally.
        for (int i = 0; i < area_cartas_enemigo.transform.childCount; i++)
        {
            GameObject temp = area_cartas_enemigo.transform.GetChild(i).gameObject;
            if (alcancia >= temp.GetComponent<Card>().getvalorcompra())
            {
                if (isally)
                {
                    temp.GetComponent<Card>().setcomprable_aliado(true);
                }
                else
                {
                    temp.GetComponent<Card>().setcomprable_enemigo(true);
                }
            }
            else
            {
                if (isally)
                {
                    temp.GetComponent<Card>().setcomprable_aliado(false);
                }
                else
                {
                    temp.GetComponent<Card>().setcomprable_enemigo(false);
                }
            }

        }
    }
    /// <summary>
    /// Creates three fixed cards (attack, healing, shield) and a fourth one picked at random.
    /// </summary>
    public void ponerCartasEspeciales()
    {
        GameObject card1 = instanciarcartasespeciales(prefab_cart_Ataque);
        GameObject card2 = instanciarcartasespeciales(prefab_cart_Curacion);
        GameObject card3 = instanciarcartasespeciales(prefab_cart_Escudo);
        GameObject card4;
        // The upper bound is exclusive, so random is 0 to 5; the last three values give the plus
        // versions, with 5 falling to the else branch.
        int random = Random.Range(0, 6);
        if (random == 0)
        {
            card4 = instanciarcartasespeciales(prefab_cart_Ataque);
        }
        else if (random == 1)
        {
            card4 = instanciarcartasespeciales(prefab_cart_Curacion);
        }
        else if (random == 2)
        {
            card4 = instanciarcartasespeciales(prefab_cart_Escudo);
        }
        else if (random == 3)
        {
            card4 = instanciarcartasespeciales(prefab_cart_Escudoplus);
        }
        else if (random == 4)
        {
            card4 = instanciarcartasespeciales(prefab_cart_Curacionplus);
        }
        else
        {
            card4 = instanciarcartasespeciales(prefab_cart_Ataqueplus);
        }

        List<GameObject> cartastemp = new List<GameObject>() { card1, card2, card3, card4 };
        StartCoroutine("ponerespeciales", cartastemp);
    }

    /// <summary>
    /// Uses the same two-stage animation as drawcardseffects, but takes its cards from a temporary
    /// list instead of cartas.
    /// </summary>
    private IEnumerator ponerespeciales(List<GameObject> cartastemp)
    {
        int contador = cartastemp.Count;
        for (int i = 0; i < contador; i++)
        {
            // Reads index 0 and removes that card after the wait, so the count captured before the
            // loop, not the shrinking list, controls how many cards are placed.
            GameObject temp = cartastemp[0];
            temp.GetComponent<Card>().Efecto_draw = true;
            temp.GetComponent<Card>().Revelada = false;
            temp.SetActive(true);
            temp.GetComponent<Card>().Mazo_personal = gameObject;
            temp.GetComponent<Card>().DrawCardEffect(area_cartas.transform.position);
            yield return new WaitForSeconds(0.2f);
            cartastemp.Remove(temp);
            StartCoroutine("ponerespeciales2", temp);
        }
        // This 0.8 s wait matches the delay in ponerespeciales2, so Cartas_en_tienda turns true
        // about when the last card lands.
        yield return new WaitForSeconds(0.8f);
        Cartas_en_tienda = true;
    }
    /// <summary>
    /// Finishes a card's draw after the 0.8 s flight: it reparents the card to the area, sets the
    /// in-hand flag by pile type, stops the draw effect and shrinks the card.
    /// </summary>
    private IEnumerator ponerespeciales2(GameObject temp)
    {

        yield return new WaitForSeconds(0.8f);
        temp.transform.SetParent(area_cartas.transform);
        if (mazo.ToString().Equals("Deck_personal"))
        {
            temp.GetComponent<Card>().setinhand(true);
        }
        else
        {
            temp.GetComponent<Card>().setinhand(false);
        }
        temp.GetComponent<Card>().Efecto_draw = false;
        temp.GetComponent<Card>().small();
    }
    /// <summary>
    /// Builds a card that looks like it was drawn from this pile: it is inactive, at scale 1,
    /// parented and centred here, and has this pile as both its return parent and its origin.
    /// </summary>
    private GameObject instanciarcartasespeciales(GameObject prefab)
    {
        GameObject temp = Instantiate(prefab);
        temp.SetActive(false);
        temp.GetComponent<RectTransform>().localScale = Vector3.one;
        temp.GetComponent<Card>().setinhand(false);
        temp.transform.SetParent(gameObject.transform);
        // The return parent is set to the pile itself, so a drop that is refused before the card
        // reaches the area sends it back here.
        temp.GetComponent<Card>().setparenttoreturnto(temp.transform.parent);
        temp.GetComponent<Card>().setmazo_origen(gameObject);
        temp.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 1);
        return temp;
    }
    /// <summary>
    /// Draws up to drawcards cards. Each card starts flying toward area_cartas, with a 0.2 s gap
    /// between cards, and drawcardseffects2 places it after 0.8 s.
    /// </summary>
    private IEnumerator drawcardseffects(bool especials)
    {
        int contador = drawcards;
        for (int i = 0; i < contador; i++)
        {
            GameObject temp;
            if (mazo.ToString().Equals("Mazo_origen"))
            {
                // On the source deck, a fresh Billete is pushed to the front on the third pass, so
                // it is the third card drawn whenever especials is false.
                if (i == 2 && especials == false)
                {
                    temp = Instantiate(prefab_cart_billete);
                    temp.transform.position = gameObject.transform.position;
                    temp.transform.SetParent(gameObject.transform);
                    cartas.Insert(0, temp);
                }
                // If the pile is exhausted, the remaining passes are skipped instead of failing.
                if (cartas.Count == 0) continue;
                temp = cartas[0];
                temp.GetComponent<Card>().setmazo_origen(gameObject);
            }
            if (mazo.ToString().Equals("Deck_personal"))
            {
                // When a personal deck is down to 4 or fewer children, the whole cemetery is
                // shuffled into it before the draw; this check repeats on every pass.
                if (gameObject.transform.childCount <= 4)
                {
                    Fromcementeriotopersonaldeck();
                }
            }
            if (cartas.Count == 0) continue;
            temp = cartas[0];
            temp.GetComponent<Card>().Efecto_draw = true;
            temp.GetComponent<Card>().Revelada = false;
            temp.SetActive(true);
            temp.GetComponent<Card>().Mazo_personal = gameObject;
            temp.GetComponent<Card>().DrawCardEffect(area_cartas.transform.position);
            // The card is removed from cartas only after this wait, so during the 0.2 s it is
            // still at index 0 of the list.
            yield return new WaitForSeconds(0.2f);
            cartas.Remove(temp);
            StartCoroutine("drawcardseffects2", temp);
        }
        yield return new WaitForSeconds(0.8f);
        Cartas_en_tienda = true;
    }

    private IEnumerator drawcardseffects2(GameObject temp)
    {
        
        yield return new WaitForSeconds(0.8f);
        temp.transform.SetParent(area_cartas.transform);
        if (mazo.ToString().Equals("Deck_personal"))
        {
            temp.GetComponent<Card>().setinhand(true);
        }
        else
        {
            temp.GetComponent<Card>().setinhand(false);
        }
        temp.GetComponent<Card>().Efecto_draw = false;
        temp.GetComponent<Card>().small();
    }

    /// <summary>
    /// Clears area_cartas card by card. Each card is sent to a destination chosen by the pile type,
    /// the selection flags, isally and venta, and Cardstomazodraweffect2 finishes the move 0.8 s
    /// later.
    /// </summary>
    private IEnumerator Cardstomazodraweffect(bool[] booleanos)
    {
        int contador = area_cartas.transform.childCount;
        for (int i = 0; i < contador; i++)
        {
            GameObject mazo_temp = null;
            // Child 0 is used each time because every path below reparents the card out of the
            // area before the next pass.
            GameObject temp = area_cartas.transform.GetChild(0).gameObject;
            GameObject[] parametros = new GameObject[3];
            parametros[2] = null;
            // parametros[2] being non-null marks a sale; Cardstomazodraweffect2 keeps unselected
            // Billete cards only when it is set.
            if (booleanos[1])
            {
                parametros[2] = cementerio;
            }
            if (mazo.ToString().Equals("Mazo_origen"))
            {
                temp.GetComponent<Card>().Efecto_draw = true;
                // Proceeds unless both sides selected the card. A card selected by both is set
                // aside in the else branch.
                if (temp.GetComponent<Card>().getselected_aliado() == false || temp.GetComponent<Card>().getselected_enemigo() == false)
                {
                    // A card the ally selected goes to the cemetery of whichever side isally says
                    // is the ally: cementerio when isally is true, otherwise cementerio_enemigo. A
                    // card the enemy selected is routed the opposite way.
                    if (temp.GetComponent<Card>().getselected_aliado() == true)
                    {
                        if (booleanos[0])
                        {
                            mazo_temp = cementerio;
                            temp.GetComponent<Card>().DrawCardEffect(mazo_temp.transform.position);
                        }
                        else
                        {
                            mazo_temp = cementerio_enemigo;
                            temp.GetComponent<Card>().DrawCardEffect(mazo_temp.transform.position);
                        }
                        parametros[0] = temp;
                        parametros[1] = mazo_temp;
                    }
                    else if (temp.GetComponent<Card>().getselected_enemigo() == true)
                    {
                        if (booleanos[0])
                        {
                            mazo_temp = cementerio_enemigo;
                            temp.GetComponent<Card>().DrawCardEffect(mazo_temp.transform.position);
                        }
                        else
                        {
                            mazo_temp = cementerio;
                            temp.GetComponent<Card>().DrawCardEffect(mazo_temp.transform.position);
                        }
                        parametros[0] = temp;
                        parametros[1] = mazo_temp;
                    }
                    else
                    {
                        // An unselected card returns to this pile, or to the cemetery during a
                        // sale, whether or not it is a Billete.
                        if (temp.name.Equals("Billete(Clone)"))
                        {
                            mazo_temp = gameObject;
                            if (booleanos[1])
                            {
                                mazo_temp = cementerio;
                            }
                            temp.GetComponent<Card>().DrawCardEffect(mazo_temp.transform.position);
                        }
                        else
                        {
                            mazo_temp = gameObject;
                            if (booleanos[1])
                            {
                                mazo_temp = cementerio;
                            }
                            temp.GetComponent<Card>().DrawCardEffect(mazo_temp.transform.position);
                        }
                        parametros[0] = temp;
                        parametros[1] = mazo_temp;
                    }
                    // The card is moved up to the area's parent so it leaves area_cartas at once
                    // while it keeps flying.
                    temp.transform.SetParent(temp.transform.parent.parent);
                    yield return new WaitForSeconds(0.2f);
                    StartCoroutine("Cardstomazodraweffect2", parametros);
                }
                else
                {
                    // A card chosen by both sides is hidden and stored without an animation, and
                    // the loop goes on with no delay.
                    cards_empate.Add(temp);
                    temp.SetActive(false);
                    temp.transform.SetParent(temp.transform.parent.parent);
                }
            }
            else
            {
                // For a non-source pile, every card goes to the cemetery, and parametros[2] is set
                // so that Billete cards are kept rather than destroyed.
                mazo_temp = cementerio;
                temp.GetComponent<Card>().DrawCardEffect(mazo_temp.transform.position);
                parametros[0] = temp;
                parametros[1] = mazo_temp;
                parametros[2] = cementerio;
                temp.transform.SetParent(temp.transform.parent.parent);
                yield return new WaitForSeconds(0.2f);
                StartCoroutine("Cardstomazodraweffect2", parametros);
            }
        }
        // The shuffle covers only cards already in the list. Cards still in flight are appended by
        // Cardstomazodraweffect2 after its 0.8 s wait, so they end up at the end.
        if (mazo.ToString().Equals("Mazo_origen"))
        {
            Revolvermazo();
        }
        // After the wait, resets the cemetery's cards to centred anchors and the (0,0,1) position,
        // the same way Fromcementeriotopersonaldeck does.
        yield return new WaitForSeconds(0.8f);
        for (int i = 0; i < cementerio.GetComponent<Mazos>().cartas.Count; i++)
        {
            cementerio.GetComponent<Mazos>().cartas[i].GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 0.5f);
            cementerio.GetComponent<Mazos>().cartas[i].GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 0.5f);
            cementerio.GetComponent<Mazos>().cartas[i].transform.localPosition = new Vector3(0, 0, 1);
        }
    }
    /// <summary>
    /// parametros holds [0] the card, [1] the destination pile and [2] the sale marker.
    /// </summary>
    private IEnumerator Cardstomazodraweffect2(GameObject[] parametros)
    {
        // The selection flags are saved before they are cleared because the Billete rule below
        // depends on their old values.
        bool select_ali=parametros[0].GetComponent<Card>().getselected_aliado();
        bool select_enemi = parametros[0].GetComponent<Card>().getselected_enemigo();
        parametros[0].GetComponent<Card>().setselected_aliado(false);
        parametros[0].GetComponent<Card>().setselected_enemigo(false);
        yield return new WaitForSeconds(0.8f);
        // Unity's == null is also true for a destroyed object, so this guards against the card
        // being destroyed during the wait.
        if (parametros[0] != null)
        {
            parametros[0].SetActive(false);
            // An unselected Billete is destroyed outside a sale and kept inside one; selected
            // Billetes and all other cards join the destination pile's list and children.
            if (parametros[0].name.Equals("Billete(Clone)")&&select_ali==false&& select_enemi == false)
            {
                if (parametros[2] == null)
                {
                    Destroy(parametros[0]);
                }
                else
                {
                    parametros[1].GetComponent<Mazos>().cartas.Add(parametros[0]);
                    parametros[0].transform.SetParent(parametros[1].transform);
                    parametros[0].GetComponent<Card>().Efecto_draw = false;
                }
            }
            else
            {
                parametros[1].GetComponent<Mazos>().cartas.Add(parametros[0]);
                parametros[0].transform.SetParent(parametros[1].transform);
                parametros[0].GetComponent<Card>().Efecto_draw = false;
            }
        }
    }

    public GameObject getarea_dropeo()
    {
        return area_cartas;
    }

    /// <summary>
    /// Cards set aside as a tie by Cardstomazodraweffect; the setter can replace the whole list.
    /// </summary>
    public List<GameObject> Cards_empate { get => cards_empate; set => cards_empate = value; }
    public bool Ficha_ataque { get => ficha_ataque; set => ficha_ataque = value; }
    public bool Cartas_en_tienda { get => cartas_en_tienda; set => cartas_en_tienda = value; }
}
