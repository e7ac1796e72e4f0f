/*
 * Runs the exit confirmation panel, which has two options: casos 1 at selector y 20 quits the
 * application, and casos 2 at y -20 returns to the main panel. While the panel has focus, the
 * arrow keys move the selector 40 units, Z acts on the choice and X also returns. Returning shows
 * the main panel, gives it focus and hides this one.
 */
using UnityEngine;

public class menu_salida : MonoBehaviour
{
    /// <summary>
    /// Starts on the lower option; Devolverselectorinicio moves the selector back to it when the
    /// main panel opens this one.
    /// </summary>
    private int casos = 2;
    private Player player;
    [SerializeField] private GameObject selector_salir;
    [SerializeField] private GameObject panelprincipal;
    [SerializeField] Sonidos sonido;
    private bool focus;
    private menu_principal_personal  selector_principal;
    // Start is called before the first frame update
    void Start()
    {
        selector_principal = panelprincipal.GetComponent<menu_principal_personal>();
        // The Player sits two levels above the main panel, on the same object the main panel
        // finds.
        player = panelprincipal.transform.parent.parent.gameObject.GetComponent<Player>();

    }

    // Update is called once per frame
    void Update()
    {
        if (focus == true)
        {
            if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow))
            {
                if (Input.GetKeyDown(KeyCode.UpArrow))
                {
                    // The two positions are exactly 20 and -20, 40 apart, so one step covers the
                    // whole range and a second press is refused.
                    if (selector_salir.transform.localPosition.y == 20)
                    {
                        sonido.Sonido(player.Getselector_negado_sonido(), player.transform.position, 1f);
                    }
                    else
                    {
                        selector_salir.transform.localPosition = selector_salir.transform.localPosition + new Vector3(0, 40, 0);
                        sonido.Sonido(player.Getselector_normal_sonido(), player.transform.position, 1f);
                        casos--;
                    }
                }
                else if (Input.GetKeyDown(KeyCode.DownArrow))
                {
                    if (selector_salir.transform.localPosition.y == -20)
                    {
                        sonido.Sonido(player.Getselector_negado_sonido(), player.transform.position, 1f);
                    }
                    else
                    {
                        selector_salir.transform.localPosition = selector_salir.transform.localPosition + new Vector3(0, -40, 0);
                        sonido.Sonido(player.Getselector_normal_sonido(), player.transform.position, 1f);
                        casos++;
                    }
                }
            }

            if (Input.GetKeyDown(KeyCode.Z))
            {
                switch (casos)
                {
                    case 1:

                        // Application.Quit has no effect in the editor, so this option only closes
                        // built players.
                        Application.Quit();
                        break;
                    case 2:
                        sonido.Sonido(player.Getaceptar_sonido(), player.transform.position, 1f);
                        panelprincipal.SetActive(true);
                        focus = false;
                        selector_principal.setfocus(true);
                        gameObject.SetActive(false);
                        break;
                   
                }
            }
            // Same return as option 2, but without a sound.
            if (Input.GetKeyDown(KeyCode.X))
            {
                panelprincipal.SetActive(true);
                focus = false;
                selector_principal.setfocus(true);
                gameObject.SetActive(false);
            }

        }
    }

    /// <summary>
    /// Steps the selector down 40 units until casos reaches 2: from casos 1 it moves once, and from
    /// casos 2 it does not move.
    /// </summary>
    public void Devolverselectorinicio()
    {
        for(int i = casos;i < 2; i++)
        {
            if (i == 2)
            {
                break;
            }
            else
            {
                selector_salir.transform.localPosition = selector_salir.transform.localPosition + new Vector3(0, -40, 0);
                casos++;
            }
        }
    }

    public void setfocus(bool focus)
    {
        this.focus = focus;
    }

    public bool getfocus()
    {
        return focus;
    }
}
