/*
 * Backs the settings panel's controls: each public method maps a small UI index to a screen,
 * audio-mixer, quality, overlay or locale change. Awake builds a reversed copy of
 * Screen.resolutions and shows entry 0, and contador_resolucion then walks that copy one step per
 * button press. Volume methods write fixed values to exposed AudioMixer parameters, and
 * Configurar_Controles passes the controls request to New_Menu.
 */
using DentedPixel;
using System.Xml.Serialization;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class settings : MonoBehaviour
{
    private Resolution[] resoluciones;
    private Resolution[] temp_resoluciones;
    [SerializeField] private AudioMixer mixer;
    [SerializeField] private GameObject gameobject_iluminacion;
    [SerializeField] private GameObject resolution_gameobject;
    [SerializeField] private New_Menu menu;
    private TMP_Text resolution_text;
    private Image iluminacion;
    /// <summary>
    /// Index into resoluciones, starting at 0 to match the text Awake shows; the two change methods
    /// keep it between 0 and resoluciones.Length - 1.
    /// </summary>
    private int contador_resolucion;
    [SerializeField] private Locale spanish;
    [SerializeField] private Locale english;

    private void Awake()
    {
        iluminacion = gameobject_iluminacion.GetComponent<Image>();
        resolution_text = resolution_gameobject.GetComponent<TMP_Text>();
        if (resoluciones == null)
        {
            // resoluciones holds Screen.resolutions in reverse order, so index 0 is its last
            // entry; for three entries A, B, C the array is C, B, A. Reading resoluciones[0]
            // assumes at least one entry.
            temp_resoluciones = Screen.resolutions;
            resoluciones = new Resolution[temp_resoluciones.Length];
            for (int i = 0; i < temp_resoluciones.Length; i++)
            {
                resoluciones[i] = temp_resoluciones[temp_resoluciones.Length - 1 - i];
            }
            resolution_text.text = resoluciones[0].width.ToString() + "X" + resoluciones[0].height.ToString();
        }
    }
    public void Configurar_Controles()
    {
        menu.Ventana_Config_Controles();
    }

    /// <summary>
    /// Moves toward index 0 and does nothing at index 0, passing the current Screen.fullScreen so
    /// changing resolution never switches display mode.
    /// </summary>
    public void Change_Resolution_Up()
    {
        if (contador_resolucion > 0)
        {
            contador_resolucion--;
            Screen.SetResolution(resoluciones[contador_resolucion].width, resoluciones[contador_resolucion].height, Screen.fullScreen);
            resolution_text.text = resoluciones[contador_resolucion].width.ToString() + "X" + resoluciones[contador_resolucion].height.ToString();
        }

    }
    /// <summary>
    /// Moves toward the array's end; with three resolutions, a call at index 2 changes nothing.
    /// </summary>
    public void Change_Resolution_Down()
    {
        if (contador_resolucion < resoluciones.Length - 1)
        {
            contador_resolucion++;
            Screen.SetResolution(resoluciones[contador_resolucion].width, resoluciones[contador_resolucion].height, Screen.fullScreen);
            resolution_text.text = resoluciones[contador_resolucion].width.ToString() + "X" + resoluciones[contador_resolucion].height.ToString();
        }

    }

    public void Change_VentanaCompleta()
    {
        Screen.fullScreen = !Screen.fullScreen;
    }
    /// <summary>
    /// Index 0 to 3 sets the exposed "musica" parameter to 10, 0, -10 or -99, each step lower than
    /// the last; any other index leaves the mixer unchanged. The three volume methods below follow
    /// the same mapping for their own parameters.
    /// </summary>
    public void changevolumen_music(int index)
    {
        if (index == 0)
        {
            mixer.SetFloat("musica", 10f);
        }
        else if (index == 1)
        {
            mixer.SetFloat("musica", 0f);
        }
        else if (index == 2)
        {
            mixer.SetFloat("musica", -10f);
        }
        else if (index == 3)
        {
            mixer.SetFloat("musica", -99f);
        }
    }
    public void changevolumen_sonidos(int index)
    {
        if (index == 0)
        {
            mixer.SetFloat("sonidos", 10f);
        }
        else if (index == 1)
        {
            mixer.SetFloat("sonidos", 0f);
        }
        else if (index == 2)
        {
            mixer.SetFloat("sonidos", -10f);
        }
        else if (index == 3)
        {
            mixer.SetFloat("sonidos", -99f);
        }
    }
    public void changevolumen_dialogos(int index)
    {
        if (index == 0)
        {
            mixer.SetFloat("dialogos", 10f);
        }
        else if (index == 1)
        {
            mixer.SetFloat("dialogos", 0f);
        }
        else if (index == 2)
        {
            mixer.SetFloat("dialogos", -10f);
        }
        else if (index == 3)
        {
            mixer.SetFloat("dialogos", -99f);
        }
    }
    public void changevolumen_master(int index)
    {
        if (index == 0)
        {
            mixer.SetFloat("master", 10f);
        }
        else if (index == 1)
        {
            mixer.SetFloat("master", 0f);
        }
        else if (index == 2)
        {
            mixer.SetFloat("master", -10f);
        }
        else if (index == 3)
        {
            mixer.SetFloat("master", -99f);
        }
    }
    /// <summary>
    /// The index runs opposite to the quality level: 0 selects level 2 and 2 selects level 0; other
    /// indexes change nothing.
    /// </summary>
    public void Calidad(int index)
    {
        if (index == 0)
        {
            QualitySettings.SetQualityLevel(2);
        }
        else if (index == 1)
        {
            QualitySettings.SetQualityLevel(1);
        }
        else if (index == 2)
        {
            QualitySettings.SetQualityLevel(0);
        }
    }
    /// <summary>
    /// Darkens the screen through the black overlay's alpha: index 0 is fully transparent, 1 is
    /// 0.25 and 2 is 0.5.
    /// </summary>
    public void iluminacion_change(int index)
    {
        if (index == 0)
        {
            iluminacion.color = new Color(0, 0, 0, 0);
        }
        else if (index == 1)
        {
            iluminacion.color = new Color(0, 0, 0, 0.25f);
        }
        else if (index == 2)
        {
            iluminacion.color = new Color(0, 0, 0, 0.5f);
        }
    }

    /// <summary>
    /// Index 0 selects the english Locale and 1 the spanish one; any other index keeps the current
    /// locale.
    /// </summary>
    public void Changelanguage(int index)
    {
        if (index == 0)
        {
            LocalizationSettings.SelectedLocale = english;
        }
        else if (index == 1)
        {
            LocalizationSettings.SelectedLocale = spanish;
        }
    }
}
