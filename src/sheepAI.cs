/*
 * Handles a sheep pickup. When a Player-tagged collider enters its trigger, the sheep plays one of
 * four sounds, shrinks away and is destroyed. Start builds the four AudioSources that sheepSound
 * picks from, so triggers arriving before Start has run would find them unset.
 */
using UnityEngine;
using System.Collections;

public class sheepAI : MonoBehaviour {
	
	//sounds prefabs
	public AudioClip sound1;
	public AudioClip sound2;
	public AudioClip sound3;
	public AudioClip sound4;
	
	//sounds
	public AudioSource sheepSound1;
	public AudioSource sheepSound2;
	public AudioSource sheepSound3;
	public AudioSource sheepSound4;

	private bool soundPlayed;

	public float scaleDownSpeed = 1;

	void Start () {
		
		// New AudioSources are added at runtime and replace whatever was assigned in the
		// inspector. Each gets its clip, has play-on-awake turned off, and is set to half volume
		// below.
		sheepSound1 = gameObject.AddComponent<AudioSource> ();
		sheepSound1.clip = sound1;
		sheepSound1.playOnAwake = false;
		
		sheepSound2 = gameObject.AddComponent<AudioSource> ();
		sheepSound2.clip = sound2;
		sheepSound2.playOnAwake = false;
		
		sheepSound3 = gameObject.AddComponent<AudioSource> ();
		sheepSound3.clip = sound3;
		sheepSound3.playOnAwake = false;
		
		sheepSound4 = gameObject.AddComponent<AudioSource> ();
		sheepSound4.clip = sound4;
		sheepSound4.playOnAwake = false;
		
		sheepSound1.volume = 0.5f;
		sheepSound2.volume = 0.5f;
		sheepSound3.volume = 0.5f;
		sheepSound4.volume = 0.5f;
		
		
	}
	
	void Update () {

	}
	
	void OnTriggerEnter2D(Collider2D colider){
		
		//sheep disappears and plays a sheep sound if player collides with it
		if(colider.gameObject.tag == "Player"){
			
			sheepSound();

			StartCoroutine("scaleDown");
			
		}
		
	}
	
	IEnumerator scaleDown(){
		
		// About every 0.01 seconds, each axis shrinks by scaleDownSpeed × deltaTime. At speed 1, a
		// unit-scale sheep takes about one second. The loop stops once x reaches 0 or below.
		while(transform.localScale.x > 0){
			
			yield return new WaitForSeconds(0.01f);
			
			float step = scaleDownSpeed*Time.deltaTime;
			transform.localScale = new Vector3(transform.localScale.x - step, transform.localScale.y -step , transform.localScale.z - step);
			
		}
		// The delayed destroy leaves time for the pickup sound to finish.
		Destroy(this.gameObject , 1.5f);
		
	}
	
	public void sheepSound(){
		
		// soundPlayed makes repeated triggers play at most one sound.
		if(!soundPlayed){
			
			soundPlayed = true;
			
			// A roll from 0 to 99 gives sounds 1–3 a 30% chance each and sound 4 a 10% chance.
			int randomSound = Random.Range(0 , 100);
			
			if(randomSound < 30){
				
				sheepSound1.Play();
				
			}else if(randomSound >= 30 && randomSound < 60){
				
				sheepSound2.Play();
				
			}else if(randomSound >= 60 && randomSound < 90){
				
				sheepSound3.Play();
				
			}else if(randomSound >= 90){
				
				sheepSound4.Play();
				
			}
			
		}
		
	}
	
}
