/*
 * Base for a seat's head widget. Init looks up child transforms under fixed paths and keeps them
 * for subclasses, and it attaches a UIChatCom to ChatCanvas at runtime. Hiding is done by scaling
 * transforms to zero rather than deactivating them. Reset collapses the normal info, avatar and
 * score, hides both doubling markers, clears chat and re-enables the head click.
 * UpdatePlayerNormalScore fills in the score text and scales the score block back to full size.
 */
using System;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class FriendJDHeadBase : MonoBehaviour
    {
        protected Button _playerInfoBtn;
        protected Transform _normalInfo;
        public Transform _userAvatarInfo;
        public Transform magicSendPos;
        public Transform magicGetPos;
        public Transform dizhumaoPos;
        public Transform fxHeadUiPos;
        protected Transform _scoreInfo;
        protected Text _scoreCountTxt;
        protected Transform _superJiabei;
        protected Transform _jiabei;
        public UIChatCom chatCom;
        protected RectTransform _rectNormalBg;
        protected RectTransform _rectNormalCount;
        protected URLRawImage _picUrl;
        protected GameObject _rewardKuang;
        protected URLRawImage _guajianImg;
        protected GameObject _aiHeadGo;//ai头像
        protected Text _name;
        private GameObject partnerVoice;
        private Image partnerHead;
        protected virtual void Awake()
        {
            Init();
        }

        /// <summary>
        /// Private, so a subclass's own Init does not replace it; Awake runs this one first, and
        /// every other member here depends on the references it fills.
        /// </summary>
        private void Init()
        {
            _playerInfoBtn = transform.Find("userAvatar").GetComponent<Button>();
            _normalInfo = transform.Find("Normal");
            _userAvatarInfo = transform.Find("userAvatar");
            _scoreInfo = _normalInfo.Find("ScoreInfo");
            _scoreCountTxt = _normalInfo.Find("ScoreInfo/Count").GetComponent<Text>();
            _superJiabei = _normalInfo.Find("SuperJiabei");
            _jiabei = _normalInfo.Find("Jiabei");
            _name = _normalInfo.Find("Name").GetComponent<Text>();
            var chatCanvas = transform.Find("ChatCanvas");
            chatCom = chatCanvas.gameObject.AddComponent<UIChatCom>(); // 放在这里，Awake顺序导致问题
            
            _rectNormalBg = _normalInfo.Find("Bg").GetComponent<RectTransform>();
            _rectNormalCount = _scoreCountTxt.GetComponent<RectTransform>();
            _picUrl =  _userAvatarInfo.Find("maskBg/img_userAvatar").GetComponent<URLRawImage>();
            _rewardKuang = _userAvatarInfo.Find("reward_kuang").gameObject;
            _guajianImg = _userAvatarInfo.Find("guajian").GetComponent<URLRawImage>();
            _aiHeadGo = _userAvatarInfo.Find("maskBg/ai").gameObject;
            magicSendPos = transform.Find("Pos/magicSendPos");
            magicGetPos = transform.Find("Pos/magicGetPos");
            dizhumaoPos = transform.Find("Pos/dizhumaoPos");
            fxHeadUiPos = transform.Find("Pos/FxHeadUiPos");

            // partnerVoice is optional: the null-conditional chain leaves partnerVoice and
            // partnerHead null when the child is missing, instead of throwing.
            partnerVoice = transform.Find("partnerVoice")?.gameObject;
            partnerVoice?.SetActiveEx(false);
            partnerHead = partnerVoice?.transform.Find("head").GetComponent<Image>();
        }

        /// <summary>
        /// Requires Init to have run, because chatCom and every transform used here come from it; a
        /// missing child path would surface here as a null reference.
        /// </summary>
        public void Reset()
        {
            // Scaling to zero keeps the objects active, so components on them keep running while
            // nothing is drawn.
            _normalInfo.localScale = Vector3.zero;
            _userAvatarInfo.localScale = Vector3.zero;
            ClearPlayerJiaBeiInfo();
            ClearPlayerBaseInfo();
            chatCom.ResetShow();
            
            SwitchHeadClick(true);
        }

        public void SwitchHeadClick(bool isable)
        {
            _playerInfoBtn.enabled = isable;
        }

        /// <summary>
        /// Lighter than Reset: the own seat keeps its avatar, name, score scale and click state,
        /// and only the doubling markers and chat are cleared.
        /// </summary>
        public void MyHeadReset()
        {
            ClearPlayerJiaBeiInfo();
            chatCom.ResetShow();
        }

        private void ClearPlayerJiaBeiInfo()
        {
            _superJiabei.SetTransActive(false);
            _jiabei.SetTransActive(false);
        }

        private void ClearPlayerBaseInfo()
        {
            _scoreInfo.localScale = Vector3.zero;
        }

        protected void UpdatePlayerNormalScore(long num, bool isSelf = false)
        {
            // The score goes through ConvertLongNum2DisplayStrNew for formatting and is then made
            // visible by restoring scale one, which undoes ClearPlayerBaseInfo.
            _scoreCountTxt.text = GameCommon.ConvertLongNum2DisplayStrNew(num);
            _scoreInfo.localScale = Vector3.one;
        }
        
        public void UpdateUserAvatar(string purl, int kindId)
        {
            // The kind id becomes a config key, for example kindId 7 gives "item:7", which is
            // passed with the url as the default image path.
            string defaultImgPath = String.Format("item:{0}", kindId);
            GameCommon.SetHeadAvatar(_picUrl, purl, defaultImgPath);
        }

        //加载头像框
        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            // Both children of reward_kuang are handed over, so ShowPlayerHeadFrame can choose
            // between the web picture and the local one using the kind id and url.
            GameObject web = _rewardKuang.transform.Find("pic").gameObject;
            GameObject local = _rewardKuang.transform.Find("local_reward_pic").gameObject;

            GameCommon.ShowPlayerHeadFrame(web, local, rewardData.kindId, rewardData.picUrl);
        }
    }
} 
