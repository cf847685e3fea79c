/*
 * One anchor tile inside a row. Awake pulls its button, avatar image, name text and two state
 * markers from UIRuntimeComponents in a fixed order. SetDate shows a LiveInfoData and rebinds the
 * click. Clicking a tile whose state is 1 stores the streamer id and live URL on LiveStreamingMgr,
 * opens the web live-streaming window and sends a tracking event; any other state shows a tip
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class LiveAnchorItem : EnhancedScrollerCellView
    {
        public UISoundButton m_bg_UISoundButton;
        public URLRawImage m_head_URLRawImage;
        public Text m_name_Text;
        public RectTransform m_state1_RectTransform;
        public RectTransform m_state2_RectTransform;
        LiveInfoData curItemData;
        /// <summary>
        /// Public so that LiveAnchorListItem can call it right after adding this component at
        /// runtime. The CurrentObject calls must follow the component order stored on the object; a
        /// mismatch leaves a field null through the as cast.
        /// </summary>
        public void Awake()
        {
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_bg_UISoundButton = runtimeComponents.CurrentObject() as UISoundButton;
            m_head_URLRawImage = runtimeComponents.CurrentObject() as URLRawImage;
            m_name_Text = runtimeComponents.CurrentObject() as Text;
            m_state1_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
            m_state2_RectTransform = runtimeComponents.CurrentObject() as RectTransform;
        }

        private void OnEnable()
        {
            
        }
        
        private void OnDisable()
        {
            
        }

        private void RegisterButtonsEvent()
        {
            
        }

        private void UnRegisterButtonsEvent()
        {
            
        }
        
        #region
        public void SetDate(LiveInfoData data)
        {
            curItemData = data;
            m_head_URLRawImage.ImgUrl = data.purl;
            m_name_Text.text = data.name;
            // State 1 and state 2 each light their own marker, and any other value hides both
            // markers.
            m_state1_RectTransform.gameObject.SetActiveEx(data.state == 1);
            m_state2_RectTransform.gameObject.SetActiveEx(data.state == 2);
            // Clearing first keeps a reused tile from also firing the handler bound for its
            // previous data.
            m_bg_UISoundButton.RemoveAllListeners();
            m_bg_UISoundButton.AddListener(()=>
            {
                if (data.state == 1)
                {
                    MonoSingleton<LiveStreamingMgr>.Instance.streamer_id = data.userId;
                    MonoSingleton<LiveStreamingMgr>.Instance.webviewUrl = data.liveUrl;
                    MonoSingleton<DDZUIMgr>.Instance
                        .OpenWindow<UIWebviewLiveStreaming>();
                    // The streamer_list tag marks clicks that come from this row layout.
                    string[] p = {"card1","streamer_list","card2",curItemData.userId.ToString()};
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "broadcast_btn",p);
                }
                else
                {
                    GameCommon.ShowTips("主播休息中");
                }
            });
        }
        #endregion
    }
}
