/*
 * Tracks whether objects tagged Player and Partner are inside this trigger, and calls
 * CallLevelComplete with 2 on any entry that leaves both inside.
 */
using UnityEngine;

public class TargetScript : MonoBehaviour {

    public GameManager gameManager;

    public bool playerIn;
    public bool partnerIn;

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("Player"))
        {
            playerIn = true;
        }
        if (col.gameObject.CompareTag("Partner"))
        {
            partnerIn = true;
        }

        // Checked on every entry, so if one leaves and comes back while the other stays,
        // completion is called again.
        if(playerIn && partnerIn)
        {
            gameManager.CallLevelComplete(2);
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            playerIn = false;
        }
        if (col.gameObject.CompareTag("Partner"))
        {
            partnerIn = false;
        }
    }
}
