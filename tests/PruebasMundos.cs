/*
 * Integration tests that drive the game through scripted input strings passed to Hacer
 * ("down"/"up" for held keys, "key" for a tap, "wait" seconds, "call" object method) and then
 * inspect the live scene. Every test starts from Nexus(). Player state comes from the Jugador
 * animator and info lists, and log lines come from Nuevo(). The tests cover movement and camera,
 * NPC dialogue and text styles, picking up effects, portals, tiled worlds, the visited-world route
 * and footstep sound.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using TMPro;
using UnityEngine;
using Xunit;
using static Juego;

public class PruebasMundos
{
    /// <summary>
    /// Packs the animator's Movx and Movy floats into one tuple so a direction can be asserted as a
    /// single value.
    /// </summary>
    private static (float, float) Direccion()
        => (Jugador.Animaciones_player.GetFloat("Movx"), Jugador.Animaciones_player.GetFloat("Movy"));

    [Fact]
    public void Las_flechas_mueven_al_jugador_y_la_camara_lo_sigue_dentro_de_los_bordes()
    {
        Nexus();
        Hacer("down rightArrow", "wait 0.6");
        Assert.InRange(Jugador.transform.position.x, 2.2f, 2.6f);
        Assert.Equal((1f, 0f), Direccion());
        Assert.Equal(1, Jugador.Animaciones_player.GetFloat("Moving"));
        // The player is past x = 2.2 while the camera sits exactly at 2, so the camera's
        // horizontal follow stops at that border.
        Assert.Equal(2, Objeto("Camara").transform.position.x);

        Hacer("down upArrow", "wait 0.25");
        Assert.Equal((0f, 1f), Direccion());
        Assert.InRange(Objeto("Camara").transform.position.y, 0.9f, 1.1f);
        // Releasing both arrows must reset Moving to 0 and keep the position fixed through the
        // next half second.
        Hacer("up upArrow", "up rightArrow");
        Assert.Equal(0, Jugador.Animaciones_player.GetFloat("Moving"));
        Vector3 quieto = Jugador.transform.position;
        Hacer("wait 0.5");
        Assert.Equal(quieto, Jugador.transform.position);
        Assert.Equal(-10, Objeto("Camara").transform.position.z);
    }

    [Fact]
    public void La_direccion_toma_el_eje_nuevo_guarda_la_ultima_y_se_queda_quieta_en_pausa()
    {
        Nexus();
        // With up and right both held, the later key decides the axis, giving (1, 0).
        Hacer("down upArrow", "down rightArrow");
        Assert.Equal((1f, 0f), Direccion());
        Hacer("up upArrow");
        Assert.Equal((1f, 0f), Direccion());
        Hacer("down downArrow");
        Assert.Equal((0f, -1f), Direccion());
        Hacer("up rightArrow", "up downArrow");
        // With no keys held the direction is zero, but AntMovx and AntMovy keep the last one, (0,
        // -1).
        Assert.Equal((0f, 0f), Direccion());
        Assert.Equal((0f, -1f), (Jugador.Animaciones_player.GetFloat("AntMovx"), Jugador.Animaciones_player.GetFloat("AntMovy")));

        // After "key p" pauses, a held left arrow must leave both the animator direction and Mov
        // at zero.
        Hacer("key p", "wait 0.6", "down leftArrow", "wait 0.2");
        Assert.Equal((0f, 0f), Direccion());
        Assert.Equal(Vector2.zero, Jugador.Mov);
    }

    [Fact]
    public void El_NPC_habla_letra_a_letra_acelera_pasa_muestra_todo_reinicia_y_cierra()
    {
        Nexus();
        // Walks right to the NPC and presses z to open the dialogue.
        Hacer("down rightArrow", "wait 0.6", "up rightArrow", "key z", "wait 0.2");
        TMP_Text texto = De<TMP_Text>("Texto");
        // Hidden characters follow the transparent colour tag, so its index is the count of
        // letters already written.
        int Escritas() => texto.text.IndexOf("<color=#00000000>");
        Assert.False(Jugador.Controls.new_player.Movement.enabled);
        Assert.StartsWith("Hello", texto.text);
        int antes = Escritas();
        Hacer("wait 0.2");
        // About 0.2 s of normal typing reveals 3 to 5 letters.
        Assert.InRange(Escritas() - antes, 3, 5);
        antes = Escritas();
        Hacer("down z", "wait 0.2", "up z");
        // Holding z for the same 0.2 s roughly doubles that to 6 to 8 letters.
        Assert.InRange(Escritas() - antes, 6, 8);

        Hacer("wait 1", "key z", "wait 1.5");
        Assert.StartsWith("The", texto.text);
        Assert.Equal(FontStyles.Normal, texto.fontStyle);
        Assert.Equal(2, De<TextDialoge>("Texto").Systemtext.Index);
        // x fills in the rest of the page at once, keeping its bold tags.
        Hacer("key x");
        Assert.Equal("The portals lead to <b>other</b> worlds.", texto.text);
        // r restarts the reveal, so after 0.1 s fewer than 5 letters show.
        Hacer("key r", "wait 0.1");
        Assert.True(Escritas() < 5);

        // Alternating x and z finishes and closes the dialogue, resets the NPC page index to 0 and
        // re-enables movement.
        Hacer("key x", "key z", "key x", "key z");
        Assert.Null(Objeto("PantallaTexto"));
        Assert.Equal(0, De<componente_texto>("NPC").Index);
        Assert.True(Jugador.Controls.new_player.Movement.enabled);
    }

    [Fact]
    public void Cada_estilo_de_texto_cambia_la_letra_o_mueve_sus_vertices()
    {
        Nexus();
        TextDialoge dialogo = Todo("Texto").GetComponent<TextDialoge>();
        TMP_Text texto = dialogo.GetComponent<TMP_Text>();
        var estilos = new[] { Typetext.none, Typetext.Shy, Typetext.Shout, Typetext.Angry, Typetext.Scare, Typetext.Horizontal, Typetext.happy };
        componente_texto pagina = new GameObject("Pruebas").AddComponent<componente_texto>();
        pagina.Textos_en = estilos.Select(e => new Texto_SO { Texto = "abcd", Tipo_text = e }).ToList();
        var vistos = new Dictionary<Typetext, (FontStyles, float, bool, bool)>();
        foreach (Typetext estilo in estilos)
        {
            // Picks the right page only if each style's numeric value equals its position in
            // estilos.
            pagina.Index = (int)estilo;
            dialogo.Pantalla_texto.SetActive(true);
            dialogo.Firsttext(pagina);
            Hacer("wait 0.3");
            Vector3[] v = texto.mesh.vertices;
            // An unmoved quad for letter n has x at n*10, with corners 2 and 3 at +10. For
            // example, vertex 6 (letter 1, corner 2) is expected at x = 20 and y = 10. Any vertex
            // off that grid marks horizontal movement.
            bool x = v.Where((p, i) => p.x != (i / 4) * 10 + (i % 4 >= 2 ? 10 : 0)).Any();
            bool y = v.Where((p, i) => p.y != (i % 4 == 1 || i % 4 == 2 ? 10 : 0)).Any();
            vistos[estilo] = (texto.fontStyle, texto.fontSize, x, y);
            dialogo.Pantalla_texto.SetActive(false);
        }
        Assert.Equal((FontStyles.Normal, 32f, false, false), vistos[Typetext.none]);
        Assert.Equal((FontStyles.LowerCase, 22f, false, false), vistos[Typetext.Shy]);
        Assert.Equal((FontStyles.UpperCase, 32f, false, false), vistos[Typetext.Shout]);
        Assert.Equal((FontStyles.UpperCase, 32f, true, true), vistos[Typetext.Angry]);
        Assert.Equal((FontStyles.Normal, 32f, true, true), vistos[Typetext.Scare]);
        // Horizontal moves only x and happy moves only y. Angry and Scare move both, and Shy alone
        // shrinks the size to 22.
        Assert.Equal((FontStyles.Normal, 32f, true, false), vistos[Typetext.Horizontal]);
        Assert.Equal((FontStyles.Normal, 32f, false, true), vistos[Typetext.happy]);
    }

    [Fact]
    public void El_efecto_va_a_la_primera_casilla_vacia_y_no_se_agarra_dos_veces()
    {
        Nexus();
        // The second z on the same spot checks that the effect is not taken twice.
        Hacer("down leftArrow", "wait 0.9", "up leftArrow", "key z", "key z");
        menu_Inventario inventario = Jugador.GetpanelInventario().GetComponent<menu_Inventario>();
        Slot casilla = inventario.getSlots()[1].GetComponent<Slot>();
        Assert.False(casilla.getEmpty());
        Assert.Equal(("Rapidez", "Corre mas rapido.", "rapidez", 1f), (casilla.getNombre(), casilla.getDescripcion(), casilla.getTexture_Objeto().name, casilla.getefecto()));
        // Slot element 1 is the one labelled "Slot2" in the UI.
        Assert.Equal("Rapidez", Todo("Slot2").GetComponentInChildren<UnityEngine.UI.Text>().text);
        Assert.True(inventario.getSlots()[2].GetComponent<Slot>().getEmpty());
        Assert.Equal(2, inventario.getslotsactivados());
        Assert.Equal(1, Jugador.getinfo().getefectos().getTamano());
        // Once taken, the Efectos component is gone from the "Efecto" object.
        Assert.Null(Objeto("Efecto").GetComponent<Efectos>());
    }

    [Fact]
    public void El_portal_de_lado_lleva_solo_mirando_a_su_lado_y_el_jugador_sigue_en_el_mundo_nuevo()
    {
        Nexus();
        GameObject jugador = Jugador.gameObject;
        // Pressing z while facing left at the side portal must not travel, so the scene stays
        // Nexus.
        Hacer("down upArrow", "wait 0.6", "up upArrow", "key z", "down leftArrow", "key z", "up leftArrow", "wait 1");
        Assert.Equal("Nexus", Host.ActiveScene);

        Hacer("down upArrow", "key z", "up upArrow", "wait 1");
        Assert.Equal("Bosque", Host.ActiveScene);
        // The same player object persists into the new scene, and there is only one Player root.
        Assert.Same(jugador, Jugador.gameObject);
        Assert.Single(Host.Roots(), r => r.name == "Player");
        Assert.Equal(new Vector3(0, -2, -1), Jugador.transform.position);
        Assert.Equal("Bosque", Jugador.GetMundo().getnombre());
        // Nuevo returns only log lines not yet read, and they must include the forest music.
        Assert.Contains("[sound] play bosque", Nuevo());
        Hacer("down rightArrow", "wait 0.5", "up rightArrow");
        Assert.True(Jugador.transform.position.x > 1.5f);
    }

    [Fact]
    public void El_portal_animado_lleva_al_tocarlo()
    {
        Nexus();
        // The animated portal loads Cartas on contact, with no key press.
        Hacer("down downArrow", "wait 1.5");
        Assert.Equal("Cartas", Host.ActiveScene);
    }

    [Fact]
    public void El_mundo_que_se_repite_pone_las_ocho_baldosas_vecinas_y_libera_las_lejanas()
    {
        Nexus();
        Hacer("down upArrow", "wait 0.6", "key z", "up upArrow", "wait 1");
        Mundo_Container mundo = De<Mundo_Container>("Mundo");
        // Entering the repeating world places a 3×3 grid of tiles: the centre plus eight
        // neighbours.
        Assert.Equal(9, mundo.Getposiciones().Count);
        Assert.Equal(9, Hijos("Mundo").Count(n => n.StartsWith("Mapa")));

        // Moving right shifts the grid, so (20, 10, 0) is added and (-10, 0, 0) is freed. It stays
        // at nine tiles with no duplicate positions.
        Hacer("down rightArrow", "wait 2.5", "up rightArrow", "wait 0.1");
        List<Vector3> lugares = mundo.Getposiciones();
        Assert.Equal(9, lugares.Count);
        Assert.Contains(new Vector3(20, 10, 0), lugares);
        Assert.DoesNotContain(new Vector3(-10, 0, 0), lugares);
        Assert.Equal(9, Hijos("Mundo").Count(n => n.StartsWith("Mapa")));
        Assert.Equal(lugares.Count, lugares.Distinct().Count());
    }

    [Fact]
    public void La_ruta_de_Nexus_a_Bosque_y_de_vuelta_se_recorta_al_volver_a_entrar()
    {
        Nexus();
        Hacer("down upArrow", "wait 0.6", "key z", "up upArrow", "wait 1");
        Hacer("down downArrow", "wait 1.2", "key z", "up downArrow", "wait 1");
        lista ruta = Jugador.getinfo().getruta();
        // Nexus → Bosque → Nexus leaves a route of three entries.
        Assert.Equal(3, ruta.getTamano());
        // Re-entering Bosque cuts the route back to that earlier visit instead of appending,
        // leaving Nexus and Bosque.
        Hacer("down upArrow", "wait 0.3", "key z", "up upArrow", "wait 1");

        Assert.Equal(2, ruta.getTamano());
        Assert.Equal(new[] { "Nexus", "Bosque" }, new[] { ruta.getNodo(0).getDato(), ruta.getNodo(1).getDato() });
        Assert.Equal(2, Jugador.getinfo().getmundos().getTamano());
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void El_sonido_de_los_pasos_suena_y_se_va_pasado_su_tiempo()
    {
        Nexus();
        // Drains the log first so the next Nuevo shows only what the call produced.
        Nuevo();
        Hacer("call Player pasos_player");
        Assert.Contains("[sound] play pasos", Nuevo());
        Assert.Contains("Pasos(Clone)", Hijos("Player"));
        Hacer("wait 0.5");
        // The spawned footstep clone removes itself within 0.5 s.
        Assert.DoesNotContain("Pasos(Clone)", Hijos("Player"));
    }
}
