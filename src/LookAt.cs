/*
 * Points this object straight at the current target each frame, chosen by index from an ordered
 * list of targets. Incrementing steps forward, hiding the object when the next slot is empty or,
 * if enabled, when already on the last target; decrementing steps back but stops at zero.
 */
using UnityEngine;

public class LookAt : MonoBehaviour
{

    public GameObject currentTarget;
    public GameObject[] targets;
    public int currentTargetNumber;
    public bool useArrow;
    public bool disableIfTargetsEnded = true;

    void Start()
    {
        if (targets.Length > 0)
        {
            currentTarget = targets[0];
        }
    }


    //// Update is called once per frame
    void Update()
    {
        transform.LookAt(currentTarget.transform.position);
    }

    public void IncrementTarget()
    {
        // With 3 targets the last index is 2, so a call made there falls through to the else
        // branch.
        if (currentTargetNumber < targets.Length - 1)
        {
            currentTargetNumber++;
            if(targets[currentTargetNumber] == null)
            {
                // An empty slot hides the object, yet the index still advances and the current
                // target becomes null.
                gameObject.SetActive(false);
            }
            else
            {
                if (useArrow)
                {
                    // Reactivates the object when an arrow is used, for example after an earlier
                    // empty slot hid it.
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


    public void SetCurrentTarget(GameObject g)
    {
        currentTarget = g;
    }

    public void SetCurrentTargetNumber(int n)
    {
        currentTargetNumber = n;
        currentTarget = targets[currentTargetNumber];
    }


}
