/*
 * Exposes four menu sound prefab references as public inspector-set fields.
 */
using UnityEngine;

public class Sonidos_menu : MonoBehaviour
{
    [SerializeField] public GameObject aceptar,negado,selector_normal,selector_negado;
}
