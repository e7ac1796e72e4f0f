using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Time_and_Transition : MonoBehaviour
{
    private Player player;
    public bool transitionwait;

    private void Start() 
    {
        player = gameObject.GetComponent<Player>();
    }
    public IEnumerator TransicionIn()
    {
        transitionwait = true;
        player.Getpaneltransicion().SetActive(true);

        player.Gettransitionanim().Play("transition_in");//animacion de la transision de el menu

        yield return new WaitForSecondsRealtime(.5f);//espera medio segundo antes de hacer la negra pantalla

        player.Getpanelprincipal().SetActive(true);
        player.GetpanelInventario().SetActive(false);
        player.Getpanelsalida().SetActive(false);
        player.Getselector_principal().Devolverselectorinicio();// inicia la posicion de el selector en principal
        player.Getselector_principal().setfocus(true);
        player.Getpaneltransicion().SetActive(false);

        transitionwait = false;
        //logica de time and space
        player.ChangeGameRuningState();


    }

    public IEnumerator TransicionOut()
    {
        transitionwait = true;
        player.Getpaneltransicion().SetActive(true);
        //logica de time and space
        player.ChangeGameRuningState();


        player.Getpanelprincipal().SetActive(false);

        player.GetpanelInventario().SetActive(false);

        player.Getpanelsalida().SetActive(false);

        player.Getselector_principal().setfocus(false);

        //animacion de transicion
        player.Gettransitionanim().Play("transition_out");

        // espera un ratito


        yield return new WaitForSecondsRealtime(.25f);

        player.GetMenu().SetActive(false);

        transitionwait = false;
    }

    public IEnumerator TransicionInPortal(string escena, Vector3 posicion)
    {
        transitionwait = true;

        player.Getpanelprincipal().SetActive(false);
        player.GetpanelInventario().SetActive(false);
        player.Getpanelsalida().SetActive(false);

        player.Getpaneltransicion().SetActive(true);

        player.GetMenu().GetComponent<AudioSource>().enabled =  false;
        player.GetMenu().SetActive(true);
        //animacion de transicion
        player.Gettransitionanim().Play("transition_in");
        //espera un ratito
        yield return new WaitForSecondsRealtime(.5f);
        //carga la escena y pone al player en su posicion inicial
        SceneManager.LoadScene(escena);
        player.transform.position = posicion;
        //animacion de transicion para terminar

        player.Gettransitionanim().Play("transition_out");

        // espera un ratito

        yield return new WaitForSecondsRealtime(.25f);

        player.GetMenu().SetActive(false);

        
        transitionwait = false;
        player.GetMenu().GetComponent<AudioSource>().enabled =  true;

    }

    public bool Gettransitionwait()
    {
        return transitionwait;
    }
    
}
