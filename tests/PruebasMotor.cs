using System.Collections.Generic;
using StandIn;
using UnityEngine;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.UI;
using Xunit;

public class PruebasMotor
{
    [Fact]
    public void El_menu_despierta_con_ingles_y_su_sonido_se_va_al_segundo()
    {
        Locale ingles = ScriptableObject.CreateInstance<Locale>();
        Motor.Iniciar(() =>
        {
            GameObject negado = Host.Prefab(new GameObject("Negado"));
            negado.AddComponent<AudioSource>().clip = new AudioClip { name = "negado" };
            Menu_juego menu = new GameObject("Menu").AddComponent<Menu_juego>();
            Motor.Campo(menu, "negado", negado);
            Motor.Campo(menu, "english", ingles);
        });

        Assert.Same(ingles, LocalizationSettings.SelectedLocale);
        Host.Find("Menu").GetComponent<Menu_juego>().negado_button();
        Assert.NotNull(Host.Find("Negado(Clone)"));
        Assert.Contains("[sound] play negado", Motor.Salida.ToString());
        Host.Run(0.9f);
        Assert.NotNull(Host.Find("Negado(Clone)"));
        Host.Run(0.2f);
        Assert.Null(Host.Find("Negado(Clone)"));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void Un_mazo_vacio_esconde_su_imagen_y_muestra_la_de_uno_con_cartas()
    {
        Motor.Iniciar(() =>
        {
            foreach (string nombre in new[] { "Vacio", "Lleno" })
            {
                GameObject mazo = new GameObject(nombre);
                mazo.AddComponent<RawImage>();
                Motor.Campo(mazo.AddComponent<Mazos>(), "cartas", new List<GameObject>());
            }
            new GameObject("Carta").transform.SetParent(Host.Find("Lleno").transform);
        });

        Host.Frame();
        Assert.False(Host.Find("Vacio").GetComponent<RawImage>().enabled);
        Assert.True(Host.Find("Lleno").GetComponent<RawImage>().enabled);
        Assert.Single(Host.Find("Lleno").GetComponent<Mazos>().cartas);
    }

    [Fact]
    public void La_ruta_vuelve_atras_al_entrar_al_mundo_anterior()
    {
        Motor.Iniciar(() => new GameObject("Info").AddComponent<Info_General>());
        Info_General info = Host.Find("Info").GetComponent<Info_General>();

        foreach (string mundo in new[] { "Nexus", "Nexus", "A", "Nexus", "A" }) info.entrando_a_otro_mundo(mundo);

        info.getruta().Imprimir();
        Assert.Equal(3, info.getruta().getTamano());
        Assert.Equal("A", info.getruta().getUltimo().getDato());
        Assert.Equal(2, info.getmundos().getTamano());
    }
}
