/*
 * Drives the face of one card in an end-of-game view. Awake runs Init once to cache the children
 * under Panel/Front, and SetCardInfoByNum then picks the numbered face or the joker face and loads
 * its sprites asynchronously. While enabled, the component listens for the decoration result event
 * and reapplies the card-back sprite through TableManager. The other public methods toggle the
 * back, badges and bomb label, play a flip tween or reset position. All of them read fields that
 * Init sets; only BackDoRotate calls Init itself.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ
{
	public class GoFastCardEndGameOrdinary : EventTrigger
	{
		/// <summary>
		/// SetZhaText reads this array at index zhaCount, so only counts 0 to 9 are valid and any
		/// other count throws IndexOutOfRangeException.
		/// </summary>
		private readonly string[] cnNumberString = new string[]{"零", "王炸", "三王", "四王", "炸弹", "五星", "六星", "七星", "八星", "九"};
		private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
		private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
		private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";
		private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";
		private const string PATH_NORMAL_CARD_FRONT = "UI/Atlas/table_base/card/front.png";
		private const string PATH_NORMAL_CARD_FRONT_LZ = "UI/Atlas/table_base/card/front_lz.png";
		// 设置的不置灰颜色
		protected Color _cantAffordGrayColor;

		/// <summary>
		/// Holds the last number passed to SetCardInfoByNum and is exposed read-only through
		/// cardnum.
		/// </summary>
		private int _cardnum;
		public int cardnum
		{
			get
			{
				return _cardnum;
			}
		}
		private int _cardPoint;
		public int cardPoint
		{
			get
			{
				return _cardPoint;
			}
		}
		protected Transform _panel;

		protected Image front_Image;

		//封面新增
		protected Transform _normalTrans;

		protected Image _imgNormalNum;
		protected Image _imgNormalColorS;
		protected Image _imgNormalColorL;

		protected Transform _jokerTrans;
		protected Image _imgJokerBig;
		protected Image _imgJokerSmall;
		protected GameObject _dizhuShow;
		//暗地主显示
		protected GameObject _anDizhuShow;
		//暗牌显示
		protected GameObject _anCardShow;
		//炸弹显示
		protected GameObject _zhaShow;
		//炸弹名字
		protected Text _zhaTypeText;
		//癞子牌
		protected GameObject _wildTag;

		protected GameObject _back;
		protected Transform _gray;
		protected Image _grayImage;
		protected RectTransform _rectTrans;
		/// <summary>
		/// Makes Init idempotent, so the explicit calls and the call from Awake cache the children
		/// only once.
		/// </summary>
		private bool _inited;
		protected bool _selected;

		private Transform _bombEffectPos;

		/// <summary>
		/// Awake runs before OnEnable, so _back is already cached when OnEnable's first
		/// UpdateCardBack call reaches it.
		/// </summary>
		protected void Awake()
		{
			Init();
		}

		/// <summary>
		/// The back is refreshed once on enable and again on each decoration event. Registration
		/// here is paired with unregistration in OnDisable, so a disabled card receives no events.
		/// </summary>
		protected virtual void OnEnable()
		{
			UpdateMyDecoration();
			OnAddListener();
		}

		protected virtual void OnDisable()
		{
			OnRemoveListener();
		}

		protected virtual void OnDestroy()
		{
		}

		void OnAddListener()
		{
			EventCenter.Instance.Register(DDZ_EVENT.SYSTEM_ZHUANGBANG_DECORATION_RESULT, UpdateMyDecoration);
		}

		void OnRemoveListener()
		{
			EventCenter.Instance.Unregister(DDZ_EVENT.SYSTEM_ZHUANGBANG_DECORATION_RESULT, UpdateMyDecoration);
		}

		void UpdateMyDecoration()
		{
			UpdateCardBack();
		}

		/// <summary>
		/// 更新卡背
		/// </summary>
		void UpdateCardBack()
		{
			// Returns without effect if the event arrives before Init has cached the Back object.
			if (this.transform == null || _back == null)
			{
				return;
			}
			Image backImg = _back.GetComponent<Image>();
			if (backImg != null)
			{
				TableManager.Instance.ChangeCardBg(backImg, true);
			}
		}

		#region 方法
		/// <summary>
		/// Every Find result is dereferenced at once, so a prefab missing any of these children
		/// makes Init throw NullReferenceException.
		/// </summary>
		public void Init()
		{
			if (_inited)
			{
				return;
			}

			_inited = true;
			//front logic
			Transform tmblHelp = this.transform.Find("Panel/Front");
			_panel = tmblHelp;
			front_Image = _panel.GetComponent<Image>();

			//封面资源新增
			Transform normalTrans = tmblHelp.Find("Normal");
			_normalTrans = normalTrans;
			_normalTrans.LocalNormalize();
			_imgNormalNum = normalTrans.Find("CardNum").GetComponent<Image>();
			_imgNormalColorS = normalTrans.Find("ColorS").GetComponent<Image>();
			_imgNormalColorL = normalTrans.Find("ColorL").GetComponent<Image>();
			_bombEffectPos = tmblHelp.Find("bombEffectPos");

			Transform jokerTrans = tmblHelp.Find("Joker");
			_jokerTrans = jokerTrans;
			_imgJokerBig = jokerTrans.Find("JokerBig").GetComponent<Image>();
			_imgJokerSmall = jokerTrans.Find("JokerSmall").GetComponent<Image>();
			//front logic end
			_dizhuShow = tmblHelp.Find("Dizhu").gameObject;
			_dizhuShow.SetActive(false);

			//暗地主牌
			_anDizhuShow = tmblHelp.Find("AnDizhu").gameObject;
			_anDizhuShow.SetActive(false);
			//暗牌
			_anCardShow = tmblHelp.Find("AnCardTip").gameObject;
			//炸弹
			_zhaShow = tmblHelp.Find("Zha").gameObject;
			_zhaShow.GetComponent<Image>().raycastTarget = true;
			_zhaTypeText = tmblHelp.Find("Zha/ZhaType").GetComponent<Text>();


			_gray = tmblHelp.Find("Gray");
			_grayImage = _gray.GetComponent<Image>();
			_gray.SetTransActive(false);
			_wildTag = tmblHelp.Find("Wild").gameObject;
			_wildTag.SetActive(false);
			_back = tmblHelp.Find("Back").gameObject;
			_back.SetActive(false);
			_rectTrans = tmblHelp.GetComponent<RectTransform>();
			// White at half alpha.
			_cantAffordGrayColor = Color.white;
			_cantAffordGrayColor.a = 0.5f;
		}

		/// <summary>
		/// 设置卡牌信息
		/// </summary>
		/// <param name="num"></param>
		public void SetCardInfoByNum(int num, bool initShow = true)
		{
			// With initShow, the face is scaled to zero first. For an ordinary card it only
			// becomes visible when the suit sprite finishes loading; if initShow is false, the
			// current scale is kept.
			this._cardnum = num;
			if (initShow)
			{
				this._panel.localScale = Vector3.zero;
			}
			if (GameCommon.IsOrdinaryCard(this._cardnum))
			{
				// Splits the number into suit and rank; for example, 27 gives type 2 and index 1,
				// which loads red_1.png and color_2.png.
				int type = this._cardnum / 13;  //4种花色
				int index = this._cardnum % 13;

				_normalTrans.SetTransActive(true);
				_jokerTrans.SetTransActive(false);
				string normalCardNumPath;
				// Types 0 and 2 use the red rank sprites; every other type that passes
				// IsOrdinaryCard uses the black ones.
				if (type == 0 || 2 == type)
				{
					normalCardNumPath = PATH_NORMAL_CARD_RES_RED_NUM.Replace("{0}", index.ToString());
					ResourceMgr.Instance.LoadAsync(normalCardNumPath, typeof(Sprite), delegate (Object obj)
					{
						// Unity's overloaded equality reports a destroyed component as null, so a
						// load that completes after destruction is dropped.
						if (this == null)
						{
							return;
						}
						if (_imgNormalNum.sprite != (obj as Sprite))
						{
							_imgNormalNum.sprite = (obj as Sprite);
						}
					}, true);
				}
				else
				{
					normalCardNumPath = PATH_NORMAL_CARD_RES_BLACK_NUM.Replace("{0}", index.ToString());
					ResourceMgr.Instance.LoadAsync(normalCardNumPath, typeof(Sprite), delegate (Object obj)
					{
						if (this == null)
						{
							return;
						}
						if (_imgNormalNum.sprite != (obj as Sprite))
						{
							_imgNormalNum.sprite = (obj as Sprite);
						}
					}, true);
				}
				string normalCardPath = PATH_NORMAL_CARD_RES_COLOR.Replace("{0}", type.ToString());
				ResourceMgr.Instance.LoadAsync(normalCardPath, typeof(Sprite), delegate (Object obj)
				{
					if (this == null)
					{
						return;
					}
					if (_imgNormalColorS.sprite != (obj as Sprite))
					{
						_imgNormalColorS.sprite = (obj as Sprite);
					}
					if (_imgNormalColorL.sprite != (obj as Sprite))
					{
						_imgNormalColorL.sprite = (obj as Sprite);
					}
					// Restoring the scale here, not synchronously, keeps the face hidden until its
					// suit sprite is in place. The rank sprite may still be loading at that point.
					this._panel.localScale = Vector3.one;
				}, true);
			}
			else
			{
				_normalTrans.SetTransActive(false);
				_jokerTrans.SetTransActive(true);
				// Number 52 shows only JokerSmall and 53 shows only JokerBig; any other
				// non-ordinary number leaves both as they were, but still restores the scale.
				if (this._cardnum == 52)
				{
					_imgJokerSmall.gameObject.SetActiveEx(true);
					_imgJokerBig.gameObject.SetActiveEx(false);
				}
				else if (this._cardnum == 53)
				{
					_imgJokerSmall.gameObject.SetActiveEx(false);
					_imgJokerBig.gameObject.SetActiveEx(true);
				}
				this._panel.localScale = Vector3.one;
			}
		}




		/// <summary>
		/// 设置牌背是否可见
		/// </summary>
		/// <param name="isShow">If set to <c>true</c> is show.</param>
		public void SetBackShow(bool isShow)
		{
			this._back.SetActiveEx(isShow);
		}

		/// <summary>
		/// 播放翻牌动画
		/// </summary>
		public void BackDoRotate()
		{
			if (_panel == null)
			{
				Init();
			}
			// Nothing plays unless the back is showing, so calling this on a face-up card has no
			// effect.
			if (_back.activeSelf)
			{
				DG.Tweening.Sequence cardShowSeq = DOTween.Sequence();
				// Squashes the face over 0.1s, hides the back at that midpoint, then grows it back
				// over 0.15s, for a 0.25s flip. The final callback resets the back's own scale.
				cardShowSeq.Append(_panel.DOScale(new Vector3(0.5f, 0.94f, 1f), 0.1f));
				cardShowSeq.AppendCallback(delegate ()
				{
					_back.SetActiveEx(false);
				});
				cardShowSeq.Append(_panel.DOScale(new Vector3(1f, 1f, 1f), 0.15f));
				cardShowSeq.AppendCallback(delegate ()
				{
					_back.transform.localScale = Vector3.one;
				});
			}
		}

		/// <summary>
		/// 设置牌面是否可见
		/// </summary>
		/// <param name="isShow">If set to <c>true</c> is show.</param>
		public void SetPanelShow(bool isShow)
		{
			this._panel.gameObject.SetActive(isShow);
		}

		/// <summary>
		/// 设置地主标示是否可见
		/// </summary>
		/// <param name="isShow">If set to <c>true</c> is show.</param>
		public void SetDizhuShow(bool isShow)
		{
			this._dizhuShow.SetActive(isShow);
		}

		/// <summary>
		/// 设置暗地主标示是否可见（用于光蛋结算）
		/// </summary>
		/// <param name="isShow">If set to <c>true</c> is show.</param>
		public void SetAnDizhuShow(bool isShow)
		{
			this._anDizhuShow.SetActive(isShow);
		}

		/// <summary>
		/// 设置Ancard标示是否可见（用于光蛋结算）
		/// </summary>
		/// <param name="isShow">If set to <c>true</c> is show.</param>
		public void SetAnCardShow(bool isShow)
		{
			this._anCardShow.SetActive(isShow);
		}

		/// <summary>
		/// 重置卡牌本地位置
		/// </summary>
		public void ResetLocalPosition()
		{
			_rectTrans.localPosition = Vector3.zero;
		}

		/// <summary>
		/// 设置炸弹显示
		/// </summary>
		/// <param name="isShow"></param>
		public void SetZhaShow(bool isShow)
		{

			this._zhaShow.SetActive(isShow);
		}

		/// <summary>
		/// 设置炸弹数量
		/// </summary>
		/// <param name="zhaCount"></param>
		public void SetZhaText(int zhaCount)
		{
			// The label text comes from cnNumberString by direct index, with no range check.
			string showName = cnNumberString[zhaCount];
			this._zhaTypeText.text = showName;
		}

		public Vector3 GetBombEffectPos()
		{
			// Returns a world-space position, not a local one.
			return _bombEffectPos.position;
		}
		#endregion
	}
}
