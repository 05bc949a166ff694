/*
 * Destroys its own object one second after it enters a trigger tagged "obstacleDestroyer".
 */
using UnityEngine;

public class destryObjcectOnContactWithTopColider : MonoBehaviour {

	void Start () 
    {
       
	}
	
	void Update () 
    {
	
	}

    void OnTriggerEnter2D(Collider2D colider)
    {
        if (colider.gameObject.tag == "obstacleDestroyer")
        {
            Destroy(this.gameObject, 1f);
        }
    }
}
