/*
 * Las escenas del juego, construidas en codigo como las dejaria el cargador de Unity: los objetos,
 * sus componentes y los valores de sus campos serializados (los privados se ponen por reflexion).
 * El arte que falta son recursos en blanco con nombre. 0 Titulo, 1 Nexus, 2 Bosque, 3 Cartas.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.Localization;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using TMPro;
using Tipo = Card_ScriptableObject.Tipo;
using TipoTipo = Card_ScriptableObject.TipoTipo;

public static class Escenas
{
    /// <summary>
    /// Both locales are built once, when the class is first used, so the same english and spanish
    /// instances reach Menu_juego, settings and TextDialoge in every scene that is built.
    /// </summary>
    public static readonly Locale english = Recurso<Locale>("English");
    public static readonly Locale spanish = Recurso<Locale>("Spanish");
    // El asset de acciones del proyecto, al que apuntan las filas de Rebinding.
    public static readonly InputMaster acciones = new InputMaster();
    /// <summary>
    /// One mixer instance, shared by every settings component that Jugador builds.
    /// </summary>
    private static readonly AudioMixer mezclador = Recurso<AudioMixer>("Mezclador");

    /// <summary>
    /// The resolutions are set first, then each builder is stored under its index and name.
    /// Programa.Iniciar calls this before loading scene 0. The names registered here are the
    /// strings Portal passes as its target scene, such as "Bosque" and "Nexus".
    /// </summary>
    public static void Registrar()
    {
        Host.SetResolutions(new Resolution(800, 600), new Resolution(1280, 720), new Resolution(1920, 1080));
        Host.RegisterScene(0, "Titulo", Titulo);
        Host.RegisterScene(1, "Nexus", Nexus);
        Host.RegisterScene(2, "Bosque", Bosque);
        Host.RegisterScene(3, "Cartas", Cartas);
    }

    // ---- ayudas ----

    public static T Recurso<T>(string nombre, params object[] campos) where T : Object, new()
    {
        // Each call creates a new object, even for a name already used. Two calls to
        // Recurso<AudioClip>("aceptar") give two different clips, so assets are never shared
        // between scenes unless a single instance is passed around.
        T recurso = new T { name = nombre };
        Campos(recurso, campos);
        return recurso;
    }

    // Pone pares nombre, valor en campos o propiedades, privados incluidos.
    public static void Campos(object objeto, params object[] campos)
    {
        const BindingFlags todos = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        // The list is read as pairs: ("size", v, "isTrigger", true) runs with i = 0 and then i =
        // 2. An odd count makes campos[i + 1] go past the end and throws IndexOutOfRangeException.
        for (int i = 0; i < campos.Length; i += 2)
        {
            string nombre = (string)campos[i];
            FieldInfo campo = null;
            // GetField with NonPublic does not return private fields declared on a base class, so
            // the search climbs BaseType itself. The most derived match wins, and a field shadows
            // a base field of the same name.
            for (System.Type t = objeto.GetType(); t != null && campo == null; t = t.BaseType) campo = t.GetField(nombre, todos);
            // Fields are tried before properties. SetValue does no numeric conversion, so the
            // value's type must fit the field. That is why float fields get literals such as 60f.
            // If a name matches neither a field nor a property, GetProperty returns null and the
            // call throws NullReferenceException.
            if (campo != null) campo.SetValue(objeto, campos[i + 1]);
            else objeto.GetType().GetProperty(nombre, todos).SetValue(objeto, campos[i + 1]);
        }
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps x and y relative to the parent. With no
    /// parent, they are world coordinates. The tag is applied before the object is activated or
    /// left inactive.
    /// </summary>
    private static GameObject Objeto(string nombre, Transform padre = null, float x = 0, float y = 0, string tag = null, bool activo = true)
    {
        GameObject objeto = new GameObject(nombre);
        if (padre != null) objeto.transform.SetParent(padre, false);
        objeto.transform.localPosition = new Vector3(x, y, 0);
        if (tag != null) objeto.tag = tag;
        objeto.SetActive(activo);
        return objeto;
    }

    /// <summary>
    /// The component is added first and its serialized values are set afterwards, by name, through
    /// Campos.
    /// </summary>
    private static T Con<T>(GameObject objeto, params object[] campos) where T : Component
    {
        T componente = objeto.AddComponent<T>();
        Campos(componente, campos);
        return componente;
    }

    /// <summary>
    /// A Text on a new child at (0, y). Passing no text leaves it as the empty string.
    /// </summary>
    private static Text Texto(string nombre, Transform padre, string texto = "", float y = 0)
        => Con<Text>(Objeto(nombre, padre, 0, y), "text", texto);

    /// <summary>
    /// The clip's name is the prefab name in lower case, so "SelectorNegado" gets the clip
    /// "selectornegado". Every call registers a separate prefab.
    /// </summary>
    private static GameObject Sonido(string nombre)
    {
        GameObject prefab = Host.Prefab(new GameObject(nombre));
        Con<AudioSource>(prefab, "clip", Recurso<AudioClip>(nombre.ToLower()));
        return prefab;
    }

    /// <summary>
    /// A BoxCollider2D with the given size. Portals and pickups use trigger boxes, while the player
    /// and the NPC use solid ones.
    /// </summary>
    private static BoxCollider2D Caja(GameObject objeto, float ancho, float alto, bool trigger)
        => Con<BoxCollider2D>(objeto, "size", new Vector2(ancho, alto), "isTrigger", trigger);

    // Una carta: Card y CanvasGroup, con los nueve hijos que Card.IniciarInfo lee por indice.
    private static GameObject Carta(string nombre, Card_ScriptableObject datos, Transform padre, bool activa, bool plantilla = false)
    {
        // The card's active state comes from the caller: it is inactive inside decks and active
        // for prefabs and templates.
        GameObject carta = Objeto(nombre, padre, activo: activa);
        carta.transform.localScale = new Vector3(0.75f, 0.75f, 1);
        Con<Card>(carta, "carta", datos, "template", plantilla);
        carta.AddComponent<CanvasGroup>();
        // The order of these two loops fixes the child indices. Reverso, Arte and Marco are 0 to
        // 2, and ValorVenta through Tipo2 are 3 to 8. Reordering or inserting a child shifts every
        // index after it.
        foreach (string imagen in new[] { "Reverso", "Arte", "Marco" })
        {
            Con<RawImage>(Objeto(imagen, carta.transform), "texture", Recurso<Texture>(imagen.ToLower()));
        }
        foreach (string texto in new[] { "ValorVenta", "Nombre", "Descripcion", "ValorCompra", "Tipo", "Tipo2" })
        {
            Texto(texto, carta.transform);
        }
        return carta;
    }

    /// <summary>
    /// The extra pairs serve twice. Joined, they become the description: ("ataque", 3) gives
    /// "ataque 3". They are also applied as fields after the base fields, so every extra name must
    /// exist on Card_ScriptableObject, and a repeated base name would override it.
    /// </summary>
    private static Card_ScriptableObject Datos(string nombre, Tipo tipo, TipoTipo tipo2, int venta, int compra, params object[] valores)
    {
        var datos = Recurso<Card_ScriptableObject>(nombre, "nombre", nombre, "descripcion", string.Join(" ", valores).Trim(), "tipo", tipo, "tipo2", tipo2, "valor_venta", venta, "valor_compra", compra);
        Campos(datos, valores);
        return datos;
    }

    // ---- 0 Titulo ----

    private static void Titulo()
    {
        // Title scene: one root holding the label and the menu, plus a separate InputManager root.
        GameObject lienzo = Objeto("Titulo");
        Texto("Nombre", lienzo.transform, "Nueva partida / Salir", 100);
        Con<Menu_juego>(Objeto("Menu", lienzo.transform),
            "aceptar", Sonido("Aceptar"), "negado", Sonido("Negado"), "selector_normal", Sonido("Selector"), "english", english);
        Objeto("InputManager").AddComponent<InputManager>();
    }

    // ---- los mundos ----

    // Cada mundo trae su Player; el que se conserva de la escena anterior quita al recien llegado.
    private static GameObject Jugador(float x, float y)
    {
        // Tagged "Player" at the given world position. The returned object is the scene root for
        // the whole player hierarchy.
        GameObject jugador = Objeto("Player", null, x, y, "Player");
        // A single sprite instance fills both temp and original.
        Sprite original = Recurso<Sprite>("jugador");
        Player player = Con<Player>(jugador, "temp", original, "original", original,
            "aceptar", Sonido("Aceptar"), "negado", Sonido("Negado"), "selector_normal", Sonido("Selector"),
            "selector_negado", Sonido("SelectorNegado"), "pasos", Sonido("Pasos"));
        jugador.AddComponent<Time_and_Transition>();
        jugador.AddComponent<Info_General>();
        jugador.AddComponent<Rigidbody2D>();
        jugador.AddComponent<Animator>();
        Caja(jugador, 1, 1, false);
        Transform t = jugador.transform;

        // Hijo 0: el menu viejo, con sus paneles en el orden que Player.Awake lee.
        GameObject menu = Objeto("MenuViejo", t);
        // MenuViejo's own AudioSource, with the "menu" clip.
        Con<AudioSource>(menu, "clip", Recurso<AudioClip>("menu"));
        // These four children keep the order Principal, Inventario, Salida, Transicion. Salida and
        // Transicion start inactive.
        GameObject principal = Objeto("Principal", menu.transform);
        GameObject inventario = Objeto("Inventario", menu.transform);
        GameObject salida = Objeto("Salida", menu.transform, activo: false);
        Con<Animator>(Objeto("Transicion", menu.transform, activo: false));

        // The player's children are, in order, MenuViejo, NuevoMenu, Dialogo, Sonidos and Brillo.
        // Only MenuViejo's position is documented as read by index, so keep this order when adding
        // children.
        GameObject nuevo = Objeto("NuevoMenu", t, activo: false);
        GameObject dialogo = Objeto("Dialogo", t);
        Sonidos sonidos = Con<Sonidos>(Objeto("Sonidos", t), "dialogogrupo", Recurso<AudioMixerGroup>("Dialogos"));
        GameObject brillo = Objeto("Brillo", t);
        // Black with alpha 0, so Brillo starts invisible. settings later receives it as
        // gameobject_iluminacion.
        Con<Image>(brillo, "color", new Color(0, 0, 0, 0));

        // The selector starts at y = 60. With limit_up 60, limit_down -60 and move 40, the stops
        // are 60, 20, -20 and -60. That makes four stops for the four entries in the title text.
        GameObject selectorPrincipal = Objeto("SelectorPrincipal", principal.transform, -120, 60);
        Image foto = Con<Image>(Objeto("FotoJugador", principal.transform, -200, 0));
        GameObject info = Objeto("Info", principal.transform, 100, 0);
        Texto("Titulo", info.transform, "Inventario / Eventos / Mapa / Salir");
        Texto("Ayuda", info.transform, "z acepta, x vuelve");
        GameObject mundo = Objeto("InfoMundo", info.transform);
        Con<RawImage>(Objeto("Foto", mundo.transform));
        string[] etiquetas = { "Nombre", "Efectos", "Eventos", "Seguro", "Visitado", "Tamanio" };
        // Index 0, Nombre, gets no label. Each other entry gets "Etiqueta" plus its name and then
        // its value text. InfoMundo ends up with 13 children: Foto, Nombre, five label and value
        // pairs, and Descripcion.
        for (int i = 0; i < etiquetas.Length; i++)
        {
            if (i > 0) Texto("Etiqueta" + etiquetas[i], mundo.transform, etiquetas[i]);
            Texto(etiquetas[i], mundo.transform);
        }
        Texto("Descripcion", mundo.transform);
        Con<menu_principal_personal>(principal, "selector", selectorPrincipal, "panelinventario", inventario, "panelexit", salida,
            "player_sprite_menu", foto, "limit_up", 60f, "limit_down", -60f, "move", 40f, "sonido", sonidos);

        GameObject contenido = Objeto("Contenido", inventario.transform);
        GameObject casillas = Objeto("Slots", contenido.transform);
        for (int i = 0; i < 9; i++)
        {
            // This lays out a 3 by 3 grid. x is -240, 0 or 240 from i % 3, and y is 119, 19 or -81
            // from i / 3. For example, i = 5 gives Slot6 at (240, 19). These values match
            // menu_Inventario's limits and its steps of 240 and 100.
            GameObject casilla = Objeto("Slot" + (i + 1), casillas.transform, -240 + 240 * (i % 3), 119 - 100 * (i / 3));
            casilla.AddComponent<Slot>();
            Texto("Nombre", casilla.transform);
        }
        Texto("TituloInventario", contenido.transform, "Efectos");
        // The selector starts on the first slot's position, (-240, 119).
        Objeto("SelectorInventario", contenido.transform, -240, 119);
        GameObject descripcion = Objeto("DescripcionEfecto", inventario.transform, 0, -250);
        Texto("Texto", descripcion.transform);
        // A white RawImage with alpha 0, which starts invisible.
        Con<RawImage>(Objeto("Imagen", descripcion.transform), "color", new Color(1, 1, 1, 0));
        Con<menu_Inventario>(inventario, "panelprincipal", principal, "icono_instrucciones", Recurso<Texture>("instrucciones"),
            "sonido", sonidos, "limit_up", 119f, "limit_down", -81f, "limit_right", 240f, "limit_left", -240f, "moveX", 240f, "moveY", 100f);

        Texto("Opciones", salida.transform, "Salir del juego / Volver");
        Con<menu_salida>(salida, "selector_salir", Objeto("SelectorSalida", salida.transform, -120, -20),
            "panelprincipal", principal, "sonido", sonidos);

        // El menu nuevo: paneles laterales fuera de la pantalla y los del centro escondidos.
        New_Menu menuNuevo = nuevo.AddComponent<New_Menu>();
        // PanelIzquierda sits at x = 500 and PanelDerecha at x = -500, both away from the centre.
        GameObject izquierda = Objeto("PanelIzquierda", nuevo.transform, 500, 0);
        GameObject derecha = Objeto("PanelDerecha", nuevo.transform, -500, 0);
        Texto("Jugador", derecha.transform, "Jugador");
        GameObject[] botones = new GameObject[4];
        string[] nombres = { "BotonInventario", "BotonMazos", "BotonOpciones", "BotonSalir" };
        for (int i = 0; i < 4; i++)
        {
            // The buttons stack downward at y = 100, 40, -20 and -80.
            botones[i] = Objeto(nombres[i], izquierda.transform, 0, 100 - 60 * i);
            // Substring(5) drops the first five characters, so "BotonMazos" shows "Mazos".
            Texto("Texto", botones[i].transform, nombres[i].Substring(5));
        }
        // Three panels wait below the centre at y = -455 and PanelControles waits above at 455.
        // All four start inactive.
        GameObject panelInventario = Objeto("PanelInventario", nuevo.transform, 0, -455, activo: false);
        GameObject panelMazos = Objeto("PanelMazos", nuevo.transform, 0, -455, activo: false);
        GameObject panelOpciones = Objeto("PanelOpciones", nuevo.transform, 0, -455, activo: false);
        GameObject panelControles = Objeto("PanelControles", nuevo.transform, 0, 455, activo: false);
        GameObject selector = Objeto("SelectorNuevo", nuevo.transform, activo: false);
        // SelectorNuevo carries an EventSystem.
        selector.AddComponent<EventSystem>();
        GameObject resolucion = Objeto("Resolucion", panelOpciones.transform, 0, 100);
        resolucion.AddComponent<TMP_Text>();
        GameObject botonControles = Objeto("BotonControles", panelOpciones.transform, 0, -100);
        Con<settings>(panelOpciones, "mixer", mezclador, "gameobject_iluminacion", brillo, "resolution_gameobject", resolucion,
            "menu", menuNuevo, "spanish", spanish, "english", english);
        // There are two rows. FilaTeclado rebinds Aceptar with keybord true, and FilaMando rebinds
        // Menu with keybord false. Each row's label shows the action's name.
        foreach ((string fila, InputAction accion, bool teclado) in new[] { ("FilaTeclado", acciones.new_player.Aceptar, true), ("FilaMando", acciones.new_player.Menu, false) })
        {
            GameObject objeto = Objeto(fila, panelControles.transform);
            TMP_Text etiqueta = Con<TMP_Text>(Objeto("Etiqueta", objeto.transform), "text", accion.name);
            Con<Rebinding>(objeto, "Action", InputActionReference.Create(accion), "Menu", menuNuevo, "bindingNameText", etiqueta, "keybord", teclado);
        }
        // Done last, so every object passed here already exists.
        Campos(menuNuevo, "menu_new", nuevo, "selector", selector, "panel_izquierda", izquierda, "panel_derecha", derecha,
            "panel_options", panelOpciones, "panel_Inventario", panelInventario, "panel_mazos", panelMazos, "panel_controles", panelControles,
            "boton_inventario", botones[0], "boton_mazos", botones[1], "boton_opciones", botones[2], "boton_salir", botones[3],
            "boton_controles", botonControles, "sonidos_manager", sonidos,
            "selector_normal", Sonido("Selector"), "aceptar", Sonido("Aceptar"), "negado", Sonido("Negado"));

        // El dialogo: TextDialoge sobre un TMP_Text, dentro de su pantalla escondida.
        GameObject pantalla = Objeto("PantallaTexto", dialogo.transform, 0, -200, activo: false);
        RawImage marco = Con<RawImage>(Objeto("Marco", pantalla.transform));
        RawImage marcoNombre = Con<RawImage>(Objeto("MarcoNombre", pantalla.transform, -200, 80));
        Image retrato = Con<Image>(Objeto("Retrato", pantalla.transform, -300, 0));
        TMP_Text hablante = Con<TMP_Text>(Objeto("Hablante", pantalla.transform, -200, 80));
        GameObject texto = Objeto("Texto", pantalla.transform);
        texto.AddComponent<TMP_Text>();
        // Un temblor que va y viene cada segundo durante la partida.
        var curva = new AnimationCurve(Enumerable.Range(0, 4000).Select(i => new Keyframe(i / 2f, i % 2 == 0 ? 1 : -1)).ToArray());
        Con<TextDialoge>(texto, "curva", curva, "curva2", curva, "prefab_sound", Sonido("Voz"), "sonido", sonidos,
            "pantalla_texto", pantalla, "marco", marco, "marco_name", marcoNombre, "portrait", retrato, "nombre", hablante,
            "spanish", spanish, "english", english);

        // The player's references are set last, because TextDialoge only exists after the dialogue
        // block above.
        Campos(player, "sonido", sonidos, "menu_new", nuevo, "selector", selector, "panel_izquierda", izquierda,
            "panel_derecha", derecha, "menu_script", menuNuevo, "system_text", texto.GetComponent<TextDialoge>());
        return jugador;
    }

    private static GameObject Contenedor(Mundo datos, string musica)
    {
        // Each world has a "Mundo" root. Its Mundo_Container gets the world data and an empty
        // effects array.
        GameObject contenedor = Objeto("Mundo");
        Con<Mundo_Container>(contenedor, "mundo_info", datos, "efectos", new Efectos_scrptable[0]);
        // The music is a looping AudioSource on a child tagged "Music", with a clip named by the
        // caller.
        Con<AudioSource>(Objeto("Musica", contenedor.transform, tag: "Music"), "clip", Recurso<AudioClip>(musica), "loop", true);
        return contenedor;
    }

    private static void Camara(bool bordes)
    {
        // Placed at z = -10, which is behind the plane the sprites use at z = 0.
        GameObject camara = Objeto("Camara");
        camara.transform.position = new Vector3(0, 0, -10);
        // Nexus passes true for iscamaraborders and Bosque passes false.
        Con<followplayer>(camara, "iscamaraborders", bordes);
    }

    private static void Portal(string nombre, float x, float y, string escena, bool anim, Lado lado, Vector3 lugar)
    {
        // Tagged "Portal" with a 1 by 1 trigger. The escena string must equal a name registered in
        // Registrar.
        GameObject portal = Objeto(nombre, null, x, y, "Portal");
        Caja(portal, 1, 1, true);
        Con<Portales>(portal, "escena", escena, "anim", anim, "lado", lado, "lugar", lugar);
    }

    private static Texto_SO Pagina(string texto, Texto_SO.VelocityText velocidad, Typetext tipo, bool pasa = false)
        => new Texto_SO
        {
            Nombre = "Guia", Texto = texto, Velocity = velocidad, Tipo_text = tipo, Pass = pasa, Audio = Recurso<AudioClip>("voz_guia"),
            Personaje = Recurso<Sprite>("guia"), Marco = Recurso<Texture>("marco"), Marco_nombre = Recurso<Texture>("marco_nombre"),
        };

    // ---- 1 Nexus ----

    private static void Nexus()
    {
        // The player starts at the origin.
        Jugador(0, 0);
        // This one Rapidez instance is listed in the world's effects and is also carried by the
        // Efecto pickup.
        Efectos_scrptable rapidez = Recurso<Efectos_scrptable>("Rapidez", "nombre", "Rapidez", "descripcion", "Corre mas rapido.",
            "sprite_objeto", Recurso<Texture>("rapidez"), "sprite_player", Recurso<Sprite>("jugador_rapido"), "efecto_num", 1f, "util", true);
        // The field name "tamaño_mapa" must match exactly, ñ included, or Campos throws. Nexus is
        // bounded by ±2 on both axes, while Bosque uses ±100.
        GameObject contenedor = Contenedor(Recurso<Mundo>("Nexus", "nombre", "Nexus", "tamaño_mapa", Mundo.Tamanio_map.Medio,
            "descripcion", "El centro de todos los mundos.", "visitado", true, "seguro", true, "foto_mapa", Recurso<Texture>("mapa_nexus"),
            "efectos", new[] { rapidez }, "eventos", 1, "Maximo", new Vector2(2, 2), "Minimo", new Vector2(-2, -2)), "nexus");
        Objeto("Mapa", contenedor.transform, tag: "Mapa");
        Camara(true);

        // The NPC is tagged "Text_Dialogo" and has a solid box.
        GameObject npc = Objeto("NPC", null, 3, 0, "Text_Dialogo");
        Caja(npc, 1, 1, false);
        // The Spanish and English lists run in parallel. Both have four pages with the same speeds
        // and types, and Pass is true on the second page in each.
        Con<componente_texto>(npc,
            "textos", new List<Texto_SO>
            {
                Pagina("Hola, viajero.", Texto_SO.VelocityText.Normal, Typetext.none),
                Pagina("Bienvenido al Nexus!", Texto_SO.VelocityText.Fast, Typetext.Shout, true),
                Pagina("Los portales llevan a otros mundos.", Texto_SO.VelocityText.Slow, Typetext.happy),
                Pagina("No tengas miedo.", Texto_SO.VelocityText.Normal, Typetext.Scare),
            },
            "textos_en", new List<Texto_SO>
            {
                Pagina("Hello, traveller.", Texto_SO.VelocityText.Normal, Typetext.none),
                Pagina("Welcome to the Nexus!", Texto_SO.VelocityText.Fast, Typetext.Shout, true),
                Pagina("The portals lead to <b>other</b> worlds.", Texto_SO.VelocityText.Slow, Typetext.happy),
                Pagina("Don't be scared.", Texto_SO.VelocityText.Normal, Typetext.Scare),
            });

        // A trigger tagged "Efectos" that carries Rapidez.
        GameObject efecto = Objeto("Efecto", null, -3, 0, "Efectos");
        Caja(efecto, 1, 1, true);
        Con<Efectos>(efecto, "efecto_info", rapidez);

        // The exit to Bosque stores lugar (0, -2, -1). Bosque creates its player at (0, -2), and
        // its return portal stores (0, 2, -1).
        Portal("PortalBosque", 0, 3, "Bosque", false, Lado.arriba, new Vector3(0, -2, -1));
        Portal("PortalCartas", 0, -3, "Cartas", true, Lado.any, new Vector3(0, 0, -1));
    }

    // ---- 2 Bosque, un mundo que se repite ----

    private static void Bosque()
    {
        // The player starts at (0, -2).
        Jugador(0, -2);
        // "loop" is set to true on this world's data.
        GameObject contenedor = Contenedor(Recurso<Mundo>("Bosque", "nombre", "Bosque", "tamaño_mapa", Mundo.Tamanio_map.Grande,
            "descripcion", "Un bosque sin fin.", "foto_mapa", Recurso<Texture>("mapa_bosque"), "efectos", new Efectos_scrptable[0],
            "loop", true, "Maximo", new Vector2(100, 100), "Minimo", new Vector2(-100, -100)), "bosque");
        GameObject mapa = Objeto("Mapa", contenedor.transform, tag: "Mapa");
        // Mapa has a 10 by 10 trigger. Its child Fondo, tagged "Background", has a solid box of
        // the same size plus a tilemap collider under Grid.
        Con<Map>(mapa, "distancia", 20);
        Caja(mapa, 10, 10, true);
        GameObject fondo = Objeto("Fondo", mapa.transform, tag: "Background");
        Caja(fondo, 10, 10, false);
        Objeto("Tilemap", Objeto("Grid", fondo.transform).transform).AddComponent<TilemapCollider2D>();
        Camara(false);
        Portal("PortalNexus", 0, -6, "Nexus", false, Lado.abajo, new Vector3(0, 2, -1));
    }

    // ---- 3 Cartas ----

    private static void Cartas()
    {
        // One Moneda instance fills three deck entries, so inicial holds 11 cards for 9 distinct
        // data objects.
        Card_ScriptableObject moneda = Datos("Moneda", Tipo.Tienda, TipoTipo.Dinero, 2, 1);
        Card_ScriptableObject[] inicial =
        {
            moneda, moneda, moneda,
            Datos("Golpe", Tipo.Ataque, TipoTipo.Daño, 1, 2, "ataque", 3),
            Datos("Corte", Tipo.Ataque, TipoTipo.Desangre, 1, 2, "ataque", 1, "desangrado", 1, "rondas_desangrado", 2),
            Datos("Remate", Tipo.Ataque, TipoTipo.condicionalmitadvida, 1, 3, "ataque", 6),
            Datos("Escudo", Tipo.Defensa, TipoTipo.Escudos, 1, 2, "escudos", 3),
            Datos("Muro", Tipo.Defensa, TipoTipo.Reduccion, 1, 2, "defensa", 2),
            Datos("Venda", Tipo.Defensa, TipoTipo.Curacion, 1, 2, "curacion", 2),
            Datos("Espejo", Tipo.Defensa, TipoTipo.Contraataque, 1, 3, "porcentaje_contraataque", 50),
            Datos("Anular", Tipo.Defensa, TipoTipo.Negacion, 1, 3),
        };
        Card_ScriptableObject[] tienda =
        {
            Datos("Hacha", Tipo.Ataque, TipoTipo.Daño, 2, 3, "ataque", 5),
            Datos("Veneno", Tipo.Ataque, TipoTipo.Desangre, 2, 3, "ataque", 1, "desangrado", 2, "rondas_desangrado", 3),
            Datos("Coraza", Tipo.Defensa, TipoTipo.Escudos, 2, 3, "escudos", 5),
            Datos("Pocion", Tipo.Defensa, TipoTipo.Curacion, 2, 3, "curacion", 4),
            Datos("Cofre", Tipo.Tienda, TipoTipo.Dinero, 4, 2),
            Datos("Lanza", Tipo.Ataque, TipoTipo.Daño, 2, 2, "ataque", 4),
            Datos("Muralla", Tipo.Defensa, TipoTipo.Reduccion, 2, 3, "defensa", 4),
            Datos("Bolsa", Tipo.Tienda, TipoTipo.Dinero, 3, 1),
        };

        GameObject mesa = Objeto("Mesa");
        Transform m = mesa.transform;
        CardGame juego = Objeto("Juego", m).AddComponent<CardGame>();
        // A local helper that builds an active card at the root and registers it as a prefab.
        GameObject Prefab(string nombre, Card_ScriptableObject datos) => Host.Prefab(Carta(nombre, datos, null, true));
        GameObject billete = Prefab("Billete", Datos("Billete", Tipo.Tienda, TipoTipo.Dinero, 3, 1));
        // Name and prefab pairs, applied only to each side's Mazo_origen.
        object[] especiales =
        {
            "prefab_cart_billete", billete,
            "prefab_cart_Ataque", Prefab("Ataque", Datos("Ataque", Tipo.Especiales, TipoTipo.Daño, 0, 2, "ataque", 2)),
            "prefab_cart_Ataqueplus", Prefab("AtaquePlus", Datos("AtaquePlus", Tipo.Especiales, TipoTipo.Daño, 0, 4, "ataque", 4)),
            "prefab_cart_Curacion", Prefab("Curacion", Datos("Curacion", Tipo.Especiales, TipoTipo.Curacion, 0, 2, "curacion", 2)),
            "prefab_cart_Curacionplus", Prefab("CuracionPlus", Datos("CuracionPlus", Tipo.Especiales, TipoTipo.Curacion, 0, 4, "curacion", 4)),
            "prefab_cart_Escudo", Prefab("Escudo", Datos("Escudo", Tipo.Especiales, TipoTipo.Escudos, 0, 2, "escudos", 2)),
            "prefab_cart_Escudoplus", Prefab("EscudoPlus", Datos("EscudoPlus", Tipo.Especiales, TipoTipo.Escudos, 0, 4, "escudos", 4)),
        };

        var lados = new Dictionary<string, Mazos[]>();
        var areas = new Dictionary<string, GameObject>();
        var textos = new Dictionary<string, Text>();
        // The ally side uses y = -1, in the lower half, and the enemy side uses y = 1, in the
        // upper half. For example, the ally deck is at (-400, -300) and its hand runs from -250 to
        // -300.
        foreach ((string lado, float y) in new[] { ("Aliado", -1f), ("Enemigo", 1f) })
        {
            // "A" or "E". Together with the 1-based index, it keeps card names distinct, such as
            // "Moneda.A1" to "Moneda.A3" for the shared Moneda.
            string letra = lado.Substring(0, 1);
            GameObject origen = Objeto("Origen" + lado, m, -400, 100 * y);
            GameObject deck = Objeto("Deck" + lado, m, -400, 300 * y);
            GameObject cementerio = Objeto("Cementerio" + lado, m, 400, 300 * y);
            GameObject area = Objeto("Tienda" + lado, m, 0, 100 * y);
            GameObject mano = Objeto("Mano" + lado, m, 0, 300 * y);
            Con<hand>(mano, "from", 250 * y, "to", 300 * y);
            for (int i = 0; i < tienda.Length; i++) Carta(tienda[i].getNombre() + "." + letra + (i + 1), tienda[i], origen.transform, false);
            for (int i = 0; i < inicial.Length; i++) Carta(inicial[i].getNombre() + "." + letra + (i + 1), inicial[i], deck.transform, false);
            areas[lado] = area;
            // The shop text sits 60 above its area: at -40 for the ally and 160 for the enemy.
            textos[lado] = Texto("Texto" + area.name, m, "", 100 * y + 60);
            // The order origen, deck, cementerio gives indices 0, 1 and 2, which the later steps
            // read. The origin deals into the shop area and the deck deals into the hand.
            lados[lado] = new[] { Mazo(origen, Mazos.Tipo_mazo.Mazo_origen, area), Mazo(deck, Mazos.Tipo_mazo.Deck_personal, mano), Mazo(cementerio, Mazos.Tipo_mazo.Cementerio, null) };
            Con<Drop>(area, "panel", area, "droptype", Drop.typedrop.table, "Mazo_personal", deck);
        }
        // A second pass, because each side's decks need the other side's cementerio, which exists
        // only after the first loop.
        foreach ((string lado, string otro) in new[] { ("Aliado", "Enemigo"), ("Enemigo", "Aliado") })
        {
            Mazos[] propios = lados[lado];
            foreach (Mazos mazo in propios) Campos(mazo, "cementerio", propios[2].gameObject, "cementerio_enemigo", lados[otro][2].gameObject);
            Campos(propios[0], especiales);
        }

        GameObject empate = Objeto("PanelEmpate", m, activo: false);
        Texto("Pregunta", empate.transform, "Piedra / Papel / Tijera", 150);
        // Both template cards use inicial[0] and are flagged as templates. They are built active
        // inside panels that start inactive.
        Card ejemplo = Carta("CartaEmpate", inicial[0], empate.transform, true, true).GetComponent<Card>();
        GameObject resultados = Objeto("PanelResultados", m, activo: false);
        Card resultado = Carta("CartaResultado", inicial[0], resultados.transform, true, true).GetComponent<Card>();
        Texture piedra = Recurso<Texture>("piedra"), papel = Recurso<Texture>("papel"), tijera = Recurso<Texture>("tijera");
        Empate_ScriptableObject Empate(string nombre, Empate_ScriptableObject.Titulo titulo, Texture jugador, Texture enemigo)
            => Recurso<Empate_ScriptableObject>(nombre, "Titulo1", titulo, "Opcion_player", jugador, "Opcion_enemigo", enemigo);
        var (victoria, derrota) = (Empate_ScriptableObject.Titulo.Victoria, Empate_ScriptableObject.Titulo.Derrota);
        var (empateVictoria, empateDerrota) = (Empate_ScriptableObject.Titulo.Empate_Victoria, Empate_ScriptableObject.Titulo.Empate_Derrota);

        // There are twelve tie outcomes. Equal choices appear twice, as won and lost, and mixed
        // choices appear once. Piedra beats tijera, papel beats piedra and tijera beats papel. For
        // example, "piedra_papel" is a defeat. The piedra, papel and tijera textures here are
        // separate objects from the Sprites of the same names.
        Campos(juego,
            "mazo_origen_aliado", lados["Aliado"][0], "deck_personal_aliado", lados["Aliado"][1], "cementerio_aliado", lados["Aliado"][2],
            "mazo_origen_enemigo", lados["Enemigo"][0], "deck_personal_enemigo", lados["Enemigo"][1], "cementerio_enemigo", lados["Enemigo"][2],
            "area_tienda_aliada", areas["Aliado"], "area_tienda_enemigo", areas["Enemigo"],
            "tienda_texto_aliado", textos["Aliado"], "tienda_texto_enemigo", textos["Enemigo"],
            "alcancia", Texto("Alcancia", m, "0", -200), "turno", Texto("Turno", m, "", 0), "vida_aliado", Texto("VidaAliado", m, "20", -220),
            "escudo_aliado", Texto("EscudoAliado", m, "0", -240), "alcancia_enemiga", Texto("AlcanciaEnemiga", m, "0", 200),
            "vida_enemigo", Texto("VidaEnemigo", m, "20", 220), "escudo_enemigo", Texto("EscudoEnemigo", m, "0", 240),
            "empate_panel", empate, "carta_example", ejemplo, "panel_resultados", resultados,
            "titulo", Texto("Titulo", resultados.transform, "", 150),
            "imagen_player", Con<RawImage>(Objeto("ImagenJugador", resultados.transform, -100, 0)).gameObject,
            "imagen_enemigo", Con<RawImage>(Objeto("ImagenEnemigo", resultados.transform, 100, 0)).gameObject,
            "carta_example_resultado", resultado,
            "piedra", Recurso<Sprite>("piedra"), "papel", Recurso<Sprite>("papel"), "tijera", Recurso<Sprite>("tijera"),
            "piedra_piedra_ganaste", Empate("piedra_piedra_ganaste", empateVictoria, piedra, piedra),
            "piedra_piedra_perdiste", Empate("piedra_piedra_perdiste", empateDerrota, piedra, piedra),
            "piedra_papel", Empate("piedra_papel", derrota, piedra, papel),
            "piedra_tijera", Empate("piedra_tijera", victoria, piedra, tijera),
            "papel_papel_ganaste", Empate("papel_papel_ganaste", empateVictoria, papel, papel),
            "papel_papel_perdiste", Empate("papel_papel_perdiste", empateDerrota, papel, papel),
            "papel_tijera", Empate("papel_tijera", derrota, papel, tijera),
            "papel_piedra", Empate("papel_piedra", victoria, papel, piedra),
            "tijera_tijera_ganaste", Empate("tijera_tijera_ganaste", empateVictoria, tijera, tijera),
            "tijera_tijera_perdiste", Empate("tijera_tijera_perdiste", empateDerrota, tijera, tijera),
            "tijera_piedra", Empate("tijera_piedra", derrota, tijera, piedra),
            "tijera_papel", Empate("tijera_papel", victoria, tijera, papel));
    }

    private static Mazos Mazo(GameObject mazo, Mazos.Tipo_mazo tipo, GameObject area)
    {
        // Each deck gets a RawImage and starts with an empty card list. The cementerio gets a null
        // area.
        mazo.AddComponent<RawImage>();
        return Con<Mazos>(mazo, "mazo", tipo, "cartas", new List<GameObject>(), "area_cartas", area);
    }
}
