/*
 * Tests lista, a singly linked list that keeps first and last nodes and a size, at each edge:
 * empty lists, one node, the first and the last node, and an index one past the end. The last test
 * uses the Nexus scene to check that Info_General keeps repeated effects but drops repeated
 * events.
 */
using System.Reflection;
using Xunit;
using static Juego;

public class PruebasListas
{
    /// <summary>
    /// Appends in argument order, so index 0 holds the first argument.
    /// </summary>
    private static lista Con(params string[] datos)
    {
        var l = new lista();
        foreach (string dato in datos) l.InsertarUltimo(dato);
        return l;
    }

    [Fact]
    public void Anterior_del_primero_es_nulo_y_del_siguiente_es_el_primero()
    {
        lista l = Con("a", "b", "c");
        Assert.Null(l.Anterior(l.getPrimero()));
        Assert.Same(l.getPrimero(), l.Anterior(l.getNodo(1)));
        Assert.Same(l.getNodo(1), l.Anterior(l.getUltimo()));
        // On an empty list, asking for the node before null gives null.
        Assert.Null(new lista().Anterior(null));
    }

    [Fact]
    public void Eliminar_el_ultimo_o_el_primero_con_uno_y_con_varios()
    {
        lista uno = Con("a");
        uno.EliminarUltimo();
        Assert.True(uno.EstaVacia());
        Assert.Null(uno.getUltimo());
        uno = Con("a");
        uno.EliminarPrimero();
        Assert.Equal(0, uno.getTamano());
        Assert.Null(uno.getUltimo());

        lista varios = Con("a", "b", "c");
        varios.EliminarUltimo();
        Assert.Equal(("b", 2), (varios.getUltimo().getDato(), varios.getTamano()));
        Assert.Null(varios.getUltimo().getSiguiente());
        varios.EliminarPrimero();
        Assert.Equal(("b", "b", 1), (varios.getPrimero().getDato(), varios.getUltimo().getDato(), varios.getTamano()));
        // Removing from an empty list must not throw.
        new lista().EliminarUltimo();
    }

    [Fact]
    public void Buscar_por_dato_por_indice_y_el_indice_de_un_nodo_respetan_sus_limites()
    {
        lista l = Con("a", "b", "c");
        Assert.Equal("b", l.getObject("b").getDato());
        Assert.Null(l.getObject("z"));
        Assert.Null(new lista().getObject("a"));
        Assert.Equal("c", l.getNodo(2).getDato());
        // An index equal to the size gives null, and so does any index on an empty list.
        Assert.Null(l.getNodo(3));
        Assert.Null(new lista().getNodo(0));
        Assert.Equal(2, l.getIndex(l.getUltimo()));
        // On an empty list getIndex of null gives -1.
        Assert.Equal(-1, new lista().getIndex(null));
    }

    [Fact]
    public void Insertar_al_inicio_imprimir_y_vaciar()
    {
        lista l = Con("b");
        l.InsertarInicio("a");
        Assert.Equal(("a", "b", 2), (l.getPrimero().getDato(), l.getUltimo().getDato(), l.getTamano()));
        var vacia = new lista();
        vacia.InsertarInicio("x");
        Assert.Same(vacia.getPrimero(), vacia.getUltimo());

        l.Imprimir();
        // Imprimir builds its text in the private field imprimir_lista, read here by reflection as
        // index.dato-> for each node.
        string impreso = (string)typeof(lista).GetField("imprimir_lista", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(l);
        Assert.Equal("0.a->1.b->", impreso);
        l.Vaciar();
        Assert.True(l.EstaVacia());
        Assert.Equal(0, l.getTamano());
    }

    [Fact]
    public void Los_efectos_se_repiten_los_eventos_no_y_la_busqueda_de_efectos_distingue_vacio_ausente_y_nulo()
    {
        Nexus();
        Info_General info = Jugador.getinfo();
        Assert.False(info.efectos_en_lista("Rapidez"));
        Assert.False(info.efectos_en_lista(null));
        info.Agarrando_efectos("Rapidez");
        info.Agarrando_efectos("Rapidez");
        // Two pickups of the same effect give two entries.
        Assert.Equal(2, info.getefectos().getTamano());
        info.EntrandoEvento("Fiesta");
        info.EntrandoEvento("Fiesta");
        // The same event entered twice is kept only once.
        Assert.Equal(1, info.geteventos().getTamano());

        Assert.True(info.efectos_en_lista("Rapidez"));
        Assert.False(info.efectos_en_lista("Fuerza"));
        // A null query gives false on the empty list but true once the list has entries.
        Assert.True(info.efectos_en_lista(null));
    }
}
