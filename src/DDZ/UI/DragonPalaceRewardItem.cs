/*
 * Displays one reward node on the Dragon Palace track and turns a click into an unlock prompt or a
 * claim request. A node is either a free-track node (type 1) or a paid-track node (type 2). Awake
 * binds the fields and installs the click listener. The owning list then calls SetData for a
 * regular node or SetLastData for the final one, and these store the track flag that the listener
 * reads. Lock, highlight, received and clickable states all come from comparing the node's level
 * and state with the player level and unlock state held by DragonPalaceMgr.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ.UI
{
    public class DragonPalaceRewardItem : DDZMonoBehaviour
    {
        public GameObject m_nomalBg_GameObject; //m_nomalBg_GameObject
        public GameObject m_vipBg_GameObject; //m_vipBg_GameObject
        public Image m_icon_Image; //m_icon_Image
        public GameObject m_lastReward_GameObject; //m_LastReward_GameObject
        public Text m_count_Text; //m_count_Text
        public GameObject m_lock_GameObject; //m_lock_GameObject
        public GameObject m_received_GameObject; //m_received_GameObject
        public MButton m_click_MButton; //m_clickR_MButton
        public GameObject m_light_GameObject; //m_light_GameObject

        public int level;
        /// <summary>
        /// The click listener reads this flag: it is "cost" for type 2 and "free" otherwise. It
        /// stays empty until SetData or SetLastData runs, so a click before then skips the unlock
        /// branch.
        /// </summary>
        private string flag = "";//免费或付费
        public void InitUi()
        {
            // Fields are taken from the component list in a fixed sequence after Reset, so this
            // order must match how the list was set up. An entry of the wrong type becomes null
            // through 'as' rather than throwing.
            UIRuntimeComponents uiComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            UIRuntimeComponents uiComponents1 = uiComponents;
            uiComponents1.Reset();
            m_nomalBg_GameObject = uiComponents1.CurrentObject() as GameObject;
            m_vipBg_GameObject = uiComponents1.CurrentObject() as GameObject;
            m_icon_Image = uiComponents1.CurrentObject() as Image;
            m_lastReward_GameObject = uiComponents1.CurrentObject() as GameObject;
            m_count_Text = uiComponents1.CurrentObject() as Text;
            m_lock_GameObject = uiComponents1.CurrentObject() as GameObject;
            m_received_GameObject = uiComponents1.CurrentObject() as GameObject;
            m_click_MButton = uiComponents1.CurrentObject() as MButton;
            m_light_GameObject = uiComponents1.CurrentObject() as GameObject;
        }


        protected void Awake()
        {
            // InitUi must run first, because InitView attaches its listener to m_click_MButton.
            InitUi();
            InitView();
        }

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        protected void OnEnable()
        {
            RegisterEventHandler();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        public void InitView()
        {
            // Clearing first keeps a single listener even if InitView runs more than once.
            m_click_MButton.onClick.RemoveAllListeners();
            m_click_MButton.onClick.AddListener(()=>{
                //跳转解锁界面
                if (flag.Equals("cost") && Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.unlockState == 0)
                {
                    // A locked paid node whose level equals the free reward count raises the
                    // last-rewards event. Any other locked paid node opens the buy tips window and
                    // fills it through SetDataDragon in the open callback. Both paths return
                    // without claiming.
                    if (level == Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.freeRewards.Count)
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_DRAGONPALACE_LASTREWARDS_SHOW); 
                    }
                    else
                    {
                        MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICityTreasuresBuyTips>((baseView)=>{
                            var uIDragonPalaceRule = baseView as UICityTreasuresBuyTips;
                            uIDragonPalaceRule.SetDataDragon();
                        });
                    }
                    return;
                }
                //请求领取奖励
                if (level <= Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.level)
                {
                    // This point is reached by free nodes, or by paid nodes once the track is
                    // unlocked. A claim is sent only if the player level has reached the node, so
                    // node 4 at player level 3 sends nothing.
                    Singleton<DragonPalaceMgr>.Instance.SendReqSingleReward(level, flag);
                }
            });
        }
        public void SetData(DragonPalaceSupplyLevelRewardInfo _data, int type)
        {
            // A node with no rewards returns before anything is written, so level, flag and
            // visuals keep their previous values.
            if (_data.rewards.Count < 1)
            {
                return;
            }
            level = _data.level;
            flag = type == 2 ? "cost" : "free"; 
            gameObject.SetActiveEx(_data.rewards.Count > 0);
            m_nomalBg_GameObject.SetActiveEx(type == 1);
            m_vipBg_GameObject.SetActiveEx(type == 2);
            // A node is locked when it is above the player level, or when it is a paid node and
            // unlockState is 0. For example, paid node 2 at player level 5 stays locked until the
            // track is unlocked.
            m_lock_GameObject.SetActiveEx(_data.level > Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.level || (type == 2 && Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.unlockState == 0)); //未达等级或未解锁
            m_click_MButton.enabled = _data.state == 0; //未领取
            m_received_GameObject.SetActiveEx(_data.state == 1); //已领取
            // For example, node 3 at player level 3 with state 0 is lit, because it is reached and
            // not yet claimed.
            m_light_GameObject.SetActiveEx(_data.level <= Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.level && _data.state == 0); //达到等级可领取

            // The paid node whose level equals the paid reward count shows the last-reward graphic
            // with a fixed "x1" and skips the icon load below.
            if (level == Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.costRewards.Count && type == 2)
            {
                //付费到达最后一个节点 
                m_lastReward_GameObject.SetActiveEx(true);
                m_icon_Image.gameObject.SetActiveEx(false);
                m_count_Text.text = "x1";
                return;
            }

            DragonPalaceSupplyPopupsInfo rewardInfo = _data.rewards[0];
            //图片
            GameCommon.LoadImageOrPrefabByItemId("item", rewardInfo.itemId, m_icon_Image, ImageSizeType.NativeSizeScale);
            //个数
            m_count_Text.text = string.Format("x{0}", GameCommon.ConvertLongNum2DisplayStr(rewardInfo.count));
        }

        /// <summary>
        /// This follows the same display rules as SetData, but level and state are passed in. The
        /// level field is not updated, so the click listener keeps the level last set by SetData.
        /// </summary>
        public void SetLastData(DragonPalaceSupplyPopupsInfo data, int type, int level, int state)
        {
            m_nomalBg_GameObject.SetActiveEx(type == 1);
            m_vipBg_GameObject.SetActiveEx(type == 2);
            flag = type == 2 ? "cost" : "free";
            //图片
            GameCommon.LoadImageOrPrefabByItemId("item", data.itemId, m_icon_Image, ImageSizeType.NativeSizeScale);
            //个数
            m_count_Text.text = string.Format("x{0}", GameCommon.ConvertLongNum2DisplayStr(data.count));
            m_lock_GameObject.SetActiveEx(level > Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.level || (type == 2 && Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.unlockState == 0)); //未达等级或未解锁
            m_received_GameObject.SetActiveEx(state == 1); //已领取 
            m_click_MButton.enabled = state == 0; //可领取
            m_light_GameObject.SetActiveEx(level <= Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.level && state == 0); //达到等级可领取
        }
    }
}
