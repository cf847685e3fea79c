/*
 * Shows the result of a level-up: the new level, an optional unlocked play mode with a jump
 * button, reward entries cloned from a template, and unlocked lobby buttons loaded as prefabs. The
 * opener must call SetData; Awake only hooks the buttons. The close and jump buttons each send an
 * analytics event tagged with the level, and jump also asks the hall to open the unlocked mode and
 * leaves the current room.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvmeTia;

namespace DDZ.UI
{
    public class UIUnlockShowView : UIBaseView
    {
        public MImage m_playMode_MImage;
        public RectTransform m_iconContent_RectTransform;
        public GameObject m_rewardItem_GameObject;
        public RectTransform m_rewardContent_RectTransform;
        public MText m_levelTxt_MText;
        public GameObject m_playModeRoot_GameObject;
        public GameObject m_rewardRoot_GameObject;
        public GameObject m_iconRoot_GameObject;
        public GameObject m_jumpBtn_GameObject;

        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Set only when SetData receives a non-empty play mode; read by the jump button.
        /// </summary>
        private string _unlockPlayMode;
        /// <summary>
        /// Kept for the analytics events sent on close and jump.
        /// </summary>
        private int _level;

        public override void initView()
        {
            base.initView();
            InitUi();
        }
        /// <summary>
        /// The assignments depend on CurrentObject yielding components in the prefab's registered
        /// order after Reset.
        /// </summary>
        public void InitUi()
        {
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();

            m_playMode_MImage = runtimeComponents.CurrentObject() as MImage;
            m_iconContent_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_rewardItem_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_rewardContent_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_levelTxt_MText = runtimeComponents.CurrentObject() as MText;
            m_playModeRoot_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_rewardRoot_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_iconRoot_GameObject = runtimeComponents.CurrentObject() as GameObject;
            m_jumpBtn_GameObject = runtimeComponents.CurrentObject() as GameObject;

        }

        private void RegisterButton()
        {
            var runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Backward iteration is needed because RemoveButtonListener removes from this list during
        /// the loop.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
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

        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        /// <summary>
        /// The second UnRegisterButton call finds the list already cleared and does nothing.
        /// </summary>
        protected override void OnDestroy()
        {
            UnRegisterButton();
            UnRegisterButton();
            base.OnDestroy();
        }

        private enum MButtonEventID
        {
            closeBtn = 1,
            /// <summary>
            /// Implicitly 2, the value buttons carry for the jump action.
            /// </summary>
            jumpBtn,
        }

        public void InitView()
        {
        }

        /// <summary>
        /// Without a play mode the play-mode row is hidden and the reward and icon rows move to y =
        /// 0 to take its place; the jump button is activated only when a mode is given.
        /// </summary>
        public void SetData(int level, List<RewardItem> rewardList, string unlockPlayMode, List<string> unlockIconList)
        {
            _level = level;
            m_levelTxt_MText.text = level.ToString();
            if (string.IsNullOrEmpty(unlockPlayMode))
            {
                m_playModeRoot_GameObject.SetActiveEx(false);
                var tempPos = m_rewardRoot_GameObject.transform.localPosition;
                m_rewardRoot_GameObject.transform.localPosition = new Vector3(tempPos.x, 0, tempPos.z);
                tempPos = m_iconRoot_GameObject.transform.localPosition;
                m_iconRoot_GameObject.transform.localPosition = new Vector3(tempPos.x, 0, tempPos.z);
            }
            else
            {
                _unlockPlayMode = unlockPlayMode;
                // The mode name builds the icon path, so mode "abc" loads
                // "Extend/PlayModeImage/icon_gxsj_abc.png".
                var imagePath = "Extend/PlayModeImage/icon_gxsj_" + unlockPlayMode + ".png";
                GameCommon.LoadImage(m_playMode_MImage, imagePath);
                m_jumpBtn_GameObject.SetActiveEx(true);
            }
            if (rewardList != null)
            {
                for (int i = 0; i < rewardList.Count; i++)
                {
                    var reward = rewardList[i];
                    // Each reward clones the hidden template under the content root and reads its
                    // icon, count and name in registered order.
                    GameObject obj = Instantiate(m_rewardItem_GameObject, m_rewardContent_RectTransform);
                    var runtimeComponents = obj.GetComponent<UIRuntimeComponents>();
                    runtimeComponents.Reset();
                    MImage icon = runtimeComponents.CurrentObject() as MImage;
                    Text count = runtimeComponents.CurrentObject() as Text;
                    Text name = runtimeComponents.CurrentObject() as Text;
                    // Items found in the "item" config use the configured image and name; others
                    // fall back to the picture and description carried in the RewardItem.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imgPath,
                        reward.itemId, "imagePath"))
                    {
                        GameCommon.LoadImage(icon, imgPath);
                        GameCommon.SetTextByItemId(name, "item", reward.itemId, "name");
                    }
                    else
                    {
                        icon.SetSprite(reward.pic);
                        name.text = reward.desc;
                    }
                    count.text = GameCommon.ConvertLongNum2DisplayStr(reward.count);
                    obj.SetActiveEx(true);
                }

                // Half a second later, reward items recognized as role items are queued, but only
                // the first one is shown.
                GameCommon.DelayCallBack(0.5f, () =>
                {
                    Queue<string> roleList = new Queue<string>();
                    foreach (var reward in rewardList.Where(reward => Singleton<DecorationMgr>.Instance.IsRoleItem(reward.itemId)))
                    {
                        roleList.Enqueue(reward.itemId);
                    }

                    if (roleList.Count > 0)
                    {
                        GameCommon.ShowRole(roleList.Dequeue());
                    }

                });
            }

            // Each icon name maps to a lobby button prefab; names with no such asset are skipped.
            if (unlockIconList != null)
            {
                var iconCount = unlockIconList.Count;
                for (int i = 0; i < iconCount; i++)
                {
                    var path = "UI/Prefabs/View/lobbyLeftActiveBtn/btn_" + unlockIconList[i] + ".prefab";
                    if (MonoSingleton<ResourceMgr>.Instance.CheckAssetExist(path))
                    {
                        GameCommon.LoadPrefab(m_iconContent_RectTransform, path);
                    }
                }
            }
        }

        /// <summary>
        /// Both actions send the same analytics event, differing only in "click" versus "jump",
        /// with the stored level.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
                case (int)MButtonEventID.closeBtn:
                    {
                        CloseView();
                        string[] contents = new string[]
                        {
                            "card1",
                            "click",
                            "card2",
                            _level.ToString()
                        };
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "level_up_guide", contents);
                        break;
                    }
                // Stores the play mode for the hall, sends the table-select event, and leaves the
                // room; this branch does not call CloseView.
                case (int)MButtonEventID.jumpBtn:
                    {
                        MonoSingleton<SecondaryHallMgr>.Instance.JumpPlayMode = _unlockPlayMode;
                        EventCenter.Instance.SendEvent(EventType.EVENT_SELET_TABLE);
                        TableMsgSender.Instance.SendMsg_RoomLeave();
                        string[] contents = new string[]
                        {
                            "card1",
                            "jump",
                            "card2",
                            _level.ToString()
                        };
                        MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "level_up_guide", contents);
                        break;
                    }
                default:
                    break;
            }

        }

        public void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIUnlockShowView>(true);
        }
    }
}
