/*
 * Drives the lucky hunt main window. It binds its widgets from the UIRuntimeComponents list and
 * routes every button through one click handler keyed by event id. While enabled, it listens for
 * lucky hunt events. On enable it asks UILuckyHuntMgr for guide state and info; when
 * LUCKYHUNT_INFO_RES arrives, UpdateInfo redraws the three boxes and the header, then a coroutine
 * flies one key to each box whose key count grew. showSecondGuide is set when the first guide ends
 * and cleared when the reward tip guide ends; while it is set, clicks are blocked. Key flight
 * tweens are collected so OnDestroy can kill them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class UILuckyHuntView : UIBaseView
    {
        public Text m_openTimeTxt_Text;
        public Image m_vipImg_Image;
        public Text m_detailTxt_Text;
        public GameObject m_boxReward_GameObject;
        public RectTransform m_posWood_RectTransform;
        public RectTransform m_posSilver_RectTransform;
        public RectTransform m_posGold_RectTransform;
        public GameObject m_boxRewardItem_GameObject;
        public Text m_boxRewardTitle_Text;
        public RectTransform m_boxRewardContent_RectTransform;
        public ScrollRect m_rewardScrollview_ScrollRect;
        public Transform m_Treal_Jinxiang_Transform;
        public Transform m_yaoshi_bao_Transform;
        public LuckyHuntBoxItem m_box_golden_LuckyHuntBoxItem;
        public LuckyHuntBoxItem m_box_silver_LuckyHuntBoxItem;
        public LuckyHuntBoxItem m_box_wood_LuckyHuntBoxItem;
        public GameObject m_openTimeBg_GameObject;
        public GameObject m_LyckyHuntGuideComment_GameObject;

        /// <summary>
        /// RegisterButton replaces this with the list held by UIRuntimeComponents, so later adds
        /// and removes change that shared list as well.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Every key flight sequence is added here so OnDestroy can kill any that are still
        /// running.
        /// </summary>
        private List<Sequence> seqList = new List<Sequence>();
        
        /// <summary>
        /// True from EndFirstGuide until EndRewardTipGuide; it blocks OnButtonClick and lets
        /// CheckShowKeyAni start the reward tip guide.
        /// </summary>
        public bool showSecondGuide;
        
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            // After Reset, each CurrentObject call takes the next entry, so the assignments below
            // must keep the component list's order; a reordered line binds the wrong widget, or
            // null through the as cast when the type differs.
            UIRuntimeComponents _c = gameObject.GetComponent<UIRuntimeComponents>();
            _c.Reset();

            m_openTimeTxt_Text = _c.CurrentObject() as Text;
            m_vipImg_Image = _c.CurrentObject() as Image;
            m_detailTxt_Text = _c.CurrentObject() as Text;
            m_boxReward_GameObject = _c.CurrentObject() as GameObject;
            m_posWood_RectTransform = _c.CurrentObject() as RectTransform;
            m_posSilver_RectTransform = _c.CurrentObject() as RectTransform;
            m_posGold_RectTransform = _c.CurrentObject() as RectTransform;
            m_boxRewardItem_GameObject = _c.CurrentObject() as GameObject;
            m_boxRewardTitle_Text = _c.CurrentObject() as Text;
            m_boxRewardContent_RectTransform = _c.CurrentObject() as RectTransform;
            m_rewardScrollview_ScrollRect = _c.CurrentObject() as ScrollRect;
            m_Treal_Jinxiang_Transform = _c.CurrentObject() as Transform;
            m_yaoshi_bao_Transform = _c.CurrentObject() as Transform;
            m_box_golden_LuckyHuntBoxItem = _c.CurrentObject() as LuckyHuntBoxItem;
            m_box_silver_LuckyHuntBoxItem = _c.CurrentObject() as LuckyHuntBoxItem;
            m_box_wood_LuckyHuntBoxItem = _c.CurrentObject() as LuckyHuntBoxItem;
            m_openTimeBg_GameObject = _c.CurrentObject() as GameObject;
            m_LyckyHuntGuideComment_GameObject = _c.CurrentObject() as GameObject;
        }

        /// <summary>
        /// Values match the eventID stored on each MButton; mask and keyCollect have no branch in
        /// OnButtonClick, so clicking them does nothing here.
        /// </summary>
        private enum MButtonEventID
        {
            guideMask=1,
            mask=2,
            _closeBtn=3,
            _ruleBtn=4,
            _detailBtn=5,
            rewardMask=6,
            keyCollect = 7,
        }

        private void RegisterButton()
        {
            UIRuntimeComponents _c = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = _c.ButtonList;
            // ButtonList is now the component's own list, so AddButtonListener finds each button
            // already present and only rewires its listener.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            // Clearing also empties the list inside UIRuntimeComponents, because RegisterButton
            // took that list by reference.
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

                // Old handlers are dropped first, so a button registered twice still calls
                // OnButtonClick only once.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                // Removing during UnRegisterButton's backward walk is fine, because only indices
                // already visited shift.
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // InitView binds the box types before buttons are wired and before OnEnable requests
            // info, so the boxes know their type when data arrives.
            InitView();
            RegisterButton();
            
            // Reports entering this page; OnDestroy sends the matching report with "hall".
            EventCenter.Instance.SendEvent(EventID.UTV2DayReport,
                "hall_xingyunjinku");
        }
        
        public void RegisterEventHandler()
        {
            // Handlers exist only while enabled, so events raised while the window is hidden are
            // missed; SetView in OnEnable requests info again to catch up.
            EventCenter.Instance.Register(UIEventID.LUCKYHUNT_INFO_RES, UpdateInfo);
            EventCenter.Instance.Register(UIEventID.LUCKYHUNT_SHOW_REWARD_TIP, ShowRewardTip);
            EventCenter.Instance.Register(UIEventID.LUCKYHUNT_GUIDE_REWARD, ShowGuide);
            EventCenter.Instance.Register(UIEventID.LUCKYHUNT_END_FIRST_GUIDE, EndFirstGuide);
            EventCenter.Instance.Register(UIEventID.LUCKYHUNT_END_REWARD_TIP_GUIDE, EndRewardTipGuide);
            
            EventCenter.Instance.Register(UIEventID.LUCKYHUNT_CALL_SHOW_GUIDE, ShowGuideReward);
            EventCenter.Instance.Register(UIEventID.LUCKYHUNT_BOX_TO_REWARD_BY_GUIDE, GoToRewardBoxByGuide);
        }

        public void UnRegisterEventHandler()
        { 
            EventCenter.Instance.Unregister(UIEventID.LUCKYHUNT_INFO_RES, UpdateInfo);
            EventCenter.Instance.Unregister(UIEventID.LUCKYHUNT_SHOW_REWARD_TIP, ShowRewardTip);
            EventCenter.Instance.Unregister(UIEventID.LUCKYHUNT_GUIDE_REWARD, ShowGuide);
            EventCenter.Instance.Unregister(UIEventID.LUCKYHUNT_END_FIRST_GUIDE, EndFirstGuide);
            EventCenter.Instance.Unregister(UIEventID.LUCKYHUNT_END_REWARD_TIP_GUIDE, EndRewardTipGuide);
            
            EventCenter.Instance.Unregister(UIEventID.LUCKYHUNT_CALL_SHOW_GUIDE, ShowGuideReward);
            EventCenter.Instance.Unregister(UIEventID.LUCKYHUNT_BOX_TO_REWARD_BY_GUIDE, GoToRewardBoxByGuide);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        protected override void OnDestroy()
        {
            EventCenter.Instance.SendEvent(EventID.UTV2DayReport,
                "hall");
            base.OnDestroy();
            
            foreach (var seq in seqList)
            {
                // Stops unfinished key flights so their callbacks never touch this view after it
                // is destroyed.
                seq.Kill();
            }
            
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
            // Wood is keyed as copper here, the same key UpdateBoxInfo, ShowKeyAni and
            // ShowRewardTip use for that box.
            m_box_wood_LuckyHuntBoxItem.InitData("copper");
            m_box_silver_LuckyHuntBoxItem.InitData("silver");
            m_box_golden_LuckyHuntBoxItem.InitData("gold");
            m_openTimeTxt_Text.text = "";

            // Starts with the second guide off; only EndFirstGuide turns it on.
            showSecondGuide = false;
        }

        public void SetView()
        {
            //强制完成引导后发送(重置新手引导)
            MonoSingleton<UILuckyHuntMgr>.Instance.SendMsgGuide();

            // UpdateInfo redraws from UILuckyHuntMgr.luckyHuntInfo once LUCKYHUNT_INFO_RES is
            // raised.
            MonoSingleton<UILuckyHuntMgr>.Instance.SendMsgGetInfo(1);
        }

        //按钮点击事件回调
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            // Repeat clicks reported by HasBeenClicked are ignored before any event id is checked.
            if (mButton.HasBeenClicked())
            {
                return;
            }

            int _eventId = mButton.eventID;

            // guideMask advances the guide even while showSecondGuide is set, because it is
            // checked before the block below; it has no other action.
            if (_eventId == (int) MButtonEventID.guideMask)
            {
                EventCenter.Instance.SendEvent(UIEventID.LUCKYHUNT_CHANGE_CUR_GUIDE);
            }
            
            // While the second guide runs, every other id stops here.
            if (showSecondGuide)
            {
                GameCommon.ColorDebug("tester say 正在新手引导，不能点击按钮");
                return;
            }

            // Tracks the click, then opens the shared rule window with title and content from the
            // luckyHunt rule config. A missing field keeps its CommonRuleViewData default, and a
            // missing config entry opens nothing.
            if (_eventId == (int)MButtonEventID._ruleBtn)
            {
                // JDC上报
                string[] _param = new string[]
                {
                    "card1",
                    "rule",
                };
                MonoSingleton<EvmeTia.GAManager>.Instance
                    .track(EvmeTia.GAManager.EventType.game, "lucky_hunt_main", _param);
                
                BaseConfigItem _conf;
                if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("rule", out _conf, "luckyHunt") == true)
                {
                    CommonRuleViewData _data = new CommonRuleViewData();
                    string title;
                    if (_conf.TryGetString(out title, new[] {"title"}) == true)
                    {
                        _data.title = title;
                    }
                    string content;
                    if (_conf.TryGetString(out content, new[] {"content"}) == true)
                    {
                        _data.content = content;
                    }
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICommonRule>(null, _data);
                }
                return;
            }

            if (_eventId == (int)MButtonEventID._detailBtn)
            {
                // JDC上报
                string[] _param = new string[]
                {
                    "card1",
                    "vip_multi",
                };
                MonoSingleton<EvmeTia.GAManager>.Instance
                    .track(EvmeTia.GAManager.EventType.game, "lucky_hunt_main", _param);
                
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILuckyHuntVipDetailView>(null, null);
                return;
            }

            if (_eventId == (int) MButtonEventID._closeBtn)
            {
                CloseView();
                return;
            }
            
            // rewardMask hides the box reward popup that ShowRewardTip opened.
            if (_eventId == (int) MButtonEventID.rewardMask)
            {
                CloseRewardTip();
                return;
            }
        }

        public void CloseView()
        {
            // Acts only while this window is active, and asks for the bag item list before
            // closing.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILuckyHuntView>())
            {
                MonoSingleton<BagMgr>.Instance.SendItemListWithTabsReqMsg();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UILuckyHuntView>();
            }
        }

        public void UpdateInfo()
        {
            GameCommon.ColorDebug("tester say updateInfo");
            UpdateBoxInfo();
            UpdateMainInfo();
            
            // Runs as a coroutine so key flights can be spaced 0.5 seconds apart after the boxes
            // and header are redrawn.
            StartCoroutine(CheckShowKeyAni());
        }

        public IEnumerator CheckShowKeyAni()
        {
            //3个钥匙飞时间间隔0.5秒
            LuckyHuntInfo _info = MonoSingleton<UILuckyHuntMgr>.Instance.luckyHuntInfo;
            if (_info == null)
            {
                yield break;
            }

            // Example: entries with changes 1, 0 and 2 give two flights, each followed by a 0.5
            // second wait, in the dictionary's enumeration order; zero or negative changes are
            // skipped.
            foreach (var item in _info.keyNumChanged)
            {
                if (item.Value > 0)
                {
                    ShowKeyAni(item.Key);
                    yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
                }
            }

            // The guide is chosen after all flights have started; any positive change picks the
            // reward tip guide, and none picks the no-reward guide.
            if (MonoSingleton<UILuckyHuntMgr>.Instance.showGuide && showSecondGuide)
            {
                int num = 0;
                foreach (var item in _info.keyNumChanged)
                {
                    if (item.Value > 0)
                    {
                        num++;
                    }
                }

                if (num > 0)
                {
                    ShowRewardTipGuide();
                }
                else
                {
                    ShowNoRewardTipGuide();
                }
            }
        }
        
        public void ShowKeyAni(string type)
        {
            //找到动画对应位置进行飞的动作
            LuckyHuntBoxItem _curLuckyHuntBox = m_box_wood_LuckyHuntBoxItem;
            // Defaults to the wood box, so a type matching none of the three names animates on the
            // wood box.
            string boxType = "copper";
            if (type.Equals(UILuckyHuntMgr.GOLDEN_BOX_NAME))
            {
                _curLuckyHuntBox = m_box_golden_LuckyHuntBoxItem;
                boxType = "gold";
            }else if (type.Equals(UILuckyHuntMgr.SILVER_BOX_NAME))
            {
                _curLuckyHuntBox = m_box_silver_LuckyHuntBoxItem;
                boxType = "silver";
            }else if (type.Equals(UILuckyHuntMgr.WOOD_BOX_NAME))
            {
                _curLuckyHuntBox = m_box_wood_LuckyHuntBoxItem;
                boxType = "copper";
            }

            m_Treal_Jinxiang_Transform.position = _curLuckyHuntBox.m_keyStartPos_RectTransform.position;

            m_Treal_Jinxiang_Transform.gameObject.SetActiveEx(true);
            
            // Builds a path through the box's start, control and end points, with 10 as the step
            // count; DOPath then follows it linearly over 0.3 seconds.
            Vector3[] path = GameCommon.Bezier2Path(_curLuckyHuntBox.m_keyStartPos_RectTransform.position, _curLuckyHuntBox.m_keyContrPos_RectTransform.position, _curLuckyHuntBox.m_keyEndPos_RectTransform.position, 10);

            Sequence seq = DOTween.Sequence();
            seqList.Add(seq);
            
            seq.Append(m_Treal_Jinxiang_Transform.DOPath(path, 0.3f, PathType.Linear));
            
            // On arrival the flying key hides and the burst shows at the end point for 0.2
            // seconds, so the key count changes only after the key lands.
            seq.AppendCallback(() => {
                m_yaoshi_bao_Transform.gameObject.SetActiveEx(true);
                m_yaoshi_bao_Transform.position = _curLuckyHuntBox.m_keyEndPos_RectTransform.position;
                
                m_Treal_Jinxiang_Transform.gameObject.SetActiveEx(false);
                
            });
            seq.AppendInterval(0.2f);
            seq.AppendCallback(()=> {
                m_yaoshi_bao_Transform.gameObject.SetActiveEx(false);

                // Shows the box's current keyNum from the manager, not the change, so the label
                // ends on the total.
                _curLuckyHuntBox.UpdateKeyCount(MonoSingleton<UILuckyHuntMgr>.Instance.GetBoxInfo(boxType).keyNum);
            });
        }

        public void UpdateMainInfo()
        {
            LuckyHuntInfo _info = MonoSingleton<UILuckyHuntMgr>.Instance.luckyHuntInfo;

            // With no info, the header is blanked and the timer background hidden.
            if (_info == null)
            {
                m_openTimeBg_GameObject.SetActiveEx(false);
                m_openTimeTxt_Text.text = "";
                m_detailTxt_Text.text = "";
                return;
            }

            string txt = "距离寻找真宝箱还有:" + MonoSingleton<UILuckyHuntMgr>.Instance.GetTimeFormat(_info.openWaitSeconds);
            // canOpen 1 clears the countdown. The background shows only for canOpen 0, so any
            // other value shows the text without its background.
            if (MonoSingleton<UILuckyHuntMgr>.Instance.luckyHuntInfo.canOpen == 1)
            {
                txt = "";
            }
            m_openTimeTxt_Text.text = txt;
            
            m_openTimeBg_GameObject.SetActiveEx(MonoSingleton<UILuckyHuntMgr>.Instance.luckyHuntInfo.canOpen == 0);

            // Example: vipLevel 3 loads UI/Atlas/privilege/vip_3.png.
            GameCommon.LoadImage(m_vipImg_Image, string.Format("UI/Atlas/privilege/vip_{0}.png",_info.vipLevel));
            m_detailTxt_Text.text = string.Format("特权加赠<color=#FAEC5D>{0}%</color>", _info.vipAdditionalPoint);
        }

        public void UpdateBoxInfo()
        {
            // The boxes keep their previous display until info has arrived.
            if (MonoSingleton<UILuckyHuntMgr>.Instance.luckyHuntInfo == null)
            {
                return;
            }
            m_box_wood_LuckyHuntBoxItem.UpdateOneBoxInfo("copper");
            m_box_golden_LuckyHuntBoxItem.UpdateOneBoxInfo("gold");
            m_box_silver_LuckyHuntBoxItem.UpdateOneBoxInfo("silver");
        }

        public void ShowRewardTip(string boxType)
        {
            LuckyHuntBoxInfo _boxInfo = MonoSingleton<UILuckyHuntMgr>.Instance.GetBoxInfo(boxType);
            // GetBoxInfo returning null leaves the popup closed.
            if (_boxInfo == null)
            {
                return;
            }

            m_boxReward_GameObject.SetActiveEx(true);
            
            // A type other than copper, silver or gold keeps this zero position and gets an empty
            // title below.
            Vector3 pos = Vector3.zero;
            if (boxType == "copper")
            {
                pos = m_posWood_RectTransform.position;
            }else if (boxType == "silver")
            {
                pos = m_posSilver_RectTransform.position;
            }else if (boxType == "gold")
            {
                pos = m_posGold_RectTransform.position;
            }

            m_boxReward_GameObject.transform.position = pos;

            // Scrolls the list back to the top each time the popup opens.
            m_rewardScrollview_ScrollRect.normalizedPosition = new Vector2(0, 1);

            string title = "";
            if (boxType == "gold")
            {
                title = "<color=#FFFF29>金宝箱</color>奖励详情";
            }else if (boxType == "silver")
            {
                title = "<color=#FFFF29>银宝箱</color>奖励详情";
            }else if (boxType == "copper")
            {
                title = "<color=#FFFF29>木宝箱</color>奖励详情";
            }
            m_boxRewardTitle_Text.text = title;
            
            //清空
            for (int i = 0; i < m_boxRewardContent_RectTransform.childCount; i--, i++)
            {
                // The two loop steps cancel, so i stays 0; DestroyImmediate removes child 0 at
                // once, childCount drops, and the loop ends when the content is empty.
                GameObject.DestroyImmediate(m_boxRewardContent_RectTransform.GetChild(i).gameObject);
            }

            // Optional rewards go first with their marker shown, then the fixed box rewards, which
            // sets the list order.
            for (int i = 0; i < _boxInfo.optionalReward.Count; i++)
            {
                InitOneBoxRewardItem(_boxInfo.optionalReward[i], boxType, true);
            }
            
            for (int i = 0; i < _boxInfo.boxReward.Count; i++)
            {
                InitOneBoxRewardItem(_boxInfo.boxReward[i], boxType);
            }
        }

        public void InitOneBoxRewardItem(LuckyHuntBoxReward reward, string boxType, bool isOpt = false, bool isAdd = false)
        {
            // Each call adds a new row under the content, which ShowRewardTip empties first.
            GameObject _obj = GameObject.Instantiate(m_boxRewardItem_GameObject, m_boxRewardContent_RectTransform);
            _obj.SetActiveEx(true);
            // Fields are read in the row prefab's component order, the same cursor pattern as
            // InitUi.
            UIRuntimeComponents _c = _obj.GetComponent<UIRuntimeComponents>();
            _c.Reset();
            Image _boxIcon_Image = _c.CurrentObject() as Image;
            Text _count_Text = _c.CurrentObject() as Text;
            Text _name_Text = _c.CurrentObject() as Text;
            Image _icon_Image = _c.CurrentObject() as Image;
            Outline _outline = _c.CurrentObject() as Outline;
            GameObject _optional = _c.CurrentObject() as GameObject;
            GameObject _add = _c.CurrentObject() as GameObject;
            
            // Example: boxType silver loads UI/Atlas/luckyHunt/main/icon_f_tips_silver.png.
            GameCommon.LoadImage(_boxIcon_Image, "UI/Atlas/luckyHunt/main/icon_f_tips_" + boxType + ".png");
            GameCommon.LoadImageByItemId(_icon_Image, "item", reward.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
            GameCommon.SetTextByItemId(_name_Text, "item", reward.itemId, "name");
            _count_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(reward.count);

            _optional.SetActiveEx(isOpt);
            _add.SetActiveEx(isAdd);
            
            // Name and outline colours depend on the box type; any other type keeps the prefab's
            // colours.
            if (boxType == "gold")
            {
                _name_Text.color = new Color(230/255.0F,173/255.0F,45/255.0F);
                _outline.effectColor = new Color(212/255.0F,104/255.0F,38/255.0F);
            }else if (boxType == "silver")
            {
                _name_Text.color = new Color(130/255.0F,201/255.0F,254/255.0F);
                _outline.effectColor = new Color(44/255.0F,64/255.0F,129/255.0F);
            }else if (boxType == "copper")
            {
                _name_Text.color = new Color(209/255.0F,137/255.0F,116/255.0F);
                _outline.effectColor = new Color(149/255.0F,66/255.0F,42/255.0F);
            }
        }

        public void CloseRewardTip()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILuckyHuntView>())
            {
                m_boxReward_GameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// This and the next two methods show the shared guide overlay, then start one of its guide
        /// steps.
        /// </summary>
        public void ShowGuide()
        {
            m_LyckyHuntGuideComment_GameObject.SetActiveEx(true);
            m_LyckyHuntGuideComment_GameObject.GetComponent<UILuckyHuntGuideComment>().StartNewUserGuide();
        }

        public void ShowRewardTipGuide()
        {
            m_LyckyHuntGuideComment_GameObject.SetActiveEx(true);
            m_LyckyHuntGuideComment_GameObject.GetComponent<UILuckyHuntGuideComment>().StartRewardTipGuide();
        }
        
        public void ShowNoRewardTipGuide()
        {
            m_LyckyHuntGuideComment_GameObject.SetActiveEx(true);
            m_LyckyHuntGuideComment_GameObject.GetComponent<UILuckyHuntGuideComment>().StartNoRewardTipGuide();
        }

        public void EndGuide()
        {
            
        }

        /// <summary>
        /// Setting showSecondGuide before asking for the guide reward means the next
        /// CheckShowKeyAni run can start the reward tip guide; until then clicks stay blocked.
        /// </summary>
        public void EndFirstGuide()
        {
            showSecondGuide = true;
            MonoSingleton<UILuckyHuntMgr>.Instance.SendMsgGuideReward();
            m_LyckyHuntGuideComment_GameObject.SetActiveEx(false);
        }

        public void EndRewardTipGuide()
        {
            // Unblocks buttons and raises LUCKYHUNT_SWITCH_GUIDE with argument 1.
            showSecondGuide = false;
            EventCenter.Instance.SendEvent(UIEventID.LUCKYHUNT_SWITCH_GUIDE, 1);
            m_LyckyHuntGuideComment_GameObject.SetActiveEx(false);
        }

        public void ShowGuideReward()
        {
            GameCommon.ColorDebug("tester say guide 完成引导奖励");
            // Sends the luckyHunt red point and requests info again, which leads through
            // UpdateInfo to fresh boxes and key flights.
            MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("luckyHunt");
            MonoSingleton<UILuckyHuntMgr>.Instance.SendMsgGetInfo(1);
        }

        public void GoToRewardBoxByGuide()
        {
            // Sets the manager's current box type to gold before opening the reward view.
            MonoSingleton<UILuckyHuntMgr>.Instance.curOpenBoxType = "gold";
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UILuckyHuntRewardView>(null, null);
        }
    }
}
