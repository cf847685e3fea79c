/*
 * Crops this RawImage's texture horizontally to the value of the Slider on its grandparent,
 * refreshing only when its rect dimensions change.
 */
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// 用于截取uvRect来实现进度条效果
/// </summary>
public class BloodSlider : RawImage
{
	private Slider _BloodSlider;

	protected override void OnRectTransformDimensionsChange()
    {
		base.OnRectTransformDimensionsChange();
		if (_BloodSlider == null)
		{
			_BloodSlider = base.transform.parent.parent.GetComponent<Slider>();			
		}
		if (_BloodSlider != null)
		{
			var fill = _BloodSlider.value;
			uvRect = new Rect(0, 0, fill, 1);
		}
    }
}
