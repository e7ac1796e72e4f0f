using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Lleva el juego como lo hace el ejemplo: sus escenas, su consola y lo que imprime.
public static class Juego
{
    public static StringWriter Salida;

    public static void Iniciar()
    {
        Salida = new StringWriter();
        Host.Output = Salida;
        Random.InitState(6);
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

    // Por el portal de abajo del Nexus, que lleva a la mesa de cartas al tocarlo.
    public static CardGame Cartas()
    {
        Nexus();
        Hacer("down downArrow", "wait 1", "up downArrow", "wait 0.5");
        return De<CardGame>("Juego");
    }

    public static GameObject Objeto(string ruta) => Consola.Buscar(ruta);
    public static T De<T>(string ruta) => Consola.Buscar(ruta).GetComponent<T>();
    public static string Texto(string ruta) => De<Text>(ruta).text;
    public static Player Jugador => Player.instancia;

    // Un objeto de la escena por su nombre, activo o no.
    public static GameObject Todo(string nombre)
    {
        var pila = new Stack<Transform>(Host.Roots().Select(r => r.transform));
        while (pila.Count > 0)
        {
            Transform t = pila.Pop();
            if (t.name == nombre) return t.gameObject;
            foreach (Transform hijo in t) pila.Push(hijo);
        }
        return null;
    }

    public static string[] Hijos(string ruta)
        => Objeto(ruta).transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();

    // Lo impreso desde la ultima vez que se leyo.
    public static string Nuevo()
    {
        string todo = Salida.ToString();
        Salida.GetStringBuilder().Clear();
        return todo;
    }
}
