/*
 * Drives the per-seat countdown clock on the table: its look and its timer animation. Init must be
 * called before any other member, because it caches the animator, the local and network clock
 * images and the countdown widget. SetDecoration picks the clock look for a seat's worn decoration
 * and shows either the local Image or the URL image, not both. PlayCountdown starts the countdown,
 * and the countdown's callback triggers one warning animation once five or three seconds remain.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using FMODUnity;

namespace DDZ.UI
{
	/// <summary>
	/// 牌桌 - 座位区
	/// </summary>
	public class TableClock : MonoBehaviour
	{
		private Animator _aniClock;
		private Transform _panel;
		private URLRawImage _rawImgClock;	//网络图片的时钟
		private Image _imgClock;			//本地图片的时钟 
		private QUICountdown _clockCountdown;

		private bool _playClockAni;

		private const int DEFAULT_CLOCK_KIND_ID = 13635; //获取不到装扮时显示的时钟kindId

		public void Init()
		{
			Transform t = this.transform;
			_panel = t;
			_aniClock = t.Find("ImgParent").GetComponent<Animator>();
			// The animator stays off until a countdown starts.
			_aniClock.enabled = false;

			_rawImgClock = _aniClock.transform.Find("Clock_www").GetComponent<URLRawImage>();
			_imgClock = _aniClock.transform.Find("Clock_img").GetComponent<Image>();

			_clockCountdown = _aniClock.transform.Find("Countdown").gameObject.GetComponent<QUICountdown>();
			_clockCountdown.InitUI("", "", 3);
		}

		public void SetDecoration(int seatPosition)
		{
			WoreItemData woreItemData = Singleton<DecorationMgr>.Instance.GetWoreItemData(seatPosition, DecorationType.Clock);
			// Without worn clock data the current look is kept and only an error is logged.
			if (woreItemData == null)
			{
				QDebug.Log(CATEGORY.Error, " SetDecorationInTable_Clock ERROR, woreItemData is null");
				return;
			}

			LoadItemPicFromLocalOrWebForClock(this._panel.gameObject, woreItemData);

			// Applies this decoration's text colour to the countdown label.
			Singleton<DecorationMgr>.Instance.DealWithSpecifyBubbleAndClockText(_clockCountdown.lblCountdown, woreItemData.textColor, woreItemData.kindId);
		}

		private void LoadItemPicFromLocalOrWebForClock(GameObject rewardGO, WoreItemData rewardData)
		{
			Transform clockEffectTrans = _imgClock.transform;
			// Any previous effect on the clock image is removed first, so a changed clock does not
			// keep the old effect.
			MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(clockEffectTrans);

			// 默认装扮时显示默认时钟背景
			bool isDefulatTableDecorationByKindId = MonoSingleton<TableManager>.Instance.IsDefaultTableDecoration(rewardData.kindId);

			// Looks are tried in this order: default decoration, configured effect prefab,
			// configured image, local picture by kindId, web picture.
			if (isDefulatTableDecorationByKindId)
			{
				string bgPath = MonoSingleton<TableManager>.Instance.GetDefaultClockBgPath();
				GameCommon.LoadImage(_imgClock, bgPath, ImageSizeType.None, null, false);
				_imgClock.gameObject.SetActive(true);
				_rawImgClock.gameObject.SetActive(false);
				return;
			}

			string keyName = $"item:{rewardData.kindId}";
			if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string prefabPath, keyName, "prefabPath"))
			{
				//优先加载特效
				_imgClock.gameObject.SetActiveEx(true);
				_rawImgClock.gameObject.SetActiveEx(false);
				// The image is made fully transparent, so only the effect placed on it is visible
				// while the image keeps its place.
				_imgClock.color = new Color(1, 1, 1, 0f);

				// The effect's sorting comes from the Canvas of the nearest parent UICanvasLayer,
				// so it draws in that layer's order.
				int orderLayer = this.gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
				MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(orderLayer, clockEffectTrans, rewardData.kindId, prefabPath, false, null);
			}
			else if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string imagePath, keyName, "imagePath"))
			{
				GameCommon.LoadImage(_imgClock, imagePath, ImageSizeType.None, null, false);
				_imgClock.gameObject.SetActive(true);
				_rawImgClock.gameObject.SetActive(false);
			}
			else
			{
				if (string.IsNullOrEmpty(rewardData.webPic))
				{
					// 非玩家拥有的时钟 或 玩家没有装备时钟
					string localPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId.ToString(), 1);
					if(string.IsNullOrEmpty(localPath))
                    {
						// When the kindId has no local picture, the picture of
						// DEFAULT_CLOCK_KIND_ID is used instead.
						localPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(DEFAULT_CLOCK_KIND_ID.ToString(), 1);
					}

					GameCommon.LoadImage(_imgClock, localPath, ImageSizeType.None, null, false);
					_imgClock.gameObject.SetActive(true);
					_rawImgClock.gameObject.SetActive(false);
				}
				else
				{
					SetClock2UrlRawImg(rewardData.webPic);
				}
			}
		}

		//播放倒计时
		public void PlayCountdown(System.DateTime timeSet, int opTime)
		{
			_aniClock.enabled = true;
			// The reset animation restarts from its first frame for every countdown.
			_aniClock.Play("clock_reset", 0, 0);

			// Arms the one-shot warning animation for this countdown.
			_playClockAni = true;

			TimeSpan span = DateTime.Now - timeSet;
			// TimeSpan.Seconds is the seconds component (0–59) of the elapsed span. For example,
			// timeSet 4 s ago with opTime 15 gives leftTime 11.
			int timePast = span.Seconds;
			int leftTime = opTime - timePast;
			GameCommon.ColorDebug("devuser say leftTime:" + leftTime + "   timePast:" + timePast, null);
			_clockCountdown.Play(leftTime, CountdownFormat.SS, -1, null, null, Callback_PlayClockAni, null, true);
		}

		public void SetDefaultDecorationForClock()
        {
			string bgPath = MonoSingleton<TableManager>.Instance.GetDefaultClockBgPath();
			GameCommon.LoadImage(_imgClock, bgPath, ImageSizeType.None, null, false);
			_imgClock.gameObject.SetActive(true);
			_rawImgClock.gameObject.SetActive(false);

			// The default clock passes an empty colour string for its countdown text.
			Singleton<DecorationMgr>.Instance.DealWithSpecifyBubbleAndClockText(_clockCountdown.lblCountdown, "", 19900);
		}

		private void SetClock2Img(Sprite sprite)
		{
			_imgClock.sprite = sprite;
			_imgClock.SetNativeSize();
			_imgClock.gameObject.SetActive(true);
			_rawImgClock.gameObject.SetActive(false);
		}
		private void SetClock2UrlRawImg(string webPic)
		{
			// The old URL is cleared before the new one is set. The network image is then shown
			// and the local one hidden.
			_rawImgClock.ClearImgUrl();
			_rawImgClock.ImgUrl = webPic;
			_rawImgClock.imgSizeType = ImageSizeType.NativeSize;
			_imgClock.gameObject.SetActive(false);
			_rawImgClock.gameObject.SetActive(true);
		}

		public void StopCountdown() 
        {
			// Unity's bool check on a component is false before Init has assigned it or after it
			// is destroyed, so a call in that state does nothing.
			if (_clockCountdown)
			{
				_clockCountdown.Stop();
			}
		}

		private void Callback_PlayClockAni(object param)
		{
			// Only the first callback that sees five or fewer seconds plays an animation. If it
			// sees 4, "clock" plays and the flag is cleared, so "clock_02" is not played at 3. If
			// it first sees 2, "clock_02" plays.
			if (_playClockAni)
			{
				float leftTime = _clockCountdown.GetCurrentNum();
				if (leftTime <= 3)
				{
					_playClockAni = false;
					PlayClockAni_3();
				}
				else if (leftTime <= 5)
				{
					_playClockAni = false;
					PlayClockAni_5();
				}
			}
		}

		private void PlayClockAni_5()
		{
			_aniClock.enabled = true;
			_aniClock.Play("clock", 0, 0);
		}

		private void PlayClockAni_3()
		{
			_aniClock.enabled = true;
			_aniClock.Play("clock_02", 0, 0);
		}
	}
}
