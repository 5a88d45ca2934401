/*
 * Declares an empty component whose only member, Main, does nothing.
 */
using System;

[Serializable]
public class Level_Complete : UnityEngine.MonoBehaviour
{
	public virtual void Main()
	{
	}
}
