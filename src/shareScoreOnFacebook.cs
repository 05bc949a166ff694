/*
 * Shares the player's best score by opening Facebook's feed dialog in the browser. The query
 * string is built from fixed app settings plus a caption that embeds the stored record. Name,
 * caption and description have their spaces encoded.
 */
using UnityEngine;

public class shareScoreOnFacebook : MonoBehaviour {

	private AudioSource boton;

    private string 	AppID       = "YOUR_FACEBOOK_APP_ID";
	private string 	Link        = "https://play.google.com/store/apps/details?id=com.example.fallingnightmare";  
	private string 	Picture     = "https://images.example/record.png"; 
	private string 	Name        = "My Record";
	private string 	Caption     = " ";
	private string 	Description = "Play Falling Nightmare.";

	void Start(){
	}

	public void ShareScoreOnFB(){
		
		// The caption is rebuilt on each call, so it always carries the current "recordMaximo"
		// value, which is 0 if the key has never been set.
		Caption = "My record in Falling Nigthmare is: " + PlayerPrefs.GetInt ("recordMaximo") + " M ";
		
		Application.OpenURL (	"https://www.facebook.com/dialog/feed?app_id="
                               + AppID + "&link=" + Link + "&picture=" + Picture 
                               + "&name=" + ReplaceSpace(Name)
                               + "&caption=" + ReplaceSpace(Caption)
                               + "&description=" + ReplaceSpace(Description)
                               + "&redirect_uri=https://facebook.com/");
		
	}
	
	/// <summary>
	/// Only spaces are encoded. For example, "My Record" becomes "My%20Record", while any other
	/// characters pass through unchanged.
	/// </summary>
	private string ReplaceSpace(string val){
		return val.Replace(" ", "%20");
	}
}
