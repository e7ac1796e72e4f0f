/*
 * Drives the card table through Juego's console: each test enters by the Nexus portal, presses the
 * state button with a wait to step through the phases, drags cards onto the shop areas, clicks to
 * buy and then reads the UI Text values. Life, shields and piggy banks are read from those Text
 * components. Some tests skip the phase flow: they place cards with Jugar and call CardGame's
 * check and resolve methods in phase order. Every call to Cartas restarts the game through
 * Juego.Iniciar, which reseeds Random with 6, so each scenario starts from the same seeded
 * generator.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Juego;

public class PruebasCartas
{
    /// <summary>
    /// Calls estadosboton on the Juego object, then waits the given seconds so the phase change
    /// finishes before assertions read the table. A full round is the waits 2, 4, 2, 3 and 1.5:
    /// Venta, compra 1, compra2, Fin, then Agarrarcartas.
    /// </summary>
    private static void Boton(string esperar) => Hacer("call Juego estadosboton", "wait " + esperar);

    // Las cartas de un mazo, que esperan en el inactivas.
    private static IEnumerable<string> Dentro(string mazo) => Todo(mazo).transform.Cast<Transform>().Select(t => t.name);

    // Roba, vende dos monedas del aliado y una del enemigo y deja la tienda de especiales puesta.
    private static CardGame HastaLaCompra()
    {
        CardGame juego = Cartas();
        Boton("2");
        // Names with .A belong to the ally and .E to the enemy, as the combat theory's side test
        // shows; each side may only sell its own cards in its own shop.
        Hacer("drag Moneda.A2 TiendaAliado", "drag Moneda.A3 TiendaAliado", "drag Moneda.E1 TiendaEnemigo");
        Boton("4");
        return juego;
    }

    [Fact]
    public void Una_ronda_roba_vende_compra_y_manda_lo_comprado_al_cementerio_de_quien_compra()
    {
        CardGame juego = Cartas();
        // After the draw both hands hold 5 cards and the phase reads Venta.
        Boton("2");
        Assert.Equal("Venta", Texto("Turno"));
        Assert.Equal(5, Hijos("ManoAliado").Length);
        Assert.Equal(5, Hijos("ManoEnemigo").Length);
        Hacer("drag Moneda.A2 TiendaAliado", "drag Moneda.A3 TiendaAliado", "drag Moneda.E1 TiendaEnemigo");
        Assert.Equal(new[] { "Moneda.A2", "Moneda.A3" }, Hijos("TiendaAliado"));

        // Two ally coins sold give 4 and one enemy coin gives 2, so each of these coins sells for
        // 2. A sold coin then waits, inactive, in its owner's graveyard.
        Boton("4");
        Assert.Equal(("4", "2", "compra 1"), (Texto("Alcancia"), Texto("AlcanciaEnemiga"), Texto("Turno")));
        Assert.Contains("Moneda.A2", Dentro("CementerioAliado"));
        Assert.Equal(new[] { "Ataque(Clone)", "Curacion(Clone)", "Escudo(Clone)" }, Hijos("TiendaAliado").Take(3));
        Assert.Equal(4, Hijos("TiendaEnemigo").Length);

        // A left click buys for the ally, and 4 drops to 2, so Ataque costs 2. After the next step
        // the enemy's life goes from the starting 20 to 18, and a Billete shows up in the ally
        // shop.
        Hacer("click TiendaAliado/Ataque(Clone) left");
        Assert.Equal("2", Texto("Alcancia"));
        Boton("2");
        Assert.Equal(("compra2", "18"), (Texto("Turno"), Texto("VidaEnemigo")));
        Assert.Contains("Billete(Clone)", Hijos("TiendaAliado"));

        // The left button buys in the ally shop and the right button in the enemy's; each Billete
        // takes 1, leaving 1 in each piggy bank.
        Hacer("click TiendaAliado/Billete(Clone) left", "click TiendaEnemigo/Billete(Clone) right");
        Assert.Equal(("1", "1"), (Texto("Alcancia"), Texto("AlcanciaEnemiga")));
        // At Fin every bought card leaves the table for its buyer's graveyard, so the ally shop
        // ends empty.
        Boton("3");
        Assert.Equal("Fin", Texto("Turno"));
        Assert.Empty(Hijos("TiendaAliado"));
        Assert.Contains("Billete(Clone)", Dentro("CementerioAliado"));
        Assert.Contains("Billete(Clone)", Dentro("CementerioEnemigo"));

        // The next draw phase resets both piggy banks to 0 before any card is dealt, so the ally
        // hand is still empty here.
        Boton("1.5");
        Assert.Equal(("Agarrarcartas", "0", "0"), (Texto("Turno"), Texto("Alcancia"), Texto("AlcanciaEnemiga")));
        Assert.Empty(Hijos("ManoAliado"));
        Assert.Empty(Host.Errors);
    }

    // Dos rondas sin jugar nada: la tercera empieza con el ataque del aliado.
    private static CardGame HastaLaTerceraRonda()
    {
        CardGame juego = Cartas();
        for (int ronda = 0; ronda < 2; ronda++)
        {
            // Each pass of five presses is one whole round with nothing played.
            foreach (string esperar in new[] { "2", "4", "2", "3", "1.5" }) Boton(esperar);
        }
        // The extra press starts the third round, whose first phase is the ally's attack.
        Boton("2");
        return juego;
    }

    [Fact]
    public void En_la_tercera_ronda_un_ataque_y_una_defensa_cambian_vida_y_escudos()
    {
        HastaLaTerceraRonda();
        Assert.Equal("Ataque", Texto("Turno"));
        // Remate attacks and Escudo defends, and the enemy ends at 17: Remate takes 3 through
        // Escudo, the same as the combat theory's Remate and Escudo row. The phase then goes back
        // to Venta.
        Hacer("drag Remate.A6 TiendaAliado");
        Boton("1");
        Assert.Equal("Defensa", Texto("Turno"));
        Hacer("drag Escudo.E7 TiendaEnemigo");
        Boton("1");
        Assert.Equal(new[] { "20", "0", "17", "0", "Venta" }, new[] { "VidaAliado", "EscudoAliado", "VidaEnemigo", "EscudoEnemigo", "Turno" }.Select(Texto));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void La_mesa_rechaza_la_fase_equivocada_el_tipo_equivocado_la_carta_ajena_y_la_mesa_llena()
    {
        Cartas();
        Boton("2");
        // In Venta an enemy coin dragged onto the ally shop is refused and goes back to the enemy
        // hand.
        Hacer("drag Moneda.E1 TiendaAliado");
        Assert.Contains("Moneda.E1", Hijos("ManoEnemigo"));
        Boton("4");
        // After the step to compra 1, dragging a hand card is refused, so Muro.A8 stays in the
        // hand.
        Hacer("drag Muro.A8 TiendaAliado");
        Assert.Contains("Muro.A8", Hijos("ManoAliado"));

        // This restarts the game from the title, so the second half does not depend on the first.
        HastaLaTerceraRonda();
        // In the ally's attack phase a defence card is refused, and so is every enemy card, which
        // leaves only Remate.A6 on the table.
        Hacer("drag Escudo.A7 TiendaAliado", "drag Escudo.E7 TiendaEnemigo", "drag Remate.A6 TiendaAliado");
        Assert.Equal(new[] { "Remate.A6" }, Hijos("TiendaAliado"));
        Assert.Empty(Hijos("TiendaEnemigo"));
        Boton("1");
        // In the enemy's defence phase a coin is refused and Muro.E8 is taken. Escudo.E7 is then
        // refused because the table already holds one card.
        Hacer("drag Moneda.E3 TiendaEnemigo", "drag Muro.E8 TiendaEnemigo", "drag Escudo.E7 TiendaEnemigo");
        Assert.Equal(new[] { "Muro.E8" }, Hijos("TiendaEnemigo"));
        Assert.Contains("Escudo.E7", Hijos("ManoEnemigo"));
    }

    [Fact]
    public void Comprar_pide_el_dinero_y_deshacer_la_compra_lo_devuelve()
    {
        HastaLaCompra();
        // Escudo costs 2, so 4 drops to 2. Clicking it again undoes the purchase, gives the 2 back
        // and clears the ally's selection flag.
        Hacer("click TiendaAliado/Escudo(Clone) left");
        Assert.Equal("2", Texto("Alcancia"));
        Hacer("click TiendaAliado/Escudo(Clone) left");
        Assert.Equal("4", Texto("Alcancia"));
        Assert.False(De<Card>("TiendaAliado/Escudo(Clone)").getselected_aliado());

        // The enemy's 2 pays for Escudo and leaves 0, so the Curacion bought next is refused and
        // stays unselected.
        Hacer("click TiendaEnemigo/Escudo(Clone) right", "click TiendaEnemigo/Curacion(Clone) right");
        Assert.Equal("0", Texto("AlcanciaEnemiga"));
        Assert.False(De<Card>("TiendaEnemigo/Curacion(Clone)").getselected_enemigo());
    }

    // Dos rondas vendiendolo todo y comprando toda la tienda del aliado vacian su mazo de origen.
    [Fact]
    public void Un_mazo_que_se_acaba_da_solo_las_cartas_que_le_quedan()
    {
        Cartas();
        for (int ronda = 0; ronda < 2; ronda++)
        {
            Boton("2");
            // Every card in both hands is sold, so nothing goes back to the origin decks from the
            // hands.
            foreach (string carta in Hijos("ManoAliado")) Hacer("drag " + carta + " TiendaAliado");
            foreach (string carta in Hijos("ManoEnemigo")) Hacer("drag " + carta + " TiendaEnemigo");
            Boton("4");
            Boton("2");
            foreach (string carta in Hijos("TiendaAliado"))
            {
                // If the left click did not select the card for the ally, the right click tries it
                // for the enemy instead, so each card in the shop is offered for purchase.
                Hacer("click TiendaAliado/" + carta + " left");
                if (!De<Card>("TiendaAliado/" + carta).getselected_aliado()) Hacer("click TiendaAliado/" + carta + " right");
            }
            Boton("3");
            Boton("1.5");
        }
        // Dentro also counts inactive children, so this shows the origin deck really has no cards
        // left.
        Assert.Empty(Dentro("OrigenAliado"));
        // La tercera ronda, hasta que la tienda roba del mazo vacio: solo sale el billete.
        foreach (string esperar in new[] { "2", "1", "1", "4", "2" }) Boton(esperar);
        // The presses step through the third round's attack, defence, Venta, compra 1 and compra2.
        // Only the Billete is left in the ally shop.
        Assert.Equal(new[] { "Billete(Clone)" }, Hijos("TiendaAliado"));

        // Un mazo personal de dos cartas, sin cementerio, roba esas dos.
        Cartas();
        Mazos deck = Todo("DeckAliado").GetComponent<Mazos>();
        // ToList copies the list first, so removing from deck.cartas inside the loop is allowed.
        // This keeps the first two cards and destroys the rest.
        foreach (GameObject carta in deck.cartas.Skip(2).ToList())
        {
            deck.cartas.Remove(carta);
            Object.Destroy(carta);
        }
        Boton("2");
        // The ally draws only those 2 cards instead of a hand of 5, and nothing is logged as an
        // error.
        Assert.Equal(2, Hijos("ManoAliado").Length);
        Assert.Empty(Host.Errors);
    }

    private static void Jugar(string carta, string area)
    {
        // Cards wait inactive inside their decks, so the card is switched on and put straight
        // under the area without the drag checks.
        GameObject objeto = Todo(carta);
        objeto.SetActive(true);
        objeto.transform.SetParent(Objeto(area).transform);
    }

    // Una carta de ataque de un lado contra una de defensa del otro, resueltas como en el turno de defensa.
    [Theory]
    [InlineData("Golpe.A4", "Escudo.E7", "20", "20 0 20 0")]
    [InlineData("Remate.A6", "Escudo.E7", "20", "20 0 17 0")]
    [InlineData("Golpe.A4", "Muro.E8", "20", "20 0 19 0")]
    [InlineData("Corte.A5", "Muro.E8", "20", "20 0 20 0")]
    [InlineData("Golpe.A4", "Venda.E9", "20", "20 0 19 0")]
    [InlineData("Golpe.A4", "Espejo.E10", "20", "18 0 19 0")]
    [InlineData("Golpe.E4", "Espejo.A10", "20", "19 0 18 0")]
    [InlineData("Remate.A6", null, "5", "20 0 2 0")]
    [InlineData("Remate.A6", null, "6", "20 0 0 0")]
    public void El_combate_sigue_las_reglas_de_cada_carta(string ataque, string defensa, string vidaEnemigo, string esperado)
    {
        CardGame juego = Cartas();
        // Life lives in this Text, so writing it sets the enemy's starting life for the row.
        // Remate with no defence leaves 2 from a life of 5, but 0 from a life of 6.
        De<Text>("VidaEnemigo").text = vidaEnemigo;
        // The attack goes on the table of its own side and the defence on the other side's table.
        bool aliado = ataque.Contains(".A");
        Jugar(ataque, aliado ? "TiendaAliado" : "TiendaEnemigo");
        // The check calls follow the phase order: attack, then defence, then the resolution that
        // changes life and shields.
        juego.Verificarcartaataque(aliado);
        if (defensa != null)
        {
            Jugar(defensa, aliado ? "TiendaEnemigo" : "TiendaAliado");
            juego.Verificarcartadefensa(!aliado);
        }
        juego.VerificarAtaque_Defensa();
        // The order is ally life, ally shield, enemy life, enemy shield. For example, Golpe
        // against Espejo takes 2 from the attacker and 1 from the defender.
        Assert.Equal(esperado, string.Join(" ", new[] { "VidaAliado", "EscudoAliado", "VidaEnemigo", "EscudoEnemigo" }.Select(Texto)));
    }

    [Fact]
    public void El_desangrado_dura_sus_rondas_y_la_negacion_lo_anula()
    {
        CardGame juego = Cartas();
        Jugar("Corte.A5", "TiendaAliado");
        juego.Verificarcartaataque(true);
        // The hit itself takes the enemy from 20 to 19.
        juego.VerificarAtaque_Defensa();
        var vidas = new List<string> { Texto("VidaEnemigo") };
        for (int ronda = 0; ronda < 3; ronda++)
        {
            juego.desangre();
            vidas.Add(Texto("VidaEnemigo"));
        }
        // Each of the next two bleed calls takes 1, and the third call changes nothing, so the
        // bleed from Corte lasts two rounds.
        Assert.Equal(new[] { "19", "18", "17", "17" }, vidas);

        Jugar("Corte.E5", "TiendaEnemigo");
        juego.Verificarcartaataque(false);
        // The ally's Anular answers the enemy's Corte, so the bleed that follows leaves the ally
        // at 20.
        Jugar("Anular.A11", "TiendaAliado");
        juego.Verificarcartadefensa(true);
        juego.VerificarAtaque_Defensa();
        juego.desangre();
        Assert.Equal("20", Texto("VidaAliado"));
    }

    [Fact]
    public void Una_venta_negativa_deja_la_alcancia_en_cero()
    {
        CardGame juego = Cartas();
        Jugar("Golpe.A4", "TiendaAliado");
        // Swaps the card's data for one built by Escenas.Recurso with a valor_venta of -3.
        Todo("Golpe.A4").GetComponent<Card>().Carta = Escenas.Recurso<Card_ScriptableObject>("Deuda", "valor_venta", -3);
        // Selling it would bring the piggy bank from 0 to -3, but the total stops at 0.
        juego.Venta(Objeto("TiendaAliado"), De<Text>("Alcancia"));
        Assert.Equal("0", Texto("Alcancia"));
    }

    /// <summary>
    /// Gives the option after the enemy's, counting mod 3. It beats the enemy's option when the
    /// enum runs piedra, papel, tijera in the buttons' order 0, 1, 2, as the table below uses. For
    /// example, Tijera gives button 0, piedra.
    /// </summary>
    private static int Gana(CardGame.P_P_T enemigo) => ((int)enemigo + 1) % 3;

    [Fact]
    public void Una_carta_comprada_por_los_dos_se_juega_a_piedra_papel_o_tijera()
    {
        CardGame juego = HastaLaCompra();
        // Both sides buy the same Escudo, and the next step opens the tie phase showing that card.
        Hacer("click TiendaAliado/Escudo(Clone) left", "click TiendaAliado/Escudo(Clone) right");
        Boton("0.5");
        Assert.Equal("Empate", Texto("Turno"));
        Assert.Equal("Escudo", Texto("CartaEmpate/Nombre"));

        // Winning the tie closes PanelEmpate and gives Escudo to the ally, whose shield becomes 2.
        Hacer("call Juego Piedra_Papel_Tijeras_buttons " + Gana(juego.Opciones_empate_enemigo[0]));
        Assert.Null(Objeto("PanelEmpate"));
        Assert.Equal(("Victoria", "2"), (Texto("PanelResultados/Titulo"), Texto("EscudoAliado")));
        // Closing the results returns to the first buy phase, and the next press moves on to
        // compra2 as usual.
        Hacer("call Juego empate_finish");
        Assert.Null(Objeto("PanelResultados"));
        Assert.Equal("Compra1", Texto("Turno"));
        Boton("2");
        Assert.Equal("compra2", Texto("Turno"));
        Assert.Empty(Host.Errors);
    }

    // Boton 0 piedra, 1 papel, 2 tijera, contra la opcion del enemigo; el empate lo gana el dueño de la carta.
    [Theory]
    [InlineData(0, CardGame.P_P_T.Piedra, true, "Empate_Victoria")]
    [InlineData(0, CardGame.P_P_T.Piedra, false, "Empate_Derrota")]
    [InlineData(0, CardGame.P_P_T.Papel, true, "Derrota")]
    [InlineData(0, CardGame.P_P_T.Tijera, true, "Victoria")]
    [InlineData(1, CardGame.P_P_T.Papel, true, "Empate_Victoria")]
    [InlineData(1, CardGame.P_P_T.Papel, false, "Empate_Derrota")]
    [InlineData(1, CardGame.P_P_T.Tijera, true, "Derrota")]
    [InlineData(1, CardGame.P_P_T.Piedra, true, "Victoria")]
    [InlineData(2, CardGame.P_P_T.Tijera, true, "Empate_Victoria")]
    [InlineData(2, CardGame.P_P_T.Tijera, false, "Empate_Derrota")]
    [InlineData(2, CardGame.P_P_T.Piedra, true, "Derrota")]
    [InlineData(2, CardGame.P_P_T.Papel, true, "Victoria")]
    public void El_empate_se_resuelve_por_la_tabla(int boton, CardGame.P_P_T enemigo, bool cartaDelAliado, string titulo)
    {
        CardGame juego = Cartas();
        // Builds the tie state by hand: one tied card, the enemy's option, and the tie card's
        // origin deck, which decides whose card it is when both pick the same option.
        juego.Cards_empate = new List<GameObject> { Todo("Golpe.A4") };
        juego.Opciones_empate_enemigo = new List<CardGame.P_P_T> { enemigo };
        Todo("CartaEmpate").GetComponent<Card>().setmazo_origen(Todo(cartaDelAliado ? "OrigenAliado" : "OrigenEnemigo"));
        juego.Piedra_Papel_Tijeras_buttons(boton);

        Assert.Equal(titulo, Texto("PanelResultados/Titulo"));
        // Each side's image is named after its choice, so a button index maps to its lowercase
        // name.
        Assert.Equal(new[] { "piedra", "papel", "tijera" }[boton], De<RawImage>("ImagenJugador").texture.name);
        Assert.Equal(enemigo.ToString().ToLower(), De<RawImage>("ImagenEnemigo").texture.name);
        // A Victoria or Empate_Victoria sends the card to the ally's graveyard, and any other
        // result sends it to the enemy's.
        Assert.Equal(titulo.EndsWith("Victoria") ? "CementerioAliado" : "CementerioEnemigo", Todo("Golpe.A4").transform.parent.name);
    }

    [Fact]
    public void Las_cartas_y_la_mano_se_agrandan_achican_voltean_y_suben()
    {
        Cartas();
        Boton("2");
        // Touching the hand raises it from -300 to -250, and Out brings it back down.
        Hacer("call ManoAliado touch", "wait 0.2");
        Assert.Equal(-250, Objeto("ManoAliado").transform.localPosition.y);
        Hacer("call ManoAliado Out", "wait 0.2");
        Assert.Equal(-300, Objeto("ManoAliado").transform.localPosition.y);

        Card carta = De<Card>("Muro.A8");
        // big sets the card's scale to 1 and small sets it to 0.75, leaving z at 1.
        Hacer("call Muro.A8 big", "wait 0.2");
        Assert.Equal(Vector3.one, carta.transform.localScale);
        Hacer("call Muro.A8 small", "wait 0.2");
        Assert.Equal(new Vector3(0.75f, 0.75f, 1), carta.transform.localScale);
        Assert.True(carta.Revelada);
        // flip mirrors x to -0.75, clears Revelada and leaves only the Reverso child active.
        Hacer("call Muro.A8 flip", "wait 1");
        Assert.False(carta.Revelada);
        Assert.Equal(new Vector3(-0.75f, 0.75f, 1), carta.transform.localScale);
        Assert.Equal(new[] { "Reverso" }, Hijos("Muro.A8"));
    }
}
