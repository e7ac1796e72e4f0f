/*
 * Handles cards dropped onto a UI area and decides whether the panel becomes the card's return
 * parent or the card keeps its earlier one. The decision depends on the game state, which Update
 * copies as text from CardGame every frame. On table zones in the Venta state, a card still in
 * hand is accepted if it belongs to this zone's personal deck. In the attack and defence states,
 * only a card of the matching kind is accepted, and only while this deck's Ficha_ataque flag fits
 * that kind and the panel is empty. Hand zones change nothing here.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Drop : MonoBehaviour, IDropHandler
{

    [SerializeField] private GameObject panel;
    public enum typedrop { Hand, table };
    [SerializeField] private typedrop droptype;
    [SerializeField] private GameObject Mazo_personal;
    /// <summary>
    /// String form of the current game state. It is compared to literal names such as "Venta", so
    /// any value those comparisons do not match falls to the branch that leaves the card unchanged.
    /// </summary>
    private string estado;
    private CardGame juego;
    private void Start()
    {
        juego = FindObjectOfType<CardGame>();
    }
    public void OnDrop(PointerEventData eventData)
    {
        // pointerDrag is the object being dragged; if that object has no Card component, the drop
        // is ignored.
        Card card = eventData.pointerDrag.GetComponent<Card>();
        if (card != null)
        {
            // Only table zones act on a drop; a Hand zone leaves the card's return parent
            // untouched.
            if (droptype == typedrop.table)
            {
                // During a sale, the panel's child count is not checked, so several cards can be
                // placed.
                if (estado == "Venta")
                {
                    if (card.getinhand() == true)
                    {
                        // The card must come from the same personal deck as this zone; a card
                        // owned by the other deck keeps its previous return parent.
                        if (card.Mazo_personal == Mazo_personal)
                        {
                            card.setparenttoreturnto(panel.transform);
                            card.setinhand(false);
                        }
                        else
                        {

                            card.setparenttoreturnto(card.getparenttoreturnto());

                        }
                    }
                    else
                    {
                        card.setparenttoreturnto(card.getparenttoreturnto());
                    }


                }
                else if (estado == "Ataque1" || estado == "Ataque2")
                {
                    
                    // An attack card is accepted only while this zone's deck holds Ficha_ataque =
                    // true; the defence branch below requires false, so in a given phase a deck
                    // can place just one of the two kinds.
                    if (card.gettipo() == "Ataque" && Mazo_personal.GetComponent<Mazos>().Ficha_ataque==true)
                    {
                        // childCount < 1 allows at most one card on the panel; once one is there,
                        // later drops return to where they came from.
                        if (panel.transform.childCount < 1)
                        {
                            if (card.Mazo_personal == Mazo_personal)
                            {
                                card.setparenttoreturnto(panel.transform);
                                card.setinhand(false);
                            }
                            else
                            {

                                card.setparenttoreturnto(card.getparenttoreturnto());

                            }
                        }
                        else
                        {

                            card.setparenttoreturnto(card.getparenttoreturnto());
                        }
                    }
                    else 
                    {
                        card.setparenttoreturnto(card.getparenttoreturnto());
                    }

                }
                else if (estado == "Defensa1" || estado == "Defensa2")
                {
                    // This branch mirrors the attack one: it needs a "Defensa" card, Ficha_ataque
                    // false, an empty panel and the same owning deck.
                    if (card.gettipo() == "Defensa" && Mazo_personal.GetComponent<Mazos>().Ficha_ataque==false)
                    {
                        if (panel.transform.childCount < 1)
                        {
                            if (card.Mazo_personal == Mazo_personal)
                            {
                                card.setparenttoreturnto(panel.transform);
                                card.setinhand(false);
                            }
                            else
                            {

                                card.setparenttoreturnto(card.getparenttoreturnto());

                            }
                        }
                        else
                        {

                            card.setparenttoreturnto(card.getparenttoreturnto());
                        }
                    }
                    else 
                    {
                        card.setparenttoreturnto(card.getparenttoreturnto());
                    }
                }
                else
                {
                    // In any other state the drop is refused by setting the card's return parent
                    // to the value it already had.
                    card.setparenttoreturnto(card.getparenttoreturnto());
                }
            }
        }
    }
    private void Update()
    {
        // The state is polled every frame, so OnDrop sees the current phase without CardGame
        // having to notify this component.
        estado = juego.Getestado().ToString();
    }
}
