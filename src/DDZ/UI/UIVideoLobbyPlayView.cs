/*
 * Plays the lobby's featured video and offers a jump into the matching room plus a copy of the
 * video's source text. initView wires the buttons and starts a coroutine that loads the player
 * prefab asynchronously, instantiates it under videoNode, waits a frame, then fills the title and
 * starts playback from VideoMgr.videoLobbyInfo.video. Each enable sends an analytics event with
 * the video name. The go button sends a quick-start request for a room chosen from the video's
 * roomId and then closes the window.
 */
using DG.Tweening;
using System.Collections;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIVideoLobbyPlayView : UIBaseView
    {

        Button closeBtn;

        Transform videoNode;
        GameObject _playPrefab;

        UIVideoClickPlayView videPlay;

        string videoUrl;

        Button goBtn;
        Text playName;//牌局名

        Button copyBtn;
        Text videoUrlTxt;
        public override void initView()
        {
            base.initView();

            closeBtn = transform.Find("LeftNode/btn_back").gameObject.GetComponent<Button>();
            goBtn = transform.Find("goBtn").gameObject.GetComponent<Button>();
            playName = transform.Find("LeftNode/playName").gameObject.GetComponent<Text>();
            videoNode = (transform.Find("videoNode"));
            copyBtn = transform.Find("copyNode/copyBtn").gameObject.GetComponent<Button>();
            videoUrlTxt = transform.Find("copyNode/urlText").GetComponent<Text>();
            closeBtn.onClick.AddListener(CloseView);
            goBtn.onClick.AddListener(OnClickGoHandler);
            copyBtn.onClick.AddListener(OnCopyHandler);
            StartCoroutine(InitVideoPrefab());

        }
        string PLAY_PREFAB = "UI/Prefabs/View/videoPrefab/UIVideoClickPlay.prefab";
        IEnumerator InitVideoPrefab()
        {
            // The code after this yield uses videPlay, so it relies on this load callback having
            // created and initialised the player.
            yield return ResourceMgr.Instance.CoLoadAsync(PLAY_PREFAB, typeof(GameObject),
                pref =>
                {
                    _playPrefab = pref as GameObject;
                    videPlay = GameObject.Instantiate(_playPrefab, videoNode).GetComponent<UIVideoClickPlayView>();
                    videPlay.initView();
                });
            // Waits one more frame before using the newly created player.
            yield return null;
            // The title is playName, a separator, and the video name wrapped in a rich-text white
            // colour tag.
            playName.text = VideoMgr.Instance.videoLobbyInfo.video.playName + " | <color=#FFFFFF>" + VideoMgr.Instance.videoLobbyInfo.video.name + "</color>";
            videPlay.PreparePlayVideo(VideoMgr.Instance.videoLobbyInfo.video.videoUrl, VideoMgr.Instance.videoLobbyInfo.video.videoPic, true);
            videoUrlTxt.text = VideoMgr.Instance.videoLobbyInfo.video.videoSource;
        }


        protected override void OnEnable()
        {
            base.OnEnable();
            // The array alternates names and values: scene, roomid (empty) and card1 (the video
            // name).
            string[] key = { "scene", "大厅点击视频按钮", "roomid", "", "card1", VideoMgr.Instance.videoLobbyInfo.video.name };
            GAManager.Instance.track(GAManager.EventType.game, "ClickVideo", key);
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
            DDZUIMgr.Instance.CloseWindow<UIVideoLobbyPlayView>();
        }
        //去专有场
        void OnClickGoHandler()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            Sessions s = RoomMgr.Instance.GetSessionsFromRoomId(VideoMgr.Instance.videoLobbyInfo.video.roomId);
            // Falls back to the session's first room when no suitable room is selected, so the
            // session is expected to hold at least one room.
            RoomInfo roomInfo = QuickStartLogicCtrl.Instance.SelectSuitableRoomFormSessions(s);
            if (roomInfo == null)
            {
                roomInfo = s.rooms[0];
            }
            // isQuickStart is set before the quick-start message is sent.
            LobbyMgr.Instance.isQuickStart = true;
            TableMsgSender.Instance.SendMsg_QuickStart(roomInfo.id, roomInfo.mixId, s.playMode);
            DDZUIMgr.Instance.CloseWindow<UIVideoLobbyPlayView>();
            string[] key = { "scene", "大厅", "roomid", "", "card1", VideoMgr.Instance.videoLobbyInfo.video.name };
            GAManager.Instance.track(GAManager.EventType.game, "viedotoRoom", key);
        }

        void OnCopyHandler()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            // Copies the label text, which the coroutine filled with videoSource.
            GUIUtility.systemCopyBuffer = videoUrlTxt.text;
            GameCommon.ShowTips("复制成功");
        }
    }

}
