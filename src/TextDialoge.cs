/*
 * Types dialogue lines into a TMP text one character at a time and animates them. Firsttext picks
 * the entry list that matches the selected locale and calls Next. Next loads the entry at
 * Systemtext.Index (portrait, frames, name, clip and speed) and starts the DisplayText coroutine.
 * Holding accept shortens the per-character delay, and once a line is finished the same input
 * advances Index or closes the panel; other inputs show the whole line or retype it. Update
 * restyles the text and shifts its glyph vertices each frame according to the entry's Typetext.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.Localization;
using UnityEngine.Localization.Settings;

public class TextDialoge : MonoBehaviour
{
    private TMP_Text textMesh;
    private Mesh mesh;
    private Vector3[] vertices;
    private string CurrentText;
    private Typetext type_text;

    [SerializeField] AnimationCurve curva;
    [SerializeField] AnimationCurve curva2;
    [SerializeField] componente_texto systemtext;
    [SerializeField] GameObject prefab_sound;
    [SerializeField] Sonidos sonido;

    [SerializeField] GameObject pantalla_texto;
    [SerializeField] RawImage marco, marco_name;
    [SerializeField] Image portrait;
    [SerializeField] TMP_Text nombre;

    public componente_texto Systemtext { get => systemtext; set => systemtext = value; }
    public GameObject Pantalla_texto { get => pantalla_texto; set => pantalla_texto = value; }

    /// <summary>
    /// Seconds waited per revealed character; DisplayText resets it to veloityorigin, and the
    /// accept input lowers it while held.
    /// </summary>
    float velocity;
    /// <summary>
    /// True once the whole line is shown; only then does the accept input advance or close.
    /// </summary>
    bool finish;
    float veloityorigin;
    /// <summary>
    /// Set only in Firsttext, so Firsttext must run before Next or the restart input indexes into
    /// it.
    /// </summary>
    List<Texto_SO> Textos;

    //controls
    InputMaster controls;

    //localization
    [SerializeField] Locale spanish;
    [SerializeField] Locale english;


    private void OnEnable()
    {
        controls.Enable();
    }
       

    private void Awake()
    {
        controls = new InputMaster();
        controls.Dialoge.AceptarAcelerar.started += _ => Button_AceptarAcelerar();
        controls.Dialoge.AceptarAcelerar.canceled += _ => velocity = veloityorigin;
        controls.Dialoge.All_dialoge.performed += _ => AllDialoge();
        controls.Dialoge.Restart__dialoge.performed += _ => Re_Start(Textos[Systemtext.Index].Texto);
    }

    private void Start()
    {
        textMesh = GetComponent<TMP_Text>();
    }

  
    public void Re_Start(string text)
    {
        textMesh.text = text;
        finish = false;
        StopAllCoroutines();
        Show(textMesh.text);
    }

    /// <summary>
    /// Fetches the TMP_Text again because this may run before Start. If the locale is neither
    /// spanish nor english, Textos keeps its previous list.
    /// </summary>
    public void Firsttext(componente_texto texto_objeto)
    {
        textMesh = GetComponent<TMP_Text>();
        textMesh.text = "";
        Systemtext = texto_objeto;
        if (LocalizationSettings.SelectedLocale == spanish)
        {
            Textos = Systemtext.Textos;
        }
        else if(LocalizationSettings.SelectedLocale == english)
        {
            Textos = Systemtext.Textos_en;
        }
        finish = false;
        Next();
    }

    public void Next()
    {
        CurrentText = Textos[Systemtext.Index].Texto;
        type_text = Textos[Systemtext.Index].Tipo_text;
        textMesh.fontStyle = FontStyles.Normal;
        marco.texture = Textos[Systemtext.Index].Marco;
        marco_name.texture = Textos[Systemtext.Index].Marco_nombre;
        portrait.sprite = Textos[Systemtext.Index].Personaje;
        nombre.text = Textos[Systemtext.Index].Nombre;
        prefab_sound.GetComponent<AudioSource>().clip = Textos[Systemtext.Index].Audio;

        // Maps the entry's speed, by enum name, to a per-character delay: Fast 0.03 s, Normal 0.05
        // s, Slow 0.07 s.
        if (Textos[Systemtext.Index].Velocity.ToString() == "Fast")
        {
            veloityorigin = 0.03f;
        }
        else if (Textos[Systemtext.Index].Velocity.ToString() == "Normal")
        {
            veloityorigin = 0.05f;
        }
        else if (Textos[Systemtext.Index].Velocity.ToString() == "Slow")
        {
            veloityorigin = 0.07f;
        }

        Show(CurrentText);

    }

    private void AllDialoge()
    {

        // Stopping the coroutine also skips its automatic advance on Pass entries; finish lets the
        // next accept press move on.
        StopAllCoroutines();
        textMesh.text = CurrentText;
        finish = true;
    }

    private void Button_AceptarAcelerar()
    {

        // Lowers the delay by 0.02 s while held, so Normal 0.05 s becomes 0.03 s; DisplayText
        // rereads velocity before each wait, so the change takes effect mid-line.
        velocity = veloityorigin - 0.02f;
        if (finish)
        {

            // indexMayor is true on the last entry and rewinds Index to 0; in that case the
            // dialogue controls are disabled and the panel is closed.
            if (!Systemtext.indexMayor(Textos))
            {
                finish = false;
                Systemtext.Index++;
                Next();

                return;
            }
            else
            {
                controls.Disable();
                Cerrar();
            }

        }
    }
    void Update()
    {
        textMesh.fontSize = 32;
      
        if (type_text != Typetext.none)
        {
            if (type_text == Typetext.Shy)
            {
                textMesh.fontStyle = FontStyles.LowerCase;
                textMesh.fontSize = 22;
            }
            else if (type_text == Typetext.Shout)
            {
                textMesh.fontStyle = FontStyles.UpperCase;

            }
            else
            {
                // Rebuilding the mesh each frame starts from unshifted vertices, so the offsets
                // below do not pile up across frames.
                textMesh.ForceMeshUpdate();
                mesh = textMesh.mesh;
                vertices = mesh.vertices;

                if (type_text == Typetext.Angry)
                {
                    textMesh.fontStyle = FontStyles.UpperCase;
                }

                // Each visible character is a quad of four vertices starting at vertexIndex; all
                // four get the same offset, so the glyph moves without distorting. Adding i to the
                // time gives each character a different phase.
                for (int i = 0; i < textMesh.textInfo.characterCount; i++)
                {
                    int index = textMesh.textInfo.characterInfo[i].vertexIndex;
                    Vector3 OFFSET = Vector3.zero;

                    if (type_text == Typetext.Scare)
                    {
                        OFFSET = Random(Time.time + i);
                    }
                    else if (type_text == Typetext.none)
                    {
                        OFFSET = Wobble(Time.time + i);

                    }
                    else if (type_text == Typetext.Horizontal)
                    {

                        OFFSET = Horizontal(Time.time + i);

                    }
                    else if (type_text == Typetext.happy)
                    {
                        OFFSET = Vertical(Time.time + i);
                    }
                    else if (type_text == Typetext.Angry)
                    {
                        OFFSET = Random2(Time.time + i);
                    }

                    vertices[index] += OFFSET;
                    vertices[index + 1] += OFFSET;
                    vertices[index + 2] += OFFSET;
                    vertices[index + 3] += OFFSET;
                }

                mesh.vertices = vertices;
                textMesh.canvasRenderer.SetMesh(mesh);
            }

        }
    }

    public void Show(string text)
    {
        CurrentText = text;
        StartCoroutine(DisplayText());
    }

    /// <summary>
    /// alphaIndex counts the characters consumed so far. Characters from '&lt;' to '&gt;' set
    /// waittext and are passed over without a wait or a sound, so rich-text tags appear at once
    /// rather than being typed.
    /// </summary>
    IEnumerator DisplayText()
    {
        textMesh.text = "";
        string originaltext = CurrentText;

        int alphaIndex = 0;
        bool waittext = false;
        velocity = veloityorigin;

   

        foreach (var c in CurrentText.ToCharArray())
        {
            alphaIndex++;

            if (c.Equals('<'))
            {
                waittext = true;
            }

            if (c.Equals('>'))
            {
                waittext = false;
            }

            if (!waittext)
            {
                // Shows the first alphaIndex characters and makes the rest transparent while
                // keeping the layout: for "Hola" at alphaIndex 2 the text becomes
                // "Ho<color=#00000000>la".
                textMesh.text = originaltext.Insert(alphaIndex, "<color=#00000000>");

                sonidos(velocity);

                yield return new WaitForSecondsRealtime(velocity);

            }

            // On the last character the line counts as finished. Because of the &&, indexMayor,
            // which can rewind Index, is only called for Pass entries, and those then advance
            // without input.
            if (alphaIndex == CurrentText.Length)
            {
                finish = true;
                if (Textos[Systemtext.Index].Pass && !Systemtext.indexMayor(Textos))
                {
                    finish = false;
                    Systemtext.Index++;
                    Next();
                }

            }


        }

        yield return null;
    }
    private void Cerrar()
    {
        textMesh.text = "";
        Pantalla_texto.SetActive(false);
        Player.instancia.Controls.Enable();
    }
    private void sonidos(float duration)
    {

        sonido.Sonido(prefab_sound, this.gameObject.transform.position, duration);
    }

    /// <summary>
    /// Offset functions used by Update: sine and cosine give up to 1 unit of motion per axis, and
    /// the curve-based ones sample the inspector curves at scaled times.
    /// </summary>
    Vector2 Wobble(float time)
    {
        return new Vector2(Mathf.Sin(time * 3.3f), Mathf.Cos(time * 2.5f));
    }

    Vector2 Vertical(float time)
    {
        return new Vector2(0, Mathf.Sin(time * 3.3f));
    }

    Vector2 Horizontal(float time)
    {
        return new Vector2(Mathf.Cos(time * 2.5f), 0);
    }

    Vector2 Random(float time)
    {
        return new Vector2(curva.Evaluate(time * 3.3f), curva.Evaluate(time * 2.2f));
    }

    Vector2 Random2(float time)
    {
        return new Vector2(curva2.Evaluate(time * 3.3f), curva.Evaluate(time * 2.2f));
    }

}
