/*
 * Relays the ship's trigger events to a personajeAI. It sets the "explota" animation on touching
 * the object named "suelo" or anything tagged "obstaculo". Each frame it tilts the ship according
 * to personaje.getRotacion().
 */
using UnityEngine;

public class colisionPersonajeAI : MonoBehaviour {

	public personajeAI personaje;
	private Animator animacionPersonaje;

	void Start () {
		animacionPersonaje = GetComponent<Animator>();
	}

	void OnTriggerExit2D(Collider2D colision){
		personaje.saleColision (colision);
	}

	void OnTriggerStay2D(Collider2D colision){
	}

	void OnTriggerEnter2D(Collider2D colision){

        if (colision.gameObject.tag == "sheep") {
			//El obejto es la oveja.
			personaje.sheepColision();
		}

		personaje.entraColision (colision);

		if (colision.gameObject.name == "suelo" || colision.gameObject.tag == "obstaculo"){

			animacionPersonaje.SetBool("explota",true);
		}
	}

	void Update () {

		//Para ir girando la nave.
		if(personaje.getRotacion () < 0){
			if(transform.eulerAngles.z > 4f){
				// Turns at 50 degrees per second scaled by getRotacion, so -1 gives -50 degrees
				// per second. Turning down stops once z is 4 or lower, and turning up stops once z
				// reaches 28.
				transform.Rotate (0f, 0f, 50f *Time.deltaTime*personaje.getRotacion ());
			}
		}

		if(personaje.getRotacion () > 0){
			if(transform.eulerAngles.z <28f){
				transform.Rotate (0f,0f, 50f *Time.deltaTime*personaje.getRotacion());
			}
		}
	}
 
    
}
