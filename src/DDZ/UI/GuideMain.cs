/*
 * Shows the new-player guide window with two recommended play-mode cards and sends a tap on either
 * card's start button into the matching hall, popup or quick-start flow. Awake wires the three
 * button handlers first and then runs InitView, which copies the guide data from GuideMgr and
 * loads each card's picture asynchronously: the bundled sprite if there is one, otherwise a URL
 * image. Each card's start button appears once its picture arrives. The StartShowView coroutine
 * waits for both mode1UrlFinish and mode2UrlFinish and then sets urlDownLoadFinish, which the
 * close button checks before it closes the window. OnDisable clears the login reward reference and
 * destroys any timers held in the two TimeEvent fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class GuideMain : UIAniBaseView
    {
        /// <summary>
        /// Start buttons for the left card (stepOne[0]) and the right card (stepOne[1]), plus the
        /// skip button; InitUi assigns these and the component fields below.
        /// </summary>
        public UISoundButton m_start1_UISoundButton;
        public UISoundButton m_start2_UISoundButton;
        public UISoundButton m_Close_UISoundButton;
        public Animator m_Avatar_Animator;
        public RectTransform m_left_yellow_RectTransform;
        public RectTransform m_left_blue_RectTransform;
        public RectTransform m_right_yellow_RectTransform;
        public RectTransform m_right_blue_RectTransform;
        public RectTransform m_mode1_RectTransform;
        public RectTransform m_mode2_RectTransform;
        /// <summary>
        /// The mode2 image comes before the mode1 image here and in InitUi, because InitUi fills
        /// fields in the stored component order.
        /// </summary>
        public URLRawImage m_mode2Url_URLRawImage;
        public URLRawImage m_mode1Url_URLRawImage;
        public GameObject m_tip1_GameObject;
        public Text m_tip_text1_Text;
        public GameObject m_tip2_GameObject;
        public Text m_tip_text2_Text;

        /// <summary>
        /// Assigned from GuideMgr.Instance.guideResult in InitView. The click handlers, InitView
        /// and SetView index stepOne[0] and stepOne[1], so stepOne needs at least two entries.
        /// </summary>
        public NewPlayerGuideResult guideResult;

        /// <summary>
        /// OnDisable destroys these through Timer.DestroyTimer when they are set.
        /// </summary>
        public TimeEvent timeEvent, timeEvent_Voice;
        /// <summary>
        /// Set true by the load callbacks in InitView once a card's picture is in place, whether it
        /// came from a sprite or a URL.
        /// </summary>
        public bool mode1UrlFinish;
        public bool mode2UrlFinish;
        /// <summary>
        /// Set by StartShowView once both card flags are true; the close button ignores taps until
        /// then.
        /// </summary>
        public bool urlDownLoadFinish;
        public int aniState;

        /// <summary>
        /// Runs the base setup and then binds the component fields through InitUi.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        /// <summary>
        /// After Reset, consecutive CurrentObject calls fill the fields, so this order must match
        /// the order in which UIRuntimeComponents stores them. Inserting or moving one line shifts
        /// every later field, and an 'as' cast that no longer matches leaves that field null.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            uIRuntimeComponents.Reset();
            m_start1_UISoundButton = uIRuntimeComponents.CurrentObject() as UISoundButton;
            m_start2_UISoundButton = uIRuntimeComponents.CurrentObject() as UISoundButton;
            m_Close_UISoundButton = uIRuntimeComponents.CurrentObject() as UISoundButton;
            m_Avatar_Animator = uIRuntimeComponents.CurrentObject() as Animator;
            m_left_yellow_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_left_blue_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_right_yellow_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_right_blue_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_mode1_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_mode2_RectTransform = uIRuntimeComponents.CurrentObject() as RectTransform;
            m_mode2Url_URLRawImage = uIRuntimeComponents.CurrentObject() as URLRawImage;
            m_mode1Url_URLRawImage = uIRuntimeComponents.CurrentObject() as URLRawImage;
            m_tip1_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_tip_text1_Text = uIRuntimeComponents.CurrentObject() as Text;
            m_tip2_GameObject = uIRuntimeComponents.CurrentObject() as GameObject;
            m_tip_text2_Text = uIRuntimeComponents.CurrentObject() as Text;
        }

        /// <summary>
        /// Holds the buttons that get the shared OnButtonClick handler; RegisterButton replaces it
        /// with the list object from UIRuntimeComponents.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();

        /// <summary>
        /// Takes the component's own ButtonList rather than a copy, so later Add, Remove and Clear
        /// calls here change that list too. Because every entry is already in the list, the
        /// Contains check in AddButtonListener adds nothing during this loop.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents uIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        /// <summary>
        /// Walks from the end because RemoveButtonListener removes each entry from ButtonList while
        /// the loop runs; a forward loop would skip items. Clear and TrimExcess then empty the
        /// shared list.
        /// </summary>
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Ignores null. Clearing listeners before adding means a repeat call leaves one
        /// OnButtonClick handler instead of two, and the Contains check keeps the list free of
        /// duplicates.
        /// </summary>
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

        /// <summary>
        /// Ignores null; otherwise drops every onClick listener and removes the button from
        /// ButtonList.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// RegisterBtnClickEvent runs before InitView assigns guideResult. This works because the
        /// handlers read guideResult only when a button is clicked.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            RegisterBtnClickEvent();
            InitView();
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
            RegisterEventHandler();
        }

        /// <summary>
        /// Every time the window is hidden, this clears Login.Instance.NewUserGuideReward and
        /// destroys whichever timers are set, before base.OnDisable runs.
        /// </summary>
        protected override void OnDisable()
        {
            UnRegisterEventHandler();
            Login.Instance.NewUserGuideReward = null;
            if (timeEvent != null)
            {
                Timer.DestroyTimer(timeEvent);
            }

            if (timeEvent_Voice != null)
            {
                Timer.DestroyTimer(timeEvent_Voice);
            }
            base.OnDisable();
        }



        protected override void AniFinsh()
        {
            
        }

        /// <summary>
        /// Each handler clears existing listeners first, so calling this again does not stack
        /// handlers. The left and right start handlers share their logic and differ only in which
        /// stepOne entry they read and in their room-check lists.
        /// </summary>
        private void RegisterBtnClickEvent()
        {
            m_start1_UISoundButton.RemoveAllListeners();
            m_start1_UISoundButton.AddListener(() =>
            {
                // Read at click time, so it uses whatever guideResult holds when the button is
                // pressed.
                string playMode = guideResult.stepOne[0].playMode;
                // 新手引导进入新大厅的
                if (string.Equals(guideResult.stepOne[0].skipTo, "thirdHall", StringComparison.OrdinalIgnoreCase))
                {
                    // A "thirdHall" target, compared case-insensitively, goes straight to the
                    // secondary hall and skips every room check below.
                    OpenRoomNewView(playMode);
                }
                else 
                {
                    // A mode that passes any RoomMgr room check opens the start popup only if
                    // stepTwo also has an entry with the same playMode. Otherwise it falls through
                    // to the "bdk" test and then to quick start. For example, a mode that passes
                    // isDLJDRoom but has no stepTwo entry ends in SendMsg_QuickStart.
                    if ((RoomMgr.Instance.isXueLiuRoom(guideResult.stepOne[0].playMode) 
                        || RoomMgr.Instance.isDLJDRoom(guideResult.stepOne[0].roomId)
                        || RoomMgr.Instance.isGanDengYanRoom(guideResult.stepOne[0].roomId)     
                        || RoomMgr.Instance.isGanDengYan_XLRoom(guideResult.stepOne[0].roomId)
                        || RoomMgr.Instance.isBaiHuaRoom(guideResult.stepOne[0].playMode)
                        || RoomMgr.Instance.isDarkCardRoom(guideResult.stepOne[0].roomId)
                        || RoomMgr.Instance.isBxpGuanDanRoom(guideResult.stepOne[0].roomId)
                        || RoomMgr.Instance.isGuanEggRoom(guideResult.stepOne[0].roomId)
                        || RoomMgr.Instance.isSuperGuanEggRoom(guideResult.stepOne[0].roomId))
                        && guideResult.stepTwo.Find(data => data.playMode == (guideResult.stepOne[0].playMode)) != null)
                    {
                        // The popup gets the card's playMode and the fixed enterType "newuser".
                        UIGuideStartPopupView.ViewData viewData = new UIGuideStartPopupView.ViewData();
                        viewData.playMode = playMode;
                        viewData.enterType = "newuser";
                        DDZUIMgr.Instance.OpenWindow<UIGuideStartPopupView>(null, viewData);
                    }
                    else if(playMode.Equals("bdk"))
                    {
                        // "bdk" is matched case-sensitively here, unlike the "thirdHall" test.
                        DDZUIMgr.Instance.OpenWindow<UIGoFastMain>();
                    }
                    else 
                    {
                        LobbyMgr.Instance.isQuickStart = true;
                        TableMsgSender.Instance.SendMsg_QuickStart(guideResult.stepOne[0].roomId, guideResult.stepOne[0].mixId, playMode);   
                    }
                }
                
                // Sent after whichever branch ran. The three buttons log "new_user_btn" with
                // "card1" and "left_btn", "right_btn" or "pass".
                string[] param = new string[] {"card1", "left_btn"};
                GAManager.Instance.track(GAManager.EventType.game, "new_user_btn", param);
                
            }, true, true);

            // Mirrors the left handler for stepOne[1]; its room-check list also includes isWWZRoom
            // and isQiwangwuersanRoom.
            m_start2_UISoundButton.RemoveAllListeners();
            m_start2_UISoundButton.AddListener(() =>
            {
                string playMode = guideResult.stepOne[1].playMode;
                // 新手引导进入新大厅的
                if (string.Equals(guideResult.stepOne[1].skipTo, "thirdHall", StringComparison.OrdinalIgnoreCase))
                {
                    OpenRoomNewView(playMode);
                }
                else
                {
                    if ((RoomMgr.Instance.isXueLiuRoom(guideResult.stepOne[1].playMode) 
                        || RoomMgr.Instance.isDLJDRoom(guideResult.stepOne[1].roomId) 
                        || RoomMgr.Instance.isWWZRoom(guideResult.stepOne[1].roomId) 
                        || RoomMgr.Instance.isSuperGuanEggRoom(guideResult.stepOne[1].roomId) 
                        || RoomMgr.Instance.isGanDengYanRoom(guideResult.stepOne[1].roomId) 
                        || RoomMgr.Instance.isGanDengYan_XLRoom(guideResult.stepOne[1].roomId) 
                        || RoomMgr.Instance.isQiwangwuersanRoom(guideResult.stepOne[1].roomId) 
                        || RoomMgr.Instance.isBaiHuaRoom(guideResult.stepOne[1].playMode)
                        || RoomMgr.Instance.isDarkCardRoom(guideResult.stepOne[1].roomId)
                        || RoomMgr.Instance.isBxpGuanDanRoom(guideResult.stepOne[1].roomId)
                        || RoomMgr.Instance.isGuanEggRoom(guideResult.stepOne[1].roomId)
                        || RoomMgr.Instance.isSuperGuanEggRoom(guideResult.stepOne[1].roomId))
                        && guideResult.stepTwo.Find(data => data.playMode == (guideResult.stepOne[1].playMode)) != null)
                    {
                        UIGuideStartPopupView.ViewData viewData = new UIGuideStartPopupView.ViewData();
                        viewData.playMode = playMode;
                        viewData.enterType = "newuser";
                        DDZUIMgr.Instance.OpenWindow<UIGuideStartPopupView>(null, viewData);
                    }
                    else if(playMode.Equals("bdk"))
                    {
                        DDZUIMgr.Instance.OpenWindow<UIGoFastMain>();
                    }
                    else 
                    {
                        LobbyMgr.Instance.isQuickStart = true;
                        TableMsgSender.Instance.SendMsg_QuickStart(guideResult.stepOne[1].roomId, guideResult.stepOne[1].mixId, playMode);   
                    }
                }
                
                
                
                string[] param = new string[] {"card1", "right_btn"};
                GAManager.Instance.track(GAManager.EventType.game, "new_user_btn", param);
                
            }, true, true);

            m_Close_UISoundButton.RemoveAllListeners();
            m_Close_UISoundButton.AddListener(() =>
            {
				// Taps before both card pictures have loaded do nothing. If either load never
				// finishes, this button can never close the window.
				if (!urlDownLoadFinish) return;
                DDZUIMgr.Instance.CloseWindow<GuideMain>();
                string[] param = new string[] {"card1", "pass"};
                GAManager.Instance.track(GAManager.EventType.game, "new_user_btn", param);
            }, true, false);
        }

        /// <summary>
        /// Selects the session for playMode first. When the user title info needs a refresh, it
        /// only sends the refresh request and returns, so the lobby stays open and this tap does
        /// not open the secondary hall.
        /// </summary>
        public void OpenRoomNewView(string playMode)
        {
            RoomMgr.Instance.IniteSelectedSessionByPlayMode(playMode);
            if (UserData.Instance.userTitleInfo.needRefresh)
            {
                Singleton<UserTitleMgr>.Instance.SendReqUserTitleRewardAndRefresh();
                return;
            }
            DDZUIMgr.Instance.CloseWindow<UILobbyView>();
            SecondaryHallMgr.Instance.OpenSecondaryHall(playMode);
        }

        public void InitView()
        {
            // Hides both start buttons and shrinks the avatar to zero scale, so neither is visible
            // before the pictures are handled.
            m_start1_UISoundButton.gameObject.SetActiveEx(false);
            m_start2_UISoundButton.gameObject.SetActiveEx(false);
            m_Avatar_Animator.enabled = false;
            m_Avatar_Animator.transform.localScale = Vector3.zero;
            guideResult = GuideMgr.Instance.guideResult;

            // Builds the sprite path from the left card's play mode. A non-null result supplies
            // its texture directly; a null result falls back to the pic_289 URL and finishes in
            // fishCallBack. Both paths set mode1UrlFinish, show the start button with buttonText
            // and show the tip only when buttonTip is non-empty.
            string mode1 = "UI/Atlas/guide/lobby/" + guideResult.stepOne[0].playMode;
            ResourceMgr.Instance.LoadAsync(mode1, typeof(Sprite), ob =>
            {
                if (ob != null)
                {
                    Sprite sprite = ob as Sprite;
                    m_mode1Url_URLRawImage.GetComponent<RawImage>().texture = sprite.texture;
                    mode1UrlFinish = true;
                    m_start1_UISoundButton.gameObject.SetActiveEx(true);
                    // The button's label must be a child object named "Text"; Find returns null
                    // otherwise.
                    m_start1_UISoundButton.transform.Find("Text").GetComponent<Text>().text =
                        guideResult.stepOne[0].buttonText;
                    // A null or empty buttonTip hides the tip bubble instead of showing empty
                    // text.
                    if (string.IsNullOrEmpty(guideResult.stepOne[0].buttonTip))
                    {
                        m_tip1_GameObject.SetActiveEx(false);
                    }
                    else
                    {
                        m_tip1_GameObject.SetActiveEx(true);
                        m_tip_text1_Text.text = guideResult.stepOne[0].buttonTip;
                    }
                }
                else
                {
                    // This path completes only when the URL image invokes fishCallBack; until then
                    // mode1UrlFinish stays false.
                    m_mode1Url_URLRawImage.ImgUrl = guideResult.stepOne[0].pic_289;
                    m_mode1Url_URLRawImage.fishCallBack = () =>
                    {
                        mode1UrlFinish = true;
                        m_start1_UISoundButton.gameObject.SetActiveEx(true);
                        m_start1_UISoundButton.transform.Find("Text").GetComponent<Text>().text =
                            guideResult.stepOne[0].buttonText;
                        if (string.IsNullOrEmpty(guideResult.stepOne[0].buttonTip))
                        {
                            m_tip1_GameObject.SetActiveEx(false);
                        }
                        else
                        {
                            m_tip1_GameObject.SetActiveEx(true);
                            m_tip_text1_Text.text = guideResult.stepOne[0].buttonTip;
                        }
                    };

                }
            }, true);
            ;
            // Same flow as the left card, for stepOne[1], the right-side image, button and tip,
            // and mode2UrlFinish.
            string mode2 = "UI/Atlas/guide/lobby/" + guideResult.stepOne[1].playMode;
            ResourceMgr.Instance.LoadAsync(mode2, typeof(Sprite), ob =>
            {
                if (ob != null)
                {
                    Sprite sprite = ob as Sprite;
                    m_mode2Url_URLRawImage.GetComponent<RawImage>().texture = sprite.texture;
                    mode2UrlFinish = true;
                    m_start2_UISoundButton.gameObject.SetActiveEx(true);
                    m_start2_UISoundButton.transform.Find("Text").GetComponent<Text>().text =
                        guideResult.stepOne[1].buttonText;
                    if (string.IsNullOrEmpty(guideResult.stepOne[1].buttonTip))
                    {
                        m_tip2_GameObject.SetActiveEx(false);
                    }
                    else
                    {
                        m_tip2_GameObject.SetActiveEx(true);
                        m_tip_text2_Text.text = guideResult.stepOne[1].buttonTip;
                    }
                }
                else
                {
                    // Fallback for the right card; mode2UrlFinish waits on this fishCallBack.
                    m_mode2Url_URLRawImage.ImgUrl = guideResult.stepOne[1].pic_289;
                    m_mode2Url_URLRawImage.fishCallBack = () =>
                    {
                        m_start2_UISoundButton.gameObject.SetActiveEx(true);
                        mode2UrlFinish = true;
                        m_start2_UISoundButton.transform.Find("Text").GetComponent<Text>().text =
                            guideResult.stepOne[1].buttonText;
                        if (string.IsNullOrEmpty(guideResult.stepOne[1].buttonTip))
                        {
                            m_tip2_GameObject.SetActiveEx(false);
                        }
                        else
                        {
                            m_tip2_GameObject.SetActiveEx(true);
                            m_tip_text2_Text.text = guideResult.stepOne[1].buttonTip;
                        }
                    };
                }
            }, true);
            ;

            // Started after both loads have been requested; the coroutine finishes the view once
            // both flags are true.
            StartCoroutine(StartShowView());

            // Restores the avatar and re-centres both images under their card slots straight away.
            // StartShowView repeats the placement and SetView after the loads finish.
            m_Avatar_Animator.transform.localScale = Vector3.one;

            m_Avatar_Animator.enabled = true;
            m_mode1Url_URLRawImage.transform.SetParent(m_mode1_RectTransform);
            m_mode1Url_URLRawImage.transform.localPosition = Vector3.zero;
            m_mode1Url_URLRawImage.transform.localScale = Vector3.one;
            m_mode2Url_URLRawImage.transform.SetParent(m_mode2_RectTransform);
            m_mode2Url_URLRawImage.transform.localPosition = Vector3.zero;
            m_mode2Url_URLRawImage.transform.localScale = Vector3.one;
           
            SetView();
            // The skip button is hidden only when noSkip equals 1; any other value shows it.
            m_Close_UISoundButton.gameObject.SetActiveEx(!(guideResult.noSkip == 1));
        }

        private IEnumerator StartShowView()
        {
            // WaitWhile checks the condition every frame and resumes only when both flags are
            // true.
            yield return new WaitWhile(() => { return !mode1UrlFinish || !mode2UrlFinish; });
            urlDownLoadFinish = true;
            m_Avatar_Animator.transform.localScale = Vector3.one;
            m_mode1Url_URLRawImage.transform.SetParent(m_mode1_RectTransform);
            m_mode1Url_URLRawImage.transform.localPosition = Vector3.zero;
            m_mode1Url_URLRawImage.transform.localScale = Vector3.one;
            m_mode2Url_URLRawImage.transform.SetParent(m_mode2_RectTransform);
            m_mode2Url_URLRawImage.transform.localPosition = Vector3.zero;
            m_mode2Url_URLRawImage.transform.localScale = Vector3.one;
            SetView();
        }

        /// <summary>
        /// Each side shows the yellow or blue frame that matches its card's color, compared
        /// case-insensitively. For example, stepOne[0].color "Blue" activates left_blue and hides
        /// left_yellow; a color that is neither hides both frames on that side.
        /// </summary>
        public void SetView()
        {
            m_left_yellow_RectTransform.gameObject.SetActiveEx(string.Equals(guideResult.stepOne[0].color, "yellow",
                StringComparison.OrdinalIgnoreCase));
            m_left_blue_RectTransform.gameObject.SetActiveEx(string.Equals(guideResult.stepOne[0].color, "blue",
                StringComparison.OrdinalIgnoreCase));
            m_right_yellow_RectTransform.gameObject.SetActiveEx(string.Equals(guideResult.stepOne[1].color, "yellow",
                StringComparison.OrdinalIgnoreCase));
            m_right_blue_RectTransform.gameObject.SetActiveEx(string.Equals(guideResult.stepOne[1].color, "blue",
                StringComparison.OrdinalIgnoreCase));
            
        }
    }
}
