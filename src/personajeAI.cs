/*
 * Runs the player character through a round. It waits for a first touch or the S key, glides down
 * to a start pivot, then steers sideways by accelerometer tilt or arrow keys while a coroutine
 * counts distance as the score. Start activates Google Play Games, signs in if needed, shows the
 * stored best from PlayerPrefs "recordMaximo" and preloads an interstitial. Collisions reported
 * through entraColision either block movement at walls or start the death coroutine. That
 * coroutine freezes the character, may show an ad, saves a new record, reports the score and opens
 * the menu. The flags inicio (first input seen) and comienzo (start position reached) gate tilt
 * steering and the nebula fade.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using UnityEngine.Advertisements;
using UnityEngine.SocialPlatforms.GameCenter;

public class personajeAI : MonoBehaviour {

	/// <summary>
	/// Base sideways speed in units per second. The tilt bands in Update subtract from it to make
	/// slower speeds.
	/// </summary>
	private float speed = 15;
	/// <summary>
	/// Cleared while the character touches the wall on that side, and set again when it leaves the
	/// wall.
	/// </summary>
	private bool movimientoIzquierda = true;
	private bool movimientoDerecha = true;
	/// <summary>
	/// One-shot guard so that only the first deadly contact plays the death sound and starts
	/// muerte.
	/// </summary>
	private bool controlaSonido = true;
	/// <summary>
	/// Set to false on death, which stops both tilt steering and arrow-key steering.
	/// </summary>
	private bool moveCharacter = true;

	/// <summary>
	/// Percentage chance of showing an ad on death, compared with a roll from 0 to 100.
	/// </summary>
	public int adProbability = 20;

	//puntaje, Menu
	public Text textDistancia;
	public Text record;
	public Text textDistanciaText;
	public Text recordTextText;
	/// <summary>
	/// Score in meters, increased by 1 every 0.45 seconds by cuentaDistancia.
	/// </summary>
	private int distancia;

	//posicion de comienzo
	public Transform pivotePosicionInicio;
	private float velocidadAcelerometroX;
	/// <summary>
	/// Set to true once posicionamientoInicio reaches the start height, and cleared on death.
	/// </summary>
	private bool comienzo;

	//spawn obstaculos
	public obstaculosAI obstaculos;

	//sonido
	public AudioSource sonidoMuerte;
	public AudioSource sonidoFondo;

	//Publicidad
	public publicidad publicida;

	//Menu
	public GameObject MainMenu;
	public GameObject Retry;
	public GameObject Share;
	public GameObject Rank;

	//rotacion para volar (movimiento)
	private int rotacion;
	public Transform fondoMenu;
	private bool inicio;

	public Text textoTuto;

	public Text recordText;
	public Text recordNumber;


	public Transform pivoteCama;
	public GameObject cabezaMenu;
	private Animator animacionCabeza;

	public GameObject manoTuto;

	public SpriteRenderer nebulosa;
	public Transform pivoteNebulosa1;
	public Transform pivoteNebulosa2;
	public AudioSource sonidoRayos;

	public sheepSpawnControl sheepSpawn;

	void Start(){

		PlayGamesPlatform.Activate ();
		
		// Authenticates only when no user is signed in yet. The result is only logged.
		if (!Social.localUser.authenticated) {
			
			Social.localUser.Authenticate( 
			                            (bool success) => {
				if (success){
					Debug.Log ("success log in");
				}else {
					Debug.Log ("falied log in");
				}
			}
			);
			
		}

		animacionCabeza = cabezaMenu.GetComponent<Animator> ();

		// PlayerPrefs.GetInt returns 0 when the key does not exist, so a first run shows "0M".
		record.text = "" + (PlayerPrefs.GetInt ("recordMaximo")) + "M";

		obstaculos.setClonar (false);

		// Loads the interstitial now so that it can be ready by the time the player dies.
		publicida.RequestInterstitial ();

		StartCoroutine ("alphaNebulosa");
		
		StartCoroutine ("iniciarJuego");
	
	}
	
	public int getDistance(){
		return this.distancia;
	}

	/// <summary>
	/// Checks input every 0.1 seconds. The first touch or S press starts the round once, and the
	/// break then ends this coroutine.
	/// </summary>
	IEnumerator iniciarJuego(){

		while (true) {

			yield return new WaitForSeconds(0.1f);

			if(Input.touchCount>0 || Input.GetKey(KeyCode.S)) {

				if(!inicio){

					inicio = true;
					StartCoroutine("posicionamientoInicio");
					obstaculos.startNormalObstacles();
					// Turning off kinematic mode hands the body to the 2D physics so that it can
					// fall.
					GetComponent<Rigidbody2D>().isKinematic = false;
					textoTuto.text = "";
					manoTuto.SetActive(false);

					// Lets sheepSpawnControl's coroutine start producing sheep.
					sheepSpawn._begunCloning = true;

					break;
				}

			}

		}

	}

	void Update(){
		 
		// Escape quits the application and then signs out of Play Games.
		if (Input.GetKeyDown (KeyCode.Escape)){
			
			Application.Quit();
			
			((PlayGamesPlatform)Social.Active).SignOut();
			
		}


		velocidadAcelerometroX = Input.acceleration.x;

		// Tilt bands by the size of acceleration.x: 0.02–0.14 moves at speed-13 = 2 units/s,
		// 0.14–0.35 at speed-7.5 = 7.5, and 0.35 or more at the full 15. Below 0.02 there is no
		// movement. Each band also requires that side's wall flag.
		if (comienzo && inicio && moveCharacter) {

			//movimiento
			if (velocidadAcelerometroX >= 0.14f && velocidadAcelerometroX < 0.35f && movimientoDerecha) {
				
				transform.Translate((speed-7.5f)*Time.deltaTime, 0, 0);
				
			//mas movimiento
			}else if (velocidadAcelerometroX <= -0.14f && velocidadAcelerometroX > -0.35f && movimientoIzquierda) {
				
				
				transform.Translate((-speed+7.5f)*Time.deltaTime, 0, 0);
				
			//movimiento maximo derecho
			}else if (velocidadAcelerometroX >= 0.35 && movimientoDerecha) {

				transform.Translate(speed*Time.deltaTime, 0, 0);
				
			//movimiento maximo izquierdo
			}else if (velocidadAcelerometroX <= -0.35 && movimientoIzquierda) {
				
				transform.Translate(-speed*Time.deltaTime, 0, 0);
				
			} else if(velocidadAcelerometroX >= 0.02f && velocidadAcelerometroX < 0.14f && movimientoDerecha){
				
				//movimiento minimo derecho
				
				transform.Translate((speed-13)*Time.deltaTime, 0, 0);
				
			} else if(velocidadAcelerometroX <= -0.02f && velocidadAcelerometroX > -0.14f && movimientoIzquierda){
				
				//movimiento minimo izquierdo
				
				transform.Translate((-speed+13)*Time.deltaTime , 0 , 0);
				
			}else{

				transform.Translate(0, 0, 0);

			}
			
			//posicionarse en la posicion de inicio
			if(transform.position.y > pivotePosicionInicio.position.y && inicio){
				// While above the start pivot, downForce is applied every frame to pull the
				// character back down.
				downForce();
			}
			
			//rotacion para volar independientemente de vuelta
			if (velocidadAcelerometroX > 0) {
				
				this.rotacion = -1;
				
			} else if (velocidadAcelerometroX < 0) {
				
				this.rotacion = 1;
				
			} else {
				
				this.rotacion = 0;
				
			}
			
		}

		//movimiento con flechas izq y derecha
		if (Input.GetKey (KeyCode.LeftArrow) && movimientoIzquierda && moveCharacter) {
			
			// Arrow keys ignore inicio and comienzo and always move at full speed. They can add to
			// tilt movement in the same frame.
			transform.Translate(-speed*Time.deltaTime, 0, 0);
			
		}
		
		if (Input.GetKey (KeyCode.RightArrow) && movimientoDerecha && moveCharacter) {
			
			transform.Translate(speed*Time.deltaTime, 0, 0);
			
		}

	}

	/// <summary>
	/// Each call moves the character down by Time.deltaTime units and adds a downward impulse of
	/// 0.4.
	/// </summary>
	void downForce(){
		transform.Translate (0, -1 * Time.deltaTime, 0);
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, -0.4f), ForceMode2D.Impulse);
	}

	/// <summary>
	/// Gives an upward impulse of 2, but only when the character is below the start pivot, which
	/// lifts it back toward the start height.
	/// </summary>
	public void sheepColision(){
		
		if (transform.position.y < pivotePosicionInicio.position.y) {
			
			GetComponent<Rigidbody2D>().AddForce (new Vector2 (0 , 2) , ForceMode2D.Impulse);
			
		}
		
	}

	/// <summary>
	/// Adjusts the nebula's alpha and the rays sound's volume every 0.05 seconds while playing, by
	/// zone. Above pivot 1, both fade out. Between the pivots, they move toward about 0.3 alpha and
	/// 0.2 volume. Below pivot 2, alpha rises toward 1 and volume toward about 0.45.
	/// </summary>
	IEnumerator alphaNebulosa() {

		while (true) {

			if(comienzo && inicio){

				if(transform.position.y > pivoteNebulosa1.position.y && nebulosa.color.a > 0){
	
					nebulosa.color = new Color(1,1,1,nebulosa.color.a - 0.08f);
					sonidoRayos.volume = sonidoRayos.volume - 0.1f;
	
				}else if(transform.position.y < pivoteNebulosa1.position.y && transform.position.y > pivoteNebulosa2.position.y){
						
					if(nebulosa.color.a >= 0.3f){
						
						nebulosa.color = new Color(1,1,1,nebulosa.color.a - 0.03f);
						
					 }else if(nebulosa.color.a < 0.3f){
						
						nebulosa.color = new Color(1,1,1,nebulosa.color.a + 0.03f);
						
					 }
					
					if(sonidoRayos.volume >= 0.2f){
						
						sonidoRayos.volume = sonidoRayos.volume - 0.05f;
						
					 }else if(sonidoRayos.volume < 0.2f){
						
						sonidoRayos.volume = sonidoRayos.volume + 0.05f;
						
					 }
	
				}else if(transform.position.y < pivoteNebulosa2.position.y){
	
					if(nebulosa.color.a < 1){
						
						nebulosa.color = new Color(1,1,1,nebulosa.color.a + 0.08f);
						
						if(sonidoRayos.volume <= 0.4f){
							
							sonidoRayos.volume = sonidoRayos.volume + 0.05f;
						}
						
					}
	
				}

				yield return new WaitForSeconds(0.05f);

			}

			// When the round is not running, the loop polls again after the shortest possible
			// wait.
			yield return new WaitForSeconds (0.001f);

		}
	}

	/// <summary>
	/// After 0.5 seconds, moves the character straight toward the start pivot at speed-8 = 7
	/// units/s, which includes x. Once it is at or below the pivot's height, it starts scoring and
	/// stops itself by name.
	/// </summary>
	IEnumerator posicionamientoInicio(){
		
		yield return new WaitForSeconds(0.5f);

			while (true) {

				if(transform.position.y > pivotePosicionInicio.position.y){
					
					
					float step = (speed-8)*Time.deltaTime;
					transform.position = Vector3.MoveTowards(transform.position , pivotePosicionInicio.position , step);
					
				}else{
		
					comienzo = true;

					StartCoroutine("cuentaDistancia");
					StopCoroutine("posicionamientoInicio");
		
				}
					yield return new WaitForSeconds(0.01f);
				}
	}

	/// <summary>
	/// At one point every 0.45 seconds, 100 M takes about 45 seconds. Each milestone is reported
	/// once because distancia passes each value only once.
	/// </summary>
	IEnumerator cuentaDistancia(){

		while(true){
			
			distancia++;
			textDistancia.text = "SCORE " + distancia + "M" + "/" + PlayerPrefs.GetInt("recordMaximo") + "M";
			
			if (distancia == 50) {
				
				// A progress of 100.0 reports the achievement as fully complete.
				Social.ReportProgress ("ACHIEVEMENT_50M_ID" , 100.0f , (bool success) => {
					if (success){
						Debug.Log ("success");
					}else {
						Debug.Log ("falied");
					}
				}
				);
				
			}else if(distancia == 100){
				
				
				Social.ReportProgress ("ACHIEVEMENT_100M_ID" , 100.0f , (bool success) => {
					if (success){
						Debug.Log ("success");
					}else {
						Debug.Log ("falied");
					}
				}
				);
				
			}else if(distancia == 200){
				
				
				Social.ReportProgress ("ACHIEVEMENT_200M_ID" , 100.0f , (bool success) => {
					if (success){
						Debug.Log ("success");
					}else {
						Debug.Log ("falied");
					}
				}
				);
				
			}else if(distancia == 500){
				
				Social.ReportProgress ("ACHIEVEMENT_500M_ID" , 100.0f , (bool success) => {
					if (success){
						Debug.Log ("success");
					}else {
						Debug.Log ("falied");
					}
				}
				);
				
			}else if(distancia == 1000){
				
				Social.ReportProgress ("ACHIEVEMENT_1000M_ID" , 100.0f , (bool success) => {
					if (success){
						Debug.Log ("success");
					}else {
						Debug.Log ("falied");
					}
				}
				);
				
			}
			
			yield return new WaitForSeconds(0.45f);

		}
	}

	public int getRotacion(){
		
		return this.rotacion;
		
	}
	

	/// <summary>
	/// Order of teardown: input, sounds and spawning stop, then physics freezes and all child
	/// colliders turn off so no further collisions arrive. After that, scoring stops, and only then
	/// does the post-death sequence wait.
	/// </summary>
	IEnumerator muerte(){

		//controles y variables para matar al personaje y mostrar el Menu
		moveCharacter = false;
		sonidoFondo.Stop();
		sonidoRayos.Stop ();
		obstaculos.setClonar(false);
		GetComponent<Rigidbody2D>().isKinematic = true;
		Collider2D[] cols = GetComponentsInChildren<Collider2D>();

		foreach(Collider2D c in cols)
		{
			c.enabled = false;
		}

		comienzo = false;
		StopCoroutine ("posicionamientoInicio");
		StopCoroutine ("cuentaDistancia");

		//tiempo de espera para dar tiempo a sonido de muerte
		yield return new WaitForSeconds(0.8f);
		
				//publicidad
			int adRandomProbability = Random.Range (0, 101);

				// The roll is 0 to 100, which is 101 values. With adProbability 20, the 21 values
				// 0–20 pass, about a 21% chance, and only if an ad is ready.
				if(Advertisement.IsReady () && adRandomProbability <= adProbability) {
					Advertisement.Show();
				}

				Debug.Log("ad probability value= " + adRandomProbability);
				
				yield return new WaitForSeconds(0.1f);
				
				//los posibles records del jugador
				Camera.main.backgroundColor = Color.black;
				// The camera moves onto the menu background, keeping its own z.
				Camera.main.transform.position = new Vector3(fondoMenu.position.x , fondoMenu.position.y , Camera.main.transform.position.z);
				
				//evalua si el record actual se ha superado o no , y cambia los valores

				if ((PlayerPrefs.GetInt ("recordMaximo") < distancia)) {
					
					PlayerPrefs.SetInt("recordMaximo", distancia);
					
					textDistanciaText.text = "";
					recordTextText.text = "";
					textDistancia.text = "";
					record.text = "";
					recordText.text = "NEW HIGH SCORE!";
					recordNumber.text = "" + (PlayerPrefs.GetInt ("recordMaximo" , distancia));
					
				}
				
				//play games services , publica puntaje

				Social.ReportScore (distancia, "LEADERBOARD_ID", (bool success) => {
					if (success){
						Debug.Log ("success");
					}else {
						Debug.Log ("falied");
					}
				}
				);
				
				//Iniciar las corutinas de posicionamiento y zoom
				
				StartCoroutine ("Posicionamenu");
				StartCoroutine ("zoomInCama");
				
				yield return new WaitForSeconds (1);


	}

	public void mostrarRanking(){

		((PlayGamesPlatform)Social.Active).ShowLeaderboardUI ("LEADERBOARD_ID");

	}
	
	/// <summary>
	/// Each pass waits 0.5 seconds, wakes the head animation, then grows the menu background by 2
	/// scale units per second while moving it toward pivoteCama. Growth stops when either axis
	/// reaches 1.47, so later passes only repeat the animator flag.
	/// </summary>
	IEnumerator zoomInCama(){

		while (true){
		
			yield return new WaitForSeconds(0.5f);

			animacionCabeza.SetBool("despierta" , true);
				
			while(fondoMenu.transform.localScale.x < 1.47 && fondoMenu.transform.localScale.y < 1.47){

				fondoMenu.transform.localScale = new Vector3(fondoMenu.transform.localScale.x + 2*Time.deltaTime,fondoMenu.transform.localScale.y + 2*Time.deltaTime, fondoMenu.transform.localScale.z);
				fondoMenu.transform.position = Vector3.MoveTowards(fondoMenu.transform.position , pivoteCama.position ,2.5f*Time.deltaTime);
			
				yield return new WaitForSeconds(0.01f);

				}
			yield return new WaitForSeconds (1);
		}
	}
	
	public void BotonMainMenu(){
		
		Application.LoadLevel("menuPrincipal");
		
	}
	
	public void BotonRetry(){

		// Reloading the "main" scene rebuilds every object, which resets all round state.
		Application.LoadLevel("main");

	}
	
	IEnumerator Posicionamenu(){
		
		MainMenu.SetActive (true);
		Retry.SetActive (true);
		Share.SetActive (true);
		Rank.SetActive (true);
		yield return new WaitForSeconds(4.5f);
		
	}
	
	//mata al personaje y realiza sonido de muerte
	public void entraColision(Collider2D colision){
		
		// Touching the object named "suelo" or anything tagged "obstaculo" kills the character
		// once. After that, controlaSonido is false and such contacts fall through to the wall
		// checks. Touching a wall only blocks movement toward it.
		if (colision.gameObject.name == "suelo" && controlaSonido) {
			
			sonidoMuerte.Play();
			StartCoroutine ("muerte");
			controlaSonido = false;
			
		} else if (colision.gameObject.tag == "obstaculo" && controlaSonido) {
			
			sonidoMuerte.Play ();
			StartCoroutine ("muerte");
			controlaSonido = false;
			
		} else if (colision.name == "paredDerecha") {
			
			movimientoDerecha = false;
			
		} else if (colision.name == "paredIzquierda") {
			
			movimientoIzquierda = false;
			
		}
		
	}
	
	//habilita paredes al salir
	public void saleColision(Collider2D colision){
		
		// Leaving a wall allows movement toward it again. Both checks run, so a collider with
		// either name is handled.
		if(colision.name == "paredDerecha"){
			
			movimientoDerecha = true;
			
		}
		
		if(colision.name == "paredIzquierda"){
			
			movimientoIzquierda = true;
			
		}
		
	}
	
}
