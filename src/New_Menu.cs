/*
 * Drives a slide-in pause menu: input actions from an InputMaster call the close, back and sound
 * methods, and UI buttons call Inventario, Mazos and Options to open or close one centre panel.
 * Every transition first deactivates the selector, whose EventSystem handles UI navigation, then
 * tweens panels with LeanTween, and a completion callback restores panel visibility and focus
 * flags. Centre panels rest at local Y -455 when hidden and 0 when shown, except panel_controles,
 * which hides at 455. The three focus flags record which centre panel is open, and each callback
 * clears the other two, so at most one is true.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Unity runs Awake before OnEnable on the same object, so Controls already exists when OnEnable
/// enables it.
/// </summary>
public class New_Menu : MonoBehaviour
{
    private InputMaster controls;
    [Header("Paneles")]
    [SerializeField] private GameObject menu_new;
    [SerializeField] private GameObject selector;
    [SerializeField] private GameObject panel_izquierda;
    [SerializeField] private GameObject panel_derecha;
    [SerializeField] private GameObject panel_options;
    [SerializeField] private GameObject panel_Inventario;
    [SerializeField] private GameObject panel_mazos;
    [SerializeField] private GameObject panel_controles;
    [Header("botones")]
    [SerializeField] private GameObject boton_inventario;
    [SerializeField] private GameObject boton_mazos;
    [SerializeField] private GameObject boton_opciones;
    [SerializeField] private GameObject boton_salir;
    [SerializeField] private GameObject boton_controles;
    [Header("sonidos")]
    [SerializeField] private Sonidos sonidos_manager;
    [SerializeField] private GameObject selector_normal;
    [SerializeField] private GameObject aceptar;
    [SerializeField] private GameObject negado;
    /// <summary>
    /// True while the options panel is open, so the next Options call slides it out instead of in.
    /// </summary>
    private bool focus_option;
    private bool focus_inventario;
    private bool focus_mazos;

    public GameObject Boton_inventario { get => boton_inventario; set => boton_inventario = value; }
    public InputMaster Controls { get => controls; set => controls = value; }

    private void OnEnable()
    {
        Controls.Enable();
    }

    void Awake()
    {
        Controls = new InputMaster();

        // Menu closes the whole menu and Back closes only the centre panels; Select and Accept
        // only play sounds and leave navigation to the EventSystem.
        Controls.UIMenus.Menu.performed += _ => Salir_Menu();
        Controls.UIMenus.Back.performed += _ => Ventana_Medio_Back();
        Controls.UIMenus.Select.performed += _ => sonido_movimiento();
        Controls.UIMenus.Accept.performed += _ => sonido_aceptar();
    }

    private void sonido_movimiento()
    {
        sonidos_manager.Sonido(selector_normal, Vector3.zero, 1f);
    }

    private void sonido_aceptar()
    {
        sonidos_manager.Sonido(aceptar, Vector3.zero, 1f);
    }

    public void Ventana_Config_Controles()
    {
        // Menu input is off for the 0.25 s slide and comes back on in conf_controles_fin, so Menu
        // or Back can't start a competing tween mid-slide.
        Controls.Disable();
        // Clearing the selection first makes the following call apply even when boton_opciones is
        // already selected.
        EventSystem.current.SetSelectedGameObject(null);
        EventSystem.current.SetSelectedGameObject(boton_opciones);
        panel_controles.SetActive(true);
        selector.SetActive(false);
        LeanTween.moveLocalY(panel_options, -455, 0.25f);
        LeanTween.moveLocalY(panel_Inventario, -455, 0.25f);
        LeanTween.moveLocalY(panel_mazos, -455, 0.25f);
        LeanTween.moveLocalY(panel_controles, 0f, 0.25f).setOnComplete(conf_controles_fin);
    }

    /// <summary>
    /// Leaves panel_controles active and sets every focus flag to false, so the next Inventario,
    /// Mazos or Options call slides its panel in rather than out.
    /// </summary>
    private void conf_controles_fin()
    {
        Controls.Enable();
        focus_option = false;
        focus_inventario = false;
        focus_mazos = false;
        panel_Inventario.SetActive(false);
        panel_mazos.SetActive(false);
        panel_options.SetActive(false);
        selector.SetActive(true);
    }

    private void Salir_Menu()
    {
        // Input stays disabled after the slide; terminado gives control to
        // Player.instancia.Controls, and only OnEnable turns this menu's input back on.
        Controls.Disable();
        selector.SetActive(false);
        LeanTween.moveLocalY(panel_options, -455, 0.25f);
        LeanTween.moveLocalY(panel_Inventario, -455, 0.25f);
        LeanTween.moveLocalY(panel_mazos, -455, 0.25f);
        // The side panels slide out in opposite X directions while panel_controles leaves upward
        // and the other centre panels leave downward, all over 0.25 s.
        LeanTween.moveLocalX(panel_izquierda, 500, 0.25f);
        LeanTween.moveLocalY(panel_controles, 455, 0.25f);
        LeanTween.moveLocalX(panel_derecha, -500, 0.25f).setOnComplete(terminado);
    }

    /// <summary>
    /// Plays the refusal sound and hides every centre panel but keeps the side panels, unlike
    /// Salir_Menu; input stays enabled during this tween.
    /// </summary>
    private void Ventana_Medio_Back()
    {
        selector.SetActive(false);
        sonidos_manager.Sonido(negado, Vector3.zero, 1f);
        LeanTween.moveLocalY(panel_options, -455, 0.25f);
        LeanTween.moveLocalY(panel_Inventario, -455, 0.25f);
        LeanTween.moveLocalY(panel_controles, 455, 0.25f);
        LeanTween.moveLocalY(panel_mazos, -455, 0.25f).setOnComplete(Back);
    }
    public void Inventario()
    {
        selector.SetActive(false);
        // The panel is activated before either tween so it stays visible while sliding in or out.
        panel_Inventario.SetActive(true);
        // Acts as a toggle: with focus_inventario true the panel slides back to -455, and
        // active_inventario then deactivates it and clears the flag. For example, the first call
        // opens it and sets the flag true, and a second call closes it and sets the flag false.
        if (focus_inventario)
        {
            LeanTween.moveLocalY(panel_Inventario, -455, 0.25f).setOnComplete(active_inventario);
        }
        else
        {
            LeanTween.moveLocalY(panel_options, -455, 0.25f);
            LeanTween.moveLocalY(panel_mazos, -455, 0.25f);
            LeanTween.moveLocalY(panel_controles, 455, 0.25f);
            LeanTween.moveLocalY(panel_Inventario, 0, 0.25f).setOnComplete(active_inventario);
        }
    }
    public void Mazos()
    {
        selector.SetActive(false);
        panel_mazos.SetActive(true);
        if (focus_mazos)
        {
            LeanTween.moveLocalY(panel_mazos, -455, 0.25f).setOnComplete(active_mazos);
        }
        else
        {
            LeanTween.moveLocalY(panel_options, -455, 0.25f);
            LeanTween.moveLocalY(panel_Inventario, -455, 0.25f);
            LeanTween.moveLocalY(panel_controles, 455, 0.25f);
            LeanTween.moveLocalY(panel_mazos, 0, 0.25f).setOnComplete(active_mazos);
        }
    }
    public void Options()
    {
        selector.SetActive(false);
        panel_options.SetActive(true);
        if (focus_option)
        {
            LeanTween.moveLocalY(panel_options, -455, 0.25f).setOnComplete(active_option);
        }
        else
        {
            LeanTween.moveLocalY(panel_Inventario, -455, 0.25f);
            LeanTween.moveLocalY(panel_mazos, -455, 0.25f);
            LeanTween.moveLocalY(panel_controles, 455, 0.25f);
            LeanTween.moveLocalY(panel_options, 0, 0.25f).setOnComplete(active_option);
        }
    }

    /// <summary>
    /// Runs when the right panel finishes leaving: gives input back to the player, resets every
    /// panel and flag, and deactivates menu_new, so reopening starts with no panel focused.
    /// </summary>
    private void terminado()
    {
        Player.instancia.Controls.Enable();
        panel_Inventario.SetActive(false);
        panel_mazos.SetActive(false);
        panel_options.SetActive(false);
        panel_controles.SetActive(false);
        focus_option = false;
        focus_inventario = false;
        focus_mazos = false;
        menu_new.SetActive(false);
    }

    /// <summary>
    /// Reads focus_option before flipping it, so a panel that was open ends inactive and a closed
    /// one ends active.
    /// </summary>
    private void active_option()
    {
        if (focus_option)
        {
            panel_options.SetActive(false);
        }
        else
        {
            panel_options.SetActive(true);
        }
        panel_Inventario.SetActive(false);
        panel_mazos.SetActive(false);
        panel_controles.SetActive(false);
        // The selector carries the EventSystem, so setting firstSelectedGameObject before
        // reactivating it puts initial focus on this panel's button.
        selector.GetComponent<EventSystem>().firstSelectedGameObject = boton_opciones;
        selector.SetActive(true);
        focus_option = !focus_option;
        focus_inventario = false;
        focus_mazos = false;
    }

    private void active_inventario()
    {
        if (focus_inventario)
        {
            panel_Inventario.SetActive(false);
        }
        else
        {
            panel_Inventario.SetActive(true);
        }
        panel_mazos.SetActive(false);
        panel_options.SetActive(false);
        panel_controles.SetActive(false);
        selector.GetComponent<EventSystem>().firstSelectedGameObject = boton_inventario;
        selector.SetActive(true);
        focus_inventario = !focus_inventario;
        focus_option = false;
        focus_mazos = false;
    }

    private void active_mazos()
    {
        if (focus_mazos)
        {
            panel_mazos.SetActive(false);
        }
        else
        {
            panel_mazos.SetActive(true);
        }
        panel_options.SetActive(false);
        panel_Inventario.SetActive(false);
        panel_controles.SetActive(false);
        selector.GetComponent<EventSystem>().firstSelectedGameObject = boton_mazos;
        selector.SetActive(true);
        focus_mazos = !focus_mazos;
        focus_inventario = false;
        focus_option = false;
    }

    /// <summary>
    /// Runs after Ventana_Medio_Back's tweens: clears all focus so any panel button opens its
    /// panel, and reactivates the selector for navigation.
    /// </summary>
    private void Back()
    {
        focus_option = false;
        focus_inventario = false;
        focus_mazos = false;
        panel_controles.SetActive(false);
        selector.SetActive(true);
        panel_options.SetActive(false);
        panel_Inventario.SetActive(false);
        panel_mazos.SetActive(false);
    }
}
