/*
 * Snaps the object at startup to a bottom screen corner, 8 units in front of the main camera,
 * picked by type.
 */
using System;

[Serializable]
public partial class bord : UnityEngine.MonoBehaviour
{

	public virtual void Start()
	{
		cam = UnityEngine.GameObject.FindGameObjectWithTag("MainCamera").GetComponent<UnityEngine.Camera>();
		if (type == 1)
		{
			// Screen point (0,0) is the bottom-left corner.
			this.transform.position = cam.ScreenToWorldPoint(new UnityEngine.Vector3(0, 0, 8));
		}
		else
		{
			if (type == 2)
			{
				// Screen.width at y 0 gives the bottom-right corner; any type other than 1 or 2
				// leaves the position unchanged.
				this.transform.position = cam.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Screen.width, 0, 8));
			}
		}
	}

	public virtual void Main()
	{
	}

	public bord()
	{
	}

}
