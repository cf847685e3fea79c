/*
 * Shows the fish collection book for the first book in UIFishChallengeMgr.bookInfo: one list item
 * per fish, plus the book's two rewards and their claim state. initView fills the widget fields
 * from UIRuntimeComponents. Awake builds the list through InitView and hooks every MButton to
 * OnButtonClick. Clicks either close the window after its close animation or ask the manager to
 * claim the book reward. ChangeToReceivedState switches both reward badges to the claimed look.
 */
using System;
using System.Collections.Generic;
using DDZ.Bridge;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIFishAllView : UIBaseView
    {
        //列表子项有鱼
        public GameObject m_item_has_GameObject;
        //列表子项未获得鱼
        public GameObject m_item_none_GameObject;
        //鱼外形展示
        public RawImage m_img_fish_RawImage;
        //鱼的星级
        public RectTransform m_fishstars_RectTransform;
        //鱼的名字
        public Text m_txt_fishName_Text;
        //奖励1图标
        public RawImage m_img_p1_RawImage;
        //奖励2图标
        public RawImage m_img_p2_RawImage;
        //奖励1数量
        public Text m_txt_p1_Text;
        //奖励2数量
        public Text m_txt_p2_Text;
        //图鉴集齐解锁的特效
        public GameObject m_Eff_UIdyds_tujian_jiesuo_GameObject;
        //可领取的状态1
        public GameObject m_img_canrv1_GameObject;
        //已领取的状态1
        public GameObject m_img_hasrv1_GameObject;
        //可领取的状态2
        public GameObject m_img_canrv2_GameObject;
        //已领取的状态2
        public GameObject m_img_hasrv2_GameObject;
        //领取奖励2按钮
        public InvisibleGraphic m_btn_rvrd_InvisibleGraphic;
        //围捕数量
        public Text m_txt_fishNum_Text;
        /// <summary>
        /// Each value must match the eventID set on the corresponding MButton, because
        /// OnButtonClick casts eventID to this enum.
        /// </summary>
        private enum MButtonEventID
        {
            btn_close = 1,
            btn_rvrd = 2
        }

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // Each field takes the next CurrentObject result after Reset, so reordering these
            // lines changes which object lands in which field.
            UIRuntimeComponents rc = gameObject.GetComponent<UIRuntimeComponents>();
            rc.Reset();
            m_item_has_GameObject = rc.CurrentObject() as GameObject;
            m_item_none_GameObject = rc.CurrentObject() as GameObject;
            m_img_fish_RawImage = rc.CurrentObject() as RawImage;
            m_fishstars_RectTransform = rc.CurrentObject() as RectTransform;
            m_txt_fishName_Text = rc.CurrentObject() as Text;
            m_img_p1_RawImage = rc.CurrentObject() as RawImage;
            m_img_p2_RawImage = rc.CurrentObject() as RawImage;
            m_txt_p1_Text = rc.CurrentObject() as Text;
            m_txt_p2_Text = rc.CurrentObject() as Text;
            m_Eff_UIdyds_tujian_jiesuo_GameObject = rc.CurrentObject() as GameObject;
            m_img_canrv1_GameObject = rc.CurrentObject() as GameObject;
            m_img_hasrv1_GameObject = rc.CurrentObject() as GameObject;
            m_img_canrv2_GameObject = rc.CurrentObject() as GameObject;
            m_img_hasrv2_GameObject = rc.CurrentObject() as GameObject;
            m_btn_rvrd_InvisibleGraphic = rc.CurrentObject() as InvisibleGraphic;
            m_txt_fishNum_Text = rc.CurrentObject() as Text;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents rc = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList becomes the very list held by UIRuntimeComponents. The Contains check in
            // AddButtonListener therefore finds every button already present and adds none.
            ButtonList = rc.ButtonList;
            // Going backwards matters in UnRegisterButton, where each call removes an element from
            // the list being walked. Here the order only decides which button is hooked first.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                RemoveButtonListener(btn);
            }
            // Because ButtonList is the component's own list, clearing it also empties the list
            // that UIRuntimeComponents holds.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if(mButton != null)
            {
                if(!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Listeners are cleared before OnButtonClick is added, so registering the same
                // button twice still gives one handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if(mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // InitView reads the m_ widget fields and instantiates list items, so it relies on
            // those fields already being set. Each call appends another full set of list items.
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        public void InitView()
        {
            // An empty books list leaves the view in its prefab state. Only book index 0 is ever
            // shown, matching the index passed when claiming.
            if(MonoSingleton<UIFishChallengeMgr>.Instance.bookInfo.books.Count <= 0)
            {
                return;
            }

            //关卡集齐的鱼
            List<List<int>> stageFishList = MonoSingleton<UIFishChallengeMgr>.Instance.bookInfo.books[0];
            //奖励领取状态 0-不可领取 1-可领取 2-已领取
            int stageRewardState = MonoSingleton<UIFishChallengeMgr>.Instance.bookInfo.booksRewardRecvStates[0];
            // Each reward slot is filled only if the first book has that many rewards. With one
            // reward, the second icon and count keep their prefab values.
            if (MonoSingleton<UIFishChallengeMgr>.Instance.bookInfo.booksReward.Count > 0 && MonoSingleton<UIFishChallengeMgr>.Instance.bookInfo.booksReward[0].Count > 0)
            {
                GameCommon.LoadRawImageByItemId(m_img_p1_RawImage, "item", MonoSingleton<UIFishChallengeMgr>.Instance.bookInfo.booksReward[0][0].itemId, "imagePath");
                m_txt_p1_Text.text = "x" + GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<UIFishChallengeMgr>.Instance.bookInfo.booksReward[0][0].count);
            }

            if (MonoSingleton<UIFishChallengeMgr>.Instance.bookInfo.booksReward.Count > 0 && MonoSingleton<UIFishChallengeMgr>.Instance.bookInfo.booksReward[0].Count > 1)
            {
                GameCommon.LoadRawImageByItemId(m_img_p2_RawImage, "item", MonoSingleton<UIFishChallengeMgr>.Instance.bookInfo.booksReward[0][1].itemId, "imagePath");
                m_txt_p2_Text.text = "x" + GameCommon.ConvertLongNum2DisplayStr(MonoSingleton<UIFishChallengeMgr>.Instance.bookInfo.booksReward[0][1].count);
            }

            // State 1 (claimable) shows the claimable badges, state 2 shows the claimed badges,
            // and state 0 shows neither. The invisible click area takes raycasts only in state 1,
            // so the claim button reacts only then.
            m_img_canrv1_GameObject.SetActive(stageRewardState == 1);
            m_img_canrv2_GameObject.SetActive(stageRewardState == 1);
            m_img_hasrv1_GameObject.SetActive(stageRewardState == 2);
            m_img_hasrv2_GameObject.SetActive(stageRewardState == 2);
            m_btn_rvrd_InvisibleGraphic.raycastTarget = (stageRewardState ==  1);
            for(int i = 0; i < stageFishList.Count; i++)
            {
                // Each entry is read as [fishId, count]. A fish with no FishData adds no item at
                // all. A count of 0 clones the "none" template, and a positive count clones the
                // "has" template.
                List<int> one = stageFishList[i];
                FishData data = MonoSingleton<UIFishChallengeMgr>.Instance.GetFishData(one[0].ToString());
                if (data != null)
                {
                    if (one[1] > 0)
                    {
                        // Name, count and stars are single shared widgets, so each owned fish
                        // overwrites them and the last owned fish in the list is what they show.
                        // Stars are only switched on, and data.Star must not exceed the number of
                        // star children.
                        m_txt_fishName_Text.text = data.Name;
                        m_txt_fishNum_Text.text = one[1].ToString() + "条";
                        for(int j = 0; j < data.Star; j++)
                        {
                            m_fishstars_RectTransform.GetChild(j).gameObject.SetActive(true);
                        }
                        // Clones go under the template's own parent with worldPositionStays false.
                        // The templates stay in place and the clones are activated one by one.
                        GameObject hasInstance = GameObject.Instantiate(m_item_has_GameObject, m_item_has_GameObject.transform.parent, false);
                        hasInstance.SetActive(true);
                        SetOneFishImg(hasInstance, data);
                    }
                    else
                    {
                        GameObject noneInstance = GameObject.Instantiate(m_item_none_GameObject, m_item_none_GameObject.transform.parent, false);
                        noneInstance.SetActive(true);
                    }
                }
            }
        }

        public void ChangeToReceivedState()
        {
            // Switches only the badges; the claim area's raycastTarget is left as InitView set it.
            m_img_canrv1_GameObject.SetActive(false);
            m_img_canrv2_GameObject.SetActive(false);
            m_img_hasrv1_GameObject.SetActive(true);
            m_img_hasrv2_GameObject.SetActive(true);
        }

        private void SetOneFishImg(GameObject obj, FishData data)
        {
            // Clones without an img_fish child or a RawImage on it keep their template image.
            Transform imgft = obj.transform.Find("img_fish");
            if (imgft != null)
            {
                RawImage img = imgft.GetComponent<RawImage>();
                if (img != null)
                {
                    GameCommon.LoadRawImage(img, "Extend/Minigame/FishChallenge/Atlas/sfish/" + data.ResSmall);
                }
            }
        }

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // HasBeenClicked returning true drops the click before any action is taken.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            switch ((MButtonEventID)mButton.eventID)
            {
                case MButtonEventID.btn_close:
                    StartCoroutine(CloseView());
                    return;
                case MButtonEventID.btn_rvrd:
                    // Index 0 matches the book shown by InitView; the badges are not changed here.
                    MonoSingleton<UIFishChallengeMgr>.Instance.SendMsgRvBookRd(0);
                    return;
            }
        }

        private IEnumerator CloseView()
        {
            Animator ator = gameObject.GetComponent<Animator>();
            // With no Animator, the window closes at once. Otherwise the close clip plays and the
            // window closes 0.55 s later.
            if (ator != null)
            {
                ator.Play("DDZ_UIdyds_Tujian_close");
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.55f);
            }
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIFishAllView>();
        }

        private List<MButton> ButtonList = new List<MButton>();
    }
}
