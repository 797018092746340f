/*
 * Holds one attack target. A collider whose tag is listed becomes currentTarget on entry,
 * replacing any earlier one, and enables the button; only that object's exit clears both.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpecialAttackZoneScript : MonoBehaviour {

    public Button specialAttackButton;
    public List<string> targetTags;
    public GameObject currentTarget;

    void OnTriggerEnter(Collider col)
    {
        if (targetTags.Contains(col.gameObject.tag))
        {
            specialAttackButton.interactable = true;
            currentTarget = col.gameObject;
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject == currentTarget)
        {
            specialAttackButton.interactable = false;
            currentTarget = null;
        }
    }
}
