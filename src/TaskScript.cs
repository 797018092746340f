/*
 * One-shot pickup: when the player enters, it reports a completed task, optionally refreshes
 * arrows, plays a sound, toggles linked objects and deactivates itself.
 */
using UnityEngine;

public class TaskScript : MonoBehaviour {

    public bool updateArrow;

    public AudioClip pickupAudio;
    
    public GameObject[] enableObjects;
    public GameObject[] disableObjects;

    GameManager gameManager;

	void Start ()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
	}
	
	void OnTriggerEnter (Collider col)
    {
	    if (col.gameObject.CompareTag("Player"))
        {
            gameManager.TaskCompleted();
            if (updateArrow)
            {
                gameManager.UpdateArrows();
            }

            if (pickupAudio)
            {
                // Played on the player's AudioSource, so the sound keeps going after this object
                // is deactivated; the player needs that component whenever pickupAudio is set.
                col.gameObject.GetComponent<AudioSource>().PlayOneShot(pickupAudio);
            }

            SetObjectsState();
            // Deactivating last stops the trigger from firing again while the object is inactive.
            this.gameObject.SetActive(false);
        }
	}

    public void SetObjectsState()
    {
        for (int i = 0; i < enableObjects.Length; i++)
        {
            enableObjects[i].SetActive(true);
        }

        for (int i = 0; i < disableObjects.Length; i++)
        {
            disableObjects[i].SetActive(false);
        }
    }

}
