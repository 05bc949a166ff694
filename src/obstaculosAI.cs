/*
 * Spawns platform obstacles in timed random waves from one of three prefab sets: normal, sweet and
 * terror. Start merges each set's thin and wide arrays into one combined array, so Start must run
 * before any start method is called. Each start method restarts the ClonePlatforms coroutine with
 * one set, and SwitchObstacles moves through the sets in the order normal, sweet, terror, normal,
 * using the three _is…Active flags. In each wave, dice rolls against the two percentage fields
 * decide whether to place a single platform, a thin pair, or a wide platform with a thin one on
 * the opposite side of x = 0.
 */
using UnityEngine;
using System.Collections;

public class obstaculosAI : MonoBehaviour {

	//for spawning the other platforms, to chage the ordinary ones
	public GameObject plataformaSimple;
	public GameObject plataformaLarga;
	public GameObject plataformaVertical;
	public GameObject nube;
	public GameObject planeta;
	public GameObject cubo;

	public Transform pivotePS1;
	public Transform pivotePS2;
	public Transform pivotePS3;
	public Transform pivotePL1;
	public Transform pivotePL2;
	public Transform pivotePV1;
	public Transform pivotePV2;
	public Transform pivotePV3;

	/// <summary>
	/// minSpawnRate is the delay before the first wave and the lower bound of the random wait
	/// between waves. maxSpeedRate is the upper bound of that wait.
	/// </summary>
	public float minSpawnRate;
	public float maxSpeedRate;

	//limits for platforms to spawn

	public Transform _leftLimit;
	public Transform _rightLimit;

	//arrays for clon values.
	//normal
	public GameObject[] _normalWorldThin;
	public GameObject[] _normalWorldWide;
	/// <summary>
	/// Built in Start from thin followed by wide, and used only for single-platform waves.
	/// </summary>
	private GameObject[] _normalWorldAll;

	//sweet
	public GameObject[] _sweetWorldThin;
	public GameObject[] _sweetWorldWide;
	private GameObject[] _sweetWorldAll;
	
	//terror
	public GameObject[] _terrorWorldThin;
	public GameObject[] _terrorWorldWide;
	private GameObject[] _terrorWorldAll;

	//variables to change modes of spawning
	public bool _isTerrorActive;
	public bool _isSweetActive;
	private bool clonar = true;

	//this variables control the type of obstacle to spawn
	public int _doubleObstaclesPorcentage = 40;
	/// <summary>
	/// Inside a double wave, rolls above this value give two thin platforms, and rolls at or below
	/// it give a wide platform plus a thin one.
	/// </summary>
	public int _wideObstaclesPorcentage = 40;


	//variable for game world management
	public bool _isNormalActive = true;


	void Start () {

		// Each combined array has thin entries at indices 0..thin.Length-1, followed by the wide
		// entries.
		_normalWorldAll = fusionateArrays (_normalWorldThin, _normalWorldWide);

		_sweetWorldAll = fusionateArrays (_sweetWorldThin, _sweetWorldWide);

		_terrorWorldAll = fusionateArrays (_terrorWorldThin, _terrorWorldWide);

	}

	/// <summary>
	/// Copies thin first, then wide at an offset of thin.Length. For example, 3 thin and 2 wide
	/// give a length of 5, with the wide entries at indices 3 and 4. Two empty inputs give an empty
	/// array.
	/// </summary>
	private GameObject[] fusionateArrays(GameObject[] thin , GameObject[] wide){

		GameObject[] tempArray;
		tempArray = new GameObject[thin.Length + wide.Length];

		for(int i = 0 ; i < thin.Length ; i ++){
			tempArray[i] = thin[i];
		}

		for(int i = 0 ; i < wide.Length ; i ++){
			tempArray[i+thin.Length] = wide[i];
		}

		return tempArray;

	}
	
	public void startNormalObstacles(){

		StopCoroutine ("ClonePlatforms");
		// StopAllCoroutines ends any spawn loop already running on this component before the new
		// one starts, so two sets never spawn at once.
		StopAllCoroutines ();
		StartCoroutine (ClonePlatforms(_normalWorldThin, _normalWorldWide, _normalWorldAll));

	}

	public void startSweetObstacles(){
		
		StopCoroutine ("ClonePlatforms");
		StopAllCoroutines ();
		StartCoroutine (ClonePlatforms(_sweetWorldThin, _sweetWorldWide, _sweetWorldAll));
		
	}

	public void startTerrorObstacles(){
		
		StopCoroutine ("ClonePlatforms");
		StopAllCoroutines ();
		StartCoroutine (ClonePlatforms(_terrorWorldThin, _terrorWorldWide, _terrorWorldAll));
		
	}

	/// <summary>
	/// The flags are updated after the new set starts, so each call moves exactly one step through
	/// the cycle.
	/// </summary>
	public void SwitchObstacles(){
		
		if (_isNormalActive) {
			
			startSweetObstacles ();
			_isSweetActive = true;
			_isNormalActive = false;

		} else if (_isSweetActive){
			
			startTerrorObstacles ();
			_isSweetActive = false;
			_isTerrorActive = true;

		} else if (_isTerrorActive){
			
			startNormalObstacles ();
			_isNormalActive = true;
			_isTerrorActive = false;
			
		}
		
	}


	/// <summary>
	/// Endless loop, stopped only by StopAllCoroutines in a start method or by destroying or
	/// disabling the component.
	/// </summary>
	IEnumerator ClonePlatforms(GameObject[] thin , GameObject[] wide , GameObject[] all)
	{
		yield return new WaitForSeconds (minSpawnRate);

		while (true) {

			// The integer Random.Range excludes its upper bound, so the roll is 1 to 100.
			int _platformQuantity = Random.Range(1 , 101);





			if(_platformQuantity > _doubleObstaclesPorcentage){					//IF SIMPLE PLATFORM
				

				// A random prefab from the combined array, placed at a random x between the limits
				// and at z = 1.
				GameObject clonePlatform = Instantiate(all[Random.Range(0,all.Length)]
				                                       , new Vector3(Random.Range(_leftLimit.position.x , _rightLimit.position.x) , _leftLimit.position.y , 1)
				                                       , _leftLimit.transform.rotation)as GameObject;
				
				// Clones that land left of x = 0 get their x scale negated, which mirrors them
				// horizontally.
				if(clonePlatform.transform.position.x < 0) {
					
					clonePlatform.transform.localScale = new Vector3(-clonePlatform.transform.localScale.x,
					                                                 clonePlatform.transform.localScale.y,
					                                                 clonePlatform.transform.localScale.z);
					
				}

			}else {															//ELSE DOUBLE PLATFORM
				
				Debug.Log("doouble platform stuff");
				
				// A second, independent roll from 1 to 100 chooses between a thin pair and a
				// wide-plus-thin wave.
				int _widePlatformQuantity = Random.Range(1 , 101);
				
				if(_wideObstaclesPorcentage < _widePlatformQuantity){
				
					//THIN PLATFORMS

					GameObject clonePlatform = Instantiate(thin[Random.Range(0,thin.Length)]
					                                       , new Vector3(Random.Range(_leftLimit.position.x , _rightLimit.position.x) , _leftLimit.position.y , 1)
					                                       , _leftLimit.transform.rotation) as GameObject;
					
					// The second thin platform goes on the side opposite the first and stays at
					// least 1.3 units from x = 0. If the first is at x = 2, the second is drawn
					// from [leftLimit.x, -1.3].
					if(clonePlatform.transform.position.x > 0){

						Instantiate(thin[Random.Range(0,thin.Length)]
						            , new Vector3(Random.Range(_leftLimit.position.x , -1.3f) , _leftLimit.position.y , 1) 
						            , _leftLimit.transform.rotation);
					
					}else{
						
						Instantiate(thin[Random.Range(0,thin.Length)]
						            , new Vector3(Random.Range(1.3f , _rightLimit.position.x) , _leftLimit.position.y , 1) 
						            , _leftLimit.transform.rotation);
					}
				
				}else{
					
					//WIDE PLATFORMS

					int _randomSide = Random.Range(0 , 2);
					float _widePlatformPosX;
					
					// _randomSide is 0 or 1, and it picks the wide platform's side with equal
					// odds.
					if(_randomSide > 0){
						
						// Right side: x is drawn between 1.5 and the right limit.
						_widePlatformPosX = Random.Range(1.5f , _rightLimit.position.x);
						
					}else{
						
						// Left side: x is drawn between -1.5 and the left limit's x.
						_widePlatformPosX = Random.Range(-1.5f , _leftLimit.position.x);
						
					}
					
					GameObject clonePlatform = Instantiate(wide[Random.Range(0,wide.Length)]
					                                       , new Vector3(_widePlatformPosX  , _leftLimit.position.y , 1)
					                                       , _leftLimit.transform.rotation) as GameObject;
					
					// A wide platform on the right gets a thin companion drawn between the left
					// limit and x = -3.
					if(clonePlatform.transform.position.x > 0){
						
						Instantiate(thin[Random.Range(0,thin.Length)]
						            , new Vector3(Random.Range(_leftLimit.position.x , -3) , _leftLimit.position.y , 1) 
						            , _leftLimit.transform.rotation);
						
					}else{
						
						// A wide platform on the left is mirrored, the same way as single
						// platforms left of zero, and its thin companion goes between x = 3 and
						// the right limit.
						clonePlatform.transform.localScale = new Vector3(-clonePlatform.transform.localScale.x,
						                                                 clonePlatform.transform.localScale.y ,
						                                                 clonePlatform.transform.localScale.z);
						
						Instantiate(thin[Random.Range(0,thin.Length)]
						            , new Vector3(Random.Range(3 , _rightLimit.position.x) , _leftLimit.position.y , 1) 
						            , _leftLimit.transform.rotation);
						
					}
					
				}

			}



			// The next wave waits a random float time between minSpawnRate and maxSpeedRate.
			yield return new WaitForSeconds(Random.Range(minSpawnRate , maxSpeedRate));
		}
	}

	/// <summary>
	/// personajeAI sets this flag to false in its Start and again on death.
	/// </summary>
	public void setClonar(bool clon){
		clonar = clon;
	}
	
	public bool getClonar(){
		return clonar;
	}
	
}
