using Xunit;
using static Juego;

public class PruebasMundos
{
    [Fact]
    public void La_ruta_de_Nexus_a_Bosque_y_de_vuelta_se_recorta_al_volver_a_entrar()
    {
        Nexus();
        Hacer("down upArrow", "wait 0.6", "key z", "up upArrow", "wait 1");
        Hacer("down downArrow", "wait 1.2", "key z", "up downArrow", "wait 1");
        Hacer("down upArrow", "wait 0.3", "key z", "up upArrow", "wait 1");

        lista ruta = Jugador.getinfo().getruta();
        Assert.Equal(2, ruta.getTamano());
        Assert.Equal(new[] { "Nexus", "Bosque" }, new[] { ruta.getNodo(0).getDato(), ruta.getNodo(1).getDato() });
        Assert.Equal(2, Jugador.getinfo().getmundos().getTamano());
        Assert.Equal("Bosque", Jugador.GetMundo().getnombre());
        Assert.Empty(StandIn.Host.Errors);
    }
}
