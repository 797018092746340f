/*
 * Turns this object each frame to face the current target only around the vertical axis. Targets
 * are stepped through an ordered list by index: incrementing hides the object on an empty slot or,
 * if enabled, at the last target, and decrementing stops at zero.
 */
using UnityEngine;

public class LookAt2D : MonoBehaviour
{

    public GameObject currentTarget;
    public GameObject[] targets;
    public int currentTargetNumber;
    public bool disableIfTargetsEnded = true;
    public bool useArrow = true;
    void Start()
    {
        if (targets.Length > 0)
        {
            currentTarget = targets[0];
        }
    }


    // Update is called once per frame
    void Update()
    {
        // Aiming at the target's x and z at this object's own height keeps it level, so it never
        // tilts toward a higher or lower target.
        transform.LookAt(new Vector3(currentTarget.transform.position.x, transform.position.y, currentTarget.transform.position.z));
    }

    public void IncrementTarget()
    {
        if (currentTargetNumber < targets.Length - 1)
        {
            currentTargetNumber++;
            if (targets[currentTargetNumber] == null)
            {
                gameObject.SetActive(false);
            }
            else
            {
                if (useArrow)
                {
                    gameObject.SetActive(true);
                }
            }
            currentTarget = targets[currentTargetNumber];
        }
        else
        {
            if (currentTargetNumber == targets.Length - 1)
            {
                if (disableIfTargetsEnded)
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }

    public void DecrementTarget()
    {
        if (currentTargetNumber > 0)
        {
            currentTargetNumber--;
            currentTarget = targets[currentTargetNumber];
        }
    }


    /// <summary>
    /// Only the target changes; the index stays put, so the next step moves from the old index.
    /// </summary>
    public void SetCurrentTarget(GameObject g)
    {
        currentTarget = g;
    }

    public void SetCurrentTargetNumber(int n)
    {
        currentTargetNumber = n;
        // n is used as given and must be a valid index into targets, unlike the increment and
        // decrement steps, which stay in range.
        currentTarget = targets[currentTargetNumber];
    }





}
