using System;
using System.IO;
using System.Reflection;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the stand-in with one scene built by the test, as the host does, and keeps what it prints.
public static class Motor
{
    public static StringWriter Salida;

    public static void Iniciar(Action construir)
    {
        Host.Reset();
        Salida = new StringWriter();
        Host.Output = Salida;
        Host.RegisterScene(0, "Prueba", construir);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        Host.Frame();
        Host.Frame();
    }

    // Sets a serialized field, as Unity's loader does.
    public static void Campo(object objeto, string nombre, object valor)
    {
        objeto.GetType().GetField(nombre, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(objeto, valor);
    }
}
