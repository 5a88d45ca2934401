/*
 * Holds a finger's first Touch and its latest Touch; Update marks the tracker dirty and Clean
 * clears the mark.
 */
using System;
using UnityEngine;

[Serializable]
public class Touchtracker3
{
	public int fingerId;
	public int ID;
	public Touch touch;
	public bool isDirty;
	public Touch firstTouch;
	public Touchtracker3(Touch firstTouch)
	{
		ID = firstTouch.fingerId;
		fingerId = firstTouch.fingerId;
		this.firstTouch = firstTouch;
		Update(firstTouch);
	}
	public virtual void Update(Touch touch)
	{
		this.touch = touch;
		isDirty = true;
	}
	public virtual void Clean()
	{
		isDirty = false;
	}
}
