/*
 * Each time the object is enabled, waits until that frame ends, optionally forces the tween's
 * state to isOpened, then plays its open/close animation.
 */
using UnityEngine;
using System.Collections;
public class ActivateOnEnable : MonoBehaviour {
	public EasyTween EasyTweenStart;
    public bool overrideState;
    public bool isOpened;
    


    void OnEnable()
    {
		StartCoroutine (DoTween ());
    }

    void Start () {
	}

	IEnumerator DoTween()
	{
		yield return new WaitForEndOfFrame ();
        if(overrideState)
        {
            EasyTweenStart.ChangeSetState(isOpened);
        }
		EasyTweenStart.OpenCloseObjectAnimation ();
	}
}
