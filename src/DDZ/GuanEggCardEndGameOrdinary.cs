/*
 * Drives the face of one card in an end-of-game view. Init caches the children under Panel/Front,
 * including an optional suopai node. SetCardInfoByNum loads rank and suit sprites asynchronously
 * and compares the card with fengRenPeiNum to choose between the Pei icons, the ji tag or plain
 * suit icons. SetCardNumForJipai redraws only the rank sprite. SetCardInfoByNum calls Init itself
 * when _panel is unset, so it also works before Awake.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ
{
	public class GuanEggCardEndGameOrdinary : EventTrigger
	{
		private readonly string[] cnNumberString = new string[]{"零","一","二","三","四","五","六","七","八","九"};
		private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
		private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
		private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";
		private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";
		
		// 设置的不置灰颜色
		protected Color _cantAffordGrayColor;

		private int _cardnum;
		public int cardnum
		{
			get
			{
				return _cardnum;
			}
		}
		protected Transform _panel;


		//封面新增
		protected Transform _normalTrans;

		protected Image _imgNormalNum;
		/// <summary>
		/// Kept as GameObjects so they can be toggled by SetActiveEx; the load callback fetches
		/// their Image components each time.
		/// </summary>
		protected GameObject _imgNormalColorS;
		protected GameObject _imgNormalColorL;

		protected Transform _jokerTrans;
		protected Image _imgJokerBig;
		protected Image _imgJokerSmall;


		protected Transform _gray;
		protected Image _grayImage;
		protected RectTransform _rectTrans;
		private bool _inited;
		private bool _selected;

		//新增
		//牌位旁边的画皮
		protected GameObject _peiColorBig;
		protected GameObject _peiColorSmall;
		//疾的标识
		protected GameObject _jiTipTag;
		protected GameObject _jiTipText;
		protected GameObject _jiTag;
		protected GameObject _suoPaiTag;
		protected Text _suoPaiTagText;
		/// <summary>
		/// Caches the children as soon as the component wakes; Init's guard turns later calls into
		/// no-ops.
		/// </summary>
		protected void Awake()
		{
			Init();
		}

		protected virtual void OnEnable()
		{
			
		}

		protected virtual void OnDisable()
		{
			
		}

		protected virtual void OnDestroy()
		{
		}

		#region 方法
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

			//封面资源新增
			Transform normalTrans = tmblHelp.Find("Normal");
			_normalTrans = normalTrans;
			_normalTrans.LocalNormalize();
			_imgNormalNum = normalTrans.Find("CardNum").GetComponent<Image>();
			_imgNormalColorS = normalTrans.Find("ColorS").gameObject;
			_imgNormalColorL = normalTrans.Find("ColorL").gameObject;
			_peiColorBig = normalTrans.Find("PeiB").gameObject;
			_peiColorSmall = normalTrans.Find("PeiS").gameObject;
			_jiTipTag = normalTrans.Find("jiTipTag").gameObject;
			_jiTipText = normalTrans.Find("jiTipText").gameObject;
			_jiTag = normalTrans.Find("jiTag").gameObject;
			Transform jokerTrans = tmblHelp.Find("Joker");
			_jokerTrans = jokerTrans;
			_imgJokerBig = jokerTrans.Find("JokerBig").GetComponent<Image>();
			_imgJokerSmall = jokerTrans.Find("JokerSmall").GetComponent<Image>();
			//front logic end

			_gray = tmblHelp.Find("Gray");
			_grayImage = _gray.GetComponent<Image>();
			_gray.SetTransActive(false);
			_rectTrans = tmblHelp.GetComponent<RectTransform>();
			_cantAffordGrayColor = Color.white;
			_cantAffordGrayColor.a = 0.5f;
			// The suopai node is optional: when it is absent, _suoPaiTag and _suoPaiTagText stay
			// null.
			if (tmblHelp.Find("suopai"))
			{
				_suoPaiTag = tmblHelp.Find("suopai").gameObject;
				_suoPaiTagText = _suoPaiTag.transform.Find("tag/tagTxt").GetComponent<Text>();
			}
		}

		/// <summary>
		/// 设置卡牌信息
		/// </summary>
		/// <param name="num"></param>
		public void SetCardInfoByNum(int num,int fengRenPeiNum, bool initShow = true)
		{
			// Lets a caller set the card before Awake has run, for example while the object is
			// still inactive.
			if(_panel == null)
            {
				Init();
            }
			this._cardnum = num;
			if (initShow)
			{
				this._panel.localScale = Vector3.zero;
			}
			if (GameCommon.IsOrdinaryCard(this._cardnum))
			{
				int type = this._cardnum / 13;//4种花色
				int index = this._cardnum % 13;

				_normalTrans.SetTransActive(true);
				_jokerTrans.SetTransActive(false);
				string normalCardNumPath;
				if (type == 0 || 2 == type)
				{
					normalCardNumPath = PATH_NORMAL_CARD_RES_RED_NUM.Replace("{0}", index.ToString());
					ResourceMgr.Instance.LoadAsync(normalCardNumPath, typeof(Sprite), delegate (Object obj)
					{
						if (this ==null)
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
					// Both suit images receive the same sprite, and the face scale is restored
					// only after this load completes, as with initShow.
					if (this._imgNormalColorS.transform.GetComponent<Image>().sprite != (obj as Sprite))
					{
						_imgNormalColorS.transform.GetComponent<Image>().sprite = (obj as Sprite);
					}
					if (this._imgNormalColorL.transform.GetComponent<Image>().sprite != (obj as Sprite))
					{
						_imgNormalColorL.transform.GetComponent<Image>().sprite = (obj as Sprite);
					}
					this._panel.localScale = Vector3.one;

				}, true);

				// When the card is exactly fengRenPeiNum, the Pei icons replace both suit icons.
				// For example, with fengRenPeiNum 5, card 5 takes this branch, card 18 matches the
				// next one because 18 % 13 is 5, and card 19 gets the plain face.
				if(_cardnum == fengRenPeiNum)
                {
					_imgNormalColorS.SetActiveEx(false); 
					_imgNormalColorL.SetActiveEx(false);
					_peiColorBig.SetActiveEx(true);
					_peiColorSmall.SetActiveEx(true);
					_jiTipTag.SetActiveEx(false);
					_jiTipText.SetActiveEx(false);
					_jiTag.SetActiveEx(false);
				}
				else if(_cardnum%13== fengRenPeiNum%13)
                {
					_imgNormalColorS.SetActiveEx(true);
					_imgNormalColorL.SetActiveEx(true);
					_peiColorBig.SetActiveEx(false);
					_peiColorSmall.SetActiveEx(false);
					_jiTipTag.SetActiveEx(false);
					_jiTipText.SetActiveEx(false);
					_jiTag.SetActiveEx(true);
				}
				else
                {
					_imgNormalColorS.SetActiveEx(true);
					_imgNormalColorL.SetActiveEx(true);
					_peiColorBig.SetActiveEx(false);
					_peiColorSmall.SetActiveEx(false);
					// jiTipTag and jiTipText are hidden in all three branches.
					_jiTipTag.SetActiveEx(false);
					_jiTipText.SetActiveEx(false);
					_jiTag.SetActiveEx(false);
				}
			}
			else
			{
				_normalTrans.SetTransActive(false);
				_jokerTrans.SetTransActive(true);
				// The Pei and ji objects live under Normal, so hiding Normal here hides them
				// without resetting their individual states.
				if (this._cardnum == 52)
				{
					this._imgJokerSmall.gameObject.SetActive(true);
					this._imgJokerBig.gameObject.SetActive(false);
				}
				else if (this._cardnum == 53)
				{
					this._imgJokerSmall.gameObject.SetActive(false);
					this._imgJokerBig.gameObject.SetActive(true);
				}
				this._panel.localScale = Vector3.one;
			}
		}

		/// <summary>
		/// 重置卡牌本地位置
		/// </summary>
		public void ResetLocalPosition()
		{
			_rectTrans.localPosition = Vector3.zero;
		}

		/// <summary>
		/// 设置牌为解牌显示模式（只显示数值）
		/// </summary>
		/// <param name="num"></param>
		public void SetCardNumForJipai(int num)
        {
			// Only the rank is used: 40 gives index 1. The red sprite set is used whatever the
			// suit, and the joker face, suit icons and scale are left as they were.
			int index = num % 13;
			_normalTrans.SetTransActive(true);

			string normalCardNumPath;
			normalCardNumPath = PATH_NORMAL_CARD_RES_RED_NUM.Replace("{0}", index.ToString());
			ResourceMgr.Instance.LoadAsync(normalCardNumPath, typeof(Sprite), delegate (UnityEngine.Object obj)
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
        #endregion
    }
}
