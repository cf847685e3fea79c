/*
 * Drives a guided four-seat table view: it wires event-center handlers, loads the effect camera
 * and card prefabs in a coroutine, and plays DOTween sequences for the NianPai, mirror-card and
 * Duobao card displays. Seat indices 0 to 3 map to the my, right, up and left operators. Whether
 * the effect camera is enabled depends on a shared playing-effect counter together with the
 * quality setting. Some members must run in order: InitCardNum and InitDuoBao cache the transforms
 * that ShowCardNum, ShowDuoBaoWindow and DuoBaoMove use. LoadRes sets isinitfinsh only after each
 * load it starts has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Coffee.UIExtensions;
using DDZ.Table;
using DDZ.UI;
using DG.Tweening;
using Google.Protobuf.Collections;
using QFramework;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using Random = System.Random;
using DG.Tweening.Core;

namespace DDZ.UI
{
    public partial class GuideUITableXL : UITableBaseView
    {
        private GuideXLTopComponent xlTopComponent;
        private GuideXLBottomComponent xLBottomComponent;
        private Transform effectPoolTrans;
        public Transform SelfTrans;
        public GuideXLDisCardComponent lastDiscard;
        private UIButtonScale infoButton;
        private GameObject targetTask;
        private GameObject _effectCameraObj;
        private Camera _effectCamera;
        /// <summary>
        /// Backing store for playingEffectCount. Write it through the property so the effect camera
        /// state follows every change.
        /// </summary>
        private int _playingEffectCount;

        /// <summary>
        /// Each assignment recomputes the camera state. Below quality 2 the camera is on exactly
        /// while the count is nonzero: count 1 enables it and a return to 0 disables it. At quality
        /// 2 or higher it is forced off. Before LoadRes creates _effectCamera, the Unity null check
        /// skips the camera and only the number is stored.
        /// </summary>
        private int playingEffectCount
        {
            get { return _playingEffectCount; }
            set
            {
                _playingEffectCount = value;
                if (_effectCamera)
                {
                    if (MonoSingleton<UISettingMgr>.Instance.Quality < 2)
                    {
                        _effectCamera.enabled = _playingEffectCount != 0;
                    }
                    else
                    {
                        _effectCamera.enabled = false;
                    }
                }
            }
        }

        Coroutine _renderingCoroutineMy;
        Coroutine _renderingCoroutineRight;
        Coroutine _renderingCoroutineUp;
        Coroutine _renderingCoroutineLeft;

        public GuideXLHeadPlayerInfo upPlayerHead;
        public GuideXLHeadPlayerInfo leftPlayerHead;
        public GuideXLHeadPlayerInfo rightPlayerHead;
        public GuideXLHeadPlayerInfo myPlayerHead;
        private Transform targetTaskNode;

        /// <summary>
        /// Becomes true only at the end of LoadRes, after its sequential loads complete.
        /// </summary>
        private bool isinitfinsh;
        private bool tuoguan;
        public GuideXLMyOperator myOperator;
        public GuideXLLeftOperator leftOperator;
        public GuideXLRightOperator rightOperator;
        public GuideXLUpOperator upOperator;

        private Transform sendCardCenter; //发牌动画中心点

        private bool isGameStartImg1Show;

        /// <summary>
        /// Routes a score fly-out to the seat's operator using the order 0 my, 1 right, 2 up, 3
        /// left. Any other id does nothing, and the second argument is always 0.
        /// </summary>
        public void FlyScore(int playerId, long num)
        {
            switch (playerId)
            {
                case 0:
                    myOperator.FlyScore(num, 0);
                    break;
                case 1:
                    rightOperator.FlyScore(num, 0);
                    break;
                case 2:
                    upOperator.FlyScore(num, 0);
                    break;
                case 3:
                    leftOperator.FlyScore(num, 0);
                    break;
            }
        }
        /// <summary>
        /// Every handler registered here has a matching Unregister in OnRemoveListener, so a new
        /// registration needs its pair there too. The raw ids 1100 and 1310 must be written
        /// identically in both methods because they are not named UIEventType members.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(UIEventType.UI_XL_TABLE_INFO_REFRESH, RefreshRoomInfoText);
            EventCenter.Instance.Register(1100, UpdateMyChipInfo);
            EventCenter.Instance.Register(UIEventType.UI_REFRESH_TABLE_COIN, RefreshMyChip);
            EventCenter.Instance.Register(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Register(1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MATCHRESULT_UPDATE, SniperAnchorMatchResult);  
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_SNIPERRESULT_UPDATE, SniperAnchorGameResult);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MatchViewClosed, SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MATCHRADARMISS_UPDATE, ShowRadarEmpty);
            EventCenter.Instance.Register(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Register(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS, RefrashCompetitionInfo);
            EventCenter.Instance.Register(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            EventCenter.Instance.Register(UIEventType.UI_CHENGHAO_ADD_BLOOM, AddPlayingEffectCount);
            EventCenter.Instance.Register(UIEventType.UI_SYSTEM_REFRASH_TABLERANK, UpdateSystemComRank);
            EventCenter.Instance.Register(UIEventType.UI_SYSTEM_COMPETITION_CLICK, SendSystemComInfo);
            EventCenter.Instance.Register(UIEventType.UI_NIANPAI_SETTING_UPDATE, UpdateNianpaiSetting);
            EventCenter.Instance.Register(UIEventType.UI_MIRROR_DOWN_UPDATE_HAND_CARDS, RefrashCardsAfterMirror);
            EventCenter.Instance.Register(UIEventType.UI_NIANPAI_SHOW_MAX, ShowNianPaiMax);
            EventCenter.Instance.Register(UIEventType.UI_NIANPAI_PLAY_END, OnNianPaiPlayEnd);
            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_MATCHRESULT_UPDATE, DefendingAnchorMatchResultHandler);

            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_ATTACKRESULT_UPDATE, DefendingAnchorGameResult);

            EventCenter.Instance.Register(UIEventType.XL_UpdateOBInfo, UpdateObInfo);
            EventCenter.Instance.Register(UIEventType.XL_EnterObClearTable, EnterObClearTable);
            EventCenter.Instance.Register(UIEventType.XL_LeaveObResetTable, LeaveObResetTable);

            EventCenter.Instance.Register(UIEventType.UI_DEFENDINGANCHOR_INFOUPDATE, OpenDefendingAnchorMain);

            EventCenter.Instance.Register(UIEventType.UI_CLOSE_ACTIVITY_UPDATE_SUIPEI, UpdateSupeiAndBtn);
            EventCenter.Instance.Register(UIEventType.UI_TARGET_TASK_RECEIVE, ShowTargetTask);


        }
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            // These dictionaries are static, so nulling them here clears them for every instance
            // of this view, not just this one.
            effectDict = null;
            effectHuDict = null;


            EventCenter.Instance.Unregister(1100, UpdateMyChipInfo);
            EventCenter.Instance.Unregister(UIEventType.XL_UPDATE_TUOGUAN, SetTuoGuanObj);
            EventCenter.Instance.Unregister(UIEventType.UI_REFRESH_TABLE_COIN, RefreshMyChip);
            EventCenter.Instance.Unregister(UIEventType.UI_JINBIBUZU_CLOSE, JinbibuzuClose);
            EventCenter.Instance.Unregister(1310, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(UIEventType.UI_XL_TABLE_INFO_REFRESH, RefreshRoomInfoText);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MATCHRESULT_UPDATE, SniperAnchorMatchResult);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_SNIPERRESULT_UPDATE, SniperAnchorGameResult);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MatchViewClosed, SniperAnchorPlaySniperEffect);
            EventCenter.Instance.Unregister(UIEventType.UI_DECORATION_REFRESH_SCENE_SWITCH, UpdateDecoratin);
            EventCenter.Instance.Unregister(UIEventType.UI_ANCHOR_REFRASH_TABLE_INFOS, RefrashCompetitionInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_TABLE_JD_IN_SUPEI, StartSupei);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MATCHRADARMISS_UPDATE, ShowRadarEmpty);
            EventCenter.Instance.Unregister(UIEventType.UI_CHENGHAO_ADD_BLOOM, AddPlayingEffectCount);
            EventCenter.Instance.Unregister(UIEventType.UI_SYSTEM_REFRASH_TABLERANK, UpdateSystemComRank);
            EventCenter.Instance.Unregister(UIEventType.UI_SYSTEM_COMPETITION_CLICK, SendSystemComInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_NIANPAI_SETTING_UPDATE, UpdateNianpaiSetting);
            EventCenter.Instance.Unregister(UIEventType.UI_MIRROR_DOWN_UPDATE_HAND_CARDS, RefrashCardsAfterMirror);
            EventCenter.Instance.Unregister(UIEventType.UI_NIANPAI_SHOW_MAX, ShowNianPaiMax);
            EventCenter.Instance.Unregister(UIEventType.UI_NIANPAI_PLAY_END, OnNianPaiPlayEnd);
            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_MATCHRESULT_UPDATE, DefendingAnchorMatchResultHandler);

            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_ATTACKRESULT_UPDATE, DefendingAnchorGameResult);
            EventCenter.Instance.Unregister(UIEventType.XL_UpdateOBInfo, UpdateObInfo);
            EventCenter.Instance.Unregister(UIEventType.XL_EnterObClearTable, EnterObClearTable);
            EventCenter.Instance.Unregister(UIEventType.XL_LeaveObResetTable, LeaveObResetTable);

            EventCenter.Instance.Unregister(UIEventType.UI_DEFENDINGANCHOR_INFOUPDATE, OpenDefendingAnchorMain);

            EventCenter.Instance.Unregister(UIEventType.UI_CLOSE_ACTIVITY_UPDATE_SUIPEI, UpdateSupeiAndBtn);
            EventCenter.Instance.Unregister(UIEventType.UI_TARGET_TASK_RECEIVE, ShowTargetTask);
        }

        private void ShowNianPaiMax()
        {
            nianPaiMax.SetActiveEx(true);
        }
        /// <summary>
        /// Hides the max NianPai display and reshows the operator's Op and Hint children. It then
        /// runs a 0.2 s tween on cuoPaiGo that shrinks it to half scale while nudging it in x and
        /// z.
        /// </summary>
        private void OnNianPaiPlayEnd()
        {
            nianPaiMax.SetActiveEx(false);
            myOperator.SelfTrans.Find("Op").gameObject.SetActive(true);
            myOperator.SelfTrans.Find("Hint").gameObject.SetActive(true);
            var sequence = DOTween.Sequence();
            var oldPos = cuoPaiGo.transform.position;
            sequence.Append(cuoPaiGo.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.2f));
            sequence.Join(cuoPaiGo.transform.DOMove(new Vector3(oldPos.x + 0.003f, oldPos.y, oldPos.z + 0.038f), 0.2f));
            // At 0.1 s, midway through the shrink, the card-insertion coroutine starts with
            // cuopaiCardNum, so that field must already hold the card before this method runs.
            sequence.InsertCallback(0.1f, () => 
            {
                StartCoroutine(myOperator.CuoPaiAndInsertCard(cuopaiCardNum));
            });
            // At 0.2 s the tweens are killed and the object is scaled to zero. The "Speed"
            // parameter is set to 0 and "NianPaiTest01" is rewound to normalized time 0, leaving
            // the animator parked at its first frame for the next showing.
            sequence.InsertCallback(0.2f, () => {
                cuoPaiGo.transform.DOKill();
                cuoPaiGo.transform.localScale = Vector3.zero;
                var anim = cuoPaiGo.transform.Find("NianPai").gameObject.GetComponent<Animator>();
                anim.SetFloat("Speed", 0);
                anim.Play("NianPaiTest01", 0, 0);
            });
        }

        private void UpdateNianpaiSetting()
        {
            xlTopComponent.UpdateBtnsStatus();
        }

        /// <summary>
        /// Pass a negative count to decrement. Because this goes through the property, +1 followed
        /// by -1 returns the count to 0 and disables the effect camera.
        /// </summary>
        public void AddPlayingEffectCount(int count)
        {
            playingEffectCount += count;
        }

        /// <summary>
        /// The competition panel is hidden only when both the new-year and anchor states are 0. For
        /// example, new-year 0 with anchor 1 falls through, shows the panel and calls RefrashData;
        /// a nonzero new-year state shows it without checking the anchor state.
        /// </summary>
        private void RefrashCompetitionInfo()
        {
            var competitionInfo = xLBottomComponent.competitionInfo;
            if (Singleton<NewYearCompetitionMgr>.Instance.newYearCompetitionState == 0)
            {
                competitionInfo.gameObject.SetActive(false);
                if (Singleton<AnchorCompetitionMgr>.Instance.competitionState == 0)
                {
                    competitionInfo.gameObject.SetActive(false);
                    return;
                }
            }
            competitionInfo.gameObject.SetActive(true);
            competitionInfo.GetComponent<UISelfBuiltComAnchorInTable>().RefrashData();
        }

        private GuideXLClock xLClock;
        private PromptMessage promptLoading;
        private PromptMessage prompt;
        private Transform nianPaiEndTran;
        private GuideUIComment guideUIComment;
        private GameObject NianPaiRoot;
        private Image NianpaiPanel;
        private GameObject nianPaiMax;
        private UIButtonScale startBtn;
        private Button btnChangeTablecloth;
        private Button btnShuffleCards;
        public bool isReadyToNextGame = false;
        private bool isChuPai;
        private GameObject tuoGuanObj;
        private UIButtonScale tuoGuanBtn;
        private Text infoText;
        private Text infoBeiText;
        private Transform lockHint;
        private Transform FXBox;
        private GameObject sniperAnchorFx;
        private GameObject sniperAnchorObj;
        public bool btnLockStatus = false;
        private Transform mirrorCardNode;
        private GameObject anonyMityObj;              //匿名玩家
        private Transform myTableHeadParent;          //联赛战舞台头像在倍率下边

        #region 跨服决战

        private Transform obInfo;
        private Transform obInfoBg;
        private URLRawImage icon1;
        private Image icon2;
        private Text txtCount;
        private Transform obMask;
        private UISoundButton obBtnBack;

        #endregion

        private UIDecisiveBattleControler _decisiveBattleControler;

        private Transform tiaofu;
        private Text costText;
        private Text bigWinFeeText;
        private bool isHindingLock;
        /// <summary>
        /// Static caches shared by all instances, reset to null in OnRemoveListener.
        /// </summary>
        private static Dictionary<string, GameObject> effectDict;
        private static Dictionary<string, GameObject> effectHuDict;
        private GameObject huObj;
        private Dictionary<int, Texture> fontTextureDict;
        private Material fontSharedMaterial;
        private int LayerUI;
        public bool isInsertOneCard;
        public GameObject cuoPaiGo;

        void UpdateMyChipInfo()
        {

            // The head shows tableChip plus chip as one total.
            myPlayerHead.ResetPlayerTCoin(UserData.Instance.tableChip + UserData.Instance.chip, true);
        }

        /// <summary>
        /// Overwrites infoText only when info is non-null and has a non-empty roomName; otherwise
        /// the current text is kept.
        /// </summary>
        void RefreshRoomInfoNameText(DDZ.Table.DefenceInfo info = null)
        {
            if (info != null && !string.IsNullOrEmpty(info.roomName))
            {
                infoText.text = info.roomName;
            }
        }

        void RefreshRoomInfoText()
        {
            var curRoomInfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
            infoText.text = $"{curRoomInfo.name}";
            // Called with no argument, info is null, so the name set on the line above stays.
            RefreshRoomInfoNameText();

            // A negative multiplelimit selects the text without a cap value; zero or above appends
            // the formatted cap next to the base score.
            if (curRoomInfo.multiplelimit < 0)
                infoBeiText.text = $"底分{GameCommon.ConvertLongNum2DisplayStrStore(curRoomInfo.roomMutil)} 不封顶";
            else
                infoBeiText.text = $"底分{GameCommon.ConvertLongNum2DisplayStrStore(curRoomInfo.roomMutil)} 封顶倍数{GameCommon.ConvertLongNum2DisplayStrStore(curRoomInfo.multiplelimit)}";
        }

        void SetMirrorCardNodeState(bool isShow, List<int> toCards)
        {
            // Only the "xueliubabao_mirror" mode touches the mirror node; every other mode leaves
            // it unchanged, whatever isShow is.
            if (MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_mirror")
            {
                mirrorCardNode.gameObject.SetActiveEx(isShow);
                if (isShow)
                {
                    var cardNode = mirrorCardNode.Find("cardNode");
                    // cardNode needs at least toCards.Count children, because GetChild is indexed
                    // directly by the list position.
                    for (int i = 0; i < toCards.Count; i++)
                    {
                        if (cardNode.GetChild(i) != null)
                        {
                            // Values are shown one-based with face letters. 0 becomes "A", 10 "J",
                            // 11 "Q", 12 "K", and 4 shows as "5".
                            var showCard = (toCards[i] + 1).ToString();
                            if (string.Equals(showCard, "11"))
                            {
                                showCard = "J";
                            }
                            else if (string.Equals(showCard, "12"))
                            {
                                showCard = "Q";
                            }
                            else if (string.Equals(showCard, "13"))
                            {
                                showCard = "K";
                            }
                            else if (string.Equals(showCard, "1"))
                            {
                                showCard = "A";
                            }
                            cardNode.GetChild(i).Find("Text").GetComponent<Text>().text = showCard;
                        }
                    }
                }
            }
        }


        void Reconnect2Lobby_Handler()
        {
            // Opens the lobby only while the guide manager still holds table info; with none the
            // event is ignored.
            if (MonoSingleton<GuideXLManager>.Instance.tableInfo == null)
                return;
            MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
        }

        /// <summary>
        /// Enlarges the canvas camera's orthographic size when the screen is narrower than the
        /// ratio constant. Example: 4:3 gives about 1.333, 1.333 / 1.7766 ≈ 0.750, so a size of 5
        /// becomes about 6.66. Wider or equal screens keep the size. Because it scales the current
        /// size rather than a stored base, RevertCameraSize is needed to go back.
        /// </summary>
        void ChangeCameraSize()
        {
            float ratio = 1.7765957f;
            var cavasCamera = SelfTrans.parent.GetComponent<Canvas>().worldCamera;

            float cameraSize = cavasCamera.orthographicSize;
            float resolutionRatio = Screen.width * 1f / Screen.height;
            if (resolutionRatio < ratio)
            {
                cameraSize = cameraSize / (resolutionRatio / ratio);
            }

            cavasCamera.orthographicSize = cameraSize;
        }

        void RevertCameraSize()
        {
            // Resets to defaultSize, undoing any scaling from ChangeCameraSize.
            SelfTrans.parent.GetComponent<Canvas>().worldCamera.orthographicSize = defaultSize;

        }



        /// <summary>
        /// Loads each asset one after another. Each yield waits for its callback before the next
        /// load starts, so prefabs stored on GuideXLManager are set before isinitfinsh turns true.
        /// </summary>
        IEnumerator LoadRes()
        {
            // Yields one frame before the first load.
            yield return null;

            var cameraTrans = SelfTrans.Find("Camera");
            // The effect camera is parented under the "Camera" child and placed at the UI camera's
            // position. Assigning playingEffectCount = 0 runs the setter, so the new camera starts
            // disabled under any quality.
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), (pref) =>
            {
                _effectCameraObj = GameObject.Instantiate(pref as GameObject, cameraTrans);
                _effectCamera = _effectCameraObj.GetComponent<Camera>();
                playingEffectCount = 0;
                _effectCameraObj.transform.position = MonoSingleton<DDZUIMgr>.Instance.uicamera.transform.position;
            });

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), (pref) =>
            {
                var prefab = GameObject.Instantiate(pref as GameObject, cameraTrans);
            });
            // The burst effect prefab is fetched only when isShowBurstEff is set, so
            // mirrorTransformEffPrefab stays as it was otherwise.
            if (MonoSingleton<GuideXLManager>.Instance.isShowBurstEff)
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("EffPref/DDZ_jingxiang7xing_paizhuo_effect_huanpai/DDZ_jingxiang7xing_paizhuo_effect_huanpai.prefab", typeof(GameObject), (pref) =>
                {
                    MonoSingleton<GuideXLManager>.Instance.mirrorTransformEffPrefab = pref as GameObject;
                }); //加载爆炸特效
            }
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/XLHintCardPrefab.prefab", typeof(GameObject), (pref) =>
            {
                MonoSingleton<GuideXLManager>.Instance.xlHintCardPrefab = pref as GameObject; //提示扑克牌预制体
            });
            // The hundred-flowers card prefab is loaded only in the "xueliubabao_baihua" mode.
            if (MonoSingleton<GuideManager>.Instance.curModeStr == "xueliubabao_baihua")
            {
                yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync("UI/Prefabs/View/table/UIHundredFlowerFlowerCard.prefab", typeof(GameObject), (pref) =>
                {
                    MonoSingleton<GuideXLManager>.Instance.hundredFlowersCardPrefab = pref as GameObject;
                });
            }

            isinitfinsh = true;
        }

        private Transform _nodeCuoPai;
        private Transform _cardShow;
        private Transform _cardBack;
        private int cuopaiCardNum;

        #region  竹露171冲刺模式
        private GameObject zhuLuRootBg;
        private Transform xlZhuLuCard;
        private Image xlZhuLuCardImg;
        private GameObject xlZhuLuCardBack;
        private Animator zhuLuWuJiangAnim;
        private MeshRenderer zhuLuWuJiangRaodong;
        private RawImage zhuLuWuJiangImg;
        private Image zhuLuWuJiangNameImg;
        private Image zhuLuWuJiangCardImg;
        private Image zhuLuWuJiangTypeBgImg;
        private Image zhuLuWuJiangTypeNameImg;
        private Text zhuLuWuJiangTypeCount;
        private Animator zhuLuCardAnim;
        private Image zhuLuCardNumImg;
        private GameObject zhuLuFlyCardObj;
        /// <summary>
        /// Cached shader property id for "_Value", computed once per instance at construction.
        /// </summary>
        int shaderPropertyId = Shader.PropertyToID("_Value");

        #endregion

        private Animator zhuLuWuJiangAnim_xiao;
        private MeshRenderer zhuLuWuJiangRaodong_xiao;
        private RawImage zhuLuWuJiangImg_xiao;
        private Image zhuLuWuJiangNameImg_xiao;
        private Image zhuLuWuJiangCardImg_xiao;
        private Image zhuLuWuJiangTypeBgImg_xiao;
        private Image zhuLuWuJiangTypeNameImg_xiao;
        private Text zhuLuWuJiangTypeCount_xiao;

        private GameObject cardNumObj;
        private Text cardNumText;
        /// <summary>
        /// Must run before ShowCardNum or CloseCardNum, which use the cached object and text
        /// without null checks.
        /// </summary>
        void InitCardNum()
        {
            cardNumObj = SelfTrans.Find("CardNums").gameObject;
            cardNumText = cardNumObj.transform.Find("num").GetComponent<Text>();
        }

        public void ShowCardNum(int num)
        {
            // Checking activeSelf first skips redundant SetActive calls when the counter is
            // already in the wanted state.
            if (!cardNumObj.activeSelf)
            {
                cardNumObj.SetActive(true);
            }
            cardNumText.text = num.ToString();
        }

        private void CloseCardNum()
        {
            if (cardNumObj.activeSelf)
            {
                cardNumObj.SetActive(false);
            }
        }
        #region 夺宝
        private Transform nodeDuobao;
        private Transform topDuobao;
        private Transform duobaoTitle;
        private Transform duobaoBg;
        private Transform duobaoTipTxt;
        public Transform topDuobao_8;
        /// <summary>
        /// Caches the Duobao transforms by path under this view. ShowDuoBaoWindow and DuoBaoMove
        /// rely on them being found.
        /// </summary>
        void InitDuoBao()
        {
            nodeDuobao = transform.Find("nodeDuobao");
            topDuobao = transform.Find("topDuobao");
            duobaoTitle = transform.Find("nodeDuobao/title");
            duobaoBg = transform.Find("nodeDuobao/bg");
            duobaoTipTxt = transform.Find("nodeDuobao/txtTip");

            topDuobao_8 = transform.Find("topDuobao_8");
        }

        /// <summary>
        /// Lays out, fades in and flips the Duobao cards one by one. It returns early when
        /// duobaoCards is null and does nothing else.
        /// </summary>
        void ShowDuoBaoWindow()
        {
            if (MonoSingleton<GuideXLManager>.Instance.duobaoCards == null)
            {
                return;
            }
            var cardsTrans = nodeDuobao.Find("cards");
            // Cards are centered 170 units apart. Fewer than four use offset i - 1, so three cards
            // sit at -170, 0 and 170. Four or more use i - 1.5, so four sit at -255, -85, 85 and
            // 255. The "cards" node needs at least as many children as there are cards.
            for (int i = 0; i < MonoSingleton<GuideXLManager>.Instance.duobaoCards.Count; i++)
            {
                var singleCardTrans = cardsTrans.GetChild(i);
                if (MonoSingleton<GuideXLManager>.Instance.duobaoCards.Count < 4)
                {
                    singleCardTrans.localPosition = new Vector3((i - 1) * 170, 0f, 0f);
                }
                else
                {
                    singleCardTrans.localPosition = new Vector3((i - 1.5f) * 170, 0f, 0f);
                }
                singleCardTrans.localScale = Vector3.one;

            }
            nodeDuobao.gameObject.SetActiveEx(true);
            nodeDuobao.localScale = Vector3.one;
            nodeDuobao.localPosition = Vector3.zero;

            duobaoTitle.gameObject.SetActiveEx(true);
            duobaoBg.gameObject.SetActiveEx(true);
            duobaoTipTxt.gameObject.SetActiveEx(true);

            // Alpha is forced to 0 before the 0.1 s fade, so repeated showings always fade in from
            // transparent.
            nodeDuobao.GetComponent<CanvasGroup>().alpha = 0;
            nodeDuobao.GetComponent<CanvasGroup>().DOFade(1f, 0.1f);
            SoundMgr.Instance.PlayVoice("duobao_show");

            for (int i = 0; i < cardsTrans.childCount; i++)
            {
                var singleCardTrans = cardsTrans.GetChild(i);
                // Children past the last card index are hidden. With two cards, for example,
                // children 2 and up are turned off.
                if (i > MonoSingleton<GuideXLManager>.Instance.duobaoCards.Count - 1)
                {
                    singleCardTrans.gameObject.SetActiveEx(false);
                    continue;
                }

                var back = singleCardTrans.Find("Back");
                var front = singleCardTrans.Find("Front");

                var cardNum = front.Find("CardNum").GetComponent<Image>();
                var colorS = front.Find("ColorS").GetComponent<Image>();

                singleCardTrans.gameObject.SetActiveEx(true);
                back.gameObject.SetActiveEx(true);
                front.gameObject.SetActiveEx(false);
                // The face is set while it is still hidden; the sprites load asynchronously and
                // appear when the flip reveals the front.
                SetDuoBaoCardInfo(MonoSingleton<GuideXLManager>.Instance.duobaoCards[i], cardNum, colorS);
                var seq = DOTween.Sequence();
                // Flips are staggered by 0.5 s after a 0.2 s lead-in: card 0 starts at 0.2 s and
                // card 2 at 1.2 s. Each flip narrows to zero width while stretching to 1.2 tall
                // over 0.2 s, swaps back for front at the midpoint, then restores scale over 0.2
                // s.
                seq.AppendInterval(0.2f + i * 0.5f);
                seq.AppendCallback(() =>
                {
                    SoundMgr.Instance.PlayVoice("duobao_flip");
                });
                seq.Append(singleCardTrans.DOScaleX(0, 0.2f));
                seq.Join(singleCardTrans.DOScaleY(1.2f, 0.2f));
                seq.AppendCallback(() =>
                {
                    back.gameObject.SetActiveEx(false);
                    front.gameObject.SetActiveEx(true);
                });
                seq.Append(singleCardTrans.DOScaleX(1f, 0.2f));
                seq.Join(singleCardTrans.DOScaleY(1f, 0.2f));
            }
        }

        /// <summary>
        /// Moves the shown Duobao cards up to topDuobao, then refreshes the tip cards and the hand.
        /// InitDuoBao must have run, and the cards should already be laid out by ShowDuoBaoWindow.
        /// </summary>
        public void DuoBaoMove()
        {
            var transCards = nodeDuobao.Find("cards");
            var seq = DOTween.Sequence();
            seq.AppendInterval(0.1f);
            seq.AppendCallback(() =>
            {
                duobaoTitle.gameObject.SetActiveEx(false);
                duobaoBg.gameObject.SetActiveEx(false);
                duobaoTipTxt.gameObject.SetActiveEx(false);
                SoundMgr.Instance.PlayVoice("duobao_fly");
                // Each card starts its flight 0.05 s after the previous one. Card 3, for example,
                // leaves at 0.15 s and moves to topDuobao's world position while shrinking to 0.1
                // scale over 0.5 s.
                for (int i = 0; i < transCards.childCount; i++)
                {
                    var singleCardTrans = transCards.GetChild(i);
                    var childBackSeq = DOTween.Sequence();
                    childBackSeq.AppendInterval(i * 0.05f);
                    childBackSeq.Append(singleCardTrans.DOMove(topDuobao.position, 0.5f));
                    childBackSeq.Join(singleCardTrans.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.5f));
                }
            });

            // The 0.5 s wait starts right after the flight callback fires, so ShowDuoBaoTipCards
            // runs once the first card lands, while later staggered cards are still moving.
            seq.AppendInterval(0.5f);
            seq.AppendCallback(() =>
            {
                ShowDuoBaoTipCards();
            });
            seq.AppendCallback(() =>
            {
                RefreshHandDuoBao();
            });
            seq.AppendCallback(() =>
            {
            });
            // This guide event is sent at call time, before any of the tweens above have played.
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLEXL_GUIDE_NEXT);
        }

        /// <summary>
        /// Splits a card value into a color index (value / 13) and a number index (value % 13). For
        /// example, 27 gives color 2 and number 1, which loads red_1.png and color_2.png. Colors 0
        /// and 2 take the red number sprites, and any other color takes the black ones.
        /// </summary>
        void SetDuoBaoCardInfo(int duobaoNum, Image cardNum, Image cardColor)
        {
            string cardAtlasPath = "UI/Atlas/table_base/card/";
            string redCardNumPath = cardAtlasPath + "red_{0}.png";
            string blackCardNumPath = cardAtlasPath + "black_{0}.png";
            string colorPath = cardAtlasPath + "color_{0}.png";
            int colorId = duobaoNum / 13;
            int cardNumId = duobaoNum % 13;
            if (colorId == 0 || colorId == 2)
            {
                var cardPath = string.Format(redCardNumPath, cardNumId.ToString());
                // Loading is asynchronous, so the callback checks that the target Image still
                // exists before assigning the sprite.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardPath, typeof(Sprite), (obj) =>
                {
                    if (cardNum != null)
                        cardNum.sprite = obj as Sprite;
                });
            }
            else
            {
                var cardPath = string.Format(blackCardNumPath, cardNumId.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(cardPath, typeof(Sprite), (obj) =>
                {
                    if (cardNum != null)
                        cardNum.sprite = obj as Sprite;
                });
            }
            // The color sprite is chosen from the same color index whatever the number sprite's
            // color family.
            var colorPath_o = string.Format(colorPath, colorId.ToString());
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(colorPath_o, typeof(Sprite), (obj) =>
            {
                if (cardColor != null)
                    cardColor.sprite = obj as Sprite;
            });
        }

        #endregion
    }
}
