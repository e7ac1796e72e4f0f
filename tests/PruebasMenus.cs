/*
 * Drives the title screen, the new pause menu with its panels, the options, control rebinding and
 * the old menu through Juego's console (key, call, wait, down/up and pad). Tests then check Host's
 * printed lines such as [sound], [scene] and [mixer], together with scene objects and the engine's
 * static settings. Nuevo clears the printed text, so each check sees only what the steps since the
 * last read printed. Opciones and MenuViejo each restart the game before walking to their menu.
 */
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;
using TMPro;
using Xunit;
using static Juego;

public class PruebasMenus
{
    [Fact]
    public void El_titulo_suena_carga_el_Nexus_en_ingles_y_deja_de_escuchar_al_irse()
    {
        Iniciar();
        Assert.Same(Escenas.english, LocalizationSettings.SelectedLocale);
        // Moving on the title plays the selector sound, and negado_button plays negado and spawns
        // a Negado clone that is gone after 1.1 seconds.
        Hacer("key downArrow");
        Assert.Contains("[sound] play selector", Nuevo());
        Hacer("call Menu negado_button");
        Assert.Contains("[sound] play negado", Nuevo());
        Hacer("wait 1.1");
        Assert.Null(Objeto("Negado(Clone)"));

        // After newgame the same key confirms instead: it plays aceptar and loads scene 1, Nexus.
        // No selector sound comes from it, so the title no longer handles moves.
        Hacer("call Menu newgame", "key downArrow");
        string impreso = Nuevo();
        Assert.Contains("[sound] play aceptar", impreso);
        Assert.Contains("[scene] load 1 Nexus", impreso);
        Assert.DoesNotContain("play selector", impreso);
        Assert.Equal("Nexus", Host.ActiveScene);
    }

    [Fact]
    public void Salir_del_titulo_cierra_el_juego()
    {
        Iniciar();
        Hacer("call Menu Quit_Option");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void El_menu_nuevo_abre_y_cierra_sus_paneles_y_devuelve_los_controles()
    {
        Nexus();
        // Escape switches off player movement, slides the left panel to x -275 within 0.6 seconds
        // and selects the inventory button.
        Hacer("key escape", "wait 0.6");
        Assert.False(Jugador.Controls.new_player.Movement.enabled);
        Assert.Equal(-275, Objeto("PanelIzquierda").transform.localPosition.x);
        Assert.Same(Objeto("BotonInventario"), EventSystem.current.currentSelectedGameObject);

        foreach (string panel in new[] { "Inventario", "Mazos", "Options" })
        {
            // The Options call opens PanelOpciones; the others open Panel plus their name.
            string objeto = panel == "Options" ? "PanelOpciones" : "Panel" + panel;
            // The first call slides the panel to y 0 and the second removes it.
            Hacer("call NuevoMenu " + panel, "wait 0.3");
            Assert.Equal(0, Objeto(objeto).transform.localPosition.y);
            Hacer("call NuevoMenu " + panel, "wait 0.3");
            Assert.Null(Objeto(objeto));
        }

        // x closes the options panel and returns the selector of the new menu.
        Hacer("call NuevoMenu Options", "wait 0.3", "key x", "wait 0.3");
        Assert.Null(Objeto("PanelOpciones"));
        Assert.NotNull(Objeto("SelectorNuevo"));

        // A second escape removes the menu and gives movement back, so holding the right arrow
        // moves the player past x 1.
        Hacer("key escape", "wait 0.3");
        Assert.Null(Objeto("NuevoMenu"));
        Hacer("down rightArrow", "wait 0.3", "up rightArrow");
        Assert.True(Jugador.transform.position.x > 1);
    }

    private static settings Opciones()
    {
        Nexus();
        Hacer("key escape", "wait 0.6", "call NuevoMenu Options", "wait 0.3");
        // Drops what was printed while reaching the panel.
        Nuevo();
        return De<settings>("PanelOpciones");
    }

    [Fact]
    public void Las_opciones_cambian_pantalla_sonido_calidad_brillo_e_idioma()
    {
        Opciones();
        Assert.Equal("1920X1080", De<TMP_Text>("Resolucion").text);
        // Up from the starting 1920X1080 leaves Screen.width at 0. Three Downs reach 800 wide and
        // one Up goes back to 1280x720, which is shown as 1280X720.
        Hacer("call PanelOpciones Change_Resolution_Up");
        Assert.Equal(0, Screen.width);
        Hacer("call PanelOpciones Change_Resolution_Down", "call PanelOpciones Change_Resolution_Down", "call PanelOpciones Change_Resolution_Down");
        Assert.Equal(800, Screen.width);
        Hacer("call PanelOpciones Change_Resolution_Up");
        Assert.Equal((1280, 720), (Screen.width, Screen.height));
        Assert.Equal("1280X720", De<TMP_Text>("Resolucion").text);

        Hacer("call PanelOpciones Change_VentanaCompleta");
        Assert.True(Screen.fullScreen);
        // Each index sets a fixed mixer level: music index 0 gives 10, sounds 1 gives 0, dialogues
        // 2 gives -10 and master 3 gives -99.
        Hacer("call PanelOpciones changevolumen_music 0", "call PanelOpciones changevolumen_sonidos 1",
            "call PanelOpciones changevolumen_dialogos 2", "call PanelOpciones changevolumen_master 3");
        string impreso = Nuevo();
        foreach (string cambio in new[] { "musica = 10", "sonidos = 0", "dialogos = -10", "master = -99" }) Assert.Contains("[mixer] " + cambio, impreso);
        // Calidad 0 sets quality level 2, brightness index 2 sets the Brillo overlay's alpha to
        // 0.5, and language 1 picks Spanish.
        Hacer("call PanelOpciones Calidad 0");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Hacer("call PanelOpciones iluminacion_change 2");
        Assert.Equal(0.5f, Todo("Brillo").GetComponent<Image>().color.a);
        Hacer("call PanelOpciones Changelanguage 1");
        Assert.Same(Escenas.spanish, LocalizationSettings.SelectedLocale);

        // Opening the controls panel slides it to y 0 and removes the options panel.
        Hacer("call PanelOpciones Configurar_Controles", "wait 0.3");
        Assert.Equal(0, Objeto("PanelControles").transform.localPosition.y);
        Assert.Null(Objeto("PanelOpciones"));
    }

    [Fact]
    public void Las_opciones_ignoran_los_indices_que_no_conocen()
    {
        Opciones();
        // Every index here is outside what the methods accept: nothing is printed, and quality,
        // brightness and language keep their starting values.
        Hacer("call PanelOpciones changevolumen_music 4", "call PanelOpciones changevolumen_sonidos -1",
            "call PanelOpciones changevolumen_dialogos 9", "call PanelOpciones changevolumen_master 4",
            "call PanelOpciones Calidad 3", "call PanelOpciones iluminacion_change 3", "call PanelOpciones Changelanguage 2");
        Assert.DoesNotContain("[", Nuevo());
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Assert.Equal(0, Todo("Brillo").GetComponent<Image>().color.a);
        Assert.Same(Escenas.english, LocalizationSettings.SelectedLocale);
    }

    [Fact]
    public void Cambiar_un_control_toma_la_siguiente_tecla_o_boton_del_dispositivo_pedido()
    {
        Opciones();
        // While waiting for input the label reads esperando... and menu Select is off.
        Hacer("call PanelOpciones Configurar_Controles", "wait 0.3", "call FilaTeclado StartRebinding");
        Assert.Equal("esperando...", De<TMP_Text>("FilaTeclado/Etiqueta").text);
        Assert.False(Todo("NuevoMenu").GetComponent<New_Menu>().Controls.UIMenus.Select.enabled);
        // A gamepad button is ignored by the keyboard row, and the next key, q, becomes Aceptar's
        // override. Select is then switched back on.
        Hacer("pad buttonSouth", "wait 0.2");
        Assert.Equal("esperando...", De<TMP_Text>("FilaTeclado/Etiqueta").text);
        Hacer("key q", "wait 0.2");
        Assert.Equal("Q", De<TMP_Text>("FilaTeclado/Etiqueta").text);
        Assert.Equal("<Keyboard>/q", Escenas.acciones.new_player.Aceptar.bindings[0].overridePath);
        Assert.True(Todo("NuevoMenu").GetComponent<New_Menu>().Controls.UIMenus.Select.enabled);

        // The gamepad row ignores the w key and takes buttonSouth for Menu. A second rebind takes
        // buttonEast.
        Hacer("call FilaMando StartRebinding", "key w", "pad buttonSouth", "wait 0.2");
        Assert.Equal("Button South", De<TMP_Text>("FilaMando/Etiqueta").text);
        Assert.Equal("<Gamepad>/buttonSouth", Escenas.acciones.new_player.Menu.bindings[0].effectivePath);
        Hacer("call FilaMando StartRebinding", "pad buttonEast", "wait 0.2");
        Assert.Equal("Button East", De<TMP_Text>("FilaMando/Etiqueta").text);
        Assert.True(Todo("NuevoMenu").GetComponent<New_Menu>().Controls.UIMenus.Select.enabled);
    }

    // Con el efecto del Nexus en el inventario, p abre el menu viejo.
    private static void MenuViejo()
    {
        Nexus();
        // Walks left to pick up the effect with z, then p opens the old menu.
        Hacer("down leftArrow", "wait 0.9", "up leftArrow", "key z", "key p", "wait 0.6");
        Nuevo();
    }

    [Fact]
    public void P_pausa_muestra_el_mundo_equipa_el_efecto_y_vuelve()
    {
        MenuViejo();
        // The old menu stops time and shows the Nexus world's info, including its single effect.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Nexus", Texto("InfoMundo/Nombre"));
        Assert.Equal("1", Texto("InfoMundo/Efectos"));
        Assert.Equal("El centro de todos los mundos.", Texto("InfoMundo/Descripcion"));
        Assert.Equal("mapa_nexus", De<RawImage>("InfoMundo/Foto").texture.name);

        // z enters the inventory and the right arrow selects the effect, showing its description.
        // Each further z equips or unequips it: efect 1 with the fast sprite, or 0 with the plain
        // one.
        Hacer("key z", "key rightArrow");
        Assert.Equal("Corre mas rapido.", Texto("DescripcionEfecto/Texto"));
        Hacer("key z");
        Assert.Equal((1f, "jugador_rapido"), (Jugador.efect, Jugador.temp.name));
        Hacer("key z");
        Assert.Equal((0f, "jugador"), (Jugador.efect, Jugador.temp.name));

        // x leaves the inventory, three downs reach the exit entry and z opens Salida. z on its
        // first choice closes it and shows Principal again, while the choice above quits, as the
        // next test shows.
        Hacer("key x", "key downArrow", "key downArrow", "key downArrow", "key z");
        Assert.NotNull(Objeto("Salida"));
        Hacer("key z");
        Assert.Null(Objeto("Salida"));
        Assert.NotNull(Objeto("Principal"));

        // p restarts time, plays the Nexus sound and removes the old menu without quitting.
        Hacer("key p", "wait 0.3");
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("[sound] play nexus", Nuevo());
        Assert.Null(Objeto("MenuViejo"));
        Assert.False(Host.QuitRequested);
    }

    [Fact]
    public void Salir_desde_el_menu_viejo_cierra_el_juego()
    {
        MenuViejo();
        Hacer("key downArrow", "key downArrow", "key downArrow", "key z", "key upArrow", "key z");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void El_inventario_rechaza_moverse_fuera_de_la_cuadricula_y_de_las_casillas_llenas()
    {
        MenuViejo();
        Hacer("key z");
        // The inventory selector starts at (-240, 119), the top left slot.
        Transform selector = Objeto("SelectorInventario").transform;
        foreach (string tecla in new[] { "upArrow", "leftArrow", "downArrow" })
        {
            Nuevo();
            Hacer("key " + tecla);
            // Up, left and down are each refused with selectornegado, and the selector does not
            // move.
            Assert.Contains("play selectornegado", Nuevo());
            Assert.Equal(new Vector3(-240, 119, 0), selector.localPosition);
        }
        // One right step moves the selector 240 to x 0, and the next step right is refused.
        Hacer("key rightArrow");
        Hacer("key rightArrow");
        Assert.Contains("play selectornegado", Nuevo());
        Assert.Equal(new Vector3(0, 119, 0), selector.localPosition);
    }
}
