/*
 * Drives a player's head display at the table: avatar, title and name, gold count with its
 * background, doubling markers, chat bubble and a refund card. Awake runs Init, which finds every
 * child by path; the store button is the only optional one. Parts are hidden by zero scale and
 * shown by restoring scale, not by deactivating them. The gold background is resized one frame
 * after the text changes. The refund card can fly in on a tween guarded by flags shared with
 * ResetRefund.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
	public class TDLZHeadBase : MonoBehaviour
	{
		private const float COIN_BG_WIDTH = 160f;

		protected Button _playerInfoBtn;

		protected Transform _normalInfo;

		public Transform _userAvatarInfo;

		public Transform magicSendPos;

		public Transform magicGetPos;

		public Transform dizhumaoPos;

		public Transform fxHeadUiPos;

		/// <summary>
		/// Extra width around the gold text; for the local player it is also added to the base 160.
		/// </summary>
		public int BG_OFFSET_NORMAL = 142;

		protected Transform _titleInfo;

		protected Image _userNameBgImg;

		protected Text _userNameText;

		protected Transform _goldInfo;

		protected Text _goldCountTxt;

		protected Transform _superJiabei;

		protected Transform _jiabei;

		public UIChatCom chatCom;

		protected Transform _goldFlyFxParent;

		protected RectTransform _rectNormalBg;

		protected RectTransform _rectNormalCount;

		protected URLRawImage _picUrl;

		protected GameObject _rewardKuang;

		protected URLRawImage _guajianImg;

		protected GameObject _aiHeadGo;

		private static readonly Dictionary<string, Sprite> _dicTitleDesc = new Dictionary<string, Sprite>();

		private static readonly Dictionary<string, Sprite> _dicTitleBg = new Dictionary<string, Sprite>();

		private static readonly Dictionary<string, Sprite> _dicTitleNoBg = new Dictionary<string, Sprite>();

		private GameObject _refundCardObj;

		private Transform _refundAniTrans;

		private Sequence _refundSeq;

		private bool _isDoAni;

		private Button _storeBtn;

		protected virtual void Awake()
		{
			Init();
		}

		private void Init()
		{
			_playerInfoBtn = transform.Find("userAvatar").GetComponent<Button>();
			_normalInfo = transform.Find("Normal");
			_userAvatarInfo = transform.Find("userAvatar");
			_titleInfo = transform.Find("touxian");
			_userNameBgImg = _titleInfo.Find("namebg").GetComponent<Image>();
			_userNameText = _titleInfo.Find("namebg/username").GetComponent<Text>();
			_goldInfo = _normalInfo.Find("GoldInfo");
			_goldCountTxt = _normalInfo.Find("GoldInfo/Count").GetComponent<Text>();
			_superJiabei = _normalInfo.Find("SuperJiabei");
			_jiabei = _normalInfo.Find("Jiabei");
			Transform chatCanvas = base.transform.Find("ChatCanvas");
			chatCom = chatCanvas.gameObject.AddComponent<UIChatCom>();
			_goldFlyFxParent = _normalInfo.Find("GoldInfo/Count/GoldFlyFxParent");
			_rectNormalBg = _normalInfo.Find("Bg").GetComponent<RectTransform>();
			_rectNormalCount = _goldCountTxt.GetComponent<RectTransform>();
			_picUrl = _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
			_rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;
			_guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();
			_aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;
			magicSendPos = base.transform.Find("Pos/magicSendPos");
			magicGetPos = base.transform.Find("Pos/magicGetPos");
			dizhumaoPos = base.transform.Find("Pos/dizhumaoPos");
			fxHeadUiPos = base.transform.Find("Pos/FxHeadUiPos");
			_refundCardObj = transform.Find("refund").gameObject;
			_refundAniTrans = transform.Find("refund_ani");
			Transform transform2 = transform.Find("Normal/Bg/game_store");
			if (transform2 != null)
			{
				_storeBtn = transform2.GetComponent<Button>();
				GameCommon.RegisterButtonClickEvent(_storeBtn, OnClickStoreBtn);
			}
		}

		public void Reset()
		{
			// Zero scale hides these parts while leaving them active; UpdateTitle and
			// UpdatePlayerNormalGold restore the scale to show them.
			_normalInfo.localScale = Vector3.zero;
			_titleInfo.localScale = Vector3.zero;
			_userAvatarInfo.localScale = Vector3.zero;
			ClearPlayerJiaBeiInfo();
			ClearPlayerBaseInfo();
			chatCom.ResetShow();
			SwitchHeadClick(isable: true);
		}

		public void SwitchHeadClick(bool isable)
		{
			_playerInfoBtn.enabled = isable;
			if (_storeBtn != null)
			{
				_storeBtn.enabled = true;
			}
		}

		/// <summary>
		/// Lighter reset: clears the doubling markers and chat but keeps scales, base info and
		/// click state.
		/// </summary>
		public void MyHeadReset()
		{
			ClearPlayerJiaBeiInfo();
			chatCom.ResetShow();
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

		protected void UpdatePlayerNormalGold(long num, bool isSelf = false)
		{
			_goldCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
			_goldInfo.localScale = Vector3.one;
			// Self heads start from 160 + BG_OFFSET_NORMAL, which is 302 by default; other heads
			// start from 160.
			float coinWidth = (isSelf ? (BG_OFFSET_NORMAL + 160f) : 160f);
			// StartCoroutine cannot run on an inactive object, so when hidden the resize is
			// skipped and the old background width stays.
			if (base.gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
			{
				StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, coinWidth));
			}
		}

		private IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0f)
		{
			if (null != bg && null != txt)
			{
				// Waits one frame so the text's sizeDelta reflects the new string before it is
				// measured.
				yield return 0;
				// Only a self width can exceed 160. With offset 142, a text 200 wide gives 342 >
				// 302, so the background grows to 342. A text 100 wide gives 242, so it stays 302.
				// Other heads always get 160.
				if (coinWidth > 160f && coinWidth < txt.sizeDelta.x + BG_OFFSET_NORMAL)
				{
					bg.sizeDelta = new Vector2(txt.sizeDelta.x + BG_OFFSET_NORMAL, bg.sizeDelta.y);
				}
				else
				{
					bg.sizeDelta = new Vector2(coinWidth, bg.sizeDelta.y);
				}
			}
			else
			{
				QDebug.LogError("AdjustBgImgSizeByTxtWidth bg or txt is null. bg = " + bg + ", txt = " + txt);
			}
		}

		protected void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
		{
			// Grades at or below 1 map to index 0, so grade 0 and grade 1 pick the same
			// background.
			int gradeIndex = Mathf.Max(0, titleGrade - 1);
			int needIndex = Singleton<UserTitleMgr>.Instance.CountTitleBg(gradeIndex);
			_ = Singleton<UserTitleMgr>.Instance.titleBg[needIndex];
			// An empty or null name hides both the name background and the text.
			bool noUserName = string.IsNullOrEmpty(userName);
			_userNameBgImg.gameObject.SetActive(!noUserName);
			_userNameText.gameObject.SetActive(!noUserName);
			_userNameText.text = GameCommon.ConvertLongStr2Short(userName);
			_normalInfo.localScale = Vector3.one;
			_titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
		}

		public void UpdateUserAvatar(string purl, int kindId)
		{
			string headFullId = $"item:{kindId}";
			GameCommon.SetHeadAvatar(_picUrl, purl, headFullId);
		}

		public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
		{
			GameObject pic = _rewardKuang.transform.Find("pic").gameObject;
			GameObject reward_pic = _rewardKuang.transform.Find("local_reward_pic").gameObject;
			GameCommon.ShowPlayerHeadFrame(pic, reward_pic, rewardData.kindId, rewardData.picUrl);
		}

		public void ShowRefundCard(bool isNeedFlyAni)
		{
			// Does nothing if the card is already shown; without the fly flag or the animation
			// object, the card appears at once.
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
			// _isDoAni stays true after the sequence ends, so the fly plays only once until
			// ResetRefund clears it.
			if (_refundSeq == null && !_isDoAni)
			{
				_isDoAni = true;
				Vector3 vector = new Vector3(538f, 334f);
				Vector3 setS = new Vector3(0f, 1f, 1f);
				_refundAniTrans.localPosition = vector;
				_refundAniTrans.localScale = setS;
				// The middle control point is the midpoint of start and end shifted by (-1, 1) in
				// world units, which bends the CatmullRom path.
				Vector3[] oneCardVectors = new Vector3[3]
				{
					_refundAniTrans.position,
					(_refundAniTrans.position + _refundCardObj.transform.position) / 2f + new Vector3(-1f, 1f),
					_refundCardObj.transform.position
				};
				_refundAniTrans.gameObject.SetActive(value: true);
				// Timeline: the object grows from flat to full over 0.2 s and holds 0.3 s. It then
				// flies the path for 0.6 s while shrinking to 0.22, about 1.1 s in all.
				_refundSeq = DOTween.Sequence();
				_refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack));
				_refundSeq.AppendInterval(0.3f);
				_refundSeq.Append(_refundAniTrans.DOPath(oneCardVectors, 0.6f, PathType.CatmullRom));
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
			// Ignored while the fly sequence runs, so a mid-flight reset leaves the card to appear
			// when the sequence ends.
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
			MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
		}
	}
}
