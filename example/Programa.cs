/*
 * El arranque: hace la parte de Unity. Registra las escenas, carga la 0 y pasa cada linea de la
 * entrada a la consola, que la convierte en teclas, botones de la UI o cuadros de tiempo, hasta el
 * final de la entrada o hasta que el juego se cierra.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Programa
{
    public static void Main()
    {
        // The title scene is running before the first line is read.
        Iniciar();
        string linea;
        // The loop ends at end of input or when the game asks to quit.
        while (!Host.QuitRequested && (linea = Console.ReadLine()) != null)
        {
            // Echoing each command only for redirected input keeps a transcript that shows the
            // commands beside their output.
            if (Console.IsInputRedirected) Host.Output.WriteLine("> " + linea);
            Consola.Ejecutar(linea);
        }
    }

    public static void Iniciar()
    {
        // Reset comes first, and scenes are registered before index 0 is loaded. One frame then
        // runs before any command.
        Host.Reset();
        Escenas.Registrar();
        SceneManager.LoadScene(0);
        Host.Frame();
    }
}

public static class Consola
{
    public static void Ejecutar(string linea)
    {
        // Runs of spaces collapse. A blank line does nothing. arg returns null past the end, so a
        // missing or bad argument fails its guard and falls to the default message.
        string[] partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (partes.Length == 0) return;
        string arg(int i) => partes.Length > i ? partes[i] : null;
        switch (partes[0])
        {
            case "key" when arg(1) != null:
                // "key" is a press and a release, each followed by a frame. "down" and "up" send
                // only one half.
                Cambiar("<Keyboard>/" + arg(1), 1);
                Cambiar("<Keyboard>/" + arg(1), 0);
                break;
            case "down" when arg(1) != null:
                Cambiar("<Keyboard>/" + arg(1), 1);
                break;
            case "up" when arg(1) != null:
                Cambiar("<Keyboard>/" + arg(1), 0);
                break;
            case "pad" when arg(1) != null:
                Cambiar("<Gamepad>/" + arg(1), 1);
                Cambiar("<Gamepad>/" + arg(1), 0);
                break;
            // The value is parsed with the invariant culture, so "wait 0.5" works under any
            // locale. Unparsable text falls through to default.
            case "wait" when float.TryParse(arg(1), NumberStyles.Float, CultureInfo.InvariantCulture, out float segundos):
                Host.Run(segundos);
                break;
            case "call" when arg(2) != null && Buscar(arg(1)) is GameObject objeto:
                Llamar(objeto, arg(2), arg(3));
                break;
            case "click" when Buscar(arg(1)) is GameObject objeto:
                Host.Click(objeto, arg(2) == "right" ? PointerEventData.InputButton.Right : PointerEventData.InputButton.Left);
                Host.Frame();
                break;
            case "drag" when Buscar(arg(1)) is GameObject objeto && Buscar(arg(2)) is GameObject destino:
                Host.Drag(objeto, destino);
                Host.Frame();
                break;
            case "show":
                // With no name, every active root is printed. An unknown name makes Buscar return
                // null, which is filtered out, so nothing is printed.
                IEnumerable<GameObject> raices = arg(1) == null ? Host.Roots().Where(r => r.activeInHierarchy) : new[] { Buscar(arg(1)) };
                foreach (GameObject raiz in raices.Where(r => r != null)) Mostrar(raiz, 0);
                break;
            default:
                Host.Output.WriteLine("? no se entiende (o no hay tal objeto activo): " + linea);
                break;
        }
    }

    private static void Cambiar(string control, float valor)
    {
        if (valor > 0) Host.Press(control);
        else Host.Release(control);
        Host.Frame();
    }

    // Un objeto activo por su nombre, o por "Padre/Nombre".
    public static GameObject Buscar(string ruta)
    {
        if (ruta == null) return null;
        // Segments are matched from the last name upward through parents. "PantallaTexto/Texto"
        // matches a Texto whose parent is PantallaTexto, and ancestors above the path are not
        // checked. The first match in depth-first order wins.
        string[] nombres = ruta.Split('/');
        return Todos().FirstOrDefault(o =>
        {
            Transform t = o.transform;
            for (int i = nombres.Length - 1; i >= 0; i--, t = t.parent)
            {
                if (t == null || t.name != nombres[i]) return false;
            }
            return true;
        });
    }

    private static IEnumerable<GameObject> Todos()
    {
        // Roots and children are pushed in reverse so they pop in their natural order. Only
        // children with activeSelf are pushed under active roots, so inactive branches are never
        // visited.
        var pila = new Stack<GameObject>(Host.Roots().Where(r => r.activeInHierarchy).Reverse());
        while (pila.Count > 0)
        {
            GameObject o = pila.Pop();
            yield return o;
            for (int i = o.transform.childCount - 1; i >= 0; i--)
            {
                if (o.transform.GetChild(i).gameObject.activeSelf) pila.Push(o.transform.GetChild(i).gameObject);
            }
        }
    }

    // Lo que haria un boton, un disparador de eventos o un evento de animacion de la escena.
    private static void Llamar(GameObject objeto, string metodo, string argumento)
    {
        // Text that parses as an integer is passed as an int, any other text as a string, and a
        // missing argument means zero parameters.
        object[] argumentos = argumento == null ? new object[0]
            : int.TryParse(argumento, out int numero) ? new object[] { numero } : new object[] { argumento };
        foreach (Component componente in objeto.GetComponents<Component>())
        {
            // The search looks for public instance methods with a matching name and parameter
            // count. It stops at the first component that has one, so later components are never
            // tried.
            MethodInfo m = componente.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .FirstOrDefault(x => x.Name == metodo && x.GetParameters().Length == argumentos.Length);
            if (m == null) continue;
            try
            {
                object resultado = m.Invoke(componente, argumentos);
                if (m.ReturnType != typeof(void)) Host.Output.WriteLine("= " + resultado);
            }
            catch (TargetInvocationException e)
            {
                Host.Output.WriteLine("[exception] " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            Host.Frame();
            return;
        }
        Host.Output.WriteLine("? " + objeto.name + " no tiene el metodo " + metodo);
    }

    private static void Mostrar(GameObject objeto, int nivel)
    {
        // Indentation is two spaces per level, followed by the world position.
        var linea = new List<string> { new string(' ', nivel * 2) + objeto.name + " " + objeto.transform.position };
        foreach (Component c in objeto.GetComponents<Component>())
        {
            switch (c)
            {
                case Text t: linea.Add("\"" + t.text + "\""); break;
                case TMP_Text t: linea.Add("\"" + t.text + "\""); break;
                case Image i when i.sprite != null: linea.Add("sprite=" + i.sprite.name); break;
                case RawImage r when r.texture != null: linea.Add("texture=" + r.texture.name); break;
            }
            // The alpha is printed only when it differs from 1, as for Brillo's 0.
            if (c is Graphic g && g.color.a != 1) linea.Add("alpha=" + g.color.a.ToString(CultureInfo.InvariantCulture));
        }
        Host.Output.WriteLine(string.Join(" ", linea));
        foreach (Transform hijo in objeto.transform)
        {
            if (hijo.gameObject.activeSelf) Mostrar(hijo.gameObject, nivel + 1);
        }
    }
}
