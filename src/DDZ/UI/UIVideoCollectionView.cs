/*
 * Shows the video collection screen, with category tabs along the top, the chosen tab's videos on
 * the right, and the chosen video's details, player and quick-start button on the left. initView
 * starts two asynchronous jobs at once: loading the shared player prefab and requesting the list
 * from the hall service. Each job ends by calling OnClickUpCell(0), which returns until both the
 * prefab is loaded and the list has arrived, so whichever finishes second selects the first tab.
 * Tab and cell clicks come back through EventCenter and pass through InitRight and
 * OnClickRightCell to OnClickCell, which fills the left panel and prepares the video.
 */
using QFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DDZ.UI;

namespace DDZ.UI
{
    public class UIVideoCollectionView : UIBaseView
    {
        private Button closeBtn;

        private Button copyBtn;
        private Button playBtn;

        private Transform videoNode;
        private Transform upScrollNode;
        private Transform rightScrollNode;
        private Transform upCell;
        private Transform rightCell;

        private UIVideoClickPlayView videPlay;
        private GameObject _playPrefab;
        private string PLAY_PREFAB = "UI/Prefabs/View/videoPrefab/UIVideoClickPlay.prefab";

        /// <summary>
        /// -1 means no tab is chosen yet, so the first OnClickUpCell(0) is not skipped as a repeat.
        /// </summary>
        private int selectUpIndex = -1;
        /// <summary>
        /// The tab that was open when a right cell was last chosen. OnClickRightCell compares it
        /// with selectUpIndex, so choosing cell 0 in a newly opened tab is not taken for a repeat
        /// click.
        /// </summary>
        private int selectLastUpIndex = -1;
        private int selectRightIndex = -1;

        /// <summary>
        /// Room of the chosen video; it stays -1 until a cell is chosen, and OnClickPlay starts a
        /// game only when it is set.
        /// </summary>
        private int selectRoomId = -1;

        private Text videoName;
        private Text playName;
        /// <summary>
        /// Shadows the inherited Object.name property with this Text field.
        /// </summary>
        private Text name;
        private Text fire;
        private Text videoUrl;

        private URLRawImage _rawImage;

        /// <summary>
        /// Set once the player prefab has loaded; every selection handler returns while it is
        /// false, because OnClickCell calls into videPlay.
        /// </summary>
        private bool isLoadedRes = false;

        private List<VideoDataList> videoDataList;

        /// <summary>
        /// The running InitRight build, kept so that a newer tab click can stop it before it adds
        /// cells for the old tab.
        /// </summary>
        private Coroutine initRightCoroutine;

        public override void initView()
        {
            base.initView();

            closeBtn = this.transform.Find("BgRoot/Top/backbg/btn_back").gameObject.GetComponent<Button>();
            copyBtn = this.transform.Find("ContentRoot/LeftNode/copyNode/copyBtn").gameObject.GetComponent<Button>();
            playBtn = this.transform.Find("ContentRoot/LeftNode/playBtn").gameObject.GetComponent<Button>();
            videoUrl = this.transform.Find("ContentRoot/LeftNode/copyNode/urlText").GetComponent<Text>();
            videoNode = transform.Find("ContentRoot/LeftNode/blackBg/videoNode");
            upScrollNode = transform.Find("BgRoot/Top/topTab/Viewport/LeftGroup");
            rightScrollNode = transform.Find("ContentRoot/Right/RightTab/Viewport/RightGroup");

            upCell = transform.Find("BgRoot/upCell");
            rightCell = transform.Find("ContentRoot/Right/videoCell");

            videoName = this.transform.Find("ContentRoot/LeftNode/tittleNode/videoName").GetComponent<Text>();
            playName = this.transform.Find("ContentRoot/LeftNode/tittleNode/playName").GetComponent<Text>();
            name = this.transform.Find("ContentRoot/LeftNode/tittleNode/anchorName").GetComponent<Text>();
            fire = this.transform.Find("ContentRoot/LeftNode/tittleNode/fire").GetComponent<Text>();
            _rawImage = this.transform.Find("ContentRoot/LeftNode/tittleNode/ImagePlatform").gameObject.GetComponent<URLRawImage>();
       

            // Runs alongside the list request below, and either one may finish first.
            StartCoroutine(InitVideoPrefab());

            SendVideoMsg();

            GameCommon.RegisterButtonClickEvent(copyBtn, OnClickCopy);
            GameCommon.RegisterButtonClickEvent(playBtn, OnClickPlay);


            closeBtn.onClick.AddListener(CloseView);
        }

        private void OnClickCopy()
        {
            GUIUtility.systemCopyBuffer = this.videoUrl.text;  // 拷贝到剪切板中
            GameCommon.ShowTips("复制成功");
        }
        private void OnClickPlay()
        {
            if (selectRoomId != -1)
            {
                // Quick start looks up the session for the video's room, makes its play mode the
                // selected one, and uses the suitable room if one is found, else the session's
                // first room.
                Sessions session = MonoSingleton<RoomMgr>.Instance.GetSessionsFromRoomId(selectRoomId);
                MonoSingleton<RoomMgr>.Instance.IniteSelectedSessionByPlayMode(session.playMode);
                RoomInfo selectRoom = QuickStartLogicCtrl.Instance.SelectSuitableRoomFormSessions(session);
                if (selectRoom == null)
                {
                    selectRoom = session.rooms[0];
                }
                MonoSingleton<LobbyMgr>.Instance.isQuickStart = true; // 正式快速开始
                TableMsgSender.Instance.SendMsg_QuickStart(selectRoom.id, selectRoom.mixId, session.playMode, false);
            }

            // The tracking event is sent on every click, with empty room and card values, even
            // when no video is chosen.
            string[] param = { "scene", "内嵌视频界面", "roomid", "", "card1", "" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "viedotoRoom", param);
        }

        private void InitUp()
        {
            // One tab per category, indexed in list order; the index is what the tab sends back
            // when clicked.
            for (int i = 0; i < videoDataList.Count; i++)
            {
                UIVideoCollectionUpCell upCellTem = GameObject.Instantiate(upCell, upScrollNode).gameObject.GetComponent<UIVideoCollectionUpCell>();
                upCellTem.initView();
                upCellTem.InitData(i, videoDataList[i]);
            }

            // Returns early while the prefab is still loading; InitVideoPrefab makes the same call
            // once the prefab is ready.
            OnClickUpCell(0);
        }

        private void OnClickUpCell(int index)
        {
            // Clicking the tab that is already open does nothing, and nothing is built before both
            // the prefab and the list are in.
            if (!isLoadedRes || selectUpIndex == index || videoDataList == null)
            {
                return;
            }
            selectUpIndex = index;

            for (int i = 0; i < upScrollNode.childCount; i++)
            {
                UIVideoCollectionUpCell upCellTem = upScrollNode.GetChild(i).GetComponent<UIVideoCollectionUpCell>();
                upCellTem.gameObject.SetActive(true);
                upCellTem.SetSelect(index==i);
            }

            // Stopping the old build keeps a quick second tab click from mixing cells of two tabs.
            if (initRightCoroutine != null)
            {
                StopCoroutine(initRightCoroutine);
            }
            initRightCoroutine = StartCoroutine(InitRight(index));
        }

        IEnumerator InitRight(int index)
        {
            VideoDataList infos = videoDataList[index];
            int rightIndex = 0;
            for(int i = 0; i < rightScrollNode.childCount; i++)
            {
                // Destroy takes effect at the end of the frame, so the old cells still count as
                // children until the yield below; after it, childCount counts only the new cells.
                Destroy(rightScrollNode.GetChild(i).gameObject);
            }
            yield return null;
            foreach(VideoInfo item in infos.videosInfo)
            {
                UIVideoCollectionRightCell rightCellTem = GameObject.Instantiate(rightCell, rightScrollNode).gameObject.GetComponent<UIVideoCollectionRightCell>();
                rightCellTem.initView();
                rightCellTem.InitData(item,rightIndex);
                rightIndex++;
                // Adds one cell per frame, spreading the work of a long list over several frames.
                yield return null;
            }
            // Picks the first video once the list is built; an empty category selects nothing.
            if (rightIndex > 0)
            {
                OnClickRightCell(0);
            }
        }



        private void OnClickRightCell(int index)
        {
            // The same cell in the same tab counts as a repeat and is ignored. Example: choosing
            // cell 0 in tab 0 leaves selectRightIndex 0 and selectLastUpIndex 0. Opening tab 1
            // sets selectUpIndex to 1, so the automatic OnClickRightCell(0) passes because 0
            // differs from 1.
            if (!isLoadedRes || (selectRightIndex==index && selectLastUpIndex == selectUpIndex))
            {
                return;
            }
            selectLastUpIndex = selectUpIndex;
            selectRightIndex = index;
            for (int i = 0; i < rightScrollNode.childCount; i++)
            {
                UIVideoCollectionRightCell rightCellTem = rightScrollNode.GetChild(i).GetComponent<UIVideoCollectionRightCell>();
                rightCellTem.gameObject.SetActive(true);
                rightCellTem.SetSelect(index == i);
            }

            // OnClickCell reads the chosen video through selectUpIndex and selectRightIndex, both
            // updated above.
            OnClickCell(index);
        }



        private IEnumerator InitVideoPrefab()
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(PLAY_PREFAB, typeof(GameObject), pref =>
            {
                _playPrefab = pref as GameObject;
                videPlay = GameObject.Instantiate(_playPrefab, videoNode).GetComponent<UIVideoClickPlayView>();
                videPlay.initView();
            });
            // From here on, the selection handlers no longer return early.
            isLoadedRes = true;

            // Covers the case where the list arrived first and its own OnClickUpCell(0) was
            // skipped.
            OnClickUpCell(0);
        }
       
        private void OnClickCell(int index)
        {
            if (!isLoadedRes)
            {
                return;
            }
            // Reads the stored indices rather than the argument; OnClickRightCell has already set
            // selectRightIndex to the same value.
            VideoInfo item = videoDataList[selectUpIndex].videosInfo[selectRightIndex];
            QDebug.Log($"daffdas={selectUpIndex} right= {selectRightIndex}");
            selectRoomId = item.roomId;
            videoName.text = item.name;
            playName.text = item.playName;
            name.text = item.anchorName;
            videoUrl.text = item.videoSource;
            _rawImage.ImgUrl = item.channelIcon;
            fire.text = item.hotNumber.ToString();

          

            string url = videoDataList[selectUpIndex].videosInfo[selectRightIndex].videoUrl;
            // With no URL the player keeps its previous clip, while the text fields already show
            // the new video.
            if (!string.IsNullOrEmpty(url))
            {
                videPlay.PreparePlayVideo(url, item.videoPic);
                videPlay.SetVideoName(item.name);
            }
        }

        private void RegisterMsg()
        {
            EventCenter.Instance.Register(EVENT_TYPE.VIDEOCOLLECTION_UP_TAB, OnClickUpCell);
            EventCenter.Instance.Register(EVENT_TYPE.VIDEOCOLLECTION_RIGHT_TAB, OnClickRightCell);

            // Replies on the hall channel arrive in DealVideoData, which acts only on the video
            // list action sent by SendVideoMsg.
            QMsgService.Instance.RegisterMsg("hall", DealVideoData);
        }

        private void UnRegisterMsg()
        {
            EventCenter.Instance.Unregister(EVENT_TYPE.VIDEOCOLLECTION_UP_TAB, OnClickUpCell);
            EventCenter.Instance.Unregister(EVENT_TYPE.VIDEOCOLLECTION_RIGHT_TAB, OnClickRightCell);

            QMsgService.Instance.UnregisterMsg("hall", DealVideoData);
        }

        private void DealVideoData(TMsgBody netpackage)
        {
            string actionName = netpackage.ActionName;
            switch (actionName)
            {
                case "anchor_videos_show_infos":
                    VideoData videoData = (netpackage.registerObj as VideoCollectionPackage).result;
                    // Stores the categories, then builds the tabs, which go on to select the first
                    // tab.
                    videoDataList = videoData.videos;
                    InitUp();
                    break;
            }
        }

        public void SendVideoMsg()
        {

            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage("hall", "anchor_videos_show_infos");
            QMsgService.Instance.SendMsg(package);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Status 3 tells UIVideoClickPlayView to report clicks and viewing time with the name
            // passed through SetVideoName.
            Singleton<VideoMgr>.Instance.status = 3;

            RegisterMsg();
        }

        protected override void OnDisable()
        {
            UnRegisterMsg();
            base.OnDisable();

        }

        void Update()
        {

        }

        private void CloseView()
        {
            SoundMgr.Instance.PlayVoice("btn_click_negative");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIVideoCollectionView>();
        }


    }
}
