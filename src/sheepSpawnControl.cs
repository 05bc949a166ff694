/*
 * Spawns sheep prefabs at random intervals across the span between two pivots. A single coroutine
 * started in Start waits until personajeAI sets _begunCloning, then loops for the object's
 * lifetime.
 */
using UnityEngine;
using System.Collections;

public class sheepSpawnControl : MonoBehaviour {

	public GameObject _prefabSheep;

	public Transform _leftPivot;
	public Transform _rightPivot;

	public bool _begunCloning;

	public float _minSpawnRate;
	public float _maxSpawnRate;

	void Start () {

		StartCoroutine ("CloneSheepRutine");
	
	}


	void Update () {
	
	}

	IEnumerator CloneSheepRutine(){

		// The check is made once per frame. Spawning never begins if the flag is never set.
		yield return new WaitUntil(() =>  _begunCloning == true);

		while(true){

			float randomXPos = Random.Range(_leftPivot.position.x , _rightPivot.position.x);
			// X is random between the pivots. Y and rotation come from the left pivot, and z is 0.
			Instantiate(_prefabSheep , 
			            new Vector3(randomXPos , _leftPivot.transform.position.y , 0) , 
			            _leftPivot.rotation );

			// Waits a random float time between the min and max rates before the next sheep.
			yield return new WaitForSeconds(Random.Range(_minSpawnRate , _maxSpawnRate));

		}

	}

}
