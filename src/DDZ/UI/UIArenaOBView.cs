/*
 * Shows an arena activity picture: Awake finds the image under Viewport/pic, and InitActInfo gives
 * it the response's URL when non-empty.
 */
using Coffee.UIEffects;
using UnityEngine.Events;

namespace DDZ.UI
{
	public class UIArenaOBView : UnityEngine.MonoBehaviour
	{
		private URLRawImage imgUrl;

		private void Awake()
		{
			this.imgUrl = this.transform.Find("Viewport/pic").GetComponent<URLRawImage>();
		}

		public void InitActInfo(object msg)
		{
			string pic = (msg as ArenaOBResp).pic;
			if (!string.IsNullOrEmpty(pic))
			{
				this.imgUrl.ImgUrl = pic;
			}
		}
	}
}
