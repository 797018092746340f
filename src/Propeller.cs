/*
 * Spins its object about the local z axis every frame at a speed slightly randomised at startup.
 */
using System;

[Serializable]
public partial class Propeller : UnityEngine.MonoBehaviour
{
	public Propeller()
	{
		RotationSpeed = 100;
	}

	public virtual void Awake()
	{
		if (RotationSpeed > 0)
		{
			// The integer Range excludes its maximum, so the default 100 becomes 101 to 109.
			RotationSpeed += UnityEngine.Random.Range(1, 10);
		}
	}

	public virtual void Update()
	{
		// Scaling by deltaTime makes RotationSpeed degrees per second, whatever the frame rate.
		this.transform.Rotate(new UnityEngine.Vector3(0, 0, 1) * UnityEngine.Time.deltaTime * RotationSpeed);
	}

	public virtual void Main()
	{
	}

}
