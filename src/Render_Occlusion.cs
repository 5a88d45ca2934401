using UnityEngine;

[System.Serializable]
public class Render_Occlusion : MonoBehaviour
{
	/// <summary>
	/// The renderer stays enabled: a disabled one gets no OnBecameVisible, so it would never show
	/// again.
	/// </summary>
	public virtual void OnBecameInvisible ()
	{
	}
	public virtual void OnBecameVisible ()
	{
		renderer.enabled = true;
	}
	public virtual void Main ()
	{
	}
}
