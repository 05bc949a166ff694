/*
 * Runs a background that cycles through three seasons (normal, sweet and terror), each with its
 * own drifting-star prefab, shooting-star prefab and background object. Start scatters an initial
 * field of normal stars, begins the normal star and shooting-star coroutines, and marks only the
 * normal background animator active. Each SwitchBackground call advances one step in the order
 * normal, sweet, terror, normal. It swaps the star spawner, animators and sorting layers, and the
 * shooting stars change over three seconds later.
 */
using UnityEngine;
using System.Collections;

public class movimientoFondo : MonoBehaviour {

	public GameObject estrellaUno;
	public GameObject estrellaDos;
	public GameObject estrellaTres;

	public Transform pivoteCmienzoEstrellas;
	public Transform pivoteFinalEstrellas;

	public obstaculosAI continuar;       


    #region GameObject colection
    //Colection of GameObject for feat with the seassons
    public GameObject _normalShootingStar;
    /// <summary>
    /// These are the shooting-star prefabs used by estrellasFugaces. Each must carry a Rigidbody2D,
    /// since every clone has its body set kinematic.
    /// </summary>
    public GameObject _sweetShootingStar;
    public GameObject _terrorShootiingStar;


    //Colection of transform to posicionate the fugaz estrella
	public Transform pivoteEF1;
	/// <summary>
	/// These ten points, together with pivoteEF1, are the spawn points for shooting stars.
	/// estrellasFugaces picks one per drop from a random value between 0 and 10.
	/// </summary>
	public Transform pivoteEF2;
	public Transform pivoteEF3;
	public Transform pivoteEF4;
	public Transform pivoteEF5;
	public Transform pivoteEF6;
	public Transform pivoteEF7;
	public Transform pivoteEF8;
	public Transform pivoteEF9;
	public Transform pivoteEF10;

	private float randomEF;

	#endregion
	//Main end limits for the star generations.  
    public Transform leftLimit;
    /// <summary>
    /// leftLimit and rightLimit bound the x range of new stars. leftLimit also gives the y, z and
    /// rotation of stars spawned by the coroutines, while _bottomLimit and _topLimit bound y only
    /// for the initial field.
    /// </summary>
    public Transform rightLimit;
    public Transform _topLimit;
    public Transform _bottomLimit;


	//Object for the normal season
	public GameObject _normalStar;

	//Object for the sweet season seassons
	public GameObject _sweetStar;

	//Object for the terror season-
	public GameObject _terrorStar;


    #region private vars
    //Objects for control the seassons of stars and backgrounds
    //varaibles for the normal season
    public float minStarSpawnSpeed;
    /// <summary>
    /// Seconds between star spawns. The normal spawner waits between min and max, while the sweet
    /// and terror spawners wait between min and max minus 0.5, so they spawn more often.
    /// </summary>
    public float maxStarSpawnSpeed;

    public float minStarsSize;
    /// <summary>
    /// Range for the uniform x and y scale of every star; the z scale is always 1.
    /// </summary>
    public float maxStarSize;

    //Var for move the sweet background 
    private bool _normalBackgroundPosicionated = true;
    /// <summary>
    /// Exactly one of these three flags is true at any time. SwitchBackground reads them to pick
    /// the next season and then moves the true value along.
    /// </summary>
    private bool _sweetBackgroundPosicionated;
    private bool _terrorBackgroundPosicionated;

    //Amount of stars placed at start
    public int _minsStarsAmount;
    /// <summary>
    /// Integer Random.Range excludes the maximum, so createInitStars places between
    /// _minsStarsAmount and _maxStarsAmount minus one stars; for example, 20 and 30 give 20 to 29
    /// stars.
    /// </summary>
    public int _maxStarsAmount;


	#endregion

	public GameObject _normalBackground;
    public GameObject _sweetBackground;
    public GameObject _terrorBackground;

    /// <summary>
    /// Sorting layer names assigned, on each switch, to every SpriteRenderer under the incoming and
    /// outgoing backgrounds.
    /// </summary>
    public string _sortInactive;
    public string _sortActive;

    #region Main Methods
	void Start () 
    {
       
        // Started by name because SwitchBackground later stops it with StopCoroutine(string),
        // which only stops coroutines that were started by string.
        StartCoroutine("GenerateNormalShootingStars");
         StartCoroutine("GenerateNormalStars");
        _normalBackground.GetComponent<Animator>().SetBool("active", true);
        _terrorBackground.GetComponent<Animator>().SetBool("active", false);
        _sweetBackground.GetComponent<Animator>().SetBool("active", false);
        // Fills the rectangle between the four limits, so the scene starts populated instead of
        // waiting for the spawner to feed stars in.
        createInitStars();

	}

    void createInitStars()
    {
        int cantidad = Random.Range(_minsStarsAmount, _maxStarsAmount);

        for (int x = 0; x < cantidad;x++ )
        {
            // Picks a random point inside the rectangle spanned by the four limits, at z 0,
            // rotated like leftLimit.
            GameObject StarClone = Instantiate(_normalStar, new Vector3(Random.Range(leftLimit.position.x, rightLimit.position.x), Random.Range(_bottomLimit.position.y, _topLimit.position.y), 0), leftLimit.transform.rotation) as GameObject;
            float randomScale = Random.Range(minStarsSize, maxStarSize);
            StarClone.transform.localScale = new Vector3(randomScale, randomScale, 1f);
        }
    }

    #endregion

    #region IEnumerator functions
    IEnumerator GenerateNormalStars()
    {
        while (true)
        {
            // New stars appear along a horizontal line at leftLimit's height, at a random x
            // between the two side limits.
            GameObject StarClone = Instantiate(_normalStar, new Vector3(Random.Range(leftLimit.position.x, rightLimit.position.x), leftLimit.transform.position.y, leftLimit.transform.position.z), leftLimit.transform.rotation) as GameObject;
            float randomScale = Random.Range(minStarsSize, maxStarSize);
            StarClone.transform.localScale = new Vector3(randomScale, randomScale, 1f);
            yield return new WaitForSeconds(Random.Range(minStarSpawnSpeed, maxStarSpawnSpeed));
        }
    } 

	IEnumerator GenerateSweetStars()
	{
		while (true)
		{
			GameObject StarClone = Instantiate(_sweetStar, new Vector3(Random.Range(leftLimit.position.x, rightLimit.position.x), leftLimit.transform.position.y, leftLimit.transform.position.z), leftLimit.transform.rotation) as GameObject;
			float randomScale = Random.Range(minStarsSize, maxStarSize);
			StarClone.transform.localScale = new Vector3(randomScale, randomScale, 1f);
			// The upper bound is 0.5 seconds shorter than the normal spawner's. With min 1 and max
			// 3, sweet stars come every 1 to 2.5 seconds instead of every 1 to 3.
			yield return new WaitForSeconds(Random.Range(minStarSpawnSpeed, maxStarSpawnSpeed-.5f));
		}
	}

    IEnumerator GenerateTerrorStars()
    {
        while (true)
        {
            GameObject StarClone = Instantiate(_terrorStar, new Vector3(Random.Range(leftLimit.position.x, rightLimit.position.x), leftLimit.transform.position.y, leftLimit.transform.position.z), leftLimit.transform.rotation) as GameObject;
            float randomScale = Random.Range(minStarsSize, maxStarSize);
            StarClone.transform.localScale = new Vector3(randomScale, randomScale, 1f);
            yield return new WaitForSeconds(Random.Range(minStarSpawnSpeed, maxStarSpawnSpeed - .5f));
        }
    }

    #endregion


    #region public methods
    /// <summary>
    /// Advances one season per call. The checks run in the order normal, terror, sweet, and since
    /// only one flag is true, exactly one branch runs. Each branch stops the old spawner by name,
    /// starts the new one, sets the new animator active, schedules resetBackground for the old
    /// animator and starts the new season's shooting-star handoff.
    /// </summary>
    public void SwitchBackground()
    {
        if (_normalBackgroundPosicionated)
        {
            StopCoroutine("GenerateNormalStars");
			StartCoroutine("GenerateSweetStars");
			_sweetBackground.GetComponent<Animator>().SetBool("active", true);
			// The old animator is only cleared after ten seconds, so both backgrounds stay active
			// during the change.
			StartCoroutine("resetBackground", _normalBackground.GetComponent<Animator>());
            StartCoroutine("GenerateSweetShootingStars");
            setToActiveSort(_sweetBackground);
            setToInactiveSort(_normalBackground);

            _normalBackgroundPosicionated = false;
            _sweetBackgroundPosicionated = true;
		}
		else if(_terrorBackgroundPosicionated)
        {
            StopCoroutine("GenerateTerrorStars");
            StartCoroutine("GenerateNormalStars");
            _normalBackground.GetComponent<Animator>().SetBool("active", true);
            StartCoroutine("resetBackground", _terrorBackground.GetComponent<Animator>());
            StartCoroutine("GenerateNormalShootingStars");
            setToActiveSort(_normalBackground);
            setToInactiveSort(_terrorBackground);

            _terrorBackgroundPosicionated = false;
            _normalBackgroundPosicionated = true;
			
        }else if(_sweetBackgroundPosicionated)
        {
            StopCoroutine("GenerateSweetStars");
            StartCoroutine("GenerateTerrorStars");
            StartCoroutine("GenerateTerrorShootingStars");
            _terrorBackground.GetComponent<Animator>().SetBool("active", true);
            StartCoroutine("resetBackground", _sweetBackground.GetComponent<Animator>());
            setToActiveSort(_terrorBackground);
            setToInactiveSort(_sweetBackground);
            _sweetBackgroundPosicionated = false;
            _terrorBackgroundPosicionated = true;

        }

    }
    #endregion

    #region private methods
    private void setToActiveSort(GameObject _background)
    {
        // Returns the background's own SpriteRenderer as well as its children's; inactive children
        // are skipped.
        SpriteRenderer[] listaSpriteRender = _background.GetComponentsInChildren<SpriteRenderer>();

        foreach (SpriteRenderer _sprite in listaSpriteRender)
        {
            _sprite.sortingLayerName = _sortActive;
        }

    }

    private void setToInactiveSort(GameObject _background)
    {
        SpriteRenderer[] listaSpriteRender = _background.GetComponentsInChildren<SpriteRenderer>();

        foreach (SpriteRenderer _sprite in listaSpriteRender)
        {
            _sprite.sortingLayerName = _sortInactive;
        }

    }

    #endregion

    #region main coroutines 
    //Function for set a delay before reset animator
    IEnumerator resetBackground(Animator anim)
	{
		yield return new WaitForSeconds (10);
        anim.SetBool("active", false);
	}

    /// <summary>
    /// Waits three seconds and marks the normal loop active. It then stops the terror loop if one
    /// is running, starts estrellasFugaces with the normal prefab and keeps the handle. At Start no
    /// terror loop has run yet, so nothing is stopped.
    /// </summary>
    IEnumerator GenerateNormalShootingStars()
    {
        yield return new WaitForSeconds(3);
        _areNormalShootingStarActive = true;

        if (_areTerrorShootingStarActive)
        {
            StopCoroutine(_rutineTerrorShootingStars);
            _areTerrorShootingStarActive = false;
        }


      _rutineNormalShootingStars = StartCoroutine(estrellasFugaces(_normalShootingStar));
    }
    

    IEnumerator GenerateSweetShootingStars()
    {
        yield return new WaitForSeconds(3);
        _areSweetShootingStarActive = true;

        // Each handoff stops only the season that comes before it in the cycle (here, the normal
        // loop), matching the order SwitchBackground follows.
        if (_areNormalShootingStarActive)
        {
            StopCoroutine(_rutineNormalShootingStars);
            _areNormalShootingStarActive = false;
        }

        _rutineSweetShootingSars = StartCoroutine(estrellasFugaces(_sweetShootingStar));
    }

    IEnumerator GenerateTerrorShootingStars()
    {
        yield return new WaitForSeconds(3);
        _areTerrorShootingStarActive = true;

        if (_areSweetShootingStarActive)
        {
            StopCoroutine(_rutineSweetShootingSars);
            _areSweetShootingStarActive = false;
        }

        _rutineTerrorShootingStars = StartCoroutine(estrellasFugaces(_terrorShootiingStar));
    }

    #endregion

    #region shooting stars rutine variables
    /// <summary>
    /// Handles to the running shooting-star loops, kept so that each handoff coroutine can stop the
    /// previous season's loop.
    /// </summary>
    public Coroutine _rutineNormalShootingStars;
    public Coroutine _rutineSweetShootingSars;
    public Coroutine _rutineTerrorShootingStars;

    /// <summary>
    /// Tell a handoff whether the matching handle refers to a loop that was started, so
    /// StopCoroutine is only called on a handle that has been set.
    /// </summary>
    private bool _areNormalShootingStarActive;
    private bool _areSweetShootingStarActive;
    private bool _areTerrorShootingStarActive;

    #endregion    
 

    // Function for create a lot of shootings stars.
    IEnumerator estrellasFugaces(GameObject _estrellaFugaz)
	{
		while (true) {
			//Random for escoger el lugar desde donde caera la estrella fugaz
			randomEF = Random.value*10f;

			// randomEF falls between 0 and 10, and each one-unit band picks one pivot; for
			// example, 3.7 spawns at pivoteEF4 and 9.2 spawns at pivoteEF10.
			if(randomEF <1){
				GameObject clone = Instantiate (_estrellaFugaz, pivoteEF1.position, pivoteEF1.rotation) as GameObject;
				// Clones are made kinematic so gravity and forces do not move their body, and each
				// clone is destroyed after 2.5 seconds.
				clone.GetComponent<Rigidbody2D> ().isKinematic = true;
				Destroy (clone, 2.5f); 
			}else if(randomEF >1 && randomEF <2 ){
				GameObject clone = Instantiate (_estrellaFugaz, pivoteEF2.position, pivoteEF2.rotation) as GameObject;
				clone.GetComponent<Rigidbody2D> ().isKinematic = true;
				Destroy (clone, 2.5f); 
			}else if(randomEF >2 && randomEF <3){
				GameObject clone = Instantiate (_estrellaFugaz, pivoteEF3.position, pivoteEF3.rotation) as GameObject;
				clone.GetComponent<Rigidbody2D> ().isKinematic = true;
				Destroy (clone, 2.5f); 
			}else if(randomEF >3 && randomEF <4){
				GameObject clone = Instantiate (_estrellaFugaz, pivoteEF4.position, pivoteEF4.rotation) as GameObject;
				clone.GetComponent<Rigidbody2D> ().isKinematic = true;
				Destroy (clone, 2.5f); 
			}else if(randomEF >4 && randomEF <5){
				GameObject clone = Instantiate (_estrellaFugaz, pivoteEF5.position, pivoteEF5.rotation) as GameObject;
				clone.GetComponent<Rigidbody2D> ().isKinematic = true;
				Destroy (clone, 2.5f); 
			}else if(randomEF >5 && randomEF <6){
				GameObject clone = Instantiate (_estrellaFugaz, pivoteEF6.position, pivoteEF6.rotation) as GameObject;
				clone.GetComponent<Rigidbody2D> ().isKinematic = true;
				Destroy (clone, 2.5f); 
			}else if(randomEF >6 && randomEF <7){
				GameObject clone = Instantiate (_estrellaFugaz, pivoteEF7.position, pivoteEF7.rotation) as GameObject;
				clone.GetComponent<Rigidbody2D> ().isKinematic = true;
				Destroy (clone, 2.5f); 
			}else if(randomEF >7 && randomEF <8){
				GameObject clone = Instantiate (_estrellaFugaz, pivoteEF8.position, pivoteEF8.rotation) as GameObject;
				clone.GetComponent<Rigidbody2D> ().isKinematic = true;
				Destroy (clone, 2.5f); 
			}else if(randomEF >8 && randomEF <9){
				GameObject clone = Instantiate (_estrellaFugaz, pivoteEF9.position, pivoteEF9.rotation) as GameObject;
				clone.GetComponent<Rigidbody2D> ().isKinematic = true;
				Destroy (clone, 2.5f); 
			}else if(randomEF > 9){
				GameObject clone = Instantiate (_estrellaFugaz, pivoteEF10.position, pivoteEF10.rotation) as GameObject;
				clone.GetComponent<Rigidbody2D> ().isKinematic = true;
				Destroy (clone, 2.5f); 
			}

			//Despues de un tiempo y lugar siguiente volvera a caer otra estrella fugaz
			yield return new WaitForSeconds(Random.Range(1.5f,5f)); 
		
			
		}
	}
}
