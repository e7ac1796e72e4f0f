using System.IO;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

// Lleva el juego como lo hace el ejemplo: sus escenas, su consola y lo que imprime.
public static class Juego
{
    public static StringWriter Salida;

    public static void Iniciar()
    {
        Salida = new StringWriter();
        Host.Output = Salida;
        Random.InitState(7);
        Programa.Iniciar();
    }

    public static void Hacer(params string[] lineas)
    {
        foreach (string linea in lineas) Consola.Ejecutar(linea);
    }

    public static void Nexus()
    {
        Iniciar();
        Hacer("call Menu newgame", "wait 0.1");
    }

    public static GameObject Objeto(string ruta) => Consola.Buscar(ruta);
    public static T De<T>(string ruta) => Consola.Buscar(ruta).GetComponent<T>();
    public static string Texto(string ruta) => De<Text>(ruta).text;
    public static Player Jugador => Player.instancia;

    // Lo impreso desde la ultima vez que se leyo.
    public static string Nuevo()
    {
        string todo = Salida.ToString();
        Salida.GetStringBuilder().Clear();
        return todo;
    }
}
