/*
 * Each physics step casts a sphere from the current weapon and stretches its aim line to the hit.
 * It sorts the hit into captive, enemy or other through the tag lists, and keeps lastTarget and
 * the two looking flags in step. A captive aimed at for two seconds is sent to its safe point.
 * FireButton only sets the animator trigger, while Fire applies the weapon's damage to lastTarget
 * by its tag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class WeaponManagerScript : MonoBehaviour {
 
	public WeaponScript[] weapons;
	public int currentWeapon;
	
	/// <summary>
	/// Fetched once in Start from the weapon at currentWeapon; it is not fetched again when
	/// currentWeapon changes later.
	/// </summary>
	private LineRenderer weaponAimLineRenderer;

	public List<string> captiveTags = new List<string>();
	public List<string> enemyTags = new List<string>();

	/// <summary>
	/// Both flags hold the previous step's result, so the code can tell when aim moves between
	/// captive, enemy and nothing.
	/// </summary>
	public bool lookingAtCaptive;
	public bool lookingAtEnemy;

	/// <summary>
	/// The captive or enemy currently aimed at, or null; Fire damages this object.
	/// </summary>
	public GameObject lastTarget;
   
    void Start()
    {
        weaponAimLineRenderer = weapons[currentWeapon].gameObject.GetComponent<LineRenderer>();
    }

    void Update()
    {
    }

    void FixedUpdate()
    {

        RaycastHit hit;
        // Radius 0.1, range 100 units; on a miss nothing is updated, so flags and lastTarget keep
        // their last values.
        if (Physics.SphereCast(weapons[currentWeapon].transform.position, 0.1f, weapons[currentWeapon].transform.forward, out hit, 100.0f))
        {
            // The end point's z is the hit distance plus 2, e.g. a hit at 10 units gives z = 12.
            weaponAimLineRenderer.SetPosition(1, new Vector3(0, 0, hit.distance + 2));
            if (captiveTags.Contains(hit.collider.tag))
            {
                if (lookingAtEnemy)
                {
                    lastTarget = null;
                }
                lookingAtEnemy = false;
                // If the captive cannot be targeted, lookingAtCaptive and lastTarget keep their
                // previous values.
                if (hit.transform.GetComponent<NPCScript>().canBeTargeted == true)
                {
                    // Only the first step of continuous captive aim starts the timer; later steps
                    // just refresh lastTarget and the panic call.
                    if (lookingAtCaptive == false)
                    {
                        // Started by name so the enemy and empty branches can cancel it with
                        // StopCoroutine using the same name.
                        StartCoroutine("StillLookingAtCaptive", hit);
                    }

                    lastTarget = hit.collider.gameObject;
                    lookingAtCaptive = true;

                    hit.transform.GetComponent<NPCScript>().StartPanicAfraid();
                }
            }
            else if (enemyTags.Contains(hit.collider.tag))
            {
                // Cancels a pending timer so that a captive left before two seconds pass does not
                // run.
                StopCoroutine("StillLookingAtCaptive");
                if (lookingAtCaptive)
                {
                    // The captive is told it is no longer aimed at before lastTarget moves to the
                    // enemy.
                    lastTarget.transform.GetComponent<NPCScript>().OutOfAim();
                    lastTarget = null;
                }
                lookingAtCaptive = false;

                lastTarget = hit.collider.gameObject;
                lookingAtEnemy = true;
            }
            else
            {
                if (lookingAtEnemy)
                {
                    lastTarget = null;
                }
                lookingAtEnemy = false;
                StopCoroutine("StillLookingAtCaptive");
                if (lookingAtCaptive)
                {
                    lastTarget.transform.GetComponent<NPCScript>().OutOfAim();
                    lastTarget = null;
                }
                lookingAtCaptive = false;
            }
        }
    }

    IEnumerator StillLookingAtCaptive(RaycastHit hit)
    {
        yield return new WaitForSeconds(2);

        // Looking at any captive counts here, so the captive from the first hit runs even if aim
        // moved to another captive.
        if (lookingAtCaptive)
        {
            LookingAtCaptiveAction(hit);
        }
    }

    public void LookingAtCaptiveAction(RaycastHit hit)
    {
        NPCScript npc = hit.transform.GetComponent<NPCScript>();
        npc.RunToSafePoint();
    }

    public void FireButton()
    {
        // Damage is not applied here but in Fire.
        GetComponent<Animator>().SetTrigger("Fire");
    }

    public void Fire()
    {
        weapons[currentWeapon].Fire();

        // Nothing is damaged when lastTarget is null; a tag that matches none of the branches
        // below takes no damage.
        if(lastTarget)
        {
            if (lastTarget.CompareTag("Enemy"))
            {
                EnemyAI enemyAI = lastTarget.GetComponent<EnemyAI>();
                enemyAI.GetHit(weapons[currentWeapon].damage, true);
            }
            else if (lastTarget.CompareTag("NPC"))
            {
                NPCScript npc = lastTarget.GetComponent<NPCScript>();
                npc.GetHit(weapons[currentWeapon].damage, true);
            }
            else if (lastTarget.CompareTag("Partner"))
            {
                NPCScript partnerScript = lastTarget.GetComponent<NPCScript>();
                partnerScript.GetHit(weapons[currentWeapon].damage, true);
            }
            else if (lastTarget.CompareTag("Player"))
            {
                // Players take damage through vtdc.CustomDamage rather than a GetHit call.
                PlayerScript player = lastTarget.GetComponent<PlayerScript>();
                player.vtdc.CustomDamage(weapons[currentWeapon].damage);
            }
            else if (lastTarget.CompareTag("OtherPlayer"))
            {
                PlayerScript player = lastTarget.GetComponent<PlayerScript>();
                player.vtdc.CustomDamage(weapons[currentWeapon].damage);
            }
        }

    }

    public void SetAnimatorFireBoolFalse()
    {
    }
}
