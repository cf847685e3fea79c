/*
 * Builds a two-tab chat picker (voice lines and emojis), fills it from ChatMgr data and turns a
 * button click into a chat request. initView caches child objects into one ChatUiData entry per
 * ChatType. OnEnable hides the content, subscribes to events and asks ChatMgr for chat-box data.
 * When OnChatBoxResultNtf arrives, InitChat rebuilds every type's buttons, shows the content and
 * selects a tab. Classify tabs filter the chat buttons through ChangeClassify, and RefreshExpire
 * and SetRectPanel show an expiry bar for the selected classify tab and resize the button area
 * around it.
 */
using DDZ;
using DDZ.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class ChatPanelView : DDZ.UI.UIAniBaseView
    {
        /// <summary>
        /// Every path below is fixed; a missing child makes Find return null and the following
        /// member access throws. All lookups must finish before RegisterBtn, which wires listeners
        /// onto the cached buttons.
        /// </summary>
        public override void initView()
        {
            base.initView();
            this.contentTrans = base.transform.Find("Content");
            this.contentTrans.gameObject.AddComponent<UIResizeNormal>();

            //Voice
            var voiceData = _dataDict[ChatType.Voice] = new ChatUiData();
            // Each ChatUiData entry holds what the shared builder methods need: the button prefab,
            // the parent to spawn under, the component type to add, the click callback and the
            // classify-tab parent.
            var voiceTrans = this.contentTrans.Find("voice");
            this.voiceScrollRect = voiceTrans.Find("voices").GetComponent<ScrollRect>();
            voiceData._chatBtnPre = voiceTrans.Find("ChatPre").gameObject;
            voiceData._chatBtnParent = voiceTrans.Find("voices/Viewport/Content");
            var viewportRTrans = voiceTrans.Find("voices/Viewport").GetComponent<RectTransform>();
            // offsetMin raises the viewport's bottom edge by 10 and offsetMax pushes its right
            // edge out by 25, which changes the visible scroll area.
            viewportRTrans.offsetMin = new Vector2(0, 10);
            viewportRTrans.offsetMax = new Vector2(25, 0);
            voiceData._chatBtnParent.GetComponent<VerticalLayoutGroup>().padding = new RectOffset(0, 0, 0, 10);
            // CreateChatBtn adds this type with AddComponent and casts it to IChatBtn.
            // ChangeClassify also casts voice buttons to VoiceBtn, so this must stay VoiceBtn.
            voiceData._chatBtnType = typeof(VoiceBtn);
            voiceData._chatClassifyBtnParent = voiceTrans.Find("tabs/Viewport/Content");
            voiceData._clickCall = OnClickChatVoiceBtn;

            // This rect is what SetRectPanel resizes when the expiry bar appears or disappears.
            voiceData._panelRect = voiceTrans.Find("voices") as RectTransform;
            // OnClickChangePanelBtn finds the classify tab whose _selfType equals this value, so
            // the first selection lands on the "all" tab.
            voiceData._curClassifyType = "all";

            //Emoji
            var emojiData = _dataDict[ChatType.Emoji] = new ChatUiData();
            // Same layout as the voice entry, minus the scroll-rect and viewport adjustments.
            var emojiTrans = contentTrans.Find("emoji");
            emojiData._chatBtnPre = emojiTrans.Find("emojiPre").gameObject;
            emojiData._chatBtnParent = emojiTrans.Find("emojis/Viewport/Content");
            emojiData._chatBtnType = typeof(EmojiBtn);
            emojiData._chatClassifyBtnParent = emojiTrans.Find("tabs/Viewport/Content");
            emojiData._clickCall = OnClickChatEmojiBtn;

            emojiData._panelRect = emojiTrans.Find("emojis") as RectTransform;
            emojiData._curClassifyType = "all";

            // The Button on this view's own root closes the window when clicked (see RegisterBtn).
            _selfBtn = GetComponent<Button>();
            _chatClassifyBtnPre = contentTrans.Find("tabPre").gameObject;
            _voiceBtn = contentTrans.Find("tabs/voiceBtn").GetComponent<Button>();
            _emojiBtn = contentTrans.Find("tabs/emojiBtn").GetComponent<Button>();
            _voiceSelectObj = _voiceBtn.transform.Find("selected").gameObject;
            _voiceUnselectObj = _voiceBtn.transform.Find("unselected").gameObject;
            _emojiSelectObj = _emojiBtn.transform.Find("selected").gameObject;
            _emojiUnselectObj = _emojiBtn.transform.Find("unselected").gameObject;
            _voicePanel = contentTrans.Find("voice").gameObject;
            _emojiPanel = contentTrans.Find("emoji").gameObject;

            _expireObj = contentTrans.Find("expire").gameObject;
            _expireGetObj = contentTrans.Find("expire/get").gameObject;
            _expireTimeObj = contentTrans.Find("expire/time").gameObject;
            _expireGetText = contentTrans.Find("expire/get/Text").GetComponent<Text>();
            _expireTimeText = contentTrans.Find("expire/time/Text").GetComponent<Text>();
            _expireBtn = contentTrans.Find("expire/get").GetComponent<Button>();

            RegisterBtn();
        }

        private void OnEnable()
        {
            // InitChat only rebuilds while the content is hidden, so hiding it here makes every
            // re-enable rebuild the buttons from fresh data.
            contentTrans.gameObject.SetActiveEx(false);
            // Listeners are registered before the request is sent, so a result raised in response
            // to SendChatBoxMsg reaches InitChat.
            RegisterListener();
            MonoSingleton<ChatMgr>.Instance.SendChatBoxMsg();
        }

        private void OnDisable()
        {
            // Unsubscribing here means a disabled panel no longer rebuilds or changes its send
            // flag on later notifications.
            UnRegisterListener();
        }

        private void RegisterListener()
        {
            EventCenter.Instance.Register(EventId.DDZEvents.OnChatBoxResultNtf, InitChat);
            EventCenter.Instance.Register(EventId.DDZEvents.OnChatResultNtf, ChangeSendReqState);
        }

        private void UnRegisterListener()
        {
            EventCenter.Instance.Unregister(EventId.DDZEvents.OnChatBoxResultNtf, InitChat);
            EventCenter.Instance.Unregister(EventId.DDZEvents.OnChatResultNtf, ChangeSendReqState);
        }

        private void ChangeSendReqState()
        {
            // Runs on each OnChatResultNtf.
            _isSendReq = false;
        }

        void RegisterBtn()
        {
            _voiceBtn.onClick.AddListener(() =>
            {
                OnClickChangePanelBtn(ChatType.Voice);
            });

            _emojiBtn.onClick.AddListener(() =>
            {
                OnClickChangePanelBtn(ChatType.Emoji);
            });

            // The click on the root button and the expiry "get" button are wired here once, from
            // initView.
            _selfBtn.onClick.AddListener(CloseUi);
            _expireBtn.onClick.AddListener(OnClickExpireBtn);
        }

        private void CloseUi()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ChatPanelView>(true, null);
        }

        private void InitChat()
        {
            // Once the content is visible, repeated OnChatBoxResultNtf events are ignored until
            // OnDisable and OnEnable hide it again.
            if (contentTrans.gameObject.activeSelf) return;
            // InitChatBtn makes the content visible, so the guard above stops further rebuilds
            // after this loop.
            foreach (ChatType type in _dataDict.Keys)
            {
                InitChatBtn(type);
            }

            // After the first show, the last shown tab is restored. The false argument keeps the
            // classify tab's OnSelect from playing a sound.
            if (!_isFirstShow)
            {
                OnClickChangePanelBtn(_curChatType, false);
            }
            else
            {
                // On the first show the voice tab is opened.
                OnClickChangePanelBtn(ChatType.Voice, false);
            }
            _isFirstShow = false;
        }

        void InitChatBtn(ChatType type)
        {
            var uiData = _dataDict[type];
            var tabs = MonoSingleton<ChatMgr>.Instance.GetTabList(type);
            // When ChatMgr has no tabs for this type, its old buttons stay and the content is not
            // switched on by this call.
            if (tabs == null) return;

            // Old instances and lists are cleared before rebuilding; otherwise each rebuild would
            // add a duplicate set of buttons and tabs.
            ClearPre(uiData._chatBtnParent);
            ClearPre(uiData._chatClassifyBtnParent);
            _dataDict[type]._ChatClassifyBtnList.Clear();
            _dataDict[type]._chatBtnDict.Clear();

            // Each tab entry produces both its chat buttons and its classify tab. The "all" entry
            // gets only a classify tab, because CreateChatBtn returns early for it.
            foreach (var item in tabs)
            {
                CreateChatBtn(type, uiData, item);
                CreateChatClassifyBtn(type, item, uiData);
            }
            this.contentTrans.gameObject.SetActiveEx(true);
        }

        private void CreateChatBtn(ChatType type, ChatUiData uiData, TabListData data)
        {
            // "all" only filters the other tabs' buttons in ChangeClassify, so it owns no buttons
            // here.
            if (data.chatType == "all") return;
            var chatBtnInfos = MonoSingleton<ChatMgr>.Instance.GetChatInfo(type, data.chatType);
            if (chatBtnInfos == null) return;

            //个性类型需要解锁的在前
            if (string.Equals(data.chatType, "partner"))
            {
                // Stable split that moves unlocked entries ahead of locked ones and keeps the
                // order inside each group. For example, [A locked, B unlocked, C locked, D
                // unlocked] becomes [B, D, A, C].
                List<ChatInfo> unlockList = new List<ChatInfo>();
                List<ChatInfo> lockList = new List<ChatInfo>();

                for (int i = 0; i < chatBtnInfos.Count; i++)
                {
                    if (chatBtnInfos[i].unlock)
                    {
                        unlockList.Add(chatBtnInfos[i]);
                    }
                    else
                    {
                        lockList.Add(chatBtnInfos[i]);
                    }
                }

                unlockList.AddRange(lockList);
                chatBtnInfos = unlockList;
            }

            // Buttons are grouped in _chatBtnDict under the tab's chatType. ChangeClassify
            // compares that key with the selected classify type to decide visibility.
            foreach (var info in chatBtnInfos)
            {
                // The component is added at runtime on each new instance, and Show is what gives
                // it its data and click callback.
                var chatBtn = UnityEngine.Object.Instantiate(uiData._chatBtnPre, uiData._chatBtnParent).AddComponent(uiData._chatBtnType) as IChatBtn;
                List<IChatBtn> list;
                if (!uiData._chatBtnDict.TryGetValue(data.chatType, out list))
                {
                    list = uiData._chatBtnDict[data.chatType] = new List<IChatBtn>();
                }
                chatBtn.Show(info, uiData._clickCall);
                list.Add(chatBtn);
            }
        }

        public void ClearPre(Transform parent)
        {
            // Destroy is deferred to the end of the frame, so childCount and the child indices
            // stay unchanged while this loop runs.
            for (int i = 0; i < parent.childCount; i++)
            {
                UnityEngine.Object.Destroy(parent.GetChild(i).gameObject);
            }
        }

        void CreateChatClassifyBtn(ChatType type, TabListData data, ChatUiData uiData)
        {
            // Each classify tab calls OnClickClassifyBtn with its ChatType, its type string and
            // itself.
            var chatBtn = UnityEngine.Object.Instantiate(_chatClassifyBtnPre, uiData._chatClassifyBtnParent).AddComponent<ChatClassifyBtn>();
            chatBtn.Show(type, data.chatType, OnClickClassifyBtn, data.tabName);

            uiData._ChatClassifyBtnList.Add(chatBtn);
        }

        private void OnClickClassifyBtn(ChatType chatType, string type, ChatClassifyBtn btn)
        {
            // On the first click for a ChatType, only the clicked button is recorded. Later clicks
            // also store the new classify type and cancel the previous button's selection.
            if (_dataDict[chatType]._lastClickClassifytBtn != null)
            {
                _dataDict[chatType]._curClassifyType = type;
                _dataDict[chatType]._lastClickClassifytBtn.CancelSelect();
            }
            _dataDict[chatType]._lastClickClassifytBtn = btn;

            // The expiry bar only refreshes when the clicked tab belongs to the visible panel,
            // because it is shared by both panels.
            if (chatType == _curChatType)
            {
                RefreshExpire();
            }
            ChangeClassify(chatType, type);
        }

        /// <summary>
        /// For "all", every emoji is shown, but a voice button is shown only if VoiceBtn.isUnLock
        /// is set. For a specific type, only the buttons stored under that key stay visible.
        /// </summary>
        void ChangeClassify(ChatType chatType, string type)
        {
            foreach (var btnInfos in _dataDict[chatType]._chatBtnDict)
            {
                foreach (var btn in btnInfos.Value)
                {
                    if (type == "all")
                    {
                        if (chatType == ChatType.Voice)
                        {
                            btn.SetActive(((VoiceBtn)btn).isUnLock);
                        }
                        else
                        {
                            btn.SetActive(true);
                        }
                    }
                    else
                    {
                        btn.SetActive(btnInfos.Key == type);
                        // VoiceBtn rebuilds its layout here; EmojiBtn's RefreshContentSize does
                        // nothing.
                        btn.RefreshContentSize();
                    }
                }
            }

            // Unity's bool check on the component. A normalized position of 1 scrolls the voice
            // list back to the top after filtering, even when the filter changed the emoji panel.
            if (voiceScrollRect)
            {
                voiceScrollRect.verticalNormalizedPosition = 1;
            }
        }

        void OnClickChangePanelBtn(ChatType chatType, bool isPlayVoice = true)
        {
            if (_dataDict == null || _dataDict[chatType] == null || _dataDict[chatType]._ChatClassifyBtnList == null)
            {
                return;
            }

            // The classify tab is reselected even when chatType is already current, so clicking
            // the current panel tab selects its stored classify tab again.
            var _btn = _dataDict[chatType]._ChatClassifyBtnList.Find(x => x._selfType == _dataDict[chatType]._curClassifyType);
            if (_btn) _btn.OnSelect(isPlayVoice);

            // The panel and tab visuals below change only when the type actually changes.
            if (chatType == _curChatType) return;

            _curChatType = chatType;

            // Each tab button shows its "selected" child while the other shows its "unselected"
            // child, alongside the matching panel.
            _voicePanel.SetActiveEx(chatType == ChatType.Voice);
            _voiceSelectObj.SetActiveEx(chatType == ChatType.Voice);
            _emojiUnselectObj.SetActiveEx(chatType == ChatType.Voice);

            _emojiPanel.SetActiveEx(chatType == ChatType.Emoji);
            _emojiSelectObj.SetActiveEx(chatType == ChatType.Emoji);
            _voiceUnselectObj.SetActiveEx(chatType == ChatType.Emoji);

            // The expiry bar is refreshed for the newly visible type's last clicked classify tab.
            RefreshExpire();
        }

        private void OnClickChatVoiceBtn(ChatInfo info)
        {
            // A false result from PersonalInfoMgr stops the request, and the window stays open.
            if (!Singleton<PersonalInfoMgr>.Instance.IsCanSendVoices()) return;

            var isPartner = info.chatType == "partner";
            // A voice id goes with the request only for "partner" entries; all other voices send
            // an empty string.
            var voiceId = isPartner ? info.id : "";

            // The analytics event is tracked only while the UITableDarkCard window is active.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableDarkCard>())
            {
                var voiceGameGaEvents = new string[] { "card1", info.id, "card2", "voice" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "voiceAndEmojiClick", voiceGameGaEvents);
            }

            // The request index is the integer CommonTools.GetIntFromStringEnding takes from the
            // end of the id. The message text is the id with ":voiceBtn" appended, and the window
            // closes right after.
            SendChatMsg(CommonTools.GetIntFromStringEnding(info.id), info.kindId, info.id + ":voiceBtn",
                info.ignoreGender, isPartner, voiceId);
            CloseUi();
        }

        private void OnClickChatEmojiBtn(ChatInfo info)
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableDarkCard>())
            {
                var emotionGameGaEvents = new string[] { "card1", info.id, "card2", "emoji" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "voiceAndEmojiClick", emotionGameGaEvents);
            }

            // Emoji requests use the ":emojiBtn" suffix and the defaults for partner and voice id.
            SendChatMsg(CommonTools.GetIntFromStringEnding(info.id), info.kindId, info.id + ":emojiBtn",
                info.ignoreGender);
            CloseUi();
        }

        private void SendChatMsg(int index, int kindId, string msg, bool ignoreGender,
            bool isPartner = false, string voiceId = "")
        {
            // All parameters are passed straight through to ChatMgr.SendChatReq.
            MonoSingleton<ChatMgr>.Instance.SendChatReq(index, kindId, msg, ignoreGender, isPartner, voiceId);
        }

        public void ShowChatPanel(bool isShow)
        {
            gameObject.SetActiveEx(isShow);
        }

        void RefreshExpire()
        {
            // Until a classify tab of the current type has been clicked, the expiry bar and panel
            // size are left as they are.
            if (_dataDict[_curChatType]._lastClickClassifytBtn == null) return;

            var data = MonoSingleton<ChatMgr>.Instance.GetTabData(_curChatType, _dataDict[_curChatType]._lastClickClassifytBtn._selfType);

            if (string.IsNullOrEmpty(data.desc))
            {
                // An empty description hides the bar and gives the panel back the smaller 15-unit
                // inset.
                _expireObj.SetActiveEx(false);
                SetRectPanel(false);
                return;
            }
            _expireObj.SetActiveEx(true);

            // A positive expire shows the remaining-days text. Zero or less shows the "get" button
            // with the description, and its tips string is kept for OnClickExpireBtn.
            _expireTimeObj.SetActiveEx(data.expire > 0);
            _expireGetObj.SetActiveEx(data.expire <= 0);

            if (data.expire > 0)
            {
                // Treats expire as seconds and divides by 86400 (60*60*24). For example, 259200
                // gives 3.
                var day = data.expire / 60 / 60 / 24;
                _expireTimeText.text = string.Format("剩余{0}天", day);
            }
            else
            {
                // _expireTipStr is updated only in this branch, so the get button shows the tips
                // from the last refresh that reached it.
                _expireGetText.text = data.desc;
                _expireTipStr = data.tips;
            }

            SetRectPanel(true);
        }

        //根据领取有效期设置panel大小
        private void SetRectPanel(bool isShowExpire)
        {
            // sizeDelta.y and anchoredPosition.y are set to the same value: 65 with the expiry bar
            // and 15 without it. This sets how much room the bar has above the button list.
            if (isShowExpire)
            {
                var rect = _dataDict[_curChatType]._panelRect;
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, -65);
                rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -65);
            }
            else
            {
                var rect = _dataDict[_curChatType]._panelRect;
                rect.sizeDelta = new Vector2(rect.sizeDelta.x, -15);
                rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, -15);
            }
        }

        private void OnClickExpireBtn()
        {
            // Shows the tips stored by RefreshExpire's most recent "get" branch.
            GameCommon.ShowTips(_expireTipStr);
        }

        private Button _voiceBtn;
        private Button _emojiBtn;
        private GameObject _voiceSelectObj;
        private GameObject _voiceUnselectObj;
        private GameObject _emojiSelectObj;
        private GameObject _emojiUnselectObj;

        private GameObject _voicePanel;
        private GameObject _emojiPanel;

        private GameObject _chatClassifyBtnPre;

        /// <summary>
        /// Keys are added only in initView (voice and emoji), and every other method indexes it by
        /// those two types.
        /// </summary>
        private Dictionary<ChatType, ChatUiData> _dataDict = new Dictionary<ChatType, ChatUiData>();

        private ChatType _curChatType;

        /// <summary>
        /// Set back to false by ChangeSendReqState.
        /// </summary>
        private bool _isSendReq = false;

        private Button _selfBtn;

        private GameObject _expireObj;
        private GameObject _expireGetObj;
        private GameObject _expireTimeObj;
        private Text _expireGetText;
        private Text _expireTimeText;
        private string _expireTipStr;
        private Button _expireBtn;

        /// <summary>
        /// Lets InitChat open the voice tab on the first rebuild and the last used tab on later
        /// ones.
        /// </summary>
        private bool _isFirstShow = true;

        /// <summary>
        /// Per-type UI state that lets one set of methods build and filter both the voice and the
        /// emoji panels.
        /// </summary>
        private class ChatUiData
        {
            /// <summary>
            /// Last clicked classify tab; RefreshExpire reads its _selfType to fetch tab data.
            /// </summary>
            public ChatClassifyBtn _lastClickClassifytBtn;
            public string _curClassifyType;
            public RectTransform _panelRect;

            public GameObject _chatBtnPre;
            public Transform _chatBtnParent;
            public Type _chatBtnType;
            /// <summary>
            /// Chat buttons keyed by their tab's chatType, rebuilt by InitChatBtn.
            /// </summary>
            public Dictionary<string, List<IChatBtn>> _chatBtnDict = new Dictionary<string, List<IChatBtn>>();

            public Transform _chatClassifyBtnParent;
            public Action<ChatInfo> _clickCall;
            /// <summary>
            /// Classify tabs in creation order; OnClickChangePanelBtn searches it for the stored
            /// classify type.
            /// </summary>
            public List<ChatClassifyBtn> _ChatClassifyBtnList = new List<ChatClassifyBtn>();
        }

        private Transform contentTrans;
        private ScrollRect voiceScrollRect;
    }
}
