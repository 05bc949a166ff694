using UnityEngine;

/// <summary>
/// Holds no logic; the Google Play setup itself happens in botonMenuPrincipal.Start.
/// </summary>
public class GPS_Config : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
