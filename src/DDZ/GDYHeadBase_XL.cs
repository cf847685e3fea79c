/*
 * Head seat for one table player. Init runs from Awake and caches its children by path, and the
 * public methods then update gold, title, avatar, frame, landlord markers and the refund card.
 * Reset hides the seat by scaling its parts to zero and clears the doubling marks. MyHeadReset
 * clears the same per-round marks but keeps the scales and click state. UpdatePlayerNormalGold
 * writes the gold text and resizes the background behind it one frame later. The refund card
 * appears either at once or after a DOTween sequence, and guards let only one sequence start per
 * reset.
 */
namespace DDZ
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.Events;
	using UnityEngine.UI;
	using DDZ.UI;
	using DG.Tweening;
	using Coffee.UIExtensions;

	public class GDYHeadBase_XL : MonoBehaviour
	{
		private const float COIN_BG_WIDTH = 160f;

		private static readonly Dictionary<string, Sprite> _dicTitleDesc = new Dictionary<string, Sprite>();

		private static readonly Dictionary<string, Sprite> _dicTitleBg = new Dictionary<string, Sprite>();

		private static readonly Dictionary<string, Sprite> _dicTitleNoBg = new Dictionary<string, Sprite>();

		protected Button _playerInfoBtn;

		protected Transform _normalInfo;

		protected Vector3 startNormalInfoScale;

		public Transform _userAvatarInfo;

		public Transform magicSendPos;

		public Transform magicGetPos;

		public Transform dizhumaoPos;

		public Transform fxHeadUiPos;

		protected Transform _titleInfo;

		protected Image _titleBgImg;

		protected Image _titleDescImg;

		protected Image _titleNoBgImg;

		protected Image _userNameBgImg;

		protected Text _userNameText;

		protected Transform _goldInfo;

		protected Text _goldCountTxt;

		protected Transform _superJiabei;

		protected Transform _jiabei;

		public QUICountdown chongZhiZhongText;

		public QUICountdown zhifuZhongText;

		public GameObject renshuTextGo;

		public UIChatCom chatCom;

		public GDYEmoji emojiCom;

		public UIShareTableCom shareTableCom;

		protected Transform _goldFlyFxParent;

		protected RectTransform _rectNormalBg;

		protected RectTransform _rectNormalCount;

		protected URLRawImage _picUrl;

		protected GameObject _rewardKuang;

		protected URLRawImage _guajianImg;

		protected Image _honorImg;

		protected GameObject _aiHeadGo;

		protected GameObject _dizhuTag;

		public Transform _dizhuMao;

		private GameObject _refundCardObj;

		private Transform _refundAniTrans;

		private Sequence _refundSeq;

		private bool _isDoAni;

		private Button _storeBtn;

		public Transform sniperAnchorPos;

		public Transform sniperAnchorHunter;

		private GameObject partnerVoice;

		private Image partnerHead;

		private const string TITLE_BG_RES_PATH = "UI/Atlas/commenttitle/titlebg{0}.png";

		private const string TITLE_NO_BG_RES_PATH = "UI/Atlas/commenttitle/titlenobg{0}.png";

		private const string TITLE_DESC_RES_PATH = "UI/Atlas/commenttitle/{0}.png";

		/// <summary>
		/// Public, so Unity serializes it and it can be set on the prefab. It is the extra width of
		/// the local player's background and the padding past the text width when the background
		/// grows to fit the gold text.
		/// </summary>
		public int BG_OFFSET_NORMAL = 142;

		protected virtual void Awake()
		{
			Init();
		}

		private void Init()
		{
			// Each Find without ?. expects its child to exist and throws on the next member access
			// if it is missing. UIShareTableCom, honor, game_store and partnerVoice are handled as
			// optional.
			_playerInfoBtn = base.transform.Find("userAvatar").GetComponent<Button>();
			_normalInfo = base.transform.Find("Normal");
			// Saved so UpdateTitle can restore this scale after Reset shrinks Normal to zero.
			startNormalInfoScale = _normalInfo.localScale;
			_userAvatarInfo = base.transform.Find("userAvatar");
			_titleInfo = base.transform.Find("touxian");
			_titleBgImg = _titleInfo.Find("diban").GetComponent<Image>();
			_titleDescImg = _titleInfo.Find("wenzi").GetComponent<Image>();
			_titleNoBgImg = _titleInfo.Find("dibannobg").GetComponent<Image>();
			_userNameBgImg = _titleInfo.Find("namebg").GetComponent<Image>();
			_userNameText = _titleInfo.Find("namebg/username").GetComponent<Text>();
			_goldInfo = _normalInfo.Find("GoldInfo");
			_goldCountTxt = _normalInfo.Find("GoldInfo/Count").GetComponent<Text>();
			_superJiabei = _normalInfo.Find("SuperJiabei");
			_jiabei = _normalInfo.Find("Jiabei");
			Transform obj = base.transform.Find("ChatCanvas");
			// AddComponent always adds a new component, even when the object already has one.
			chatCom = obj.gameObject.AddComponent<UIChatCom>();
			Transform obj2 = base.transform.Find("EmojiCanvas");
			emojiCom = obj2.gameObject.AddComponent<GDYEmoji>();
			shareTableCom = base.transform.Find("UIShareTableCom")?.GetComponent<UIShareTableCom>();
			_goldFlyFxParent = _normalInfo.Find("GoldInfo/GoldFlyFxParent");
			_rectNormalBg = _normalInfo.Find("Bg").GetComponent<RectTransform>();
			_rectNormalCount = _goldCountTxt.GetComponent<RectTransform>();
			_picUrl = _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
			_rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;
			_guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();
			_honorImg = _userAvatarInfo.Find("honor")?.GetComponent<Image>();
			_dizhuTag = _userAvatarInfo.Find("dizhuTag").gameObject;
			_dizhuMao = _userAvatarInfo.Find("dizhumaoNode").transform;
			_aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;
			magicSendPos = base.transform.Find("Pos/magicSendPos");
			magicGetPos = base.transform.Find("Pos/magicGetPos");
			dizhumaoPos = base.transform.Find("Pos/dizhumaoPos");
			fxHeadUiPos = base.transform.Find("Pos/FxHeadUiPos");
			sniperAnchorPos = base.transform.Find("Pos/sniperAnchorPos");
			sniperAnchorHunter = base.transform.Find("sniperAnchorHunter");
			_refundCardObj = base.transform.Find("refund").gameObject;
			_refundAniTrans = base.transform.Find("refund_ani");
			chongZhiZhongText = base.transform.Find("chongZhiText").GetComponent<QUICountdown>();
			// The two countdowns show a recharging label and a payment-confirming label, each with
			// a bracketed count.
			chongZhiZhongText.InitUI("", "", 3);
			chongZhiZhongText.SetLeftAndRightStr("充值中(", ")", "...");
			zhifuZhongText = base.transform.Find("zhifuZhongText").GetComponent<QUICountdown>();
			zhifuZhongText.InitUI("", "", 3);
			zhifuZhongText.SetLeftAndRightStr("确认支付中(", ")", "...");
			renshuTextGo = base.transform.Find("renshuText").gameObject;
			renshuTextGo.SetActive(value: false);
			Transform transform = base.transform.Find("Normal/Bg/game_store");
			if (transform != null)
			{
				_storeBtn = transform.GetComponent<Button>();
				GameCommon.RegisterButtonClickEvent(_storeBtn, OnClickStoreBtn, true, true);
			}
			partnerVoice = base.transform.Find("partnerVoice")?.gameObject;
			partnerVoice?.SetActiveEx(false);
			partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();
		}

		public Transform GoldFlyFxParent => _goldFlyFxParent;

		/// <summary>
		/// Zero scale hides these parts while their objects stay active, so the activeInHierarchy
		/// check in UpdatePlayerNormalGold still passes. UpdateTitle restores Normal and touxian,
		/// and UpdatePlayerNormalGold restores GoldInfo.
		/// </summary>
		public void Reset()
		{
			_normalInfo.localScale = Vector3.zero;
			_titleInfo.localScale = Vector3.zero;
			_userAvatarInfo.localScale = Vector3.zero;
			ClearPlayerJiaBeiInfo();
			ClearPlayerBaseInfo();
			chatCom.ResetShow();
			emojiCom.ResetShow();
			SwitchHeadClick(isable: true);
			ShowDiZhuTag(show: false);
		}

		public Transform userAvatar => _userAvatarInfo;

		public void SwitchHeadClick(bool isable)
		{
			_playerInfoBtn.enabled = isable;
			if (_storeBtn != null)
			{
				_storeBtn.enabled = true;
			}
		}

		public void MyHeadReset()
		{
			ClearPlayerJiaBeiInfo();
			chatCom.ResetShow();
			emojiCom.ResetShow();
			ShowDiZhuTag(show: false);
		}

		private void ClearPlayerJiaBeiInfo()
		{
			_superJiabei.SetTransActive(active: false);
			_jiabei.SetTransActive(active: false);
		}

		private void ClearPlayerBaseInfo()
		{
			_titleInfo.localScale = Vector3.zero;
			_goldInfo.localScale = Vector3.zero;
		}

		/// <summary>
		/// num2 is the target background width: 160 for other players, and 160 + BG_OFFSET_NORMAL
		/// for the local player (302 with the default of 142). The resize is skipped when this
		/// object or the background is inactive, because a coroutine cannot start on an inactive
		/// object.
		/// </summary>
		public void UpdatePlayerNormalGold(long num, bool isSelf = false)
		{
			_goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
			_goldInfo.localScale = Vector3.one;
			float num2 = (isSelf ? (BG_OFFSET_NORMAL + 160f) : 160f);
			if (base.gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
			{
				StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, num2));
			}
		}

		/// <summary>
		/// Reads the text's sizeDelta one frame after the text changed. Only the local player's
		/// width, which is above 160, can grow to the text width plus BG_OFFSET_NORMAL. Example:
		/// coinWidth 302 and a text 200 wide give 302 &lt; 342, so the background becomes 342. Any
		/// other case, including every other player's 160, uses coinWidth.
		/// </summary>
		private IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0f)
		{
			if (null != bg && null != txt)
			{
				yield return 0;
				if (coinWidth > 160f && coinWidth < txt.sizeDelta.x + BG_OFFSET_NORMAL)
				{
					bg.sizeDelta = new Vector2(txt.sizeDelta.x + BG_OFFSET_NORMAL, bg.sizeDelta.y);
					yield break;
				}
				bg.sizeDelta = new Vector2(coinWidth, bg.sizeDelta.y);
			}
			else
			{
				QDebug.LogError("AdjustBgImgSizeByTxtWidth bg or txt is null. bg = " + bg + ", txt = " + txt);
			}
		}

		/// <summary>
		/// Grades of 0 or below map to index 0, and grade n maps to n-1. The user name is shortened
		/// by ConvertLongStr2Short with 3, and it is hidden with its background when it is empty.
		/// This also undoes Reset's zero scale on Normal and touxian.
		/// </summary>
		protected void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
		{
			int index = Mathf.Max(0, titleGrade - 1);
			_ = Singleton<UserTitleMgr>.Instance.titleBg[Singleton<UserTitleMgr>.Instance.CountTitleBg(index)];
			bool noUserName = string.IsNullOrEmpty(userName);
			_userNameBgImg.gameObject.SetActive(!noUserName);
			_userNameText.gameObject.SetActive(!noUserName);
			_userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);
			_normalInfo.localScale = startNormalInfoScale;
			_titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
		}

		/// <summary>
		/// Indices 2 to 5 leave level2 as it is, and any other index turns it off. level3 and both
		/// shine effects are turned off on every call.
		/// </summary>
		private void TitleEffSelect(int titleBgIndex)
		{
			switch (titleBgIndex)
			{
			case 0:
			case 1:
				_titleInfo.Find("level2").gameObject.SetActive(value: false);
				break;
			case 2:
			case 3:
			case 4:
			case 5:
				break;
			default:
				_titleInfo.Find("level2").gameObject.SetActive(value: false);
				break;
			}
			_titleInfo.Find("level3").gameObject.SetActive(value: false);
			_titleBgImg.transform.GetComponent<UIShiny>().enabled = false;
			_titleDescImg.transform.GetComponent<UIShiny>().enabled = false;
		}

		private void SetTitleImg(Image img, Sprite sprite)
		{
			if (img != null)
			{
				img.sprite = sprite;
				// SetNativeSize resizes the image to the sprite's pixel size, so title art of
				// different sizes keeps its proportions.
				img.SetNativeSize();
			}
		}

		public void UpdateUserAvatar(string purl, int kindId)
		{
			// The kind id is passed as an "item:<id>" string together with the URL.
			string portraitData = $"item:{kindId}";
			GameCommon.SetHeadAvatar(_picUrl, purl, portraitData, 1f);
		}

		public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
		{
			GameObject webGo = _rewardKuang.transform.Find("pic").gameObject;
			GameObject localGo = _rewardKuang.transform.Find("local_reward_pic").gameObject;
			GameCommon.ShowPlayerHeadFrame(webGo, localGo, rewardData.kindId, rewardData.picUrl);
		}

		/// <summary>
		/// Identities 2 and 1 place the landlord hat through different calls on the table's fly
		/// component, which is found three parents up, so the head must sit at that depth. Either
		/// call is skipped once the hat node has a child. Any other identity, including the default
		/// 0, goes to ShowDiZhuTableTag with the tag object.
		/// </summary>
		public void ShowDiZhuTag(bool show, int identity = 0)
		{
			if (identity == 2)
			{
				if (_dizhuMao.childCount < 1)
				{
					base.transform.parent.parent.parent.GetComponent<UITableGDY>().dizhuMaoFlyCom.SetAnDizhumaoShow(_dizhuMao);
				}
			}
			else if (identity == 1)
			{
				if (_dizhuMao.childCount < 1)
				{
					base.transform.parent.parent.parent.GetComponent<UITableGDY>().dizhuMaoFlyCom.SetDizhumaoShow(_dizhuMao);
				}
			}
			else
			{
				MonoSingleton<GDYGlobleFunc>.Instance.ShowDiZhuTableTag(_dizhuTag, identity);
			}
		}

		public void ShowRefundCard(bool isNeedFlyAni)
		{
			// Does nothing while the card is already showing. The animated path also needs
			// refund_ani; without it the card just appears.
			if (!_refundCardObj.activeSelf)
			{
				if (isNeedFlyAni && _refundAniTrans != null)
				{
					DoRefundAni();
				}
				else
				{
					_refundCardObj.SetActive(value: true);
				}
			}
		}

		private void DoRefundAni()
		{
			// Two guards block a second start: _refundSeq while the sequence runs, and _isDoAni
			// until ResetRefund clears it, so the fly plays at most once per reset.
			if (_refundSeq == null && !_isDoAni)
			{
				_isDoAni = true;
				// The start pose has zero x scale, so the first step grows the copy out
				// horizontally.
				Vector3 localPosition = new Vector3(538f, 334f);
				Vector3 localScale = new Vector3(0f, 1f, 1f);
				_refundAniTrans.localPosition = localPosition;
				_refundAniTrans.localScale = localScale;
				// Three CatmullRom points: the start, the midpoint shifted by (-1, 1) in world
				// units, and the card's position.
				Vector3[] paths = new Vector3[3]
				{
					_refundAniTrans.position,
					(_refundAniTrans.position + _refundCardObj.transform.position) / 2f + new Vector3(-1f, 1f, 0f),
					_refundCardObj.transform.position
				};
				_refundAniTrans.gameObject.SetActive(value: true);
				_refundSeq = DOTween.Sequence();
				// Timeline: a 0.2 s pop to full scale, a 0.3 s pause, then 0.6 s along the path
				// while shrinking to 0.22, for 1.1 s in total. The callback swaps the flying copy
				// for the real card and clears _refundSeq.
				TweenSettingsExtensions.Append(_refundSeq, TweenSettingsExtensions.SetEase(_refundAniTrans.DOScale(Vector3.one, 0.2f), DG.Tweening.Ease.OutBack));
				_refundSeq.AppendInterval(0.3f);
				TweenSettingsExtensions.Append(_refundSeq, _refundAniTrans.DOPath(paths, 0.6f, PathType.CatmullRom));
				_refundSeq.Join(_refundAniTrans.DOScale(0.22f, 0.6f));
				_refundSeq.AppendCallback(delegate
				{
					_refundAniTrans.gameObject.SetActive(value: false);
					_refundCardObj.SetActive(value: true);
					_refundSeq = null;
				});
			}
		}

		public void ResetRefund()
		{
			// Skipped while a sequence is running, so a reset in mid-flight leaves the card hidden
			// until the callback shows it.
			if (!(_refundCardObj == null) && _refundSeq == null)
			{
				_isDoAni = false;
				_refundCardObj.SetActive(value: false);
				if (_refundAniTrans != null)
				{
					_refundAniTrans.gameObject.SetActive(value: false);
				}
			}
		}

		private void OnClickStoreBtn()
		{
			// Passes the gold string currently on display, as formatted by
			// ConvertLongNum2DisplayStrNew, to the store view.
			MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
		}
	}
}
