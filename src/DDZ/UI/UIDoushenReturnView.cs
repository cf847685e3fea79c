/*
 * Drives a reward-collection screen: it shows the player's level and experience, a scrolling list
 * of level rewards, and a rotating large preview of featured rewards, and it sends claim,
 * claim-all and unlock-purchase requests through UIDoushenReturnMgr. Awake runs InitView and then
 * subscribes to EventCenter events and to the buttons that UIRuntimeComponents holds; OnDestroy
 * unsubscribes both and sends CLOSE_DOUSHEN_RETURN. When DOUSHEN_RETURN_INFO arrives,
 * DoushenDataInfo rebuilds every widget from the manager and starts a 5-second timer (invoked by
 * name) that moves showRewardIndex through the featured rewards. Manual switching, the timer and
 * the preview panel all read and write that one index.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

namespace DDZ.UI
{
    public class UIDoushenReturnView : UIBaseView
    {
        /// <summary>
        /// Buttons this view listens to. RegisterButton replaces this list with the container's
        /// list, and UnRegisterButton empties it again.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        public UIDoushenReturnView()
        {
        }

        /// <summary>
        /// The numbers start at 1 and go up by one, and OnButtonClick compares them with
        /// MButton.eventID. Inserting or reordering a member shifts every later value and sends
        /// clicks to the wrong case.
        /// </summary>
        private enum MButtonEventID
        {
            _closeBtn = 1,     //关闭
            _ruleBtn,
            _coinBtn,
            _diamondBtn,
            _previewBtn, // 预览
            getAllRewardBtn, // 全部领取按钮
            buyPassBtn,  // 购买卷
            goUpLevel,   //升级
            changeRewardBtn, //切换展示卡
        }


        public MImage m_mainImg_MImage;
        public MText m_titleName_MText;
        public Slider m_expSlider_Slider;
        public Text m_currentLevelTxt_Text;
        public Text m_levelExpTxt_Text;
        public Text m_showRewardName_Text;
        public Text m_txtCoin_Text;
        public Text m_txtDiamond_Text;
        public GameObject m_goUpLevel_GameObject;
        public GameObject m_levelMax_GameObject;
        public MImage m_showReward_MImage;
        public MImage m_showReward_paizhuo_MImage;
        public UIRuntimeComponents m_rewardPreView_UIRuntimeComponents;
        public GameObject m_previewView_GameObject;
        public RectTransform m_changeRewardBtn_RectTransform;
        public MScrollView m_rewardList_MScrollView;
        public GameObject m_ItemRewardDoushen_GameObject;
        public GameObject m_ContentRoot_GameObject;
        public GameObject m_juanzhou_effect_GameObject;
        public GameObject m_buyPass_GameObject;
        public Text m_buyPriceTxt_Text;
        public GameObject m_getAllRewardBtn_GameObject;
        public GameObject m_getAllRewardBtn_redPoint_GameObject;
        public SkinnedMeshRenderer m_PaiZhuo_SkinnedMeshRenderer; // 卡牌模型


        /// <summary>
        /// Position in GetShowRewards() of the featured reward now on show. Manual switching, the
        /// 5-second rotation, previewItemId lookup and the preview panel all read and write it.
        /// </summary>
        private int showRewardIndex = 0;

        public override void initView()
        {
            base.initView();
            InitUi();
        }


        /// <summary>
        /// UIRuntimeComponents hands out its objects in sequence after Reset, so these assignments
        /// must follow the order in which the container stores them. If either side is reordered,
        /// the `as` casts fail and silently leave fields null. InitView uses fields set here, such
        /// as m_changeRewardBtn_RectTransform and m_previewView_GameObject, so this must run before
        /// it.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents uiContainer = gameObject.GetComponent<UIRuntimeComponents>();
            uiContainer.Reset();
            m_mainImg_MImage = uiContainer.CurrentObject() as MImage;
            m_titleName_MText = uiContainer.CurrentObject() as MText;
            m_expSlider_Slider = uiContainer.CurrentObject() as Slider;
            m_currentLevelTxt_Text = uiContainer.CurrentObject() as Text;
            m_levelExpTxt_Text = uiContainer.CurrentObject() as Text;
            m_showRewardName_Text = uiContainer.CurrentObject() as Text;
            m_txtCoin_Text = uiContainer.CurrentObject() as Text;
            m_txtDiamond_Text = uiContainer.CurrentObject() as Text;
            m_goUpLevel_GameObject = uiContainer.CurrentObject() as GameObject;
            m_levelMax_GameObject = uiContainer.CurrentObject() as GameObject;
            m_showReward_MImage = uiContainer.CurrentObject() as MImage;
            m_showReward_paizhuo_MImage = uiContainer.CurrentObject() as MImage;
            m_rewardPreView_UIRuntimeComponents = uiContainer.CurrentObject() as UIRuntimeComponents;
            m_previewView_GameObject = uiContainer.CurrentObject() as GameObject;
            m_changeRewardBtn_RectTransform = uiContainer.CurrentObject() as RectTransform;
            m_rewardList_MScrollView = uiContainer.CurrentObject() as MScrollView;
            m_ItemRewardDoushen_GameObject = uiContainer.CurrentObject() as GameObject;
            m_ContentRoot_GameObject = uiContainer.CurrentObject() as GameObject;
            m_juanzhou_effect_GameObject = uiContainer.CurrentObject() as GameObject;
            m_buyPass_GameObject = uiContainer.CurrentObject() as GameObject;
            m_buyPriceTxt_Text = uiContainer.CurrentObject() as Text;
            m_getAllRewardBtn_GameObject = uiContainer.CurrentObject() as GameObject;
            m_getAllRewardBtn_redPoint_GameObject = uiContainer.CurrentObject() as GameObject;
            m_PaiZhuo_SkinnedMeshRenderer = uiContainer.CurrentObject() as SkinnedMeshRenderer;
        }

        /// <summary>
        /// Wires OnButtonClick to every button the container holds. It walks backwards to match
        /// UnRegisterButton, and AddButtonListener's Contains check stops duplicate entries.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents uiContainer = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiContainer.ButtonList;
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        /// <summary>
        /// Walking from the end keeps the remaining indices valid while RemoveButtonListener
        /// removes entries from ButtonList during the loop.
        /// </summary>
        private void UnRegisterButton()
        {
            for (var i = ButtonList.Count - 1; i >= 0; i--)
            {
                var btn = ButtonList[i];
                RemoveButtonListener(btn);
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

                // Clearing first means calling this twice for the same button still leaves exactly
                // one OnButtonClick handler.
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
        /// Order matters here: InitView fills the top bar and layout before any event can arrive,
        /// and event and button handlers are attached only afterwards.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterEventHandler();
            RegisterButton();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterEventHandler();
            UnRegisterButton();
            
            // Sent after both unsubscribes, so this view's own handlers cannot react to the close
            // notification.
            EventCenter.Instance.SendEvent(EventID.CLOSE_DOUSHEN_RETURN);
        }

        public void InitView()
        {
            // 打点
            EventCenter.Instance.SendEvent(EventID.REPORT_GA_EVENT, "hall_doushen_shouji");
            
            UpdateUserTopAssets();
            
            // The effect camera is created as a child of this view, so it is destroyed along with
            // the view. The post-process prefab is loaded only inside this callback because it is
            // parented to the camera instance, which does not exist before then.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), pref =>
            {
                GameObject effectCameraObj = GameObject.Instantiate(pref as GameObject, transform);
                CameraSetting cameraSetting = effectCameraObj?.GetComponent<CameraSetting>();
                if (cameraSetting != null)
                {
                    // The camera prefab's own CameraSetting component is switched off on this
                    // instance.
                    cameraSetting.enabled = false;
                }

                MonoSingleton<ResourceMgr>.Instance.LoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), a =>
                {
                    GameObject.Instantiate(a as GameObject, effectCameraObj.transform);
                });
            });

            // 宽屏调整适配
            if (Screen.width * 1f / Screen.height >= 2f)
            {
                Vector2 oldPos = m_changeRewardBtn_RectTransform.anchoredPosition;
                m_changeRewardBtn_RectTransform.anchoredPosition = new Vector2(oldPos.x + 30, oldPos.y);
            }

            // Adds the preview controller if it is not already on the panel and initialises it.
            // Later calls use GetComponent and rely on this component being present.
            m_previewView_GameObject.TryAddComponent<UIDoushenReturnPreviewView>().initView();
        }

        /// <summary>
        /// Runs on UPDATE_TOPASSET as well as at startup, so the coin and diamond labels follow
        /// balance changes while the view is open.
        /// </summary>
        private void UpdateUserTopAssets()
        {
            m_txtCoin_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
            m_txtDiamond_Text.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.diamond);
        }
        
        /// <summary>
        /// Each Register here has a matching Unregister in UnRegisterEventHandler. Adding a handler
        /// to one list without the other leaves a callback on a destroyed view.
        /// DOUSHEN_RETURN_SHOW_TIPS is handled by closing the whole view.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(EventID.UPDATE_TOPASSET, UpdateUserTopAssets);
            // 返回结果
            EventCenter.Instance.Register(EventID.DOUSHEN_RETURN_INFO, DoushenDataInfo);
            // 领取奖励回包
            EventCenter.Instance.Register(EventID.DOUSHEN_RETURN_REWARD_SINGLE, getSingleRewardResult);
            // 全部领取回包
            EventCenter.Instance.Register(EventID.DOUSHEN_RETURN_REWARD_ALL, getAllRewardResult);
            EventCenter.Instance.Register(EventID.CLOSE_PRE_VIEW, ClosePreView);
            // 购买回包
            EventCenter.Instance.Register(EventID.BUY_SUCCESS, buyPassSuccess);
            EventCenter.Instance.Register(EventID.DOUSHEN_RETURN_SHOW_TIPS, CloseView);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(EventID.UPDATE_TOPASSET, UpdateUserTopAssets);
            EventCenter.Instance.Unregister(EventID.DOUSHEN_RETURN_INFO, DoushenDataInfo);
            EventCenter.Instance.Unregister(EventID.DOUSHEN_RETURN_REWARD_SINGLE, getSingleRewardResult);
            EventCenter.Instance.Unregister(EventID.DOUSHEN_RETURN_REWARD_ALL, getAllRewardResult);
            EventCenter.Instance.Unregister(EventID.CLOSE_PRE_VIEW, ClosePreView);
            EventCenter.Instance.Unregister(EventID.BUY_SUCCESS, buyPassSuccess);
            EventCenter.Instance.Unregister(EventID.DOUSHEN_RETURN_SHOW_TIPS, CloseView);
        }

        /// <summary>
        /// Returns early on null and on buttons that report HasBeenClicked. base.OnButtonClick
        /// always runs before that check, even when the switch below is skipped.
        /// </summary>
        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            base.OnButtonClick(mButton);
            if (mButton.HasBeenClicked())
            {
                return;
            }

            int buttonId = mButton.eventID;
            switch (buttonId)
            {
                // 关闭
                case (int) MButtonEventID._closeBtn:
                    // The collection base-info request goes out before the window closes, so the
                    // screen underneath gets fresh data.
                    refreshCollectionView();
                    CloseView();
                    EventCenter.Instance.SendEvent(EventID.REPORT_GA_EVENT, "hall");
                    break;
                // 规则
                case (int) MButtonEventID._ruleBtn:
                    showRule();
                    break;
                // 金币商店
                case (int) MButtonEventID._coinBtn:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("coin");
                    break;
                // 钻石商店
                case (int) MButtonEventID._diamondBtn:
                    MonoSingleton<StoreMgr>.Instance.ShowStoreViewInGameOutSide("diamond");
                    break;
                // 一键领取
                case (int) MButtonEventID.getAllRewardBtn:
                    getAllReward();
                    break;
                // 购买
                case (int) MButtonEventID.buyPassBtn:
                    buyPass();
                    break;
                // 预览
                case (int) MButtonEventID._previewBtn:
                    showPreviewView();

                    // Tracking payload laid out as alternating key and value strings. The same
                    // layout is used for the other tracking calls in this file.
                    string[] cardStr = new string[]
                    {
                        "card1",
                        "yulan"
                    };
                    
                    MonoSingleton<EvmeTia.GAManager>.Instance.track
                    (EvmeTia.GAManager.EventType.game, "doushen_shouji_btn", cardStr);
                    break;
                // 主界面升级
                case (int) MButtonEventID.goUpLevel:
                    // Only acts when DoushenMgr reports the Show state. It then requests that
                    // activity's info and closes the collection window. In any other state it
                    // shows a tip instead.
                    if (Singleton<DoushenMgr>.Instance.GetDoushenEnabled() == (int)EActivityState.Show)
                    {
                        Singleton<DoushenMgr>.Instance.SendReqDoushenInfo(true);
                        MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICollectionView>();
                        string[] card = new string[]
                        {
                            "card1",
                            "qianwang_shengji"
                        };
                    
                        MonoSingleton<EvmeTia.GAManager>.Instance.track
                        (EvmeTia.GAManager.EventType.game, "doushen_shouji_btn", card);
                    }
                    else
                    {
                        GameCommon.ShowTips("请升级版本或等待开启~");
                    }

                    break;
                // 切换展示
                case (int) MButtonEventID.changeRewardBtn:
                    // Cancelling and then re-arming the 5-second rotation puts the next automatic
                    // switch a full 5 seconds after this manual one. Without the cancel, two
                    // timers would run at once.
                    CancelInvoke("LoopPlayEffect");
                    CancelInvoke("ChangeShowReward");
                    InvokeRepeating("ChangeShowReward", 5f,5f);
                    showRewardIndex++;
                    List<DoushenReturnShowRewardInfo> showRewards = Singleton<UIDoushenReturnMgr>.Instance.GetShowRewards();
                    // Wraps around. With 3 featured rewards, index 2 goes to 3 and is reset to 0.
                    if (showRewardIndex >= showRewards.Count)
                    {
                        showRewardIndex = 0;
                    }
                    ShowBigRewardInfo(showRewards[showRewardIndex]);
                    
                    string[] cardStr1 = new string[]
                    {
                        "card1",
                        "qiehuan"
                    };
                    
                    MonoSingleton<EvmeTia.GAManager>.Instance.track
                    (EvmeTia.GAManager.EventType.game, "doushen_shouji_btn", cardStr1);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Hides the main content and plays the scroll effect, then opens the preview 2 seconds
        /// later.
        /// </summary>
        private void showPreviewView()
        {
            m_ContentRoot_GameObject.SetActiveEx(false);
            m_juanzhou_effect_GameObject.SetActiveEx(true);
            // Copies the index now, so a rotation tick during the 2-second delay does not change
            // which reward the preview opens on.
            int showIndex = showRewardIndex;
            GameCommon.DelayCallBack(2f, delegate
            {
                // The callback can fire after the view is closed. The Unity null check on the
                // effect object skips the work once it has been destroyed.
                if (m_juanzhou_effect_GameObject != null)
                {
                    m_previewView_GameObject.GetComponent<UIDoushenReturnPreviewView>().InitRewardShow(showIndex);
                    m_previewView_GameObject.SetActiveEx(true);
                }
            });
        }

        /// <summary>
        /// Handler for DOUSHEN_RETURN_INFO that rebuilds the whole screen from UIDoushenReturnMgr.
        /// It can run several times while the view is open, so tweens and timers are killed or
        /// cancelled before they are restarted.
        /// </summary>
        public void DoushenDataInfo()
        {
            m_titleName_MText.text = Singleton<UIDoushenReturnMgr>.Instance.GetSubjectName();
            List<DoushenReturnShowRewardInfo> showRewards = Singleton<UIDoushenReturnMgr>.Instance.GetShowRewards();
            int count = showRewards.Count;
            for (int i=0;i<count;i++)
            {
                // Only the first featured reward with tabId 1 is used: it sets the
                // subject-specific background and the card-table texture, and the break skips any
                // later tabId 1 entries.
                if (showRewards[i].tabId == 1)
                {
                    string path = "Extend/Doushen/common/doushen_bg_"+Singleton<UIDoushenReturnMgr>.Instance.GetSubjectId()+".jpg";
                    GameCommon.LoadImage(m_mainImg_MImage, path, ImageSizeType.None, () =>
                    {
                        // Starts the newly loaded background fully transparent and fades it to
                        // opaque over 1 second.
                        m_mainImg_MImage.color = new Color(1, 1, 1, 0);
                        m_mainImg_MImage.DOFade(1f, 1f);
                    });
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var imgPath,
                            showRewards[i].itemId, "imagePath"))
                    {
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Texture), ob =>
                        {
                            Texture t = ob as Texture;
                            // Material slot 1 of the table mesh receives the item's texture looked
                            // up by its config imagePath.
                            m_PaiZhuo_SkinnedMeshRenderer.materials[1].mainTexture= t;
                        });
                    }
                    break;
                }
            }
            
            string tablePath = "Extend/Doushen/common/collect_img_table_"+Singleton<UIDoushenReturnMgr>.Instance.GetSubjectId()+".png";
            m_showReward_paizhuo_MImage.SetSprite(tablePath);
            
            m_getAllRewardBtn_GameObject.SetActiveEx(Singleton<UIDoushenReturnMgr>.Instance.HasRewardCanGet());

            CommonProductInfo unlockProduct = Singleton<UIDoushenReturnMgr>.Instance.GetUnlockProduct();
            if (unlockProduct!=null)
            {
                m_buyPass_GameObject.SetActiveEx(true);
                m_buyPriceTxt_Text.text = $"{unlockProduct.price}元解锁全部";
                // 关闭 DOTween 动画
                m_buyPass_GameObject.transform.DOKill();
                // Scales between the current size and 1.1 and back, every 0.7 seconds, forever (-1
                // loops, yoyo).
                m_buyPass_GameObject.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.7f)
                    .SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
            }
            else
            {
                m_buyPass_GameObject.SetActiveEx(false);
            }

            // The list is sized from GetRewards().Count, and refreshListItem fills each visible
            // row by index.
            m_rewardList_MScrollView.InitForLoop(m_ItemRewardDoushen_GameObject, 1,
                Singleton<UIDoushenReturnMgr>.Instance.GetRewards().Count, refreshListItem);
            m_currentLevelTxt_Text.text = Singleton<UIDoushenReturnMgr>.Instance.GetCurrentLevel().ToString();
            // At max level the bar is shown full and the upgrade entry is swapped for the
            // max-level marker.
            if (Singleton<UIDoushenReturnMgr>.Instance.GetCurrentLevel() == Singleton<UIDoushenReturnMgr>.Instance.GetMaxLevel())
            {
                m_levelExpTxt_Text.text = "已升至最高";
                m_expSlider_Slider.value = 1;
                m_levelMax_GameObject.SetActive(true);
                m_goUpLevel_GameObject.SetActive(false);
            }
            else
            {
                m_levelExpTxt_Text.text = $"<color=#FEEB4A>{Singleton<UIDoushenReturnMgr>.Instance.GetExp()}</color>/{Singleton<UIDoushenReturnMgr>.Instance.GetLevelExp()}";
                // Multiplying by 1f avoids integer division. For example, 30 exp out of 120 gives
                // a slider value of 0.25.
                float per = Singleton<UIDoushenReturnMgr>.Instance.GetExp() * 1f/ Singleton<UIDoushenReturnMgr>.Instance.GetLevelExp();
                m_expSlider_Slider.value = per;
                m_levelMax_GameObject.SetActive(false);
                m_goUpLevel_GameObject.SetActive(true);
            }
            m_previewView_GameObject.GetComponent<UIDoushenReturnPreviewView>().SetData();


            // A pending previewItemId opens the preview on the matching featured reward. It is
            // cleared afterwards so this happens only once. If no entry matches, showRewardIndex
            // keeps its value and no preview opens.
            if (!string.IsNullOrEmpty(Singleton<UIDoushenReturnMgr>.Instance.previewItemId))
            {
                for (int i = 0; i < showRewards.Count; i++)
                {
                    if (showRewards[i].itemId == Singleton<UIDoushenReturnMgr>.Instance.previewItemId)
                    {
                        showRewardIndex = i;
                        showPreviewView();
                        break;
                    }
                }
                Singleton<UIDoushenReturnMgr>.Instance.previewItemId = "";
            }
            
            // 展示一个奖励
            ShowBigRewardInfo(showRewards[showRewardIndex]);
            // 切换奖励
            CancelInvoke("ChangeShowReward");
            // Cancelled first so repeated info events leave a single rotation timer. Both
            // CancelInvoke and InvokeRepeating find the method by its name string, so renaming
            // ChangeShowReward breaks them.
            InvokeRepeating("ChangeShowReward", 5f, 5f);
        }
        
        
        /// <summary>
        /// Fills one scroll row. Its objects are read in the container's order, like InitUi. Rows
        /// are recycled, so every visible state is set explicitly on each call.
        /// </summary>
        private void refreshListItem(MScrollView.ItemInfo itemInfo)
        {
            var itemObj = itemInfo.itemGO;
            var idx = itemInfo.itemIndex;
            var uiContainer = itemObj.GetComponent<UIRuntimeComponents>();
            uiContainer.Reset();
            RectTransform rewardRoot = uiContainer.CurrentObject() as RectTransform;
            Text frameTxt = uiContainer.CurrentObject() as Text;
            Text frameHeiTxt = uiContainer.CurrentObject() as Text;
            GameObject heimaskGo = uiContainer.CurrentObject() as GameObject;
            MButton lingquBtn = uiContainer.CurrentObject() as MButton;
            GameObject rewardPrefab = uiContainer.CurrentObject() as GameObject;

            DoushenReturnLevelRewardInfo data = Singleton<UIDoushenReturnMgr>.Instance.GetRewards()?[idx];
            frameTxt.text = string.Format("{0}级", data.level);
            frameHeiTxt.text = frameTxt.text;
            // The highlighted level label shows for levels already reached, and the dark mask
            // covers levels not yet reached. For example, at current level 5, level 5 is
            // highlighted and level 6 is masked.
            frameHeiTxt.gameObject.SetActiveEx(data.level <= Singleton<UIDoushenReturnMgr>.Instance.GetCurrentLevel());
            heimaskGo.SetActiveEx(data.level > Singleton<UIDoushenReturnMgr>.Instance.GetCurrentLevel());
            // The claim button appears only when the activity is unlocked, the row's level has
            // been reached and the reward has not yet been taken. Clicking sends a single-reward
            // request for that level.
            if (Singleton<UIDoushenReturnMgr>.Instance.GetUnlockState() == (int)EActivityStage.UNLOCK 
                && data.level <= Singleton<UIDoushenReturnMgr>.Instance.GetCurrentLevel() 
                && data.state == (int)DoushenRewardGetState.NotReceive)
            {
                lingquBtn.AddListener((mbtn) =>
                {
                    Singleton<UIDoushenReturnMgr>.Instance.SendReqSingleReward(data.level);
                });
                lingquBtn.gameObject.SetActiveEx(true);
            }
            else
            {
                lingquBtn.RemoveAllListeners();
                lingquBtn.gameObject.SetActiveEx(false);
            }
            // Hides all reward slots first, then reuses existing children by position and creates
            // new ones only when needed. For example, with 2 existing children and 3 rewards,
            // children 0 and 1 are reused and one copy of rewardPrefab is made. Extra slots stay
            // hidden.
            GameCommon.HideAllChild(rewardRoot);
            int rewardCount = data.rewards.Count;
            for(int i = 0; i < rewardCount; i++)
            {
                GameObject item;
                if (i < rewardRoot.childCount)
                {
                    item = rewardRoot.GetChild(i).gameObject;
                }
                else
                {
                    item = GameObject.Instantiate(rewardPrefab, rewardRoot);
                }

                UIRuntimeComponents rewardUiContainer = item.GetComponent<UIRuntimeComponents>();
                rewardUiContainer.Reset();
                Image rewardImg = rewardUiContainer.CurrentObject() as Image;
                Text rewardCountTxt = rewardUiContainer.CurrentObject() as Text;
                RectTransform contentRoot = rewardUiContainer.CurrentObject() as RectTransform;

                GameObject huobanGo = rewardUiContainer.CurrentObject() as GameObject;
                GameObject heikuangGo = rewardUiContainer.CurrentObject() as GameObject;
                GameObject yilingquGo = rewardUiContainer.CurrentObject() as GameObject;
                MButton rewardBtn = rewardUiContainer.CurrentObject() as MButton;

                var info = data.rewards[i];
                GameCommon.LoadImageByItemId(rewardImg, "item", info.itemId, "imagePath", null,
                    ImageSizeType.NativeSizeScale);
                GameCommon.SetItemCountByItemId(rewardCountTxt, info.itemId, info.count);
                // Unlocked: the dark frame marks claimable rewards and the received marker marks
                // claimed ones. Locked: only the locked overlay (huobanGo) shows.
                if (Singleton<UIDoushenReturnMgr>.Instance.GetUnlockState() == (int)EActivityStage.UNLOCK)
                {
                    huobanGo.SetActiveEx(false);
                    heikuangGo.SetActiveEx(data.state == (int)DoushenRewardGetState.NotReceive && !(data.level>Singleton<UIDoushenReturnMgr>.Instance.GetCurrentLevel()));
                    yilingquGo.SetActiveEx(data.state == (int)DoushenRewardGetState.Receive);
                }
                else
                {
                    huobanGo.SetActiveEx(true);
                    heikuangGo.SetActiveEx(false);
                    yilingquGo.SetActiveEx(false);
                }

                // Holding a reward for 0.2 seconds opens the shared tip at the item's position,
                // and releasing hides it again by passing null.
                rewardBtn.AddLongPressListener((mbtn) =>
                {
                    showRewardTip(info, item.transform.position);
                }, 0.2f);
                rewardBtn.AddPointerUpListener((mbtn) =>
                {
                    showRewardTip(null, item.transform.position);
                });
                item.SetActiveEx(true);
            }
        }

        /// <summary>
        /// Undoes showPreviewView's switch when CLOSE_PRE_VIEW is sent.
        /// </summary>
        private void ClosePreView()
        {
            m_ContentRoot_GameObject.SetActiveEx(true);
            m_juanzhou_effect_GameObject.SetActiveEx(false);
        }
        /// <summary>
        /// Called by name every 5 seconds through InvokeRepeating. It advances and wraps
        /// showRewardIndex the same way the manual switch button does.
        /// </summary>
        private void ChangeShowReward()
        {
            showRewardIndex++;
            List<DoushenReturnShowRewardInfo> showRewards = Singleton<UIDoushenReturnMgr>.Instance.GetShowRewards();
            if (showRewardIndex >= showRewards.Count)
            {
                showRewardIndex = 0;
            }
            ShowBigRewardInfo(showRewards[showRewardIndex]);
        }
        /// <summary>
        /// Uses one shared tip panel for every reward. A null info clears the image and hides the
        /// panel. Otherwise it fills icon, count and name and moves the panel to the given world
        /// position.
        /// </summary>
        private void showRewardTip(DoushenReturnRewardInfo info, Vector3 pos)
        {
            
            m_rewardPreView_UIRuntimeComponents.Reset();
            MImage rewardImg = m_rewardPreView_UIRuntimeComponents.CurrentObject() as MImage;
            Text rewardCountTxt = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
            Text rewardNameTxt = m_rewardPreView_UIRuntimeComponents.CurrentObject() as Text;
            
            if(info == null)
            {
                rewardImg.Clear();
                m_rewardPreView_UIRuntimeComponents.gameObject.SetActiveEx(false);
                return;
            }

            
            GameCommon.LoadImageByItemId(rewardImg, "item", info.itemId, "imagePath", null,
                ImageSizeType.NativeSizeScale);
            // The count is shown with an x prefix and the shared long-number formatting.
            rewardCountTxt.text = "x" + GameCommon.ConvertLongNum2DisplayStr(info.count);

            // 奖励名称
            GameCommon.SetTextByItemId(rewardNameTxt, "item", info.itemId, "name");

            m_rewardPreView_UIRuntimeComponents.transform.position = pos;
            m_rewardPreView_UIRuntimeComponents.gameObject.SetActiveEx(true);
        }

        private void getSingleRewardResult()
        {
        }

        /// <summary>
        /// Handler for the claim-all response. It only hides the claim-all button, and the list is
        /// not refreshed here.
        /// </summary>
        private void getAllRewardResult()
        {
            m_getAllRewardBtn_GameObject.SetActive(false);
        }

        /// <summary>
        /// Shows one featured reward in the large display, and does nothing if its itemId is null
        /// or empty. tabId 1 shows the card-table image; tabId 17 loads the item's paintingPath;
        /// any other tab loads the item's image or prefab.
        /// </summary>
        public void ShowBigRewardInfo(DoushenReturnShowRewardInfo info)
        {
            string itemId = info.itemId;
            
            if (!string.IsNullOrEmpty(itemId))
            {
                m_showReward_MImage.transform.localScale = Vector3.one;
                // Stops any repeating effect left from the previous featured reward. It is
                // cancelled again inside the load callback, because async loads can finish in a
                // different order.
                CancelInvoke("LoopPlayEffect");
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out var name, itemId, "name"))
                {
                    m_showRewardName_Text.text = name;
                }
                if (info.tabId == 1)
                {
                    // 牌桌
                    m_showReward_paizhuo_MImage.gameObject.SetActiveEx(true);
                    m_showReward_MImage.gameObject.SetActiveEx(false);
                    m_showReward_MImage.Clear();
                }
                else
                {
                    m_showReward_paizhuo_MImage.gameObject.SetActiveEx(false);
                    m_showReward_MImage.gameObject.SetActiveEx(true);
                    // Removes prefab instances left under the image by an earlier reward before
                    // loading the new one.
                    GameCommon.DestroyAllChild(m_showReward_MImage.transform);
                    // 图片
                    if (info.tabId == 17)
                    {
                        GameCommon.LoadImageByItemId(m_showReward_MImage, "item", itemId, "paintingPath", null,
                            ImageSizeType.NativeSizeScale);
                    }
                    else
                    {
                        GameCommon.LoadImageOrPrefabByItemId("item", itemId, m_showReward_MImage,
                            ImageSizeType.NativeSizeScale, (go) =>
                            {
                                CancelInvoke("LoopPlayEffect");
                                // After the asynchronous load finishes, the prefab gets a fresh
                                // call to ResetOrderArrayAfterInitView.
                                ResetOrderArrayAfterInitView();
                                // 大喇叭往下移动
                                if (info.tabId == 9)
                                {
                                    Vector3 pos = go.transform.localPosition;
                                    go.transform.localPosition =
                                        new Vector3(pos.x, pos.y - 150, pos.z);
                                    CancelInvoke("LoopPlayEffect");
                                    InvokeRepeating("LoopPlayEffect", 2f, 2f);
                                }
                                else
                                {
                                    // 播放spine动画
                                    var skeletonGraphic = go.GetComponentInChildren<SkeletonGraphic>();
                                    // Other prefabs restart their first Spine track's animation on
                                    // track 0, set to loop. Prefabs without a SkeletonGraphic or
                                    // without tracks are left as they are.
                                    if (skeletonGraphic != null && skeletonGraphic.AnimationState.Tracks.Count > 0)
                                    {
                                        var firstTrack = skeletonGraphic.AnimationState.Tracks.Items[0];
                                        skeletonGraphic.AnimationState.SetAnimation(0,firstTrack.Animation, true);
                                    }
                                }
                            });
                    }
                }
            }
        }

        /// <summary>
        /// Hides and then shows the big-reward object on each 2-second tick, so anything that
        /// starts when the object is enabled plays again.
        /// </summary>
        private void LoopPlayEffect()
        {
            m_showReward_MImage.gameObject.SetActiveEx(false);
            m_showReward_MImage.gameObject.SetActiveEx(true);
        }

        /// <summary>
        /// Starts the purchase with the fields of the current unlock product, then logs a click
        /// event with product id, price and subject id. Completion arrives later on BUY_SUCCESS.
        /// </summary>
        private void buyPass()
        {
            CommonProductInfo commonProductInfo = Singleton<UIDoushenReturnMgr>.Instance.GetUnlockProduct();
            MonoSingleton<StoreMgr>.Instance.BuyProduct(commonProductInfo.buy_type, 
                commonProductInfo.id, commonProductInfo.price, 
                commonProductInfo.name, "1", commonProductInfo.appInfo, 
                SKProductType.XYNormal);
            
            string[] str = new string[]
            {
                "name",
                "hall_doushen_shouji",
                "productid",
                Singleton<UIDoushenReturnMgr>.Instance.GetUnlockProduct().id,
                "price",
                Singleton<UIDoushenReturnMgr>.Instance.GetUnlockProduct().price,
                "card1",
                Singleton<UIDoushenReturnMgr>.Instance.GetSubjectId()
            };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "giftChargeClick", str);
        }

        /// <summary>
        /// Handler for BUY_SUCCESS. It shows a tip, asks the manager for fresh data for the current
        /// subject, and logs the success event.
        /// </summary>
        private void buyPassSuccess()
        {
            GameCommon.ShowTips("解锁成功！");
            Singleton<UIDoushenReturnMgr>.Instance.SendReqDoushenInfo(Singleton<UIDoushenReturnMgr>.Instance.GetSubjectId(), "");
            
            string[] str = new string[]
            {
                "name",
                "hall_doushen_shouji",
                "productid",
                Singleton<UIDoushenReturnMgr>.Instance.GetUnlockProduct().id,
                "price",
                Singleton<UIDoushenReturnMgr>.Instance.GetUnlockProduct().price,
                "card1",
                Singleton<UIDoushenReturnMgr>.Instance.GetSubjectId()
            };
            
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "giftChargeSuccess", str);
        }

        private void showRule()
        {
        }

        /// <summary>
        /// Only sends the request. The DOUSHEN_RETURN_REWARD_ALL response is handled in
        /// getAllRewardResult.
        /// </summary>
        private void getAllReward()
        {
            Singleton<UIDoushenReturnMgr>.Instance.SendReqAllReward();
        }

        private void refreshCollectionView()
        {
            Singleton<UICollectionMgr>.Instance.SendReqBaseInfo();
        }

        /// <summary>
        /// Stops the button tween, coroutines and both named invoke loops before asking the UI
        /// manager to close the window, so no timed callback runs on the closing view. It then
        /// sends a red-point update for "collection".
        /// </summary>
        private void CloseView()
        {
            m_buyPass_GameObject.transform.DOKill();
            StopAllCoroutines();
            CancelInvoke("LoopPlayEffect");
            CancelInvoke("ChangeShowReward");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDoushenReturnView>();
            MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("collection");
        }
    }
}
