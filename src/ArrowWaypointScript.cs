/*
 * Waypoint trigger: once the player enters, it waits delay seconds and then, only on the first
 * time, activates the next waypoint, advances both guide arrows on the game manager and hides
 * itself.
 */
using UnityEngine;
using System.Collections;


public class ArrowWaypointScript : MonoBehaviour {
	
	public GameManager gameManager;
	public GameObject nextWaypoint;

	public float delay;

	private bool arrowUpdated;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
	}


	void OnTriggerEnter (Collider col) {


		if (col.gameObject.CompareTag("Player")) {

			StartCoroutine(UpdateArrow());

		}



	}

	IEnumerator UpdateArrow () {

		yield return new WaitForSeconds (delay);

		// Repeated entries during the delay start extra coroutines, and this flag lets only the
		// first one act.
		if (!arrowUpdated) { 


			arrowUpdated = true;

			if (nextWaypoint) {
				nextWaypoint.SetActive (true);
			}

			if (gameManager.arrow) {
				gameManager.arrow.IncrementTarget ();
			}

			if (gameManager.arrow2D) {
				gameManager.arrow2D.IncrementTarget ();
			}

			gameObject.SetActive (false);
		}

	}
}
