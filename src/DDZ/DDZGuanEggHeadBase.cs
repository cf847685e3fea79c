/*
 * Drives one seat's head panel on the card table: avatar, name and title, gold count with a
 * background that widens to fit, double markers, a farmer tag and a refund card that can fly in.
 * Awake resolves every child reference once from a fixed hierarchy, and all the other methods work
 * only on those stored references. Reset and ClearPlayerBaseInfo hide parts by setting their scale
 * to zero instead of deactivating them. UpdatePlayerNormalGold and UpdateTitle bring them back.
 * The refund card's state is shared by ShowRefundCard, DoRefundAni and ResetRefund through
 * _refundSeq and _isDoAni.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ;
using DDZ.PersonalInfo;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using HybridCLR;
using Newtonsoft.Json;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
public class DDZGuanEggHeadBase : MonoBehaviour
{
	/// <summary>
	/// Extra width added to the gold background, both for the owner's own seat and for any text
	/// wider than the base image.
	/// </summary>
	public int BG_OFFSET_NORMAL = 142;
	const float COIN_BG_WIDTH = 160; // 这个是图片的宽度

	protected Button _playerInfoBtn;
	protected Transform _normalInfo;
	/// <summary>
	/// Saved in Init so that UpdateTitle can restore the prefab's scale after Reset has zeroed it.
	/// </summary>
	protected Vector3 startNormalInfoScale;
	public Transform _userAvatarInfo;
	public Transform magicSendPos;
	public Transform magicGetPos;
	public Transform dizhumaoPos;		//地主帽位置
	public Transform fxHeadUiPos;  //专门给特效相关的头像定位坐标
	protected Transform _titleInfo;
	protected Image _userNameBgImg;
	protected Text _userNameText;
	protected Transform _goldInfo;
	protected Text _goldCountTxt;
	protected Transform _superJiabei;
	protected Transform _jiabei;
	public UIChatCom chatCom;
	public UIShareTableCom shareTableCom;
	protected Transform _goldFlyFxParent;//金币飞行特效挂接父节点

    // ---------------- UI背景板自适应相关变量 start ----------------
    // 1.普通房间
    protected RectTransform _rectNormalBg;
    protected RectTransform _rectNormalCount;
    // ---------------- UI背景板自适应相关变量 end ------------------

    protected URLRawImage _picUrl;
	protected GameObject _rewardKuang;
	protected URLRawImage _guajianImg;
	protected GameObject _aiHeadGo;      // ai托管头像标记

	private static readonly Dictionary<string, Sprite> _dicTitleDesc = new Dictionary<string, Sprite>();
	private static readonly Dictionary<string, Sprite> _dicTitleBg = new Dictionary<string, Sprite>();
	private static readonly Dictionary<string, Sprite> _dicTitleNoBg = new Dictionary<string, Sprite>();

	private GameObject _refundCardObj;
	private Transform _refundAniTrans;
	private Sequence _refundSeq;
	/// <summary>
	/// Stays true after the fly animation has finished, so the card cannot fly again until
	/// ResetRefund clears it.
	/// </summary>
	private bool _isDoAni;

	private Button _storeBtn;

	protected GameObject _nongMinTag;

	private GameObject partnerVoice;
	private Image partnerHead;

	protected virtual void Awake()
	{
		Init();
	}

	/// <summary>
	/// Every child found here without a null check must exist, or the GetComponent or gameObject
	/// access that follows throws. The store button, share component and partnerVoice are optional
	/// and are checked before use.
	/// </summary>
	private void Init()
	{
		_playerInfoBtn = transform.Find("userAvatar").GetComponent<Button>();
		_normalInfo = transform.Find("Normal");
		startNormalInfoScale = _normalInfo.localScale;
		_userAvatarInfo = transform.Find("userAvatar");
		_titleInfo = transform.Find("touxian");
		_userNameBgImg = _titleInfo.Find("namebg").GetComponent<Image>();
		_userNameText = _titleInfo.Find("namebg/username").GetComponent<Text>();
		_goldInfo = _normalInfo.Find("GoldInfo");
		_goldCountTxt = _normalInfo.Find("GoldInfo/Count").GetComponent<Text>();
		_superJiabei = _normalInfo.Find("SuperJiabei");
		_jiabei = _normalInfo.Find("Jiabei");
		Transform chatTs = transform.Find("ChatCanvas");
		// UIChatCom is added at runtime and is not looked up, so each Init attaches a new instance
		// to ChatCanvas.
		chatCom = chatTs.gameObject.AddComponent<UIChatCom>();
		
		shareTableCom = transform.Find("UIShareTableCom")?.GetComponent<UIShareTableCom>();
		
		_goldFlyFxParent = _normalInfo.Find("GoldInfo/Count/GoldFlyFxParent");

        // ---------------- UI背景板自适应相关赋值 start ----------------
        // 1.普通房间
        _rectNormalBg = _normalInfo.Find("Bg").GetComponent<RectTransform>();
        _rectNormalCount = _goldCountTxt.GetComponent<RectTransform>();
        // ---------------- UI背景板自适应相关赋值 end ------------------

        _picUrl = _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
		_rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;
		_guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();
		_nongMinTag = _userAvatarInfo.Find("nongMinTag").gameObject;
		_aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;
		magicSendPos = transform.Find("Pos/magicSendPos");
		magicGetPos = transform.Find("Pos/magicGetPos");
		dizhumaoPos = transform.Find("Pos/dizhumaoPos");
		fxHeadUiPos = transform.Find("Pos/FxHeadUiPos");
		_refundCardObj = transform.Find("refund").gameObject;
		_refundAniTrans = transform.Find("refund_ani");

		Transform storeBtnTrans = transform.Find("Normal/Bg/game_store");
		if (storeBtnTrans != null)
		{
			_storeBtn = storeBtnTrans.GetComponent<Button>();
			// The store button is registered only when the prefab contains it. Later code checks
			// _storeBtn for null for this reason.
			_storeBtn.RegisterButtonClickEvent(OnClickStoreBtn);
		}
		partnerVoice = transform.Find("partnerVoice")?.gameObject;
		if (partnerVoice != null) partnerVoice.SetActiveEx(false);
		// partnerHead stays null when there is no partnerVoice node.
		partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();
	}

    /// <summary>
    /// Zero scale hides the panels while leaving their GameObjects active. This keeps
    /// activeInHierarchy true, which the gold coroutine needs.
    /// </summary>
    public void Reset()
	{
		_normalInfo.localScale = Vector3.zero;
		_titleInfo.localScale = Vector3.zero;
		_userAvatarInfo.localScale = Vector3.zero;
		ClearPlayerJiaBeiInfo();
		ClearPlayerBaseInfo();
		chatCom.ResetShow();
		SwitchHeadClick(true);
		ShowNongMinTag(false);
	}

	public void SwitchHeadClick(bool isable)  // 切换头像点击
	{
		this._playerInfoBtn.enabled = isable;
		if (_storeBtn != null)
		{
			_storeBtn.enabled = true;
		}
	}

	/// <summary>
	/// 自己单独调用的头像重置
	/// </summary>
	public void MyHeadReset()
	{
		ClearPlayerJiaBeiInfo();
		chatCom.ResetShow();
		ShowNongMinTag(false);
	}

	private void ClearPlayerJiaBeiInfo()
	{
		_superJiabei.SetTransActive(false);
		_jiabei.SetTransActive(false);
	}

	private void ClearPlayerBaseInfo()
	{
		_titleInfo.localScale = Vector3.zero;
		_goldInfo.localScale = Vector3.zero;
	}

	public void UpdatePlayerNormalGold(long num, bool isSelf = false)
	{
		_goldCountTxt.text = num.ConvertLongNum2DisplayStrNew();
		_goldInfo.localScale = Vector3.one;
		// Example: the own seat gives 142 + 160 = 302, and any other seat gives 160.
		float coinWidth = isSelf ? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH;
		// Coroutines cannot start on an inactive object, so the resize is skipped and the
		// background keeps its previous width.
		if (this.gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
		{
			StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, coinWidth));
		}
	}

	/// <summary>
	/// 如果背景的UI，是大于文本的宽度+偏移值，那么背景就放大
	/// </summary>
	/// <param name="bg"></param>
	/// <param name="txt"></param>
	IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0f)
	{
		if (null != bg && null != txt)
		{
			// Waits one frame so that the text's RectTransform has been laid out for the new
			// string before its width is read.
			yield return 0;
			// 背景已经变大的时候，并且小于货币和背景图的宽度，需要修改大小
			// 背景已经变大的时候，并且大于货币和背景图的宽度，不需要改变大小
			// 背景不变小的时候，等于货币和背景图的宽度
			if (coinWidth > COIN_BG_WIDTH && coinWidth < txt.sizeDelta.x + BG_OFFSET_NORMAL)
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
		// Grades 0 and 1 both map to level 0, so the index never goes negative.
		int level = Mathf.Max(0, titleGrade - 1);
		int bgIdx = UserTitleMgr.Instance.CountTitleBg(level);
		var bgName = UserTitleMgr.Instance.titleBg[bgIdx];

		// An empty or null name hides both the name text and its background.
		bool isHide = string.IsNullOrEmpty(userName);
		_userNameBgImg.gameObject.SetActive(!isHide);
		_userNameText.gameObject.SetActive(!isHide);
		// The name is shortened by GameCommon.ConvertLongStr2Short with a limit of 3 before
		// display.
		_userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);

		// Restores the panels that Reset shrank to zero. The title is scaled separately, at 1 for
		// the owner and 0.85 by default.
		_normalInfo.localScale = startNormalInfoScale;
		_titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
	}

	public void UpdateUserAvatar(string purl, int kindId)
	{
		string key = string.Format("item:{0}", kindId);
		GameCommon.SetHeadAvatar(_picUrl, purl, key, 1);
	}
	
	public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
	{
		GameObject pic = _rewardKuang.transform.Find("pic").gameObject;
		GameObject localPic = _rewardKuang.transform.Find("local_reward_pic").gameObject;
		
		GameCommon.ShowPlayerHeadFrame(pic, localPic, rewardData.kindId, rewardData.picUrl);
	}

	public void ShowRefundCard(bool isNeedFlyAni)
	{
		// Does nothing if the card is already shown, so repeated calls neither restart the
		// animation nor re-show the card.
		if (_refundCardObj.activeSelf)
			return;

		// Without the animation node, or when no flight is asked for, the card simply appears.
		if (isNeedFlyAni && _refundAniTrans != null)
		{
			DoRefundAni();
			return;
		}

		_refundCardObj.SetActive(true);
	}

	void DoRefundAni()
	{
		// Either guard blocks a second run: one while the sequence is playing, the other after it
		// has finished.
		if (_refundSeq != null || _isDoAni)
			return;

		_isDoAni = true;
		// Starts with zero width so the first step grows it horizontally into view.
		Vector3 startPos = new Vector3(538, 334);
		Vector3 startScale = new Vector3(0, 1, 1);

		_refundAniTrans.localPosition = startPos;
		_refundAniTrans.localScale = startScale;

		var startPosition = _refundAniTrans.position;
		// The middle point is offset by (-1, 1, 0) in world units, so the Catmull-Rom path bends
		// into an arc instead of a straight line.
		Vector3[] path = new[]
		{
			startPosition,
			(startPosition + _refundCardObj.transform.position) / 2 + new Vector3(-1, 1, 0),
			_refundCardObj.transform.position
		};

		_refundAniTrans.gameObject.SetActive(true);
		_refundSeq = DOTween.Sequence();
		// Steps in order: pop to full size over 0.2 s, hold for 0.3 s, then fly along the path for
		// 0.6 s while shrinking to 0.22, then the callback runs.
		_refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack));
		_refundSeq.AppendInterval(0.3f);
		_refundSeq.Append(_refundAniTrans.DOPath(path, 0.6f, PathType.CatmullRom, PathMode.Full3D, 10));
		_refundSeq.Join(_refundAniTrans.DOScale(0.22f, 0.6f));
		_refundSeq.AppendCallback(() =>
		                          {
			                          _refundAniTrans.gameObject.SetActive(false);
			                          _refundCardObj.SetActive(true);
			                          // Clearing the sequence lets ResetRefund act again, but
			                          // _isDoAni is still true.
			                          _refundSeq = null;
		                          });
	}

	/// <summary>
	/// 开始游戏重置退款卡
	/// </summary>
	public void ResetRefund()
	{
		// Skipped while the fly animation is running, so a game start cannot hide the card
		// mid-flight.
		if (_refundCardObj == null || _refundSeq != null)
			return;
		_isDoAni = false;
		_refundCardObj.SetActive(false);
		if (_refundAniTrans != null)
			_refundAniTrans.gameObject.SetActive(false);
	}

	void OnClickStoreBtn()
	{
		// Passes the displayed, formatted gold string and not the raw number.
		MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
	}

	public void ShowNongMinTag(bool isShow)
	{
		_nongMinTag.SetActiveEx(isShow);
	}
}
}
