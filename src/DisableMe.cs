/*
 * Each time the object is enabled, it waits time seconds, then destroys it if destroy is set or
 * otherwise deactivates it, so re-enabling restarts the timer.
 */
using System.Collections;
using UnityEngine;

public class DisableMe : MonoBehaviour
{
    public bool destroy = false;
    public float time;

    private void Start()
    {
        
    }

    private void OnEnable ()
    {

        StartCoroutine(Disable());

    }

    IEnumerator Disable()
    {

        yield return new WaitForSeconds(time);

        if (destroy)
        {
            Destroy(gameObject);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    private void Update ()
    {

    }
		
}
