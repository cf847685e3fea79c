/*
 * Base component for a player's seat head panel. Awake subscribes to the share-table tip event and
 * calls Init, which resolves child transforms by fixed paths once and attaches a UIChatCom. Reset
 * and ClearPlayerBaseInfo hide parts by scaling them to zero, and UpdateTitle and
 * UpdatePlayerNormalGold scale them back. Other methods set the gold text and the width of its
 * background, the name, the avatar and head frame while respecting anonymity, and a one-shot
 * refund-card fly animation. Subclasses can override Init, the event handler, UpdateTitle,
 * UpdatePlayerNormalGold and the two width constants.
 */
using QFramework;
using System.Collections.Generic;
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ
{

	public class JDHeadBase : DDZMonoBehaviour
	{
		/// <summary>
		/// These dictionaries are static, so every head panel instance shares the same ones.
		/// </summary>
		protected static readonly Dictionary<string, Sprite> _dicTitleDesc = new Dictionary<string, Sprite>();
		private static readonly Dictionary<string, Sprite> _dicTitleBg    = new Dictionary<string, Sprite>();
		private static readonly Dictionary<string, Sprite> _dicTitleNoBg  = new Dictionary<string, Sprite>();
		protected Button _playerInfoBtn;
		protected Transform _normalInfo;
		public Transform _userAvatarInfo;
		public Transform magicSendPos;
		public Transform magicGetPos;
		public Transform dizhumaoPos;
		public Transform fxHeadUiPos;
		public Transform sniperAnchorPos;
		public Transform sniperAnchorHunter;
		public Image defending_defendIcon;
		public Image defending_attackerIcon;
		protected Vector3 startNormalInfoScale;
		protected Vector3 startTitleInfoScale;
		protected Transform _titleInfo;
		protected Image _userNameBgImg;
		protected Text _userNameText;
		
		protected Transform _goldInfo;
		protected Text _goldCountTxt;
		
		protected Transform _superJiabei;
		protected Transform _jiabei;
		public DDZ.UI.UIChatCom   chatCom;
		public DDZ.UI.UIShareTableCom   shareTableCom;
		protected Transform _goldFlyFxParent;
		
		protected RectTransform _rectNormalBg;
		protected RectTransform _rectNormalCount;
		
		protected URLRawImage _picUrl;
		protected GameObject _rewardKuang;
		protected URLRawImage _guajianImg;
		protected Image _honorImg;
		
		protected GameObject _aiHeadGo;
		
        private GameObject _refundCardObj;
		private Transform _refundAniTrans;
		private Sequence _refundSeq;
		private bool _isDoAni;
		protected Transform storeTrans;
		private Button _storeBtn;
		
		//语音祝福缩略头像
		private GameObject partnerVoice;
		private Image partnerHead;

		/// <summary>
		/// The subscription is made before Init; OnDestroy removes it so a destroyed panel no
		/// longer receives the event.
		/// </summary>
		protected virtual void Awake ()
		{
			EventCenter.Instance.Register(DDZEvent.ShareTableTip, ShareTableTip_Handler);
			Init ();
		}

		protected virtual void OnDestroy()
		{
			EventCenter.Instance.Unregister(DDZEvent.ShareTableTip, ShareTableTip_Handler);
		}

		/// <summary>
		/// This is empty here; subclasses override it to react to share-table tips.
		/// </summary>
		protected virtual void ShareTableTip_Handler( int type )
		{

		}
		
		/// <summary>
		/// The hasInit flag makes Init run only once, so calling it again after Awake does nothing.
		/// </summary>
		private bool hasInit = false;
		public virtual void Init ()
		{
			if( hasInit )
				return;
			
			hasInit = true;
			
			_playerInfoBtn = transform.Find ("userAvatar").GetComponent<Button> ();
			_normalInfo = transform.Find ("Normal");
			// The starting scales are saved before Reset zeroes them; UpdateTitle restores the
			// Normal scale from this value.
			startNormalInfoScale = _normalInfo.localScale;//原始缩放
			_userAvatarInfo = transform.Find ("userAvatar");
			_titleInfo = transform.Find ("touxian");
			startTitleInfoScale = _titleInfo.localScale;//原始缩放
			
			_userNameBgImg = _titleInfo.Find ("namebg").GetComponent<Image> ();
			_userNameText = _titleInfo.Find ("namebg/username").GetComponent<Text> ();
			
			_goldInfo = _normalInfo.Find ("GoldInfo");
			_goldCountTxt = _normalInfo.Find ("GoldInfo/Count").GetComponent<Text> ();
			_superJiabei = _normalInfo.Find ("SuperJiabei");
			_jiabei = _normalInfo.Find ("Jiabei");
			
			_goldFlyFxParent = _normalInfo.Find ("GoldInfo/Count/GoldFlyFxParent");
			
			chatCom = transform.Find ("ChatCanvas").gameObject.AddComponent<DDZ.UI.UIChatCom> ();
			// The share-table component is optional; it stays null when the child is absent. The
			// honor image below works the same way.
			shareTableCom = transform.Find("UIShareTableCom")?.GetComponent<DDZ.UI.UIShareTableCom>();
			
			_rectNormalBg = _normalInfo.Find ("Bg").GetComponent<RectTransform> ();
			_rectNormalCount = _goldCountTxt.GetComponent<RectTransform> ();
			
			_picUrl = _userAvatarInfo.Find ("maskBg/img_userAvatar").GetComponent<URLRawImage> ();
			_rewardKuang = _userAvatarInfo.Find ("reward_kuang").gameObject;
			_guajianImg = _userAvatarInfo.Find ("guajian").GetComponent<URLRawImage> ();
			_honorImg = _userAvatarInfo.Find ("honor")?.GetComponent<Image>();
			_aiHeadGo = _userAvatarInfo.Find ("maskBg/ai").gameObject;

			magicSendPos = transform.Find ("Pos/magicSendPos");
			magicGetPos = transform.Find ("Pos/magicGetPos");
			dizhumaoPos = transform.Find ("Pos/dizhumaoPos");
			fxHeadUiPos = transform.Find("Pos/FxHeadUiPos");
			sniperAnchorPos = transform.Find("Pos/sniperAnchorPos");
			sniperAnchorHunter = transform.Find("sniperAnchorHunter");
			
			// The defend icons are assigned only when the defendIcon child exists; otherwise the
			// fields keep whatever the Inspector set.
			var defendIcon = transform.Find("defendIcon");
			if (defendIcon != null)
			{
				defending_defendIcon = defendIcon.Find("defender").GetComponent<Image>();
				defending_attackerIcon = defendIcon.Find("attacker").GetComponent<Image>();
			}
			
			var refund = transform.Find("refund");
			if (refund != null)
			{
				_refundCardObj = refund.gameObject;
			}
			_refundAniTrans = transform.Find("refund_ani");
			// The store button exists only on panels that have this child; its click opens the
			// store.
			storeTrans = transform.Find("Normal/Bg/game_store");
			if (storeTrans != null)
			{
				_storeBtn = storeTrans.GetComponent<Button>();
				GameCommon.RegisterButtonClickEvent(_storeBtn, OnClickStoreBtn);
			}
			
			// The partner-voice thumbnail is optional and starts hidden; partnerHead stays null
			// when the thumbnail is absent.
			partnerVoice = transform.Find("partnerVoice")?.gameObject;
			partnerVoice?.SetActiveEx(false);
			partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();

		}

		/// <summary>
		/// Parts are hidden by zero scale rather than deactivation, so their GameObjects stay
		/// active.
		/// </summary>
		public void Reset() //清空界面
		{
			_normalInfo.localScale = Vector3.zero;
			_titleInfo.localScale = Vector3.zero;
			_userAvatarInfo.localScale = Vector3.zero;
			
			ClearPlayerJiaBeiInfo();
			ClearPlayerBaseInfo();
			chatCom.ResetShow();
			
			//重置后，默认头像可点击
			SwitchHeadClick(true);
		}

		public void SwitchHeadClick(bool isable)
		{
			// Only the avatar button follows isable; a present store button is enabled either way.
			_playerInfoBtn.enabled = isable;
			if (_storeBtn != null)
			{
				_storeBtn.enabled = true;
			}
		}

		public void MyHeadReset()
		{
			// Unlike Reset, this leaves scales, gold and title as they are and clears only the
			// doubling badges and chat.
			ClearPlayerJiaBeiInfo();
			chatCom.ResetShow();
		}

		private void ClearPlayerJiaBeiInfo()
		{
			if(_superJiabei) 
			{
				UnityExtension.SetTransActive(_superJiabei, false);
			}
			if(_jiabei) 
			{
				UnityExtension.SetTransActive(_jiabei, false);
			}
		}
		

		private void ClearPlayerBaseInfo()
		{
			_titleInfo.localScale = Vector3.zero;
			_goldInfo.localScale = Vector3.zero;
		}
		
		
		// 展示与隐藏结构
		public void SetActive(bool isActive) {
			// SetActive is skipped when the state already matches.
			if (isActive != this.gameObject.activeSelf) {
				this.gameObject.SetActive(isActive);
			}
		}

		public virtual int BG_OFFSET_NORMAL
		{
			get
			{
				// This is the extra background width added around the gold text and to the self
				// panel's base width.
				return 142;
			}
		}

		public virtual  float COIN_BG_WIDTH
		{
			get
			{
				// This is the base background width, and the threshold that
				// AdjustBgImgSizeByTxtWidth compares against.
				return 160f;
			}
		}
		
		//更新金币数
		public virtual void UpdatePlayerNormalGold(long num,bool isSelf = false)
		{
			_goldCountTxt.text = num.ConvertLongNum2DisplayStrNew();
			_goldInfo.localScale = Vector3.one;
			
			// For example, with the base values the self panel gets 142 + 160 = 302 and other
			// players get 160.
			float coinWidth = isSelf ? BG_OFFSET_NORMAL + COIN_BG_WIDTH : COIN_BG_WIDTH;
			
			// Unity cannot start a coroutine on an inactive object, so the resize is skipped when
			// the panel or its background is hidden.
			if (gameObject.activeInHierarchy && _rectNormalBg.gameObject.activeInHierarchy)
				StartCoroutine(AdjustBgImgSizeByTxtWidth(_rectNormalBg, _rectNormalCount, coinWidth));
		}

		protected IEnumerator AdjustBgImgSizeByTxtWidth(RectTransform bg, RectTransform txt, float coinWidth = 0f)
		{
			if (null != bg && null != txt)
			{
				// Waiting one frame lets layout update txt.sizeDelta for the new text before it is
				// read.
				yield return 0;
				
				// With coinWidth 302: text 200 wide gives 342 > 302, so the background becomes
				// 342; text 100 wide gives 242, so it stays 302. With coinWidth 160 the first test
				// fails, so the width is always 160.
				if (coinWidth > COIN_BG_WIDTH && coinWidth < txt.sizeDelta.x + BG_OFFSET_NORMAL)
				{
					bg.sizeDelta = new Vector2( txt.sizeDelta.x + BG_OFFSET_NORMAL, bg.sizeDelta.y);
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

        //称号接口
        public virtual void UpdateTitle(int titleGrade, float scaleSize = 0.85f, string userName = "")
        {
			// Grade 0 or below clamps to index 0, and grade 3 maps to 2.
			int res_grade = Mathf.Max(0, titleGrade - 1);
			int cnt_bg_num = Singleton<UserTitleMgr>.Instance.CountTitleBg(res_grade);
			string titleBg = Singleton<UserTitleMgr>.Instance.titleBg[cnt_bg_num];
			//user name bg
			bool isNoName = string.IsNullOrEmpty(userName);
			_userNameBgImg.gameObject.SetActive(!isNoName);
			_userNameText.gameObject.SetActive(!isNoName);
			_userNameText.text = GameCommon.ConvertLongStr2Short(userName, 3);

            // The title scale is uniform, 0.85 by default.
            _normalInfo.localScale = startNormalInfoScale;
            _titleInfo.localScale = new Vector3(scaleSize, scaleSize, scaleSize);
        }

		//更新头像图片
		public void UpdateUserAvatar(string purl, int kindId, float scale = -1f)
		{
			// Under user-info anonymity the web avatar is cleared and a built-in head is set with
			// the flag false; otherwise the decoration key is built from kindId, for example 12
			// gives "item:12".
			if (AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
			{
				_picUrl.ClearImgUrl();
				AnonyMityManager.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>(), false);
			}
			else
			{
				var decorationKey = string.Format("item:{0}",kindId);
				GameCommon.SetHeadAvatar(_picUrl, purl, decorationKey);
			}
			
			// A scale of -1 means leave the scale alone; any other value scales the image's
			// grandparent.
			if (scale != -1)
			{
				_picUrl.transform.parent.parent.localScale = Vector3.one * scale;
			}
		}

		//设置非指定头像
		public void SetAntiCheatingAvatar()
		{
			// This sets the built-in head with the flag true, whether or not anonymity is on.
			_picUrl.ClearImgUrl();
			AnonyMityManager.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>(), true);
		}
		
		public void ResetUserAvatar_AnonyMity(bool isDiZhu)
		{
			// Nothing happens unless user-info anonymity is active; the avatar is then replaced
			// using isDiZhu as the flag.
			if (AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
			{
				//赛后内置头像
				_picUrl.ClearImgUrl();
				AnonyMityManager.Instance.SetHeadImage(_picUrl.transform.GetComponent<RawImage>(), isDiZhu);
			}
		}

		public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
		{
			GameObject rewardPicGO = _rewardKuang.transform.Find("pic").gameObject;
			GameObject rewardImagePicGo = _rewardKuang.transform.Find("local_reward_pic").gameObject;
			
			// Under anonymity a local frame is loaded, and only after it loads is the local image
			// shown, with all its children hidden and the web picture hidden.
			if (AnonyMityManager.Instance.isShowAnonyMity(AnonyMityType.UserInfo))
			{
				var picUrl = "UI/Atlas/localPicDecoration/touxiang/6200.png";
				//匿名头像框
				GameCommon.LoadImage(rewardImagePicGo.GetComponent<Image>(), picUrl, ImageSizeType.None, () =>
				{
					rewardImagePicGo.SetActive(true);
					rewardPicGO.SetActive(false);
					for (int i = 0; i < rewardImagePicGo.transform.childCount; i++)
					{
						rewardImagePicGo.transform.GetChild(i).gameObject.SetActiveEx(false);
					}
				});
			}
			else
			{
				GameCommon.ShowPlayerHeadFrame(rewardPicGO, rewardImagePicGo,
					rewardData.kindId, rewardData.picUrl,
					ImageSizeType.NativeSize, null);
			}
		}
		
		public void ShowRefundCard(bool isNeedFlyAni)
		{
			// The call does nothing when the panel has no refund card or the card is already
			// visible.
			if (_refundCardObj == null || _refundCardObj.activeSelf)
				return;
			
			if (isNeedFlyAni)
			{
				DoRefundAni();
			}
			else
			{
				_refundCardObj.SetActive(true);
			}
		}

		private void DoRefundAni()
		{
			// Another run is refused while a sequence is live, without an animation transform, or
			// after one has already played and ResetRefund has not run since.
			if (_refundSeq != null || _refundAniTrans == null || _isDoAni)
				return;
            
			_isDoAni = true;
			// The animation starts at a fixed local position with x scale 0, so it pops open
			// horizontally.
			var startPos = new Vector3(538, 334);
			var startScale = new Vector3(0, 1, 1);
			_refundAniTrans.localPosition = startPos;
			_refundAniTrans.localScale = startScale;

			// The Catmull-Rom path passes through the midpoint of start and card, shifted by (-1,
			// 1, 0) in world units, which bends the flight into an arc.
			Vector3[] path = new Vector3[] {
				_refundAniTrans.position,
				(_refundAniTrans.position + _refundCardObj.transform.position) / 2 +
				new Vector3(-1, 1, 0),
				_refundCardObj.transform.position
			};

			_refundAniTrans.gameObject.SetActive(true);
			// The timeline grows to full size over 0.2 s, waits 0.3 s, then flies for 0.6 s while
			// shrinking to 0.22, so the card appears after about 1.1 s.
			_refundSeq = DOTween.Sequence();
			_refundSeq.Append(_refundAniTrans.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBack));
			_refundSeq.AppendInterval(0.3f);
			_refundSeq.Append(_refundAniTrans.DOPath(path, 0.6f, PathType.CatmullRom));
			_refundSeq.Join(_refundAniTrans.DOScale(0.22f, 0.6f));
			_refundSeq.AppendCallback(() =>
			{
				_refundAniTrans.gameObject.SetActive(false);
				_refundCardObj.SetActive(true);
				// Clearing the sequence lets ResetRefund work again; _isDoAni stays true until
				// ResetRefund clears it.
				_refundSeq = null;
			});
		}

		public void ResetRefund()
		{
			// A reset is ignored while the flight runs, so the closing callback cannot show the
			// card again after a reset.
			if (_refundCardObj == null || _refundSeq != null)
				return;
			_refundCardObj.SetActive(false);
			_isDoAni = false;

			if (_refundAniTrans != null)
			{
				_refundAniTrans.gameObject.SetActive(false);
			}
		}

		private void OnClickStoreBtn()
		{
			//弹出商店
			MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGame(_goldCountTxt.text);
		}
	}
}
