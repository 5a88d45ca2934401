using UnityEngine;

[System.Serializable]
public class Render_Occlusion : MonoBehaviour
{
	/// <summary>
	/// Turning the renderer off here only affects drawing; the object keeps updating.
	/// </summary>
	public virtual void OnBecameInvisible ()
	{
		renderer.enabled = false;
	}
	public virtual void OnBecameVisible ()
	{
		renderer.enabled = true;
	}
	public virtual void Main ()
	{
	}
}
