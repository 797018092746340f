/*
 * Walks a NavMesh agent along the waypoint array by pointing its AICharacterControl target at one
 * waypoint after another. Each physics step checks whether the agent is within stopping distance;
 * when it is, the index advances and a two-second latch blocks further advances. With
 * repeatWaypoints the route wraps to the first waypoint. Otherwise, at the last waypoint the
 * target is cleared and the component disables itself. The destroy flag removes the object at the
 * end of the route either way.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class RunCirclesNavMesh : MonoBehaviour {

	public bool destroy;
    public bool repeatWaypoints = true;
    public float speed;
    public GameObject[] waypoint;

    public int previousWaypoint;
    public int currentWaypoint;

    public bool triggerHit;

    public NavMeshAgent nma;
    public AICharacterControl aicc;
    [HideInInspector]
    public float nmaStoppingDistance;

    /// <summary>
    /// Requires at least one waypoint, since an empty array fails on the index. OnEnable runs
    /// before Start and does the same resets.
    /// </summary>
    void Start()
    {
        destroy = false;
        previousWaypoint = 0;
        currentWaypoint = 0;
        nma.speed = speed;
        aicc.target = waypoint[currentWaypoint].transform;
    }

    void OnEnable()
    {
        previousWaypoint = 0;
        currentWaypoint = 0;
        nma.speed = speed;
        
        // The agent's own stopping distance is kept here and replaced with 1 for the route.
        nmaStoppingDistance = nma.stoppingDistance;
        nma.stoppingDistance = 1;
        
        aicc.target = waypoint[currentWaypoint].transform;
	}

	
	void FixedUpdate()
    {
        // The agent can stay within stopping distance for several steps; triggerHit makes each
        // arrival count once.
        if(nma.remainingDistance <= nma.stoppingDistance)
        {
            if (repeatWaypoints)
            {
                if (!triggerHit)
                {
                    triggerHit = true;

                    if (currentWaypoint < waypoint.Length - 1)
                    {
                        previousWaypoint = currentWaypoint;
                        currentWaypoint++;
                    }
                    else
                    {
                        if (destroy)
                        {
                            // Destroy takes effect at the end of the frame, so the index still
                            // wraps and the target is still set below.
                            Destroy(this.gameObject);
                        }

                        // Example with three waypoints: 0, 1, 2 and then back to 0, with
                        // previousWaypoint set to 2.
                        previousWaypoint = waypoint.Length - 1;
                        currentWaypoint = 0;
                    }

                    aicc.target = waypoint[currentWaypoint].transform;
                    StartCoroutine(ResetTriggerHit());
                }
            }
            else
            {
                if (!triggerHit)
                {
                    triggerHit = true;

                    if (currentWaypoint < waypoint.Length - 1)
                    {
                        previousWaypoint = currentWaypoint;
                        currentWaypoint++;

                        aicc.target = waypoint[currentWaypoint].transform;
                        StartCoroutine(ResetTriggerHit());
                    }
                    else
                    {
                        if (destroy)
                        {
                            Destroy(this.gameObject);
                        }

                        aicc.target = null;
                        StartCoroutine(ResetTriggerHit());

                        // Disabling stops FixedUpdate, but the coroutine started just above keeps
                        // running and resets the latch.
                        this.enabled = false;
                    }
                }
            }
        }
	}

    IEnumerator ResetTriggerHit()
    {
        yield return new WaitForSeconds(2);

        triggerHit = false;
    }


}
