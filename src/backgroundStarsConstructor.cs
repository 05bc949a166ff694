/*
 * Gives a background star a single chance to blow, at a random time 6 to 12 seconds after it
 * starts. If the roll passes, the star plays its "blow" animation and is destroyed 4 seconds
 * later; otherwise it stays.
 */
using UnityEngine;
using System.Collections;

public class backgroundStarsConstructor : MonoBehaviour {

	#region private variable

	public Coroutine blowStarRutine;
    private float _mintimeBlow = 6f;
    private float _maxTimeBlow = 12f;
	private int _blowProbability = 60;


    #endregion

    #region main Methods

	void Start () 
	{
		blowStarRutine = StartCoroutine (BlowStar());    	
	}   
	
	void Update () 
    {
	    
	}

    #endregion
    #region coroutines

    IEnumerator BlowStar()
    {
        yield return new WaitForSeconds(Random.Range(_mintimeBlow, _maxTimeBlow));

        // The integer range is 0 to 100 inclusive, and values up to 60 pass, so 61 of the 101
        // outcomes trigger the blow.
        int blowRandom = Random.Range(0, 101);

        if (blowRandom <= _blowProbability)
        {
            gameObject.GetComponent<Animator>().SetBool("blow", true);
            Destroy(gameObject, 4f);
        }
    }

    #endregion
}
