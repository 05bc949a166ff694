/*
 * Makes eight star objects twinkle one at a time, picked at random. Start caches each star's
 * Animator and then launches an endless coroutine. Each pass of that coroutine picks one star,
 * turns its "titila" bool on and then off, and pauses 0.8 seconds before the next pick.
 */
using UnityEngine;
using System.Collections;

public class AIEstrellasCama : MonoBehaviour {

	public GameObject estrella1;
	public GameObject estrella2;
	public GameObject estrella3;
	public GameObject estrella4;
	public GameObject estrella5;
	public GameObject estrella6;
	public GameObject estrella7;
	public GameObject estrella8;

	/// <summary>
	/// Cached in Start so the coroutine does not look up components on every pulse. All eight star
	/// fields must be assigned, or Start throws before the coroutine is launched.
	/// </summary>
	private Animator estrella1Anim;
	private Animator estrella2Anim;
	private Animator estrella3Anim;
	private Animator estrella4Anim;
	private Animator estrella5Anim;
	private Animator estrella6Anim;
	private Animator estrella7Anim;
	private Animator estrella8Anim;

	/// <summary>
	/// Holds the last star index the coroutine drew. It is public, so it shows in the Inspector,
	/// and it is overwritten on every pass.
	/// </summary>
	public int randomEstrellas;

	void Start () {
		estrella1Anim = estrella1.GetComponent<Animator> ();
		estrella2Anim = estrella2.GetComponent<Animator> ();
		estrella3Anim = estrella3.GetComponent<Animator> ();
		estrella4Anim = estrella4.GetComponent<Animator> ();
		estrella5Anim = estrella5.GetComponent<Animator> ();
		estrella6Anim = estrella6.GetComponent<Animator> ();
		estrella7Anim = estrella7.GetComponent<Animator> ();
		estrella8Anim = estrella8.GetComponent<Animator> ();

		StartCoroutine ("animacionEstrellas");
	}
	
	void Update () {

	}

	IEnumerator animacionEstrellas(){
		while (true) {
			// Integer Random.Range excludes its upper bound, so this yields 1 through 8, one value
			// per star. For example, a draw of 5 pulses estrella5.
			randomEstrellas = Random.Range(1,9);

			if (randomEstrellas == 1) {
				estrella1Anim.SetBool ("titila", true);
				// The bool stays true only across this very short wait and is then cleared, so
				// each pick gives one brief pulse rather than a held state.
				yield return new WaitForSeconds (0.001f);
				estrella1Anim.SetBool ("titila", false);
			} else if (randomEstrellas == 2) {
				estrella2Anim.SetBool ("titila", true);
				yield return new WaitForSeconds (0.001f);
				estrella2Anim.SetBool ("titila", false);
			} else if (randomEstrellas == 3) {
				estrella3Anim.SetBool ("titila", true);
				yield return new WaitForSeconds (0.001f);
				estrella3Anim.SetBool ("titila", false);
			} else if (randomEstrellas == 4) {
				estrella4Anim.SetBool ("titila", true);
				yield return new WaitForSeconds (0.001f);
				estrella4Anim.SetBool ("titila", false);
			} else if (randomEstrellas == 5) {
				estrella5Anim.SetBool ("titila", true);
				yield return new WaitForSeconds (0.001f);
				estrella5Anim.SetBool ("titila", false);
			} else if (randomEstrellas == 6) {
				estrella6Anim.SetBool ("titila", true);
				yield return new WaitForSeconds (0.001f);
				estrella6Anim.SetBool ("titila", false);
			} else if (randomEstrellas == 7) {
				estrella7Anim.SetBool ("titila", true);
				yield return new WaitForSeconds (0.001f);
				estrella7Anim.SetBool ("titila", false);
			} else if (randomEstrellas == 8) {
				estrella8Anim.SetBool ("titila", true);
				yield return new WaitForSeconds (0.001f);
				estrella8Anim.SetBool ("titila", false);
			}

			// Fixed gap between pulses: about one twinkle every 0.8 seconds, and never two stars
			// at once.
			yield return new WaitForSeconds (0.8f);
		}
	}
}
