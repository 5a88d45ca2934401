/// <summary>
/// Per-finger record like TouchTracker: construction stores the fingerId and marks it dirty, Update
/// refreshes the touch and re-marks it, Clean clears the mark.
/// </summary>
[System.Serializable]
public class Touchtracker2
{
	public int fingerId;
	public int ID;
	public UnityEngine.Touch touch;
	public bool isDirty;
	public UnityEngine.Touch firstTouch;

	public Touchtracker2(UnityEngine.Touch firstTouch)
	{
		ID = firstTouch.fingerId;
		fingerId = firstTouch.fingerId;
		this.firstTouch = firstTouch;
		Update(firstTouch);
	}

	public virtual void Update(UnityEngine.Touch touch)
	{
		this.touch = touch;
		isDirty = true;
	}

	public virtual void Clean()
	{
		isDirty = false;
	}

}
