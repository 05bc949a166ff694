using UnityEngine;

/// <summary>
/// Moves the obstacle up in its own local space at ascendingSpeed units per second.
/// </summary>
public class obstacleMovement : MonoBehaviour {

    #region public variables
    //Variable for control the obstacle starmvent ascendingSpeed
    public float ascendingSpeed = 1f;
    #endregion

    // Use this for initialization
    void Start () 
    {
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Multiplying by deltaTime keeps the speed the same at any frame rate.
        transform.Translate(0,ascendingSpeed * Time.deltaTime,0);
    }
}
