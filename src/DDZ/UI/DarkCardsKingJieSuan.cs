/*
 * Shows the DarkCardsKing result popup for the local player. After the base Awake, InitView reads
 * DarkCardsKingPopData, loads the player's 2D role, picks one of three panels by rewards and rank,
 * and fills the player card through setOtherPlayInfo; RegisterButton then wires both buttons to
 * OnButtonClick. InitView reads fields that InitUi binds from initView, so InitUi has to have run
 * first. Both buttons close the window, and OnDestroy unhooks them.
 */
using DDZ.Table;
using DDZ.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DarkCardsKingJieSuan : UIAniBaseView
    {
        List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// These ids belong to this view only; here yesBtn is 1 and btn_close is 2.
        /// </summary>
        private enum MButtonEventID
        {
            yesBtn = 1,
            btn_close = 2
        }

        public GameObject m_roleRoot_GameObject;
        public GameObject m_low_GameObject;
        public Text m_lowTxt1_Text;
        public Text m_lowTxt2_Text;
        public GameObject m_normal_GameObject;
        public Text m_normalTxt_Text;
        public GameObject m_normalEffectRoot_GameObject;
        public GameObject m_grate_GameObject;
        public Text m_grateTxt1_Text;
        public Text m_grateTxt2_Text;
        public GameObject m_grateEffectRoot_GameObject;
        public MButton m_yesBtn_MButton;
        public MButton m_btn_close_MButton;
        public GameObject m_playerInfo_GameObject;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // Objects are taken by position after Reset, so this assignment order must match the
            // order UIRuntimeComponents holds them in.
            UIRuntimeComponents.Reset();
            m_roleRoot_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
            m_low_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
            m_lowTxt1_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_lowTxt2_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_normal_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
            m_normalTxt_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_normalEffectRoot_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
            m_grate_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
            m_grateTxt1_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_grateTxt2_Text = UIRuntimeComponents.CurrentObject() as Text;
            m_grateEffectRoot_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
            m_yesBtn_MButton = UIRuntimeComponents.CurrentObject() as MButton;
            m_btn_close_MButton = UIRuntimeComponents.CurrentObject() as MButton;
            m_playerInfo_GameObject = UIRuntimeComponents.CurrentObject() as GameObject;
        }
        private void RegisterButton()
        {
            UIRuntimeComponents UIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = UIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton MButton = ButtonList[i];
                AddButtonListener(MButton);
            }
        }

        private void UnRegisterButton()
        {
            // Counts down because RemoveButtonListener removes each entry from ButtonList during
            // the loop.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton MButton = ButtonList[i];
                RemoveButtonListener(MButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Clearing listeners first keeps repeat calls from adding a second OnButtonClick
                // handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// 在这里做初始化或申请动态资源。
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            // InitView runs before RegisterButton, so the panels are filled before the buttons
            // respond.
            InitView();
            RegisterButton();
        }

        /// <summary>
        /// 注册事件监听，但要注意自己不是所有对象都要监听的事件。
        /// </summary>
        public void RegisterEventHandler()
        {
        }

        /// <summary>
        /// 注销事件监听，但要注意自己不是所有对象都要监听的事件。
        /// </summary>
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

        /// <summary>
        /// 添加监听
        /// </summary>
        public override void OnAddListener()
        {

        }

        /// <summary>
        /// 移除监听
        /// </summary>
        public override void OnRemoveListener()
        {

        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InitView()
        {
            DarkCardsKingPop info = MonoSingleton<DarkCardsKingMgr>.Instance.DarkCardsKingPopData;

            // Existing children are destroyed first so reopening the popup does not stack a second
            // role model.
            GameCommon.DestroyAllChild(m_roleRoot_GameObject.transform);
            //role
            GameCommon.LoadRole2D(m_roleRoot_GameObject.transform, UserData.Instance.roleId, (go) =>
            {
                // The null-conditional calls skip configuration when the loaded role has no
                // RoleController, but go itself is still placed at y 0.27, z 20 and scaled to 0.9.
                RoleController rc = go.GetComponent<RoleController>();
                rc?.InitConfigData(UserData.Instance.roleId);
                rc?.PlayIdle();
                rc?.SetCurrentActionDataToBase();
                go.transform.localPosition = new Vector3(go.transform.localPosition.x, 0.27f, 20);
                go.transform.localScale = Vector3.one * 0.9f;
            }, false, false, true);

            //有排名，展示奖励
            if (info.rewards != null && info.rewards.Count > 0)
            {
                // A non-empty reward list hides the low panel; rank 1 then gets the grate panel
                // with the rank-1 title effect and desc in m_grateTxt2_Text, and any other rank
                // gets the normal panel with that rank's title effect. A null or empty list shows
                // only the low panel with desc in m_lowTxt2_Text, leaving the normal and grate
                // panels as they were.
                m_low_GameObject.SetActiveEx(false);
                //名次1，展示冠军排名
                if (info.rank == 1)
                {
                    m_normal_GameObject.SetActiveEx(false);
                    m_grate_GameObject.SetActiveEx(true);

                    MonoSingleton<DarkCardsKingMgr>.Instance.LoadAnDouWangChengHaoByRank(1, m_grateEffectRoot_GameObject.transform, (obj) =>
                    {
                        obj.GetComponent<Animator>().Play("ddz_chenghao_adw_Idle");
                    });

                    m_grateTxt2_Text.text = info.desc;
                }
                else
                {
                    m_normal_GameObject.SetActiveEx(true);
                    m_grate_GameObject.SetActiveEx(false);
                    MonoSingleton<DarkCardsKingMgr>.Instance.LoadAnDouWangChengHaoByRank(info.rank, m_normalEffectRoot_GameObject.transform, (obj) =>
                    {
                        obj.GetComponent<Animator>().Play("ddz_chenghao_adw_Idle");
                    });
                    m_normalTxt_Text.text = info.desc;
                }
            }
            else
            {
                m_lowTxt2_Text.text = info.desc;
                m_low_GameObject.SetActiveEx(true);
            }
            // The player card is filled in every branch, including the no-reward case.
            setOtherPlayInfo(m_playerInfo_GameObject);
        }

        private void setOtherPlayInfo(GameObject go)
        {
            // The card has its own UIRuntimeComponents, read positionally in this order: two
            // images, two texts, an image and a GameObject.
            UIRuntimeComponents UIRuntimeComponents = go.GetComponent<UIRuntimeComponents>();
            UIRuntimeComponents.Reset();
            MImage headBg = UIRuntimeComponents.CurrentObject() as MImage;
            MImage headKind = UIRuntimeComponents.CurrentObject() as MImage;
            MText nameTxt = UIRuntimeComponents.CurrentObject() as MText;
            MText lvTxt = UIRuntimeComponents.CurrentObject() as MText;
            MImage gradeBg = UIRuntimeComponents.CurrentObject() as MImage;
            GameObject lv = UIRuntimeComponents.CurrentObject() as GameObject;

            // The avatar uses the user's picture URL and head kind id prefixed with item:, at 0.65
            // scale.
            GameCommon.SetHeadAvatar(headBg, UserData.Instance.purl, "item:" + UserData.Instance.headKindId, 0.65f, true);
            DecorationRewardData rewardData;

            // Fills rewardData for the head frame type; its kindId becomes an item: path, and the
            // loaded frame is scaled to 0.6 once it arrives, while a null result is left alone.
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow((int)DecorationType.HeadFrame, out rewardData);

            string path = "item:" + rewardData.kindId;

            GameCommon.LoadImageOrPrefabByItemId("item", path, headKind, ImageSizeType.None, n =>
            {
                if (n != null)
                    n.transform.localScale = Vector3.one * 0.6f;
            });

            // Names are shortened by ConvertLongStr2Short with a limit of 5.
            nameTxt.text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, 5);
            // A level below 1 clears the text and hides the level object, so level 0 shows nothing
            // rather than 0级.
            if (UserData.Instance.roleLevel >= 1)
            {
                lvTxt.text = string.Format("{0}级", UserData.Instance.roleLevel);
                lv.SetActiveEx(true);
            }
            else
            {
                lvTxt.text = "";
                lv.SetActiveEx(false);
            }


            int level = 0;
            // The grade comes from the role config row for roleId; a grade of 3 selects
            // pipei_label_level_3.png. If the lookup fails the sprite is left unchanged.
            if (Singleton<ConfigFormMgr>.Instance.TryGetInt("role", out level, UserData.Instance.roleId, "grade"))
            {
                var path2 = string.Format("UI/Atlas/comment/pipei_label_level_{0}.png", level);
                gradeBg.SetSprite(path2);
            }

            // The card is shown only after every field is set.
            go.SetActiveEx(true);
        }
        public void SetView()
        {

        }

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            if (mButton.HasBeenClicked() == true)
                return;

            // Both buttons close this window the same way and touch no other state.
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.yesBtn:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DarkCardsKingJieSuan>();
                        break;
                    }
                case (int)MButtonEventID.btn_close:
                    {
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DarkCardsKingJieSuan>();
                        break;
                    }
            }
        }
    }
}
