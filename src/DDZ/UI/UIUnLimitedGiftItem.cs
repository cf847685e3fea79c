/*
 * Drives one slot in a chain of gift rewards. Awake fills the component fields from
 * UIRuntimeComponents in a fixed order, records the start position and wires every registered
 * MButton to OnButtonClick. SetView fills the slot from a NormalRewardInfo by splitting its
 * contents into a progress count and one reward item, and only the first slot (isFirst) shows the
 * unlocked look and may claim. Event ID 1 publishes popup data to UIUnLimitedGiftMgr and raises a
 * detail event. Event ID 2 either asks StoreMgr for a payment method when diamonds fall short or
 * sends the claim request, blocking clicks until SetClickEnabled runs or a 10-second coroutine
 * ends. The other public methods are animation and position helpers that callers use to shift
 * slots and fly the reward icon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIUnLimitedGiftItem : DDZMonoBehaviour
    {
        public GameObject m_bg1_GameObject = null;
        public GameObject m_bg2_GameObject = null;
        public GameObject m_txtNumBg1_GameObject = null;
        public GameObject m_txtNumBg2_GameObject = null;
        public Text m_txtRdNum_Text = null;
        public GameObject m_txtFree_GameObject = null;
        public Text m_txtZS_Text = null;
        public Text m_Text = null;
        public GameObject m_IconLock_GameObject = null;
        public RawImage m_txtIcon_RawImage = null;
        public RectTransform m_IconBg_RectTransform = null;

        /// <summary>
        /// Compared with MButton.eventID in OnButtonClick; any other ID is ignored.
        /// </summary>
        private enum MButtonEventID
        {
            txtIcon = 1,
            Button = 2,
        }

        private List<MButton> ButtonList = new List<MButton>();

        public void InitUi()
        {
            UIRuntimeComponents runtimeComponent = gameObject.GetComponent<UIRuntimeComponents>();
            // The fields are read in a fixed sequence after Reset, so reordering these lines
            // changes which component each field gets; an entry of the wrong type becomes null
            // through the as cast.
            runtimeComponent.Reset();

            m_bg1_GameObject = runtimeComponent.CurrentObject() as GameObject;
            m_bg2_GameObject = runtimeComponent.CurrentObject() as GameObject;
            m_txtNumBg1_GameObject = runtimeComponent.CurrentObject() as GameObject;
            m_txtNumBg2_GameObject = runtimeComponent.CurrentObject() as GameObject;
            m_txtRdNum_Text = runtimeComponent.CurrentObject() as Text;
            m_txtFree_GameObject = runtimeComponent.CurrentObject() as GameObject;
            m_txtZS_Text = runtimeComponent.CurrentObject() as Text;
            m_Text = runtimeComponent.CurrentObject() as Text;
            m_IconLock_GameObject = runtimeComponent.CurrentObject() as GameObject;
            m_txtIcon_RawImage = runtimeComponent.CurrentObject() as RawImage;
            m_IconBg_RectTransform = runtimeComponent.CurrentObject() as RectTransform;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComponent = gameObject.GetComponent<UIRuntimeComponents>();
            // The list is replaced by the component's own list, so the Contains check in
            // AddButtonListener finds each button already present and only rewires its listener.
            ButtonList = runtimeComponent.ButtonList;

            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Runs backward because RemoveButtonListener removes each button from this same list
            // during the loop.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            // After RegisterButton this is the component's own list, so clearing it empties that
            // shared list too.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton == null) return;
            if (!ButtonList.Contains(mButton)) ButtonList.Add(mButton);
            // Clearing first means a repeated registration leaves a single OnButtonClick handler.
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null) return;
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null) return;
            // Clicks are dropped while a claim request is pending, which is when ReceiveReward has
            // set clickEnabled to false.
            if (mButton.HasBeenClicked()) return;
            if(!clickEnabled) return;
            
            int eventID = mButton.eventID;
            switch (eventID)
            {
                case (int)MButtonEventID.txtIcon:
                    SetPopInfo();
                    break;
                case (int)MButtonEventID.Button:
                    ReceiveReward();
                    break;
                default: break;
            }
        }

        protected void Awake()
        {
            InitUi();
            // Run in Awake so initPos holds the position before any move animation.
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {
            
        }

        protected void OnEnable()
        {
            
        }

        protected void OnDisable()
        {

        }

        protected void OnDestroy()
        {
            UnRegisterButton();
        }

        public void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {

        }

        #region 界面逻辑业务

        /// <summary>
        /// Set by SetView and null until then; SetPopInfo checks for that.
        /// </summary>
        private NormalRewardInfo rdInfo = null;
        /// <summary>
        /// Decides whether the slot may claim and which scale MoveToRecordPos restores.
        /// </summary>
        bool isFirstPos = false;
        /// <summary>
        /// Read by other items through GetInitPos as the target of their move tween, and rewritten
        /// by RecordPos.
        /// </summary>
        private Vector3 initPos = Vector3.zero;
        private bool clickEnabled = true;

        public void InitView()
        {
            initPos = transform.position;
        }

        public void SetView(NormalRewardInfo oneInfo, bool isFirst = false)
        {
            rdInfo = oneInfo;
            isFirstPos = isFirst;

            m_bg1_GameObject.SetActive(isFirst);
            m_bg2_GameObject.SetActive(!isFirst);

            m_txtNumBg1_GameObject.SetActive(isFirst);
            m_txtNumBg2_GameObject.SetActive(!isFirst);

            //获取奖励
            string rdItemId = string.Empty;
            long rdCount = 0;
            //进度
            long pCount = 0;

            // The "isb:progress" entry gives the progress count, and every other entry overwrites
            // rdCount and rdItemId, so the last reward entry wins; e.g. [progress 3, itemA 5]
            // gives pCount 3, rdItemId itemA and rdCount 5. With no reward entry, the item ID
            // stays empty and the count 0.
            for (int i = 0; i < oneInfo.contents.Count; i++)
            {
                if (oneInfo.contents[i].itemId == "isb:progress")
                {
                    pCount = oneInfo.contents[i].count;
                    continue;
                }
                rdCount = oneInfo.contents[i].count;
                rdItemId = oneInfo.contents[i].itemId;
            }

            GameCommon.LoadRawImageByItemId(m_txtIcon_RawImage, "item", rdItemId, "imagePath");

            //显示数量等
            m_txtRdNum_Text.text = "X" + GameCommon.ConvertLongNum2DisplayStr(rdCount);
            m_Text.text = pCount.ToString();
            // A price of zero or below counts as free; e.g. 0 shows the free label, while 50 hides
            // it and shows the formatted price.
            bool bFree = oneInfo.diamondPrice <= 0;
            m_txtFree_GameObject.SetActive(bFree);
            m_txtZS_Text.gameObject.SetActive(!bFree);
            if (!bFree)
            {
                m_txtZS_Text.text = GameCommon.ConvertLongNum2DisplayStr(oneInfo.diamondPrice);
            }
            else
            {
                //已领取的也走这个分支
                Text txt = m_txtFree_GameObject.GetComponent<Text>();
                if (txt)
                {
                    txt.text = "免费";
                }
            }

            //锁
            m_IconLock_GameObject.SetActive(!isFirst);
        }

        /// <summary>
        /// 领取奖励
        /// </summary>
        private void ReceiveReward()
        {
            // Non-first slots return without any feedback.
            if (!isFirstPos) return;
            //消耗钻石
            if (rdInfo.diamondPrice > 0 && UserData.Instance.diamond < rdInfo.diamondPrice)
            {
                JsonData jsonData = new JsonData();
                jsonData["dParam"] = new JsonData();
                jsonData["dParam"]["name"] = "";
                jsonData["dParam"]["price"] = rdInfo.diamondPrice.ToString();
                jsonData["dParam"]["count"] = 1;
                jsonData["dParam"]["scene"] = "unlimitedGift";
                MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(rdInfo.diamondPrice, UserData.Instance.diamond, UserData.Instance.isFullPay, "shop", jsonData.ToJson());
                return;
            }

            MonoSingleton<UIUnLimitedGiftMgr>.Instance.SendMsgUnlimitedGiftReward();
            //防止玩家反复点击奖励
            clickEnabled = false;
            StartCoroutine("SendMsgOverTime");
        }

        /// <summary>
        /// 播放奖励出现动画
        /// </summary>
        public void PlayRvInAni()
        {
            PlayAni("UnLimitedGift_item_star");
        }

        /// <summary>
        /// 播放奖励消失动画
        /// </summary>
        public void PlayRvOuAni()
        {
            PlayAni("UnLimitedGift_item_end");
        }

        /// <summary>
        /// 奖励移动结束动画
        /// </summary>
        public void PlayRvMoveEndAni()
        {
            //播放移动结束动画
            PlayAni("UnLimitedGift_item_pos");
        }

        /// <summary>
        /// 奖励移动动画
        /// </summary>
        /// <param name="toItem">移动到的位置</param>
        /// <param name="toFirstPos">是否移动到第一个位置（移动到第一个时需要缩放放大）</param>
        public void PlayRvMoveStartAni(UIUnLimitedGiftItem toItem, bool toFirstPos = false)
        {
            // The target is the other item's recorded initPos rather than its current position,
            // and the 0.2s tween runs on its own.
            transform.DOMove(toItem.GetInitPos(), 0.2f);

            // Scaling to 1 only when entering the first slot matches MoveToRecordPos, where that
            // slot sits at 1 and the others at 0.7.
            if (toFirstPos) transform.DOScale(1f, 0.2f).SetEase(Ease.InExpo);
            // This plays at once, alongside the move tween, rather than after it.
            PlayRvMoveEndAni();
        }

        /// <summary>
        /// 播放普通状态动画
        /// </summary>
        public void PlayNormalAni()
        {
            PlayAni("UnLimitedGift_item_normal");
        }

        /// <summary>
        /// 记录位置
        /// </summary>
        public void RecordPos()
        {
            initPos = transform.position;
        }

        public Vector3 GetInitPos()
        {
            return initPos;
        }

        public void MoveToRecordPos()
        {
            transform.position = initPos;
            if (isFirstPos) transform.localScale = Vector3.one;
            else transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        }


        private void PlayAni(string aniName)
        {
            // Without an Animator, every PlayAni caller does nothing.
            Animator ani = GetComponent<Animator>();
            if (ani != null)
            {
                ani.Play(aniName);
            }
        }

        private void SetPopInfo()
        {
            if(rdInfo == null) return;
            string ptId = string.Empty;
            // Picks the item the same way SetView does: the last entry that is not progress.
            for (int i = 0; i < rdInfo.contents.Count; i++)
            {
                if (rdInfo.contents[i].itemId != "isb:progress")
                {
                    ptId = rdInfo.contents[i].itemId;
                }
            }
            // Both values are stored on the manager before the event fires, so the handler reads
            // them from there.
            MonoSingleton<UIUnLimitedGiftMgr>.Instance.PopPosition = m_txtIcon_RawImage.transform.position;
            MonoSingleton<UIUnLimitedGiftMgr>.Instance.PopItemId = ptId;
            EventCenter.Instance.SendEvent(UIEventType.UI_UNLIMITEE_GIFT_RDDETAIL);
        }

        /// <summary>
        /// 飘钻石动画
        /// </summary>
        public void FlyCollectAni(Vector3 toPos)
        {
            m_Text.gameObject.SetActive(false);
            var seq = DOTween.Sequence();
            // This local shadows the field and keeps the icon's start so the callback can put it
            // back.
            Vector3 initPos = m_IconBg_RectTransform.position;
            //先移动一段距离
            var movePos = m_IconBg_RectTransform.parent.TransformPoint(m_IconBg_RectTransform.localPosition + new Vector3(0,120,0));
            seq.Append(m_IconBg_RectTransform.DOMove(movePos, 0.4f).SetEase(Ease.OutExpo));
            seq.Append(m_IconBg_RectTransform.DOMove(toPos, 0.2f).SetEase(Ease.OutExpo));
            // Runs after both legs (0.4s + 0.2s); the icon is reset and hidden until ShowRdIcon
            // shows it again.
            seq.AppendCallback(() =>
            {
                m_IconBg_RectTransform.position = initPos;
                m_IconBg_RectTransform.gameObject.SetActive(false);
            });
        }
        public void ShowRdIcon()
        {
            m_IconBg_RectTransform.transform.localScale = Vector3.one;
            m_IconBg_RectTransform.gameObject.SetActive(true);
            m_Text.gameObject.SetActive(true);
        }

        /// <summary>
        /// 点击是否可用
        /// </summary>
        /// <param name="enabled"></param>
        public void SetClickEnabled(bool enabled)
        {
            clickEnabled = enabled;
            // Stopping the timeout here keeps it from re-enabling clicks later, after the caller
            // has set the state.
            StopCoroutine("SendMsgOverTime");
        }

        /// <summary>
        /// 奖励返回超时
        /// </summary>
        /// <returns></returns>
        IEnumerator SendMsgOverTime()
        {
            // If no reply has called SetClickEnabled by then, clicks are re-enabled.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(10f);
            clickEnabled = true;
            Debug.LogError("内部结束!");
        }

        /// <summary>
        /// 是否已领取
        /// </summary>
        public void SetHasReceived()
        {
            m_txtFree_GameObject.SetActive(true);
            m_txtZS_Text.gameObject.SetActive(false);
            Text txt = m_txtFree_GameObject.GetComponent<Text>();
            if (txt)
            {
                txt.text = "已领取";
            }
            // 设置为灰色
            SetGray(true);
        }

        public void SetGray(bool gray)
        {
            // The claim button is the parent of the free label, and it needs children named "gray"
            // and "normal" that hold the sprites; without them the call changes nothing.
            var btnT = m_txtFree_GameObject.transform.parent;
            var grayImg = btnT.Find(gray ? "gray" : "normal");
            if (grayImg != null)
            {
                btnT.GetComponent<Image>().SetSprite(grayImg.GetComponent<Image>().sprite);
                // The label turns gray, or back to a fixed colour when ungrayed.
                m_txtFree_GameObject.GetComponent<Text>().color = gray ? Color.gray : new Color(0.6745098f, 0.2901961f, 0.08627451f);
            }
        }

        public Texture GetRdIconImg()
        {
            return m_txtIcon_RawImage.mainTexture;
        }

        public void SetRdIconImg(Texture tex)
        {
            m_txtIcon_RawImage.texture = tex;
        }

        /// <summary>
        /// 显示（隐藏）领取按钮
        /// </summary>
        /// <param name="show"></param>
        public void ShowRcvBtn(bool show)
        {
            // Hides the whole button, which holds the free label, not just the label.
            m_txtFree_GameObject.transform.parent.gameObject.SetActive(show);
        }
        #endregion
    }
}
