/*
 * Shows the end-of-match panel for an arena run. It reads the match result from
 * MatchJiesuanManager and picks a tier (title image, name node, animator state), either from rank
 * or, for an invitational result, from uiType. It then fills the reward slots and plays that
 * tier's animation. The buttons lead to the lobby, a replay, the history window or a share flow.
 * The share flow clones the UI camera, points the canvases at the clone and captures the screen
 * into finalBytes after a short delay. When UI_ARENA_SHARE fires while the panel is enabled, those
 * bytes are written to disk and handed to the share call; the close, replay and history handlers
 * call ResetCamera to put uiCamera back.
 */
using DG.Tweening;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    public class DDZArenaReward : UIAniBaseView
    {
        private Button btn_close, btn_mask, btn_continue, btn_OBOK, btn_history, btn_share, btn_closeShare, btn_shareVX, btn_shareFriend;
        private Transform bg, contentRoot, _shareViewRoot;
        /// <summary>
        /// text_rank1 sits under jin2, text_rank2 under yin and text_rank3 under tong, and all
        /// three get the same rank; the jin1 node has no rank text here.
        /// </summary>
        private Text text_rank1, text_rank2, text_rank3;
        private RectTransform _rewardContent;
        /// <summary>
        /// Tier nodes: on the rank path at most one is active, and none is active when rank is zero
        /// or below.
        /// </summary>
        private Transform _jin1Node, _jin2Node, _yinNode, _tongNode;
        private Image pic;
        /// <summary>
        /// Shown only when the result carries a reward list.
        /// </summary>
        private Transform tipNode;
        private Transform _shareNode;

        /// <summary>
        /// Caches every child by a fixed hierarchy path, so a renamed child makes Find return null
        /// and the chained GetComponent throw. The animator stays disabled and the content hidden
        /// until InitView has filled in the data and enables the animator.
        /// </summary>
        public override void initView()
        {
            base.initView();

            contentRoot = transform.Find("ContentRoot");
            btn_close = transform.Find("ContentRoot/btn_close").GetComponent<Button>();
            btn_continue = transform.Find("ContentRoot/btn_continue").GetComponent<Button>();
            btn_OBOK = transform.Find("ContentRoot/btn_OBOK").GetComponent<Button>();
            btn_history = transform.Find("ContentRoot/btn_history").GetComponent<Button>();
            btn_share = transform.Find("ContentRoot/btn_share").GetComponent<Button>();
            bg = transform.Find("ContentRoot/bg");
            
            _jin1Node = transform.Find("ContentRoot/bg/jin1");
            _jin2Node = transform.Find("ContentRoot/bg/jin2");
            _yinNode = transform.Find("ContentRoot/bg/yin");
            _tongNode = transform.Find("ContentRoot/bg/tong");
            text_rank1 = transform.Find("ContentRoot/bg/jin2/text_rank1").GetComponent<Text>();
            text_rank2 = transform.Find("ContentRoot/bg/yin/text_rank2").GetComponent<Text>();
            text_rank3 = transform.Find("ContentRoot/bg/tong/text_rank3").GetComponent<Text>();

            _rewardContent = transform.Find("ContentRoot/Node/RewardContent").GetComponent<RectTransform>();
            pic = transform.Find("ContentRoot/Node/pic/wenzi").GetComponent<Image>();
            tipNode = transform.Find("ContentRoot/Node/pic/Text");

            //分享
            _shareViewRoot = transform.Find("ShareViewRoot");
            _shareImg = transform.Find("ShareViewRoot/ShareImg");
            _shareBottom = transform.Find("ShareViewRoot/ShareBottom");
            _name = transform.Find("ShareViewRoot/ShareBottom/Name").GetComponent<Text>();
            _time = transform.Find("ShareViewRoot/ShareBottom/Time").GetComponent<Text>();
            _picUrl = transform.Find("ShareViewRoot/ShareBottom/maskBg/img_userAvatar").GetComponent<URLRawImage>();
            _rewardKuang = transform.Find("ShareViewRoot/ShareBottom/reward_kuang").gameObject;
            _shareNode = transform.Find("ShareViewRoot/ShareNode");
            btn_closeShare = transform.Find("ShareViewRoot/ShareNode/btn_closeShare").GetComponent<Button>();
            btn_shareVX = transform.Find("ShareViewRoot/ShareNode/btn_shareVX").GetComponent<Button>();
            btn_shareFriend = transform.Find("ShareViewRoot/ShareNode/btn_shareFriend").GetComponent<Button>();

            // SetCamera and ResetCamera walk the direct children of this manager transform and
            // swap their canvas cameras between uiCamera and the clone.
            uiManager = MonoSingleton<DDZUIMgr>.Instance.transform;
            uiCamera = MonoSingleton<DDZUIMgr>.Instance.uicamera;

            _animator = transform.GetComponent<Animator>();
            _animator.enabled = false;
            contentRoot.gameObject.SetActive(false);
            btn_mask = transform.Find("BgRoot/mask").GetComponent<Button>();
            RegisterButtonsEvent();
            InitView();
        }

        /// <summary>
        /// Pops qwt to 1.03 scale over 0.05 s and back to 1 over another 0.05 s, then calls
        /// AniFinsh; the backdrop fades from clear to 0.95 alpha black over 0.2 s.
        /// </summary>
        protected override void ViewAni()
        {
            qwt.DOScale(Vector3.one * 1.03f, 0.05f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                qwt.DOScale(Vector3.one, 0.05f).OnComplete(AniFinsh);
            });

            //背景
            if (bgrootImage != null)
            {
                bgrootImage.color = new Color(0f, 0f, 0f, 0f);
                bgrootImage.DOColor(new Color(0f, 0f, 0f, 0.95f), 0.2f);
            }

            MonoSingleton<GameMgr>.Instance.SmoothStartFun(0.1f);
        }

        /// <summary>
        /// The share event is tied to enable and disable, so ShareScreenshot only receives
        /// UI_ARENA_SHARE while the panel is active.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        private void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_ARENA_SHARE, ShareScreenshot);
        }

        private void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_ARENA_SHARE, ShareScreenshot);
        }

        /// <summary>
        /// The close button in the share view goes to CloseWindow and leaves the whole panel; it
        /// does not return to the result content.
        /// </summary>
        private void RegisterButtonsEvent()
        {
            btn_mask.onClick.AddListener(CloseWindow);
            btn_close.onClick.AddListener(CloseWindow);
            btn_continue.onClick.AddListener(ReGame);
            btn_OBOK.onClick.AddListener(ReturnLobby);
            btn_history.onClick.AddListener(ToHistory);
            btn_share.onClick.AddListener(ToShare);
            btn_closeShare.onClick.AddListener(CloseShare);
            btn_shareVX.onClick.AddListener(ShareVX);
            btn_shareFriend.onClick.AddListener(ShareFriend);
        }

        /// <summary>
        /// Worked example: a normal result with rank 15 falls in 11–48, so the yin title image, the
        /// yin name node and state DDZArenaReward_03 are used. An invitational result with uiType 2
        /// uses the jin1 node and state _01, whatever its rank. If no branch matches, no name text
        /// is set and no tier state is chosen.
        /// </summary>
        public void InitView()
        {
            int rank = MonoSingleton<MatchJiesuanManager>.Instance.matchOverRes.rank;

            contentRoot.gameObject.SetActiveEx(false);
            _shareViewRoot.gameObject.SetActiveEx(false);
            // Falls back to a fixed title when roomName is null or empty.
            string _title = string.IsNullOrEmpty(MonoSingleton<MatchTableManager>.Instance.roomName) ? "斗地主闯关赛" : MonoSingleton<MatchTableManager>.Instance.roomName;
            string _pic = "";
            string animatorName = "";

            // isArenaOB also decides which buttons are shown and sends CloseWindow straight to the
            // main lobby.
            isArenaOB = MonoSingleton<MatchJiesuanManager>.Instance.matchOverRes.isInvitational;
            arenaOBShowType = MonoSingleton<MatchJiesuanManager>.Instance.matchOverRes.uiType;

            // Invitational results pick their tier from uiType (2, 1 or 0) rather than from rank,
            // but the rank number is still written.
            if (isArenaOB)
            {
                if (arenaOBShowType == 2)
                {//第一名的表现
                    _pic = "UI/Atlas/ArenaNew/font/guan9.png";
                    _jin1Node.Find("NameNode/text_name").GetComponent<Text>().text = _title;
                    animatorName = "DDZArenaReward_01";
                }
                else if (arenaOBShowType == 1)
                {//2-10的表现
                    _pic = "UI/Atlas/ArenaNew/font/jin9.png";
                    _jin2Node.Find("NameNode/text_name").GetComponent<Text>().text = _title;
                    animatorName = "DDZArenaReward_02";
                }
                else if (arenaOBShowType == 0)
                {//49名及以后的表现
                    _pic = "UI/Atlas/ArenaNew/font/tong9.png";
                    _tongNode.Find("NameNode/text_name").GetComponent<Text>().text = _title;
                    animatorName = "DDZArenaReward_04";
                }

                GeneralRewardUtil.LoadLocalImage(_pic, pic);
                // These checks use the same numbers as the branches above, and the silver node is
                // never touched here.
                _jin1Node.gameObject.SetActiveEx(arenaOBShowType == 2);
                _jin2Node.gameObject.SetActiveEx(arenaOBShowType == 1);
                _tongNode.gameObject.SetActiveEx(arenaOBShowType == 0);
                text_rank1.text = string.Format("{0}", rank);
                text_rank2.text = string.Format("{0}", rank);
                text_rank3.text = string.Format("{0}", rank);
            }
            else
            {
                // The ranges are contiguous: rank 10 still gets the jin2 tier, rank 11 starts yin,
                // and rank 49 starts tong.
                if (rank == 1)
                {//第一名的表现
                    _pic = "UI/Atlas/ArenaNew/font/guan9.png";
                    _jin1Node.Find("NameNode/text_name").GetComponent<Text>().text = _title;
                    animatorName = "DDZArenaReward_01";
                }
                else if (rank >= 2 && rank <= 10)
                {//2-10的表现
                    _pic = "UI/Atlas/ArenaNew/font/jin9.png";
                    _jin2Node.Find("NameNode/text_name").GetComponent<Text>().text = _title;
                    animatorName = "DDZArenaReward_02";
                }
                else if (rank >= 11 && rank <= 48)
                {//11-48的表现
                    _pic = "UI/Atlas/ArenaNew/font/yin9.png";
                    _yinNode.Find("NameNode/text_name").GetComponent<Text>().text = _title;
                    animatorName = "DDZArenaReward_03";
                }
                else if (rank >= 49)
                {//49名及以后的表现
                    _pic = "UI/Atlas/ArenaNew/font/tong9.png";
                    _tongNode.Find("NameNode/text_name").GetComponent<Text>().text = _title;
                    animatorName = "DDZArenaReward_04";
                }

                GeneralRewardUtil.LoadLocalImage(_pic, pic);
                _jin1Node.gameObject.SetActiveEx(rank == 1);
                _jin2Node.gameObject.SetActiveEx(rank >= 2 && rank <= 10);
                _yinNode.gameObject.SetActiveEx(rank >= 11 && rank <= 48);
                _tongNode.gameObject.SetActiveEx(rank >= 49);
                text_rank1.text = string.Format("{0}", rank);
                text_rank2.text = string.Format("{0}", rank);
                text_rank3.text = string.Format("{0}", rank);
            }
            // Invitational results get only the OK button, which leads back to the lobby; other
            // results get history and continue instead.
            btn_OBOK.gameObject.SetActiveEx(isArenaOB);
            btn_history.gameObject.SetActiveEx(!isArenaOB);
            btn_continue.gameObject.SetActiveEx(!isArenaOB);

            contentRoot.gameObject.SetActiveEx(true);
            //奖励
            _rewardContent.gameObject.SetActiveEx(MonoSingleton<MatchJiesuanManager>.Instance.matchOverRes.reward != null);
            if (MonoSingleton<MatchJiesuanManager>.Instance.matchOverRes.reward != null)
            {
                List<Reward> rewards = MonoSingleton<MatchJiesuanManager>.Instance.matchOverRes.reward;
                // Reward i fills child slot i, so the list must not be longer than the number of
                // slots under RewardContent, or GetChild throws.
                for (int i = 0; i < rewards.Count; i++)
                {
                    Transform item = _rewardContent.GetChild(i);
                    Reward reward = rewards[i];
                    item.gameObject.SetActiveEx(true);
                    item.Find("Num").GetComponent<Text>().text = "x" + GameCommon.ConvertLongNum2DisplayStrNew(reward.count);
                    // The icon path comes from the item config table by itemId. When the table has
                    // no entry, a URL image is used, taking pic_yuan and falling back to pic when
                    // pic_yuan is null or empty.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out string imagePath, reward.itemId, "imagePath"))
                    {
                        GameCommon.LoadRawImage(item.Find("RawImage").GetComponent<RawImage>(), imagePath, ImageSizeType.NativeSizeScale, null, false);
                    }
                    else
                    {
                        item.Find("RawImage").GetComponent<URLRawImage>().ImgUrl = string.IsNullOrEmpty(reward.pic_yuan) ? reward.pic : reward.pic_yuan;
                    }
                }

                // Hides leftover slots. For example, 3 rewards with 5 slots hides slots 3 and 4.
                for (int i = rewards.Count; i < _rewardContent.childCount; i++)
                {
                    _rewardContent.GetChild(i).gameObject.SetActiveEx(false);
                }
                tipNode.gameObject.SetActiveEx(true);
            }
            else tipNode.gameObject.SetActiveEx(false);

            // Share is offered only when the lobby sharepic is non-empty, IsWXAppInstalled returns
            // true and the result is not invitational.
            btn_share.gameObject.SetActive(!string.IsNullOrEmpty(MonoSingleton<LobbyMgr>.Instance.sharepic) && MonoSingleton<LORSANEXManager>.Instance.IsWXAppInstalled() && !isArenaOB);
            contentRoot.gameObject.SetActiveEx(true);
            _animator.enabled = true;
            _animator.Play(animatorName);
        }


        /// <summary>
        /// 获取观战奖励以后返回大厅
        /// </summary>
        private void ReturnLobby()
        {
            MonoSingleton<DDZArenaOBMgr>.Instance.SendOBLobbyDetailMsg(6770);
        }

        /// <summary>
        /// Clears the table's rank text to "-/-" and chips to 0 and restores the canvas cameras. It
        /// goes to the main lobby when there is no session match, matchSwitch is 0, or the result
        /// is invitational; otherwise it opens the arena lobby and closes this window.
        /// </summary>
        private void CloseWindow()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<MatchTableManager>.Instance.myRank = "-/-";
            MonoSingleton<MatchTableManager>.Instance.myChip = 0;

            ResetCamera();
            if (MonoSingleton<RoomMgr>.Instance.sessionMatch == null || MonoSingleton<RoomMgr>.Instance.sessionMatch.matchSwitch == 0 || isArenaOB)
            {
                ReturnForLobby();
            }
            else
            {
                MonoSingleton<DDZArenaMgr>.Instance.OpenLobbyView(DDZArenaMgr.ArenaLobbyReturnView.Lobby);
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZArenaReward>();
            }
        }

        private void ReturnForLobby()
        {
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView();
        }

        /// <summary>
        /// The continue button is hidden for invitational results, so unlike CloseWindow this does
        /// not check isArenaOB. With an active match switch it sets isAutoStart and requests lobby
        /// details for the result's roomId.
        /// </summary>
        private void ReGame()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            MonoSingleton<MatchTableManager>.Instance.myRank = "-/-";
            MonoSingleton<MatchTableManager>.Instance.myChip = 0;

            ResetCamera();
            if (MonoSingleton<RoomMgr>.Instance.sessionMatch == null || MonoSingleton<RoomMgr>.Instance.sessionMatch.matchSwitch == 0)
            {
                ReturnForLobby();
            }
            else
            {
                MonoSingleton<DDZArenaMgr>.Instance.isAutoStart = true;
                MonoSingleton<DDZArenaMgr>.Instance.SendLobbyDetailMsg(MonoSingleton<MatchJiesuanManager>.Instance.matchOverRes.roomId);
            }
        }

        /// <summary>
        /// Closes this window before opening the history window, after restoring the canvas
        /// cameras.
        /// </summary>
        private void ToHistory()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            ResetCamera();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DDZArenaReward>();
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DDZArenaHistroy>();
        }

        /// <summary>
        /// Brings the result content back and hides the share view.
        /// </summary>
        private void CloseDrawView()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            contentRoot.gameObject.SetActiveEx(true);
            _shareViewRoot.gameObject.SetActiveEx(false);
        }


        #region ---------------------邀请分享----------------
        
        protected URLRawImage _picUrl;
        Transform _shareImg, _shareBottom;
        Text _name, _time;
        protected GameObject _rewardKuang;//奖励物品框
        private Animator _animator;

        /// <summary>
        /// A clone of uiCamera made by SetCamera and destroyed by ResetCamera; CaptureByUI renders
        /// through it.
        /// </summary>
        public Camera screenShotCamera;
        public Camera uiCamera;
        private Transform uiManager;
        /// <summary>
        /// Payload of the latest UI_ARENA_SHARE event; ShareHandle reads its share rewards and
        /// pointId.
        /// </summary>
        private GetBurialSharePackage getBurialShareResult;
        private bool isArenaOB;
        private int arenaOBShowType;

        /// <summary>
        /// PNG bytes of the last capture. They are set only in the delayed capture callback and are
        /// null before it runs; File.WriteAllBytes throws on null.
        /// </summary>
        private byte[] finalBytes;
        private Coroutine _coroutine;
        /// <summary>
        /// _curScene is set by the share buttons (1 for ShareVX, 0 for ShareFriend) and passed to
        /// the coroutine, which copies it into curScene for FishShareCallback.
        /// </summary>
        private int _curScene = 0;
        private int curScene;
        /// <summary>
        /// Hides the action buttons so they stay out of the capture. SetCamera must come before
        /// CaptureByUI because the capture renders through screenShotCamera. The name, date, avatar
        /// and frame set after the call are already in place when the 0.1 s delayed render runs.
        /// </summary>
        private void ToShare()
        {
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            //调截图功能
            btn_continue.gameObject.SetActiveEx(false);
            btn_history.gameObject.SetActiveEx(false);
            btn_share.gameObject.SetActiveEx(false);
            btn_close.gameObject.SetActiveEx(false);
            SetCamera();
            CaptureByUI(rectTransform, "1.png");

            _name.text = UserData.Instance.userName;
            _time.text = System.DateTime.Now.ToString("yyyy.MM.dd");
            _picUrl.ImgUrl = UserData.Instance.purl;
            DecorationRewardData decorationRewardData;
            // The decoration data returned through the out parameter picks the frame shown in the
            // share bar.
            Singleton<DecorationMgr>.Instance.SetSelfDecorationShow(3, out decorationRewardData);
            LoadItemPicFromLocalOrWebForLobby(decorationRewardData);
        }

        //显示奖励物品
        public void LoadItemPicFromLocalOrWebForLobby(DecorationRewardData rewardData)
        {
            GameObject _pic = _rewardKuang.transform.Find("pic").gameObject;
            GameObject localPic = _rewardKuang.transform.Find("local_reward_pic").gameObject;
            GameCommon.ShowPlayerHeadFrame(_pic, localPic, rewardData.kindId, rewardData.picUrl, ImageSizeType.NativeSize, null);
        }

        /// <summary>
        /// Clones uiCamera under the DDZUIManager object and points the Canvas of each direct child
        /// of uiManager at the clone; children without a Canvas are skipped.
        /// </summary>
        public void SetCamera()
        {
            screenShotCamera = GameObject.Instantiate(uiCamera, GameObject.Find("DDZUIManager").transform);
            for (int i = 0; i < uiManager.childCount; i++)
            {
                Canvas canvas = uiManager.GetChild(i).GetComponent<Canvas>();
                if (canvas != null) canvas.worldCamera = screenShotCamera;
            }
        }

        /// <summary>
        /// Points those canvases back at uiCamera. When no clone exists, only the canvases are
        /// reassigned.
        /// </summary>
        public void ResetCamera()
        {
            for (int i = 0; i < uiManager.childCount; i++)
            {
                Canvas canvas = uiManager.GetChild(i).GetComponent<Canvas>();
                if (canvas != null) canvas.worldCamera = uiCamera;
            }
            if (screenShotCamera != null) Destroy(screenShotCamera.gameObject);
        }

        /// <summary>
        /// Shows the share view with its bottom bar and hides the share buttons, then renders after
        /// 0.1 s. The render target and texture take UIRect's size, truncated to int: a 1280×720
        /// rect gives a 1280×720 RGB24 texture read from (0,0). fileName is used only in the log.
        /// </summary>
        public void CaptureByUI(RectTransform UIRect, string fileName)
        {
            _shareBottom.gameObject.SetActiveEx(true);
            _shareNode.gameObject.SetActiveEx(false);
            _shareViewRoot.gameObject.SetActiveEx(true);
            _shareImg.localScale = Vector3.one;
            _picUrl.ImgUrl = UserData.Instance.purl;
            GameCommon.DelayExecute(0.1f, (obj) =>
            {
                var rect = UIRect.rect;
                RenderTexture _ScreenShotRT = RenderTexture.GetTemporary((int)rect.width, (int)rect.height, 0);
                screenShotCamera.targetTexture = _ScreenShotRT;
                screenShotCamera.Render();
                // ReadPixels copies from RenderTexture.active, so this assignment must come before
                // it; both are cleared again afterwards.
                RenderTexture.active = _ScreenShotRT;
                Texture2D _texture = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
                _texture.ReadPixels(new Rect(0, 0, rect.width, rect.height), 0, 0);
                _texture.Apply();
                screenShotCamera.targetTexture = null;
                RenderTexture.active = null;
                _ScreenShotRT.Release();
                Destroy(_ScreenShotRT);
                // Hides the live content and bottom bar so only the captured image remains; the
                // share buttons appear after the 0.6 s scale-down to 0.6.
                contentRoot.gameObject.SetActiveEx(false);
                _shareBottom.gameObject.SetActiveEx(false);
                Debug.Log(string.Format("截取了一张图片: {0}", fileName));
                Sprite temSprite = Sprite.Create(_texture, new Rect(0, 0, _texture.width, _texture.height), new Vector2(0.5f, 0.5f));
                _shareImg.GetComponent<Image>().sprite = temSprite;
                _shareImg.GetComponent<Image>().SetNativeSize();
                finalBytes = _texture.EncodeToPNG();
                _shareImg.DOScale(0.6f, 0.6f).OnComplete(() =>
                {
                    _shareNode.gameObject.SetActiveEx(true);
                });
            });
        }
        
        /// <summary>
        /// The payload must be a GetBurialSharePackage, or the cast throws. The coroutine gets the
        /// share title, content and the scene chosen by the last share button.
        /// </summary>
        public void ShareScreenshot(object param)
        {
            getBurialShareResult = (GetBurialSharePackage)param;
            StartCoroutine(CoShareScreenshotURL(getBurialShareResult.share.linkage, getBurialShareResult.share.title, getBurialShareResult.share.content, _curScene));
        }

        /// <summary>
        /// Deletes any previous screenshot.png in persistentDataPath, writes finalBytes there and
        /// waits one frame before passing the path and both callbacks to ShareWeixinPic.
        /// </summary>
        IEnumerator CoShareScreenshotURL(string shareurl, string title, string des, int scene)
        {
            curScene = scene;
            string destination = Path.Combine(Application.persistentDataPath, "screenshot.png");
            if (File.Exists(destination)) File.Delete(destination);
            File.WriteAllBytes(destination, finalBytes);
            Debug.Log(string.Format("保存图片: {0}", destination));
            yield return null;

            LORSANEXManager.Instance.ShareWeixinPic(scene, title, des, destination, ShareHandle, FishShareCallback);
        }

        /// <summary>
        /// Sends the get_share_reward request on hall_share3 only when the stored payload lists at
        /// least one reward, tagging it with the payload's pointId and whereToShare "all".
        /// </summary>
        void ShareHandle()
        {
            if (getBurialShareResult != null && getBurialShareResult.share.rewards != null && getBurialShareResult.share.rewards.Count > 0)
            {
                // 请求回传分享成功
                BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<DizhuGetsharerewardActionVo>("hall_share3", "get_share_reward");
                DizhuGetsharerewardActionVo dizhuGetsharerewardActionVo = sendPackage.@params as DizhuGetsharerewardActionVo;
                dizhuGetsharerewardActionVo.pointId = getBurialShareResult.share.pointId;
                dizhuGetsharerewardActionVo.whereToShare = "all";
                QMsgService.Instance.SendMsg(sendPackage);
            }
        }

        /// <summary>
        /// Tracks arena_share with param01 set to the scene used for the share (1 or 0).
        /// </summary>
        void FishShareCallback()
        {
            string[] da = new string[]{"param01",curScene.ToString()};
            GAManager.Instance.track(GAManager.EventType.game, "arena_share", da);
        }

        /// <summary>
        /// Scene 1 is stored before the request so ShareScreenshot can pick it up when the share
        /// event arrives.
        /// </summary>
        private void ShareVX(){
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            _curScene = 1;
            MonoSingleton<ShareMgr>.Instance.SendReqArenaShare3ToFTResult(_curScene);
        }

        private void ShareFriend(){
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            _curScene = 0;
            MonoSingleton<ShareMgr>.Instance.SendReqArenaShare3ToFTResult(_curScene);
        }

        /// <summary>
        /// Closing the share view leaves the panel entirely through CloseWindow.
        /// </summary>
        private void CloseShare()
        {
            CloseWindow();
        }

        #endregion
    }
}
