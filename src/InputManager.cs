/*
 * Creates a single static InputMaster on first Awake, shared by every script.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{

    public static InputMaster controles; 

    void Awake()
    {
       // Later InputManager instances keep the existing controls.
       if (controles == null)
       {
        controles = new InputMaster();
       }
    }
}
