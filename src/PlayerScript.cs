/*
 * Drives the player's close-range takedowns against the enemy held in saz.currentTarget, which the
 * attack zone sets and the End methods here clear. SpecialAttack compares facing to pick a
 * knockout or one of two counter moves. Each Start method locks stick input, poses both
 * characters, strips the enemy's movement and physics components and plays animations. It then
 * schedules its End method with Invoke, which restores input and drops the target. A dance attack
 * runs on a timer without a target, and touching a "Target" trigger while alive asks the game
 * manager to complete the level.
 */
using UnityEngine;
using Invector.CharacterController;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public class PlayerScript : MonoBehaviour {

    /// <summary>
    /// Found by object name in Start, so the scene needs an object called "GameManager" carrying
    /// that component.
    /// </summary>
    public GameManager gameManager;
    public vTopDownController vtdc;
    /// <summary>
    /// Start does not set this, so it has to be assigned in the Inspector; every attack reads its
    /// currentTarget.
    /// </summary>
    public SpecialAttackZoneScript saz;


    void Start()
    {
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        vtdc = GetComponent<vTopDownController>();
	}

	
	/// <summary>
	/// Runs every frame: once the player's health is at or below zero, a living target still in the
	/// zone keeps being cross-faded to its "Alert" state.
	/// </summary>
	void Update()
    {
        if (saz.currentTarget && vtdc.currentHealth <= 0 && saz.currentTarget.GetComponent<HealthManager>().health > 0)
        {
            saz.currentTarget.GetComponent<Animator>().CrossFade("Alert", 0.07f);
        }
    }
    /// <summary>
    /// Facing the target first makes the player's yaw the bearing to the enemy, so the check below
    /// tells whether the enemy is turned away from the player (knockout) or toward it (counter).
    /// Nothing happens while dead or with no target.
    /// </summary>
    public void SpecialAttack()
    {
        if (vtdc.currentHealth > 0 && saz.currentTarget)
        {
            gameObject.transform.LookAt(saz.currentTarget.transform);

            // The yaws are compared across the 0/360 wrap. Example: player 350, target 10 lies within
            // 90 either way, which gives a knockout; a target at 200 gives a counter.
            if (Mathf.Abs(Mathf.DeltaAngle(transform.localEulerAngles.y, saz.currentTarget.transform.localEulerAngles.y)) <= 90)
            {
                KnockOutAttackStart();
            }
            else
            {
                CounterKnockOutAttack();
            }
        }
    }
    /// <summary>
    /// Proceeds only if the enemy is alive and the player's base layer is in "Free Movement" or
    /// "Free Crouch"; otherwise the call does nothing and no End is scheduled.
    /// </summary>
    public void KnockOutAttackStart()
    {
        if (saz.currentTarget && saz.currentTarget.GetComponent<HealthManager>().health > 0)
        {
            if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Movement") || GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
            {
                // Stick input stays off until KnockOutAttackEnd runs; each Start path that passes
                // its checks pairs this with a scheduled End.
                vtdc.receiveLeftStickInput = false;

                gameObject.transform.LookAt(saz.currentTarget.transform);

                saz.currentTarget.transform.LookAt(gameObject.transform);
                // The enemy is first turned to face the player, then yaw minus 180 leaves its back
                // to the player.
                saz.currentTarget.transform.localEulerAngles = new Vector3(saz.currentTarget.transform.localEulerAngles.x, saz.currentTarget.transform.localEulerAngles.y - 180, saz.currentTarget.transform.localEulerAngles.z);

                if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Movement"))
                {
                    // Translate moves along the player's own forward axis, which LookAt just aimed
                    // at the enemy, so this closes the gap to a fixed offset. Example: from 2.0
                    // away the player moves 1.4 and stops 0.6 from the enemy; crouching stops at
                    // 0.4.
                    transform.Translate(0, 0, Vector3.Distance(gameObject.transform.localPosition, saz.currentTarget.transform.localPosition) - 0.6f);
                }
                else if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
                {
                    transform.Translate(0, 0, Vector3.Distance(gameObject.transform.localPosition, saz.currentTarget.transform.localPosition) - 0.4f);
                }

                // Halting the agent and destroying the AI, character, collider and rigidbody
                // components is permanent; the enemy does not get them back when the attack ends.
                saz.currentTarget.GetComponent<NavMeshAgent>().speed = 0;

                Destroy(saz.currentTarget.GetComponent<AICharacterControl>());
                Destroy(saz.currentTarget.GetComponent<ThirdPersonCharacter>());
                Destroy(saz.currentTarget.GetComponent<CapsuleCollider>());
                Destroy(saz.currentTarget.GetComponent<Rigidbody>());
                // The vision child is optional and is only hidden when present.
                if (saz.currentTarget.transform.FindChild("EnemyVisionFront"))
                {
                    saz.currentTarget.transform.FindChild("EnemyVisionFront").gameObject.SetActive(false);
                }

                saz.currentTarget.GetComponent<Animator>().applyRootMotion = false;
                saz.currentTarget.GetComponent<Animator>().Play("GetKnockOutAnim1");
                vtdc.SetKnockoutStart();

                // The 5 second delay runs in scaled time, and control returns only when the End
                // call fires.
                Invoke("KnockOutAttackEnd", 5f);
            }
        }
    }
    /// <summary>
    /// Restores control and forgets the target, so another attack needs the zone to register a new
    /// target.
    /// </summary>
    public void KnockOutAttackEnd()
    {
        vtdc.SetKnockoutEnd();
        vtdc.receiveLeftStickInput = true;

        if (saz.currentTarget)
        {
            saz.currentTarget = null;
        }
    }
    public void CounterKnockOutAttack()
    {
        // Random.Range with ints excludes the upper bound, so this yields 0 or 1 and one of the
        // two counters is always chosen, each about half the time.
        int random = Random.Range(0, 2);

        if (random == 0)
        {
            CounterKnockOutAttack1Start();
        }
        else if (random == 1)
        {
            CounterKnockOutAttack2Start();
        }
    }
    /// <summary>
    /// Same checks and setup as the knockout, with its own turn, spacing, animation and 3 second
    /// timer.
    /// </summary>
    public void CounterKnockOutAttack1Start()
    {
        if (saz.currentTarget && saz.currentTarget.GetComponent<HealthManager>().health > 0)
        {
            if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Movement") || GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
            {
                vtdc.receiveLeftStickInput = false;

                gameObject.transform.LookAt(saz.currentTarget.transform);

                saz.currentTarget.transform.LookAt(gameObject.transform);
                // After facing the player the enemy is turned 30 degrees off that line rather than
                // fully away.
                saz.currentTarget.transform.localEulerAngles = new Vector3(saz.currentTarget.transform.localEulerAngles.x, saz.currentTarget.transform.localEulerAngles.y - 30, saz.currentTarget.transform.localEulerAngles.z);

                if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Movement"))
                {
                    // The standing stop distance is 0.5932034 and the crouching one 0.3; for
                    // example, from 2.0 away the standing player moves about 1.41.
                    transform.Translate(0, 0, Vector3.Distance(gameObject.transform.localPosition, saz.currentTarget.transform.localPosition) - 0.5932034f);
                }
                else if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
                {
                    transform.Translate(0, 0, Vector3.Distance(gameObject.transform.localPosition, saz.currentTarget.transform.localPosition) - 0.3f);
                }

                saz.currentTarget.GetComponent<NavMeshAgent>().speed = 0;

                Destroy(saz.currentTarget.GetComponent<AICharacterControl>());
                Destroy(saz.currentTarget.GetComponent<ThirdPersonCharacter>());
                Destroy(saz.currentTarget.GetComponent<CapsuleCollider>());
                Destroy(saz.currentTarget.GetComponent<Rigidbody>());
                if (saz.currentTarget.transform.FindChild("EnemyVisionFront"))
                {
                    saz.currentTarget.transform.FindChild("EnemyVisionFront").gameObject.SetActive(false);
                }

                saz.currentTarget.GetComponent<Animator>().applyRootMotion = false;
                // Blends in over 0.3 seconds, unlike the knockout's immediate Play.
                saz.currentTarget.GetComponent<Animator>().CrossFade("GetCounterKnockOutAnim1", 0.3f);
                vtdc.SetCounterKnockoutStart();

                Invoke("CounterKnockOutAttack1End", 3f);
            }
        }
    }
    public void CounterKnockOutAttack1End()
    {
        vtdc.SetCounterKnockoutEnd();
        vtdc.receiveLeftStickInput = true;

        if (saz.currentTarget)
        {
            saz.currentTarget = null;
        }
    }
    /// <summary>
    /// Variant that leaves the enemy squarely facing the player, with wider spacing (1 standing,
    /// 0.8 crouching) and a 2 second timer.
    /// </summary>
    public void CounterKnockOutAttack2Start()
    {
        if (saz.currentTarget && saz.currentTarget.GetComponent<HealthManager>().health > 0)
        {
            if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Movement") || GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
            {
                vtdc.receiveLeftStickInput = false;

                gameObject.transform.LookAt(saz.currentTarget.transform);

                saz.currentTarget.transform.LookAt(gameObject.transform);

                if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Movement"))
                {
                    transform.Translate(0, 0, Vector3.Distance(gameObject.transform.localPosition, saz.currentTarget.transform.localPosition) - 1f);
                }
                else if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Free Crouch"))
                {
                    transform.Translate(0, 0, Vector3.Distance(gameObject.transform.localPosition, saz.currentTarget.transform.localPosition) - 0.8f);
                }

                saz.currentTarget.GetComponent<NavMeshAgent>().speed = 0;

                Destroy(saz.currentTarget.GetComponent<AICharacterControl>());
                Destroy(saz.currentTarget.GetComponent<ThirdPersonCharacter>());
                Destroy(saz.currentTarget.GetComponent<CapsuleCollider>());
                Destroy(saz.currentTarget.GetComponent<Rigidbody>());
                if (saz.currentTarget.transform.FindChild("EnemyVisionFront"))
                {
                    saz.currentTarget.transform.FindChild("EnemyVisionFront").gameObject.SetActive(false);
                }

                saz.currentTarget.GetComponent<Animator>().applyRootMotion = false;
                // A zero-length cross-fade switches to the state at once.
                saz.currentTarget.GetComponent<Animator>().CrossFade("GetCounterKnockOut2Anim1", 0f);
                vtdc.SetCounterKnockout2Start();

                Invoke("CounterKnockOutAttack2End", 2f);
            }
        }
    }
    public void CounterKnockOutAttack2End()
    {
        vtdc.SetCounterKnockout2End();
        vtdc.receiveLeftStickInput = true;

        if (saz.currentTarget)
        {
            saz.currentTarget = null;
        }
    }

    /// <summary>
    /// Takes no target and checks neither health nor animator state; input stays locked for 6
    /// seconds of scaled time.
    /// </summary>
    public void SpecialDanceAttackStart()
    {
        vtdc.receiveLeftStickInput = false;
        vtdc.SetDanceAttackStart();
        Invoke("SpecialDanceAttackEnd", 6f);
    }
    public void SpecialDanceAttackEnd()
    {
        vtdc.SetDanceAttackEnd();
        vtdc.receiveLeftStickInput = true;
    }
    
    /// <summary>
    /// Reaching a "Target"-tagged trigger while alive ends the level. Stick input is switched off
    /// here and not turned back on in this class.
    /// </summary>
    void OnTriggerEnter (Collider col)
    {
        if (col.gameObject.CompareTag("Target") && vtdc.currentHealth > 0)
        {
            gameManager.CallLevelComplete(2f);
            vtdc.receiveLeftStickInput = false;
        }
    }
}
