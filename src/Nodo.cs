/// <summary>
/// Singly linked node holding one string and a reference to the next node; that link starts as null
/// and is changed only through setSiguiente.
/// </summary>
public class Nodo
{
    private string dato;
    private Nodo siguiente;

    public Nodo(string dato)
    {
        this.dato = dato;
        this.siguiente = null;
    }


    public string getDato()
    {
        return this.dato;
    }

    public void setDato(string dato)
    {
        this.dato = dato;
    }

    public Nodo getSiguiente()
    {
        return this.siguiente;
    }

    public void setSiguiente(Nodo siguiente)
    {
        this.siguiente = siguiente;
    }
}
