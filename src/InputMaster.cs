/*
 * The game's input actions, as the class that Unity generates from the project's input actions
 * asset: one map per group of controls (new_player, UIMenus, Configuration, Dialoge), each built
 * with its actions and keyboard bindings. Every new InputMaster has its own actions, so enabling
 * or disabling one instance leaves the others as they are.
 */
using UnityEngine.InputSystem;

public class InputMaster
{
    private readonly InputActionMap m_new_player = new InputActionMap("new_player");
    private readonly InputActionMap m_UIMenus = new InputActionMap("UIMenus");
    private readonly InputActionMap m_Configuration = new InputActionMap("Configuration");
    private readonly InputActionMap m_Dialoge = new InputActionMap("Dialoge");

    public InputMaster()
    {
        // PassThrough, so releasing the last arrow still performs with (0, 0) and stops the player.
        m_new_player.AddAction("Movement", InputActionType.PassThrough).AddCompositeBinding("2DVector")
            .With("Up", "<Keyboard>/upArrow")
            .With("Down", "<Keyboard>/downArrow")
            .With("Left", "<Keyboard>/leftArrow")
            .With("Right", "<Keyboard>/rightArrow");
        m_new_player.AddAction("Menu", InputActionType.Button, "<Keyboard>/escape");
        m_new_player.AddAction("Aceptar", InputActionType.Button, "<Keyboard>/z");
        m_new_player.AddAction("Pausa", InputActionType.Button, "<Keyboard>/p");

        InputAction select = m_UIMenus.AddAction("Select", InputActionType.Button);
        select.AddBinding("<Keyboard>/upArrow");
        select.AddBinding("<Keyboard>/downArrow");
        select.AddBinding("<Keyboard>/leftArrow");
        select.AddBinding("<Keyboard>/rightArrow");
        m_UIMenus.AddAction("Menu", InputActionType.Button, "<Keyboard>/escape");
        m_UIMenus.AddAction("Back", InputActionType.Button, "<Keyboard>/x");
        m_UIMenus.AddAction("Accept", InputActionType.Button, "<Keyboard>/z");

        m_Dialoge.AddAction("AceptarAcelerar", InputActionType.Button, "<Keyboard>/z");
        m_Dialoge.AddAction("All_dialoge", InputActionType.Button, "<Keyboard>/x");
        m_Dialoge.AddAction("Restart__dialoge", InputActionType.Button, "<Keyboard>/r");
    }

    public void Enable()
    {
        m_new_player.Enable();
        m_UIMenus.Enable();
        m_Configuration.Enable();
        m_Dialoge.Enable();
    }

    public void Disable()
    {
        m_new_player.Disable();
        m_UIMenus.Disable();
        m_Configuration.Disable();
        m_Dialoge.Disable();
    }

    public New_playerActions new_player => new New_playerActions(m_new_player);
    public UIMenusActions UIMenus => new UIMenusActions(m_UIMenus);
    public ConfigurationActions Configuration => new ConfigurationActions(m_Configuration);
    public DialogeActions Dialoge => new DialogeActions(m_Dialoge);

    public struct New_playerActions
    {
        private readonly InputActionMap m_Map;
        public New_playerActions(InputActionMap map) { m_Map = map; }
        public InputAction Movement => m_Map["Movement"];
        public InputAction Menu => m_Map["Menu"];
        public InputAction Aceptar => m_Map["Aceptar"];
        public InputAction Pausa => m_Map["Pausa"];
        public void Enable() { m_Map.Enable(); }
        public void Disable() { m_Map.Disable(); }
    }

    public struct UIMenusActions
    {
        private readonly InputActionMap m_Map;
        public UIMenusActions(InputActionMap map) { m_Map = map; }
        public InputAction Select => m_Map["Select"];
        public InputAction Menu => m_Map["Menu"];
        public InputAction Back => m_Map["Back"];
        public InputAction Accept => m_Map["Accept"];
        public void Enable() { m_Map.Enable(); }
        public void Disable() { m_Map.Disable(); }
    }

    public struct ConfigurationActions
    {
        private readonly InputActionMap m_Map;
        public ConfigurationActions(InputActionMap map) { m_Map = map; }
        public void Enable() { m_Map.Enable(); }
        public void Disable() { m_Map.Disable(); }
    }

    public struct DialogeActions
    {
        private readonly InputActionMap m_Map;
        public DialogeActions(InputActionMap map) { m_Map = map; }
        public InputAction AceptarAcelerar => m_Map["AceptarAcelerar"];
        public InputAction All_dialoge => m_Map["All_dialoge"];
        public InputAction Restart__dialoge => m_Map["Restart__dialoge"];
        public void Enable() { m_Map.Enable(); }
        public void Disable() { m_Map.Disable(); }
    }
}
