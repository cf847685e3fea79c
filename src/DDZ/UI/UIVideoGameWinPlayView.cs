/*
 * Full-screen player for the game-win video held in VideoMgr.videoGameWinInfo. initView wires the
 * back, go and copy buttons and starts loading the shared player prefab. Once the prefab is
 * loaded, the title, the autoplaying video and the copyable source link are filled in. The go
 * button quick-starts a game in the video's room and closes this window.
 */
using DDZ.UI;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /**
     * 播放视频界面
     */
    public class UIVideoGameWinPlayView : UIBaseView
    {
        private Button closeBtn;

        private Transform videoNode;

        private GameObject _playPrefab;
        private string PLAY_PREFAB = "UI/Prefabs/View/videoPrefab/UIVideoClickPlay.prefab";

        private bool isLoadedRes = false;

        private UIVideoClickPlayView videPlay;

        private string videoUrl;

        private Button goBtn;

        private Text playName;

        private Button copyBtn;
        private Text videoUrlTxt;

        public override void initView()
        {
            base.initView();
            closeBtn = this.transform.Find("LeftNode/btn_back").gameObject.GetComponent<Button>();
            goBtn = this.transform.Find("goBtn").gameObject.GetComponent<Button>();
            playName = this.transform.Find("LeftNode/playName").gameObject.GetComponent<Text>();
            videoNode = transform.Find("videoNode");
            copyBtn = this.transform.Find("copyNode/copyBtn").gameObject.GetComponent<Button>();
            videoUrlTxt = this.transform.Find("copyNode/urlText").GetComponent<Text>();

            // 点击返回
            closeBtn.onClick.AddListener(CloseView);
            goBtn.onClick.AddListener(OnClickGoHandler);
            copyBtn.onClick.AddListener(OnCopyHandler);

            // The code after the load in InitVideoPrefab waits for the prefab, so the title and
            // link stay empty until it arrives.
            StartCoroutine(InitVideoPrefab());

        }

        private IEnumerator InitVideoPrefab()
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(PLAY_PREFAB, typeof(GameObject), pref =>
            {
                _playPrefab = pref as GameObject;
                videPlay = GameObject.Instantiate(_playPrefab, videoNode).GetComponent<UIVideoClickPlayView>();
                videPlay.initView();
            });
            // Waits one frame after the load before filling the view.
            yield return null;
            // The title is the play name followed by the video name in white rich text; for play
            // name A and video B it reads "A | <color=#FFFFFF>B</color>".
            this.playName.text = Singleton<VideoMgr>.Instance.videoGameWinInfo.video.playName + " | <color=#FFFFFF>" + Singleton<VideoMgr>.Instance.videoGameWinInfo.video.name + "</color>";
            // Passing true selects autoplay, so the player hides its play button and cover and
            // starts as soon as preparation completes. No name is set through SetVideoName here,
            // so the player's own tracking in PlayVideo stays off.
            videPlay.PreparePlayVideo(Singleton<VideoMgr>.Instance.videoGameWinInfo.video.videoUrl, Singleton<VideoMgr>.Instance.videoGameWinInfo.video.videoPic, true);
            this.videoUrlTxt.text = Singleton<VideoMgr>.Instance.videoGameWinInfo.video.videoSource;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();

        }

        void Update()
        {

        }

        private void CloseView()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIVideoGameWinPlayView>();
        }


        private void OnClickGoHandler()
        {
            Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Uses the game-win video's room; when no suitable room is found, the session's first
            // room is used.
            Sessions session = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(Singleton<VideoMgr>.Instance.videoGameWinInfo.video.roomId);
            RoomInfo selectRoom = QuickStartLogicCtrl.Instance.SelectSuitableRoomFormSessions(session);
            if (selectRoom == null)
            {
                selectRoom = session.rooms[0];
            }
            MonoSingleton<LobbyMgr>.Instance.isQuickStart = true; // 正式快速开始
            TableMsgSender.Instance.SendMsg_QuickStart(selectRoom.id, selectRoom.mixId, session.playMode, false);
            // The window closes right after the quick-start request is sent, without waiting for a
            // reply.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIVideoGameWinPlayView>();
            string[] param = { "scene", "结算界面", "roomid", Singleton<VideoMgr>.Instance.videoGameWinInfo.video.roomId.ToString(), "card1", Singleton<VideoMgr>.Instance.videoGameWinInfo.video.name };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "viedotoRoom", param);
        }

        // 复制链接
        private void OnCopyHandler()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            GUIUtility.systemCopyBuffer = this.videoUrlTxt.text;  // 拷贝到剪切板中
            GameCommon.ShowTips("复制成功");
        }
    }
}
