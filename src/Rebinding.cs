/*
 * Rebinds one input action by listening for the next key or gamepad button pressed, then shows
 * that binding's name in a label. StartRebinding switches the menu's control maps from UIMenus to
 * Configuration and starts the listening operation. When a control is caught, RebindComplete
 * updates the label, frees the operation and restores the menu maps, so the two must run in that
 * order.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using TMPro;
using UnityEngine.InputSystem.Utilities;

public class Rebinding : MonoBehaviour
{

    [SerializeField]
    private InputActionReference Action;

    [SerializeField]
    private New_Menu Menu;

    [SerializeField]
    private TMP_Text bindingNameText;

    [SerializeField]
    private bool keybord;

    private InputActionRebindingExtensions.RebindingOperation rebindingOperation;
    public void StartRebinding(){

        bindingNameText.text = "esperando...";

        Menu.Controls.UIMenus.Disable();
        // Menu navigation is turned off while waiting, so the pressed control is not also taken as
        // a menu action.
        Menu.Controls.Configuration.Enable();
        if(keybord){
            Action.action.Disable();


            rebindingOperation = Action.action.PerformInteractiveRebinding()
            .WithControlsExcluding("Mouse")
            .WithControlsExcluding("Gamepad")
            .OnMatchWaitForAnother(0.1f)

            .OnComplete(operation => RebindComplete()).Start();


        }else{
            Action.action.Disable();
            rebindingOperation = Action.action.PerformInteractiveRebinding()
            .WithControlsExcluding("Mouse")
            .WithControlsExcluding("Keyboard")
            .OnMatchWaitForAnother(0.1f)

            .OnComplete(operation => RebindComplete()).Start();


        }

    }

    private void RebindComplete(){
        // Finds the binding that now resolves to the action's first control, so the label shows
        // the path that actually took effect.
        int bindingIndex= Action.action.GetBindingIndexForControl(Action.action.controls[0]);
        bindingNameText.text = InputControlPath.
            ToHumanReadableString(Action.action.bindings[bindingIndex].effectivePath,
                InputControlPath.HumanReadableStringOptions.OmitDevice);
        // The operation holds memory until disposed, and a new one is created on every
        // StartRebinding call.
        rebindingOperation.Dispose();
        Menu.Controls.UIMenus.Enable();
        Menu.Controls.Configuration.Disable();

        Action.action.Enable();
    }
}
