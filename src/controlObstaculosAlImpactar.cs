/*
 * An obstacle destroys itself one second after touching an "obstacleDestroyer" trigger. On
 * touching the player, its Rigidbody2D becomes kinematic, so physics no longer moves it.
 */
using UnityEngine;

public class controlObstaculosAlImpactar : MonoBehaviour {

    private Rigidbody2D _rigid2D;
    
	void Start () {
        _rigid2D = this.GetComponent<Rigidbody2D>();
	}

    void OnTriggerEnter2D(Collider2D colider)
    {
        if (colider.gameObject.tag == "obstacleDestroyer")
        {
            Destroy(this.gameObject, 1f);
        }else if (colider.gameObject.tag == "Player"){
            _rigid2D.isKinematic = true;
        }

    }
}
