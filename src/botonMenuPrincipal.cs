/*
 * Main menu controller. On start it activates the Google Play Games platform and, if the local
 * user is not signed in, tries to sign them in and logs the result. Escape quits and signs out.
 * The Play button shows a loading text, plays a click sound and loads the "main" scene two seconds
 * later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class botonMenuPrincipal : MonoBehaviour {

	public AudioSource sonidoBoton;
    public Text loading;
    private bool limitaTouch = true;

    #region main methods
	void Start () {

		//Config para google play
		GooglePlayGames.PlayGamesPlatform.Activate();
		
		//Proceso de login
		if(!Social.localUser.authenticated)
		{ 
			Social.localUser.Authenticate((bool success)=>{
				if(success)
				{
					Debug.Log("success log in");
				}
				else{
					Debug.Log("falied log in");
				}
			});
		}
	}
	

	void Update () {

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
			((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut();
		}


	}
    #endregion
    #region presentation methods
    public void botonPlay()
    {
        // limitaTouch lets only the first press start loading; any later presses are ignored.
        if (limitaTouch)
        {
            StartCoroutine("cargarJuego");
            limitaTouch = false;
        }
    }
    #endregion
    #region main coroutines
    IEnumerator cargarJuego()
    {
        loading.text = "Loading...";
        sonidoBoton.Play();
        yield return new WaitForSeconds(2f);
        Application.LoadLevel("main");
    }
    #endregion

}
