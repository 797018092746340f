/*
 * Empty MonoBehaviour component whose methods do nothing when called.
 */
using System;

[Serializable]
public class J_EasyTouchTemplate : UnityEngine.MonoBehaviour
{

	public virtual void Main()
	{
	}

	public J_EasyTouchTemplate()
	{
	}

}
