/*
 * Renders one card face for an end-of-round card view. Init caches the child transforms and images
 * under Panel. SetCardInfoByServerNum turns a server card number into number, color or joker art,
 * which it loads asynchronously through ResourceMgr. SetLaiziShow swaps the front sprite and
 * overlays for a wild card and draws the replaced card from _originalServerNum, so
 * SetCardInfoByServerNum stores both numbers before calling it. The panel is scaled to zero while
 * art loads and restored once it is ready; Rotate and Rotate2Back then flip between the face and
 * Back by tweening the panel's X scale, and the remaining methods toggle the select, gray and
 * dizhu overlays.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
	public class GoFastCardEndComponent : MonoBehaviour
	{
		/// <summary>
		/// Folder of the card atlas; the format strings below take a number filled in by
		/// SetCardInfoByServerNum or SetLaiziShow.
		/// </summary>
		private const string PATH_NORMAL_CARD = @"UI/Atlas/table_base/card/";
		private const string PATH_NORMAL_CARD_RES_RED_NUM = @"UI/Atlas/table_base/card/red_{0}.png";
		private const string PATH_NORMAL_CARD_RES_BLACK_NUM = @"UI/Atlas/table_base/card/black_{0}.png";
		private const string PATH_NORMAL_CARD_RES_COLOR = @"UI/Atlas/table_base/card/color_{0}.png";
		/// <summary>
		/// Gray wild-card number art; SetLaiziShow fills it with 13 or 14 for a joker original, or
		/// with the original card's value otherwise.
		/// </summary>
		private const string PATH_NORMAL_CARD_RES_WILD_GRAY_NUM = @"UI/Atlas/table_base/card/lz_gray_{0}.png";

		private const string PATH_NORMAL_CARD_FRONT = @"UI/Atlas/table_base/card/front.png";
		private const string PATH_NORMAL_CARD_FRONT_LZ = @"UI/Atlas/table_base/card/front_lz.png";

		/// <summary>
		/// _serverNum is the card drawn; _originalServerNum is the card it stands in for when shown
		/// as a wild card, and is what SetLaiziShow reads.
		/// </summary>
		private int _serverNum;
		private int _originalServerNum;

		/// <summary>
		/// Public, but Init overwrites it with the Panel/selectBg child.
		/// </summary>
		public Transform _selectBg;

		private Transform _normalTrans;
		private Image _imgNormalNum;
		private Image _imgNormalColor;
		private Image _imgLaizi;
		private Image _Point34_lz;
		private Image _imgOriginal;
		private Image _imgOriginalJoker;

		private Transform _jokerTrans;
		private Image _imgJokerBig;
		private Image _imgJokerSmall;

		private Transform _panel;
		private Transform _back;
		private Transform _front;
		private GameObject _gray;
		private GameObject _dizhu;
		private GameObject _anDizhu;

		public int ServerNum => _serverNum;

		protected void Awake()
		{
			Init();
		}

		/// <summary>
		/// Looks up the fixed hierarchy Panel/Front/Normal, Panel/Back and Panel/Front/Joker;
		/// Transform.Find returns null for a missing child, so any absent node makes this throw.
		/// Other methods test _panel for null and call this lazily, because they can run before
		/// Awake has.
		/// </summary>
		public void Init()
		{
			var panel = transform.Find("Panel");
			var front = panel.Find("Front");
			var normal = front.Find("Normal");
			var back = panel.Find("Back");
			var selectBg = panel.Find("selectBg");
			var dizhu = panel.Find("Dizhu").gameObject;
			var anDizhu = panel.Find("AnDizhu").gameObject;
			var gray = panel.Find("Gray").gameObject;
			_panel = panel;
			_front = front;
			_back = back;
			_selectBg = selectBg;
			_dizhu = dizhu;
			_anDizhu = anDizhu;
			_gray = gray;

			_normalTrans = normal;
			_imgNormalNum = normal.Find("CardNum").gameObject.GetComponent<Image>();
			_imgNormalColor = normal.Find("Color").gameObject.GetComponent<Image>();
			_imgLaizi = normal.Find("Laizi").gameObject.GetComponent<Image>();
			_Point34_lz = _imgLaizi.transform.Find("Point34_lz").gameObject.GetComponent<Image>();
			_imgOriginal = normal.Find("Original").gameObject.GetComponent<Image>();
			_imgOriginalJoker = normal.Find("OriginalJoker").gameObject.GetComponent<Image>();

			var joker = front.Find("Joker");
			_jokerTrans = joker;
			_imgJokerBig = joker.Find("JokerBig").gameObject.GetComponent<Image>();
			_imgJokerSmall = joker.Find("JokerSmall").gameObject.GetComponent<Image>();
		}

		/// <summary>
		/// Shows serverNum as a face-up card. Ordinary cards split into num = serverNum / 13 and
		/// cardNum = serverNum % 13; for example 27 gives num 2 and cardNum 1, so red_1.png and
		/// color_2.png are loaded. doRotate shows Back and flips it away once the card is visible;
		/// isLaizi and isLast are passed through to the wild-card display.
		/// </summary>
		public void SetCardInfoByServerNum(int originalServerNum, int serverNum, bool doRotate = false, bool isLaizi = false, bool isLast = false)
		{
			if (_panel == null)
			{
				Init();
			}

			// Hidden until its art is ready; the branches below restore the scale.
			_panel.localScale = Vector3.zero;

			_serverNum = serverNum;
			_originalServerNum = originalServerNum;

			_normalTrans.SetTransActive(GameCommon.IsOrdinaryCard_GDY(serverNum));
			_jokerTrans.SetTransActive(GameCommon.IsOrdinaryCard_GDY(serverNum) == false);

			// Resets wild-card overlays left from a previous use; it must follow the assignment of
			// _originalServerNum, which it reads.
			SetLaiziShow(false);
			if (GameCommon.IsOrdinaryCard_GDY(serverNum))
			{
				var num = serverNum / 13;
				var cardNum = serverNum % 13;

				//新乱斗显示内容修改
				if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY_XL>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY_XL>())
				{
					// In these two windows, numbers from 100 up carry an offset of 100, so 114 is
					// drawn like 14: num 1, cardNum 1.
					if (serverNum >= 100)
					{
						num = (serverNum - 100) / 13;
						cardNum = (serverNum - 100) % 13;
					}
				}

				_normalTrans.SetTransActive(true);
				_jokerTrans.SetTransActive(false);
				// num 0 and 2 use red number art; every other num uses black.
				if (num == 0 || 2 == num)
				{
					string respath = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, cardNum.ToString());
					ResourceMgr.Instance.LoadAsync(respath, typeof(Sprite), (obj) =>
					{
						if (_imgNormalNum != null && obj != null)
						{
							_imgNormalNum.sprite = obj as Sprite;
						}
					});
				}
				else
				{
					string respath = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, cardNum.ToString());
					ResourceMgr.Instance.LoadAsync(respath, typeof(Sprite), (obj) =>
					{
						if (_imgNormalNum != null && obj != null)
						{
							_imgNormalNum.sprite = obj as Sprite;
						}
					});
				}

				// Wild cards show no color sprite, so the panel is revealed at once instead of
				// waiting on a load.
				if (isLaizi == true)
				{
					SetLaiziShow(true, isLast: isLast);

					if (_panel != null)
					{
						_panel.localScale = Vector3.one;
					}


					if (_back != null)
					{
						_back.gameObject.SetActiveEx(doRotate);
					}

					if (doRotate)
					{
						this.Rotate();
					}
				}
				else
				{
					// The panel is revealed and the flip started only in this callback, so the
					// card appears together with its color art.
					string respath = string.Format(PATH_NORMAL_CARD_RES_COLOR, num.ToString());
					ResourceMgr.Instance.LoadAsync(respath, typeof(Sprite), (obj) =>
					{
						if (_imgNormalColor != null && obj != null)
						{
							_imgNormalColor.sprite = obj as Sprite;
						}

						if (_panel != null)
						{
							_panel.localScale = Vector3.one;
						}

						if (_back != null)
						{
							_back.gameObject.SetActiveEx(doRotate);
						}

						if (doRotate)
						{
							this.Rotate();
						}
					});
				}
			}
			else
			{
				// 52 shows the small joker image and 53 the big one; any other non-ordinary number
				// leaves the panel at zero scale.
				if (serverNum == 52)
				{
					_imgJokerBig.gameObject.SetActive(false);
					_imgJokerSmall.gameObject.SetActive(true);
					_panel.localScale = UnityEngine.Vector3.one;
				}
				else if (serverNum == 53)
				{
					_imgJokerBig.gameObject.SetActive(true);
					_imgJokerSmall.gameObject.SetActive(false);
					_panel.localScale = UnityEngine.Vector3.one;
				}
				_back.gameObject.SetActive(doRotate);
				if (doRotate)
				{
					this.Rotate();
				}
			}
		}

		/// <summary>
		/// Flips to the face: squeezes X to 0.5 in 0.2s, hides Back at the midpoint, then widens
		/// back to 1 in 0.3s. Does nothing if Back is already hidden. DOKill stops a running flip
		/// so that two tweens don't fight over the scale.
		/// </summary>
		public void Rotate()
		{
			if (_back.gameObject.activeSelf == true)
			{
				_panel.DOKill();
				_panel.DOScaleX(0.5f, 0.2f).onComplete = () =>
				{
					_back.gameObject.SetActive(false);
					_panel.DOScaleX(1f, 0.3f);
				};
			}
		}

		/// <summary>
		/// Reverse flip: squeezes X to 0.2, shows Back, then widens to 1; skipped when Back is
		/// already showing.
		/// </summary>
		public void Rotate2Back()
		{
			if (_back.gameObject.activeSelf == false)
			{
				_panel.DOKill();
				_panel.DOScaleX(0.2f, 0.2f).onComplete = () =>
				{
					_back.gameObject.SetActive(true);
					_panel.DOScaleX(1f, 0.3f);
				};
			}
		}

		public void ShowSelectBg(bool state)
		{
			if (_panel == null)
			{
				Init();
			}
			_selectBg.gameObject.SetActive(state);
		}

		public void ShowBack()
		{
			if (_panel == null)
			{
				Init();
			}
			// Also clears the gray overlay, so a card turned face down here does not keep it.
			_back.gameObject.SetActive(true);
			_gray.gameObject.SetActive(false);
		}

		public void HideBack()
		{
			if (_panel == null)
			{
				Init();
			}
			_back.gameObject.SetActive(false);
		}

		/// <summary>
		/// Unlike the show/hide methods above, this and the other overlay setters below don't call
		/// Init, so they need Awake or a prior Init.
		/// </summary>
		public void SetDizhuShow(bool isShow)
		{
			_dizhu.SetActive(isShow);
		}

		/// <summary>
		/// With isShow, switches the front to front_lz, hides the color sprite and marks what the
		/// wild card replaced. A joker original gets gray number 14 for GDYCardAnalyser.RED_JOKER
		/// and 13 otherwise; any other card gets gray number _originalServerNum % 13, and with
		/// isLast that overlay is left untouched. With isShow false, the plain front is restored (a
		/// joker original keeps front_lz) and all wild-card overlays are hidden.
		/// </summary>
		public void SetLaiziShow(bool isShow, bool isLast = false)
		{
			bool isJoker = GameCommon.IsJoker(_originalServerNum);
			if (isShow == true)
			{
				ResourceMgr.Instance.LoadAsync(PATH_NORMAL_CARD_FRONT_LZ, typeof(Sprite), (obj) =>
				{
					var image = _front.GetComponent<Image>();
					if (image != null)
					{
						image.sprite = obj as Sprite;
					}
				}, true);

				_imgNormalColor.gameObject.SetActive(false);
				_imgLaizi.gameObject.SetActive(true);
				_Point34_lz.gameObject.SetActive(true);
				int showCardNum = 0;
				if (isJoker == true)
				{
					// Jokers use _imgOriginalJoker in place of the Point34_lz and _imgOriginal
					// overlays.
					_Point34_lz.gameObject.SetActive(false);
					_imgOriginal.gameObject.SetActive(false);
					if (_originalServerNum == GDYCardAnalyser.RED_JOKER)
					{
						showCardNum = 14;
					}
					else
					{
						showCardNum = 13;
					}
					string respath = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, showCardNum.ToString());
					ResourceMgr.Instance.LoadAsync(respath, typeof(Sprite), (obj) =>
					{
						if (_imgOriginalJoker != null)
						{
							_imgOriginalJoker.sprite = obj as Sprite;
							_imgOriginalJoker.gameObject.SetActive(true);
						}
					}, true);
				}
				else
				{
					if (isLast == false)
					{
						_imgOriginalJoker.gameObject.SetActive(false);
						// For example, an original of 30 gives 30 % 13 = 4, so lz_gray_4.png is
						// loaded.
						showCardNum = _originalServerNum % 13;


						string respath = string.Format(PATH_NORMAL_CARD_RES_WILD_GRAY_NUM, showCardNum.ToString());
						ResourceMgr.Instance.LoadAsync(respath, typeof(Sprite), (obj) =>
						{
							if (_imgOriginal != null)
							{
								_imgOriginal.sprite = obj as Sprite;
								_imgOriginal.gameObject.SetActive(true);
							}
						}, true);
					}
				}
			}
			else
			{
				string respath = PATH_NORMAL_CARD_FRONT;
				if (isJoker == true)
				{
					respath = PATH_NORMAL_CARD_FRONT_LZ;
				}

				ResourceMgr.Instance.LoadAsync(respath, typeof(Sprite), (obj) =>
				{
					var image = _front.GetComponent<Image>();
					if (image != null)
					{
						image.sprite = obj as Sprite;
					}
				}, true);

				_imgNormalColor.gameObject.SetActive(true);
				_imgLaizi.gameObject.SetActive(false);
				_imgOriginal.gameObject.SetActive(false);
				_imgOriginalJoker.gameObject.SetActive(false);
			}
		}

		public void SetAnDizhuShow(bool isShow)
		{
			_anDizhu.SetActive(isShow);
		}

		public void SetGrayShow(bool isShow)
		{
			_gray.SetActive(isShow);
		}

		/// <summary>
		/// Reads activeSelf, so it reports the Gray object's own flag even when a parent is
		/// inactive.
		/// </summary>
		public bool IsGrayShow()
		{
			return _gray.activeSelf;
		}
	}
}
