/*
 * Turns HDR, and any PostProcessLayer on the same object, on or off according to the quality
 * level. This happens once at Start and again each time the quality setting event fires while the
 * component is enabled.
 */
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

namespace DDZ.UI
{
	public class CameraSetting : MonoBehaviour
	{
		private void Start()
		{
			SetHDR();
		}

		protected virtual void OnEnable()
		{
			EventCenter.Instance.Register(UIEventType.UI_SETTING_QUALITY, new EventCenter.EventNoneHandler(SetHDR));
		}
		protected virtual void OnDisable()
		{
			EventCenter.Instance.Unregister(UIEventType.UI_SETTING_QUALITY, new EventCenter.EventNoneHandler(SetHDR));
		}
		
		public void SetHDR()
		{
			var cam = GetComponent<Camera>();
			if (cam != null)
			{
				cam.allowHDR = IsOpend();
				var postPro = GetComponent<PostProcessLayer>();
				if (postPro != null)
				{
					postPro.enabled = cam.allowHDR;
				}
			}
		}

		private bool IsOpend()
		{
			// Only levels 0 and 1 keep HDR. At level 2 or higher it returns false, and
			// post-processing is switched off along with HDR.
			if (QualitySettings.GetQualityLevel() > 1)
			{
				return false;
			}
			return true;
		}
	}
}
