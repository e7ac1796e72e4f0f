/// <summary>
/// Singly linked list of strings built from Nodo, with head and tail references and a size counter
/// that every insert and removal updates. Inserting at either end takes constant time, while
/// EliminarUltimo and Anterior walk from the head to find a node's predecessor. On an empty list,
/// lookups return null and getIndex returns -1. getNodo also returns null for an index at or past
/// the size, and a negative index gives the head. Imprimir builds text such as "0.a-&gt;1.b-&gt;"
/// into a private field, and Vaciar resets the list by dropping both ends and zeroing the count.
/// </summary>
public class lista
{
    private Nodo primero;
    private Nodo ultimo;
    private int tamano;
    private string imprimir_lista;
    //Constructores
    public lista()
    {
        this.primero = this.ultimo = null;
        this.tamano = 0;
        this.imprimir_lista = "";
    }

    //Metodos
    public bool EstaVacia()
    {
        return this.getPrimero() == null;
    }

    public void Vaciar()
    {
        this.primero = this.ultimo = null;
        this.tamano = 0;
    }

    public Nodo getPrimero()
    {
        return this.primero;
    }

    public Nodo getUltimo()
    {
        return this.ultimo;
    }

    public int getTamano()
    {
        return this.tamano;
    }

    public Nodo Proximo(Nodo nodo)
    {
        if (!this.EstaVacia())
        {
            if (nodo != this.ultimo)
            {
                return nodo.getSiguiente();
            }
            return null;
        }
        return null;
    }

    public Nodo Anterior(Nodo nodo)
    {
        if (!this.EstaVacia())
        {
            if (nodo != this.primero)
            {
                Nodo anterior = this.primero;
                for (Nodo temporal = this.primero; temporal != nodo; temporal = temporal.getSiguiente())
                {
                    anterior = temporal;
                }
                return anterior;

            }
            return null;
        }
        return null;
    }

    public void InsertarUltimo(string dato)
    {
        Nodo nuevo = new Nodo(dato);
        if (this.EstaVacia())
        {
            this.primero = this.ultimo = nuevo;
        }
        else
        {
            this.ultimo.setSiguiente(nuevo);
            this.ultimo = nuevo;

        }
        this.tamano = this.tamano + 1;
    }

    public void InsertarInicio(string dato)
    {
        Nodo nuevo = new Nodo(dato);
        if (this.EstaVacia())
        {
            this.primero = this.ultimo = nuevo;
        }
        else
        {
            nuevo.setSiguiente(this.primero);
            this.primero = nuevo;
        }
        this.tamano = this.tamano + 1;
    }

    public void EliminarUltimo()
    {
        if (!this.EstaVacia())
        {
            if (this.primero == this.ultimo)
            {
                this.primero = this.ultimo = null;
            }
            else
            {
                this.ultimo = this.Anterior(this.ultimo);
                this.ultimo.setSiguiente(null);
            }
            this.tamano = this.tamano - 1;
        }
    }

    public void EliminarPrimero()
    {
        if (!this.EstaVacia())
        {
            if (this.primero == this.ultimo)
            {
                this.primero = this.ultimo = null;
            }
            else
            {
                this.primero = this.primero.getSiguiente();
            }
            this.tamano = this.tamano - 1;
        }
    }

    public void Imprimir()
    {
        if (!this.EstaVacia())
        {
            string lista = "";
            int contador = 0;
            for (Nodo actual = this.primero; actual != null; actual = actual.getSiguiente())
            {
                lista = lista + contador + "." + actual.getDato() + "->";
                contador++;
            }
            this.imprimir_lista = lista;
        }
    }

    public Nodo getNodo(int index)
    {
        if (!this.EstaVacia() && index < this.tamano)
        {
            Nodo actual = this.primero;
            for (int i = 0; i < index; i++)
            {
                actual = actual.getSiguiente();
            }

            return actual;

        }
        return null;
    }

    public int getIndex(Nodo nodo)
    {
        if (!this.EstaVacia())
        {
            int index = 0;
            for (Nodo actual = this.primero; actual != nodo; actual = actual.getSiguiente())
            {
                index++;
            }

            return index;

        }
        return -1;
    }

    public Nodo getObject(string contenido)
    {
        if (!this.EstaVacia())
        {

            Nodo actual = this.primero;
            for (int i = 0; i < this.tamano; i++)
            {
                if (contenido.Equals(actual.getDato()))
                {
                    return actual;
                }
                actual = actual.getSiguiente();
            }

        }
        return null;
    }
}
