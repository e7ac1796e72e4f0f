/*
 * Runs the main menu: it sets the locale to English, plays a sound each time the Select action
 * starts, and gives buttons handlers to quit, start a new game or play a refusal sound. Each sound
 * is a prefab that is created and then destroyed after one second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;

public class Menu_juego : MonoBehaviour
{
    private InputMaster controls;

    [SerializeField]
    [Header("Sonidos")]
    private GameObject aceptar;

    [SerializeField]
    private GameObject negado;

    [SerializeField]
    private GameObject selector_normal;

    [SerializeField]
    private UnityEngine.Localization.Locale english;

    private void OnEnable()
    {
        controls.Enable();

    }
    private void OnDisable()
    {
        controls.Disable();

    }

    /// <summary>
    /// Awake runs before OnEnable, so controls already exist when OnEnable enables them.
    /// </summary>
    private void Awake()
    {
        controls = new InputMaster();
        controls.UIMenus.Select.started += _ => Move();
       UnityEngine.Localization.Settings.LocalizationSettings.SelectedLocale = english;


    }

    private void Move()
    {

        Sonido(selector_normal, Vector3.zero);
    }
    public void Quit_Option()
    {
        Application.Quit();
    }
    public void newgame()
    {
        Sonido(aceptar, Vector3.zero);
        // Loads scene index 1 at once, while the accept sound is still playing.
        SceneManager.LoadScene(1);
    }

    public void negado_button()
    {
        Sonido(negado, Vector3.zero);
    }
    public void Sonido(GameObject prefab, Vector3 position, float duration = 1)
    {
        GameObject clone = Instantiate(prefab, position, Quaternion.identity);
        // The clone is parented to this object's parent, not to the menu object itself.
        clone.transform.parent = this.transform.parent;
        StartCoroutine(EliminateClone(clone));

    }


    private IEnumerator EliminateClone(GameObject clone)
    {
        // Real time is used, so the clone is still removed when Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(1);
        Destroy(clone);
    }
}
