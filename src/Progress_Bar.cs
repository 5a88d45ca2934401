/*
 * Draws a progress bar by scaling its width to a fraction of the width it had at Start and sliding
 * it left to match, then briefly showing the follower on _parent.
 */
using UnityEngine;

[System.Serializable]
public class Progress_Bar : MonoBehaviour
{
	private Transform barTransform;
	private float bar_max;
	private float bar_max_x;
	private float loaded = 1f;
	public GameObject _parent;
	private Progress_Bar_Follow _parent_script;
	public virtual void Start ()
	{
		barTransform = transform;
		// ShowProgress scales from this full width, so Start must run before it.
		bar_max = barTransform.localScale.x;
		bar_max_x = barTransform.position.x;
		_parent_script = (Progress_Bar_Follow)_parent.GetComponent(typeof(Progress_Bar_Follow));
	}
	public virtual void ShowProgress (float percent)
	{
		var col_offset_x = 13.375f;
		var scale_x = bar_max * percent;
		var newscale = barTransform.localScale;
		newscale.x = scale_x;
		barTransform.localScale = newscale;
		// For percent 0.4, x = -(13.375 * 0.6) = -8.025; at 1 the bar sits at 0.
		var pos_x = (col_offset_x * (1f-percent))*-1;
		var newpos = barTransform.localPosition;
		newpos.x = pos_x;
		barTransform.localPosition = newpos;
		// Each update keeps the bar shown for another half second.
		if (_parent_script != null)
			_parent_script.BarOn(.5f);
	}
	public virtual void Main ()
	{
	}
}
