/*
 * One live-stream card in a scroller. Awake reads its cover image, button, avatar image and name
 * text from UIRuntimeComponents and binds the click once. SetDate and RefreshCellView fill the
 * card from a LiveInfoData, and RefreshCellView reads LiveStreamingMgr.liveInfoDatas at the cell's
 * dataIndex. The click handler reads curData at click time, so it acts on whatever data was set
 * most recently.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class LiveItem : EnhancedScrollerCellView
    {
        public URLRawImage m_bg_URLRawImage;
        public UISoundButton m_bg_UISoundButton;
        public URLRawImage m_headUrl_URLRawImage;
        public Text m_name_Text;
        private bool isInit = false;
        LiveInfoData curData;
        #region
        public void InitUi()
        {
            // The four CurrentObject calls must follow the component order stored on the object.
            // Reordering them makes the as casts return null or the wrong widget.
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_bg_URLRawImage = runtimeComponents.CurrentObject() as URLRawImage;
            m_bg_UISoundButton = runtimeComponents.CurrentObject() as UISoundButton;
            m_headUrl_URLRawImage = runtimeComponents.CurrentObject() as URLRawImage;
            m_name_Text = runtimeComponents.CurrentObject() as Text;
        }
        #endregion

        public void Awake()
        {
            InitUi();
            RegisterButtonsEvent();
        }

        public void OnDestroy()
        {
            UnRegisterButtonsEvent();
        }

        private void OnEnable()
        {
            
        }
        
        private void OnDisable()
        {
            
        }

        private void RegisterButtonsEvent()
        {
            m_bg_UISoundButton.RemoveAllListeners();
            // The manager fields are set before OpenWindow so that they already hold this card's
            // values when the window opens. The live_list tag marks clicks that come from this
            // list.
            m_bg_UISoundButton.AddListener(()=>
            {
                MonoSingleton<LiveStreamingMgr>.Instance.streamer_id = curData.userId;
                MonoSingleton<LiveStreamingMgr>.Instance.webviewUrl = curData.liveUrl;
                MonoSingleton<DDZUIMgr>.Instance
                    .OpenWindow<UIWebviewLiveStreaming>();
                string[] p = {"card1","live_list","card2",curData.userId.ToString()};
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "broadcast_btn",p);
            });
        }

        private void UnRegisterButtonsEvent()
        {

        }

        public void SetDate(LiveInfoData data)
        {
            this.curData = data;
            // The cover goes on the background image and purl on the avatar, so both URLs are
            // loaded on each bind.
            m_bg_URLRawImage.ImgUrl = data.cover;
            m_headUrl_URLRawImage.ImgUrl = data.purl;
            m_name_Text.text = data.name;
        }
        
        public override void RefreshCellView()
        {
            base.RefreshCellView();
            SetDate(MonoSingleton<LiveStreamingMgr>.Instance.liveInfoDatas[dataIndex]);
            
        }
    }
}
