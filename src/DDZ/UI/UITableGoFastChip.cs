/*
 * Builds the fast-run table view's effect layer: it declares the view's fields, keeps its event
 * subscriptions in step, preloads effect prefabs into the bbEffectDict pool and plays them.
 * PreLoadAllEffect requests each prefab. Each loaded prefab is instantiated once, hidden, given
 * normalized sorting orders by Set3DeffectLayer and stored under its path. SetBombStandBy and
 * SetBombBoom show and hide those stored instances directly, while LoadEffectFromPool plays
 * throw-away clones of them. Every play path raises and lowers the shared playingEffectCount,
 * which switches the effect camera on and off. The pool must be filled before any play method
 * looks a name up.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public partial class UITableGoFastChip : UITableBaseView
    {
        #region ui

        #region Cinemachine

        private Cinemachine.CinemachineBrain cinemachineBrain;
        /// <summary>
        /// 不能用Instantiate ,初始化创建有问题
        /// </summary>
        private const string CARD_PREFAB = "UI/Prefabs/Common/GoFast/GoFastCardPrefab.prefab";

        private const string CARD_PREFAB_M = "UI/Prefabs/Common/CardEndOutPrefab.prefab";

        /// <summary>
        /// Public path constants serve twice: as the asset path to load and as the key the loaded
        /// effect is stored under in bbEffectDict. LoadEffectFromPool also checks for
        /// GUAN_MEN_PREFAB by this key.
        /// </summary>
        public const string SHOU_CHU_PREFAB = "DDZ_GDY/shouchu/ShouChuEffect.prefab";

        public const string GUAN_MEN_PREFAB = "DDZ_GDY/guanmen/TableGuanMenEffect.prefab";
        /// <summary>
        /// 不能用Instantiate ,初始化创建有问题
        /// </summary>
        private const string HEART_BREAK_PREFAB = "EffPref/DDZ_biaodekuai_junei_heart/DDZ_biaodekuai_junei_heart.prefab";
        private Vector2 wideSpace;

        private Vector3 bombLevel1StandbyLoc;
        /// <summary>
        /// Offset added to the local position of the six bomb text effects when they are
        /// instantiated in PreLoadAllEffect.
        /// </summary>
        private Vector3 bombOthersStandbyLoc;

        /// <summary>
        /// These four strings are plain names rather than asset paths. PreLoadOneEffect's alias
        /// argument lets an effect be stored in bbEffectDict under a name like these instead of
        /// under its path.
        /// </summary>
        public const string GUAN_MEN_PREFAB_MY = "GUAN_MEN_PREFAB_MY";
        public const string GUAN_MEN_PREFAB_RIGHT = "GUAN_MEN_PREFAB_RIGHT";
        public const string GUAN_MEN_PREFAB_OPPOSITE = "GUAN_MEN_PREFAB_OPPOSITE";
        public const string GUAN_MEN_PREFAB_LEFT = "GUAN_MEN_PREFAB_LEFT";
        private HashSet<string> GuanMenPrefabNames;

        private GameObject _cardPrefab;
        private GameObject _cardPrefab_M;

        public GameObject zhaparentObj;
        public GameObject zha1Obj;
        public GameObject zha2Obj;
        public GameObject zha3Obj;
        public GameObject zha4Obj;
        private GameObject mytabelObj;
        private GameObject myuiObj;
        private GameObject rtabelObj;
        private GameObject ltabelObj;
        private GameObject otabelObj;
        
        //抓到牌时的效果
        private const string TOU_YOU_PREFAB = "EffPref/DDZ_Guan_Egg/touyou2/TableTouYouEffect.prefab";
        private const string TOU_YOU_DABAICHUI_PREFAB = "EffPref/DDZ_zhahongyan_touyou_dabaichui/DDZ_zhahongyan_dabaichui_spine.prefab";

        private GameObject _touyouEffectPrefab;
        private GameObject _touyouDabaichuiEffectPrefab;
        private Transform _touYouAniNode;
        
        ///手牌位置
        private Transform myCardsTran;

        /// <summary>
        /// 手牌火焰位置
        /// </summary>
        private Transform myCardsFireTran;

        private List<int> mycardZhaList;

        ///玩家头像位置
        private Transform roleparent;

        /// <summary>
        /// Hand card views in display order; SetBombStandBy indexes into this list with the indexes
        /// returned by GetSelectCardsIndexes.
        /// </summary>
        private List<GoFastCardEndgameClickable> mycardslist = new List<GoFastCardEndgameClickable>();

        private GoFastChipTopComment topCom;
        private GoFastBottomComment bottomCom;
        private GoFastTipComment tipCom;

        /* 自己玩家操作界面组件 */
        private GoFastChipMyPlayerComment myoperaCom;
        /* 右方玩家操作界面组件 */
        private GoFastChipRightPlayerComment rightoperaCom;
        /* 左方玩家操作界面组件 */
        private GoFastChipLeftPlayerComment leftoperaCom;
        /* 对面玩家操作界面组件 */
        private GoFastChipOppositePlayerComment oppositeoperaCom;

        private GameObject selectChip;
        private Text limiteDes;
        private GameObject goFastRuChangKa;
        private Text goFastRuChangKaTxt;
        private MButton selectChipStartGame;
        private GameObject curShowBombEffect;

        private bool isinitfinsh;

        private bool canNext;

        private int tipsindex;
        private int rroleid;
        private int lroleid;
        private int oroleid;

        /// <summary>
        /// 是否锁牌
        /// </summary>
        private bool lockCards;

        /// <summary>
        /// 是否托管
        /// </summary>
        private bool tuoguan;

        /// <summary>
        /// 图腾头像
        /// </summary>
        private GameObject leftPlayerHead;

        private GameObject rightPlayerHead;

        private GameObject oppositePlayerHead;

        private GameObject myPlayerHead;

        /// <summary>
        /// 特效触发点
        /// </summary>
        private Transform FxPai;

        private UIMagicFaceCom magicFaceCom;

        private Transform card3;


        private Animator DDZ_Biaodekuai_kaijudonghua;
        private Text kaijudonghuaJuText;
        private GameObject kaijudonghuaTip;
        private Animator DDZ_Biaodekuai_hongtao3xianchu;

        private Animation DDZ_Biaodekuai_shouchu;

        private Animation DDZ_Biaodekuai_shouchu_idea;

        private Animator DDZ_2024_Biaodekuai_shouchu;

        private GameObject paocheEff;

        private Transform bianchengqiu;

        private Transform effectPoolTrans;

        private Transform effectPoolBombStandbyTrans;

        private Button btnMaskBg;
        private Image bombMask;

        private Table.TableCallNext callNext;

        private GameObject DDZ_2024_UI_biaodeikuai_shifojixu;

        private Text shifoujixuCoinCountText;
        private Button shifoujixuContinueBtn;
        private Button shifoujixuCancelBtn;
        private Transform shifoujixuContinueText;

        private GameObject DDZ_biaodekuai_dun_use;

        private GameObject DDZ_2024_UI_biaodeikuai_benjudifen;
        private Text benjudifen;

        /// <summary>
        /// 3D特效堆栈管理器
        /// </summary>
        private GoFastChipTableFxCtrl _GoFastChipTableFxCtrl;

        private UIFakeTableBuyPanel _tableQuickBuyItemPanel;

        private GameObject _effectCameraObj;

        private Camera _effectCamera;

        /// <summary>
        /// 播放中的特效数量
        /// </summary>
        private int _playingEffectCount;

        /// <summary>
        /// Every write re-evaluates the effect camera. When the quality setting is below 2, the
        /// camera renders only while the count is non-zero: going from 0 to 1 enables it, and
        /// dropping back to 0 disables it. At quality 2 or higher the camera is forced off whatever
        /// the count. Because the test is != 0, a count that went negative would also keep it on.
        /// </summary>
        private int playingEffectCount
        {
            get => _playingEffectCount;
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

        private GameObject _heartBreak;

        private List<List<int>> tipCard = new List<List<int>>();

        /// <summary>
        /// Layer that Set3DeffectLayer assigns to effect transforms, except for the race-car
        /// effects listed there.
        /// </summary>
        private int LayerUI;

        private int curSendCardCCRC = -1;

        private Transform _fxFlyPrefab_jinbidui;

        private const string RESULT_GOLD_FLY_PREFAB_JINBIDUI = "EffPref/DDZ_jinbidui_fly_particle/DDZ_jinbidui_fly_particle.prefab";

        private GameObject _fuhuoTipEff;

        private List<string> _continueVoiceList;

        private List<string> _dawanleVoiceList;

        private Dictionary<int, int> cardDictionary;

        private List<Sequence> sequences = new List<Sequence>();

        private int seqId;

        private int lastClearId;

        private Coroutine _coroutine;

        private GoFastCardEndgameClickable idnexCards;

        private GoFastCardEndgameClickable endindexCards;

        private QUICountdown _clockCountdown;

        #endregion

        #region prefab


        #endregion
        #endregion

        #region 事件

        /// <summary>
        /// Each event registered here has a matching Unregister in OnRemoveListener; there are
        /// thirteen in both. Adding an event needs both sides, or the handler keeps firing after
        /// the view's listeners are removed.
        /// </summary>
        public override void OnAddListener()
        {
            base.OnAddListener();
            EventCenter.Instance.Register(EventEnum.ShowTableEndgameUI, showSelectCardsTypeAni);
            EventCenter.Instance.Register(EventEnum.TableRestart, RestartGame);
            EventCenter.Instance.Register(EventEnum.LandlordCard, StartSupei);
            EventCenter.Instance.Register(EventEnum.ReconnectToLobbyNotify, Reconnect2Lobby_Handler);
            EventCenter.Instance.Register(EventEnum.ShopTurbonItemChanged, UpdateDecoratin);
            EventCenter.Instance.Register(EventEnum.SwitchStateChange, UpdateDecoratinRedPoint);

            // The shortage-state update and the shortage-window close both route to the same
            // JinbibuzuClose handler.
            EventCenter.Instance.Register(EventEnum.UpdateBuzuState, JinbibuzuClose);
            EventCenter.Instance.Register(EventEnum.CloseBuzuUI, JinbibuzuClose);

            EventCenter.Instance.Register(EventEnum.UpdateGoFastMatchChoosedChipState, UpdateSelectCoin);

            // Lets other components change the shared effect count through AddPlayingEffectCount,
            // so their effects also keep the effect camera running.
            EventCenter.Instance.Register(EventEnum.AddTablePlayingEffectCount, AddPlayingEffectCount);

            EventCenter.Instance.Register(EventEnum.OnGoFastMatchStarted, OnGoFastMatchStart);
            EventCenter.Instance.Register(EventEnum.OnInMatchQueue, OnInMatchQueue);
            EventCenter.Instance.Register(EventEnum.UpdateUserChip, UpdateMyChipInfo);
        }
        public override void OnRemoveListener()
        {
            base.OnRemoveListener();
            // Dropping the dictionary means the next PreLoadAllEffect creates a fresh empty one
            // and loads again, instead of returning early because the dictionary is non-empty.
            // Load callbacks that finish after this point skip storing, because _initEff uses a
            // null-conditional Add.
            bbEffectDict = null;
            EventCenter.Instance.Unregister(EventEnum.ShowTableEndgameUI, showSelectCardsTypeAni);
            EventCenter.Instance.Unregister(EventEnum.UpdateBuzuState, JinbibuzuClose);
            EventCenter.Instance.Unregister(EventEnum.TableRestart, RestartGame);
            EventCenter.Instance.Unregister(EventEnum.LandlordCard, StartSupei);
            EventCenter.Instance.Unregister(EventEnum.ReconnectToLobbyNotify, Reconnect2Lobby_Handler);
            EventCenter.Instance.Unregister(EventEnum.ShopTurbonItemChanged, UpdateDecoratin);
            EventCenter.Instance.Unregister(EventEnum.SwitchStateChange, UpdateDecoratinRedPoint);
            EventCenter.Instance.Unregister(EventEnum.CloseBuzuUI, JinbibuzuClose);
            EventCenter.Instance.Unregister(EventEnum.UpdateGoFastMatchChoosedChipState, UpdateSelectCoin);
            EventCenter.Instance.Unregister(EventEnum.AddTablePlayingEffectCount, AddPlayingEffectCount);
            EventCenter.Instance.Unregister(EventEnum.OnGoFastMatchStarted, OnGoFastMatchStart);
            EventCenter.Instance.Unregister(EventEnum.OnInMatchQueue, OnInMatchQueue);
            EventCenter.Instance.Unregister(EventEnum.UpdateUserChip, UpdateMyChipInfo);
        }

        private void UpdateMyChipInfo()
        {
            // During replay nothing here runs: neither the gold display nor the store refresh
            // happens.
            if (!MonoSingleton<ReplayManager>.Instance.isReplay)
            {
                myoperaCom.playerinfo.NewUpdatePlayerNormalGold(UserData.Instance.chip, true);
                //筹码变化可能影响购买界面的配置
                //存在充值时，需要请求最新的数据信息
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreViewInGame>())
                {
                    // Re-sends the enter-room request with the current room id and 1, so the open
                    // in-game store receives fresh data.
                    Singleton<GoFastContrlMgr>.Instance.SendEnterRoomReq(Singleton<GoFastContrlMgr>.Instance.goFastEnterRoomResult.roomId, 1);
                }
            }
        }


        #endregion

        #region 跑得快匹配开局动画
        private void OnInMatchQueue()
        {
            // Shows the tip component's prompt message while the player waits in the match queue.
            tipCom.UpdatePromptMsgState(true);
        }
        
        /// <summary>
        /// 匹配结束清理状态
        /// </summary>
        private void MatchEndHandler()
        {
            // Resets the table after a match: the return button is restored, the match-type label
            // is hidden and auto-play is switched off. The three opponent seats are cleared by
            // passing null, and the bomb standby effect is called with false and 0.
            topCom.SetReturnBtnShow(true);
            topCom.SetTopLeftMatchTypeShow(false);
            myoperaCom.TuoguanHandler(false);
            leftoperaCom.SetPlayerInfo(null);
            rightoperaCom.SetPlayerInfo(null);
            oppositeoperaCom.SetPlayerInfo(null);
            _GoFastChipTableFxCtrl.PlayGoFastBombStandbyFx(false, 0);
        }
        #endregion

        /// <summary>
        /// 预加载全部特效
        /// </summary>
        /// <returns></returns>
        public IEnumerator PreLoadAllEffect()
        {
            // The dictionary is created lazily, so this also recovers after OnRemoveListener has
            // set it to null.
            if (bbEffectDict == null)
                bbEffectDict = new Dictionary<string, GameObject>();
            // A non-empty pool counts as already loaded. This matters because _initEff uses Add,
            // which throws on a key that is already present.
            if (bbEffectDict.Count > 0)
                yield break;
            // effectPoolTrans must be set before any load starts, because PreLoadOneEffect's
            // callback drops every result while it is still null.
            effectPoolTrans = transform.Find("EffectPool");
            effectPoolBombStandbyTrans = effectPoolTrans.Find("BombParent");
            // Puts the pool canvas on the "Effect" sorting layer so pooled effects sort separately
            // from ordinary UI.
            effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";
            // Yielding between requests spreads them over frames, one request per frame. Each call
            // only starts a load; the effect enters bbEffectDict later, when the ResourceMgr
            // callback runs.
            yield return null;

            //炸弹相关特效
            PreLoadOneEffect("DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_5_zi.prefab", transform, bombOthersStandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_6_zi.prefab", transform, bombOthersStandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_7_zi.prefab", transform, bombOthersStandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_8_zi.prefab", transform, bombOthersStandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_3W_zi.prefab", transform, bombOthersStandbyLoc);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_4W_zi.prefab", transform, bombOthersStandbyLoc);

            yield return null;
            // The six race-car explosion effects go under the pool. Set3DeffectLayer leaves their
            // layer unchanged, and SetBombBoom picks an animator state for them by these exact
            // paths.
            PreLoadOneEffect("DDZ_biaodekuai_hupai_01_saiche/DDZ_biaodekuai_hupai_01_saiche_5X.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_hupai_01_saiche/DDZ_biaodekuai_hupai_01_saiche_6x.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_7X.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_8X.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_hupai_02_saiche/DDZ_biaodekuai_hupai_02_saiche_3W.prefab", effectPoolTrans);
            yield return null;
            PreLoadOneEffect("DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_4W.prefab", effectPoolTrans);
            
            yield return null;
            // The two pooled effects that LoadEffectFromPool clones; GUAN_MEN_PREFAB also gets its
            // "guanmen" Spine animation there.
            PreLoadOneEffect(SHOU_CHU_PREFAB, effectPoolTrans);
            yield return null;
            PreLoadOneEffect(GUAN_MEN_PREFAB, effectPoolTrans);
            yield return null;
        }

        private void _initEff(string path, GameObject prefabGo, Transform parentTrans, Vector3 offset = default)
        {
            // Makes one hidden instance per loaded prefab. SetBombStandBy and SetBombBoom reuse
            // this instance, while LoadEffectFromPool clones it.
            var go = Instantiate(prefabGo, parentTrans);
            if (go == null) return;
            go.SetActiveEx(false);
            RectTransform p = go.GetComponent<RectTransform>();
            // Only objects with a RectTransform get the offset; any other effect keeps the
            // prefab's local position.
            if (p)
                p.localPosition = p.localPosition + offset;
            Set3DeffectLayer(go.transform, path);
            bbEffectDict?.Add(path, go);
        }
        
        /// <summary>
        /// 预加载单个特效
        /// </summary>
        public void PreLoadOneEffect(string path, Transform parentTrans, Vector3 offset = default, string alias = null)
        {
            //将所有加载到的特效放置在EffectPool下
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, go =>
            {
                // A load that failed, or one that arrives before the EffectPool transform has been
                // found, is ignored and never enters the pool.
                if (go == null || effectPoolTrans == null)
                    return;
                // Because the alias replaces path before _initEff, both the dictionary key and the
                // name Set3DeffectLayer compares against become the alias.
                if (alias != null)
                {
                    path = alias;
                }
                _initEff(path, go, parentTrans, offset);
            });

        }

        /// <summary>
        /// Rebases sorting orders in three passes. Pass one finds the lowest order among the
        /// effect's particle renderers, canvases and mesh renderers. Pass two subtracts that lowest
        /// order from each of them. Pass three adds 10 to every enabled renderer and canvas. For
        /// example, orders 105, 110 and 120 become 0, 5 and 15, then 10, 15 and 25, so the effect's
        /// lowest part always sits at 10 whatever the prefab used.
        /// </summary>
        public void Set3DeffectLayer(Transform parent, string path)
        {
            Transform[] transArr = parent.GetComponentsInChildren<Transform>(true);
            // The search starts at 10000, so a lowest order above that is never recorded. Orders
            // 10005 and 10010 are therefore reduced by 10000 to 5 and 10, and end at 15 and 20.
            int allParticleOrder = 10000;
            //先找特效最大的ordel值
            foreach (Transform t in transArr)
            {
                //这里用ParticleSystem判断粒子，因为特效文件有的默认不加载ParticleSystemRenderer渲染器
                ParticleSystem ps = t.GetComponent<ParticleSystem>();
                if (ps != null)
                {
                    var pr = ps.GetComponent<Renderer>();
                    // A particle system whose renderer is disabled is skipped for the whole
                    // transform, including the layer assignment at the end of the loop.
                    if (!pr.enabled)
                        continue;
                    var order = pr.sortingOrder;
                    if (order < allParticleOrder)
                    {
                        allParticleOrder = order;
                        continue;
                    }
                }

                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled)
                {
                    var order = canvas.sortingOrder;
                    if (order < allParticleOrder)
                    {
                        allParticleOrder = order;
                        continue;
                    }
                }

                MeshRenderer meshR = t.GetComponent<MeshRenderer>();
                if (meshR != null && meshR.enabled)
                {
                    var order = meshR.sortingOrder;
                    if (order < allParticleOrder)
                    {
                        allParticleOrder = order;
                        continue;
                    }
                }

                SkinnedMeshRenderer skinR = t.GetComponent<SkinnedMeshRenderer>();
                // Unlike the other three checks, skinned mesh renderers count toward the minimum
                // even when disabled; pass two only shifts them when enabled.
                if (skinR != null)
                {
                    var order = skinR.sortingOrder;
                    if (order < allParticleOrder)
                    {
                        allParticleOrder = order;
                        continue;
                    }
                }

                //衍射需要地图背景
                //可能会有个别动画挡住背景ui，比如报警动画(2d中特效文件只出spine，挂载就明显看到变动)
                if (path != "DDZ_biaodekuai_hupai_01_saiche/DDZ_biaodekuai_hupai_01_saiche_5X.prefab" &&
                    path != "DDZ_biaodekuai_hupai_01_saiche/DDZ_biaodekuai_hupai_01_saiche_6x.prefab" &&
                    path != "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_7X.prefab" &&
                    path != "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_8X.prefab" &&
                    path != "DDZ_biaodekuai_hupai_02_saiche/DDZ_biaodekuai_hupai_02_saiche_3W.prefab" &&
                    path != "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_4W.prefab")
                {
                    t.gameObject.layer = this.LayerUI;
                }
            }

            //再把所有找到的ordel减去基数
            foreach (Transform t in transArr)
            {
                //这里用ParticleSystem判断粒子，因为特效文件有的默认不加载ParticleSystemRenderer渲染器
                ParticleSystem ps = t.GetComponent<ParticleSystem>();
                if (ps != null)
                {
                    var pr = ps.GetComponent<Renderer>();
                    // When the particle renderer is disabled, the transform falls through to the
                    // canvas and mesh checks below instead of being skipped as in pass one.
                    if (pr.enabled)
                    {
                        pr.sortingOrder -= allParticleOrder;
                        continue;
                    }
                }

                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled)
                {
                    canvas.sortingOrder -= allParticleOrder;
                    continue;
                }

                MeshRenderer meshR = t.GetComponent<MeshRenderer>();
                if (meshR != null && meshR.enabled)
                {
                    meshR.sortingOrder -= allParticleOrder;
                    continue;
                }

                SkinnedMeshRenderer skinR = t.GetComponent<SkinnedMeshRenderer>();
                if (skinR != null && skinR.enabled)
                {
                    skinR.sortingOrder -= allParticleOrder;
                }
            }

            //最后保存特效显示在地图背景是上层位置
            foreach (Transform t in transArr)
            {
                // Renderer covers particle, mesh and skinned mesh renderers alike, so every
                // enabled one is lifted by 10. A canvas is lifted only when the transform has no
                // enabled renderer.
                Renderer ps = t.GetComponent<Renderer>();
                if (ps != null && ps.enabled)
                {
                    ps.sortingOrder += 10;
                    continue;
                }

                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas != null && canvas.enabled)
                {
                    canvas.sortingOrder += 10;
                }
            }
        }

        public void SetBombStandBy(bool isShow, string fxName)
        {
            // Unknown names are ignored. A request matching the current active state also does
            // nothing, so the counter changes only on a real show or hide.
            if (bbEffectDict.ContainsKey(fxName))
            {
                GameObject fxGO = bbEffectDict[fxName];
                if(fxGO.activeSelf!=isShow)
                {
                    if (isShow)
                    {
                        var layOut = myCardsTran.GetComponent<GridLayoutGroup>();

                        // Showing needs at least one selected card: the effect is placed at the
                        // first selected card's bomb position, and ids[0] is read without a check.
                        List<int> ids = GetSelectCardsIndexes();
                        fxGO.transform.position = mycardslist[ids[0]].GetBombEffectPos();
                        // The prefab must contain the child path root/BG/bottom; its width is
                        // stretched to cover the selection.
                        RectTransform rt = fxGO.transform.Find("root/BG/bottom").GetComponent<RectTransform>();
                        int span = ids[ids.Count - 1] - ids[0];
                        int cardWidth = 166;
                        // Width is (span - 1) gaps of card width plus spacing, plus one card. For
                        // selected indexes 2 through 6 with spacing.x of -100, span is 4, so the
                        // width is 3 * 66 + 166 = 364.
                        rt.sizeDelta = new Vector2((span-1) * (cardWidth + layOut.spacing.x) + cardWidth, rt.sizeDelta.y);
                        //缩放要与自己手牌一致
                        fxGO.transform.localScale = myCardsTran.localScale;
                        fxGO.SetActive(isShow);
                        playingEffectCount++;
                    }
                    else
                    {
                        fxGO.SetActive(isShow);
                        playingEffectCount--;
                    }
                }
            }
        }

        /// <summary>
        /// 播放爆炸动画
        /// </summary>
        /// <param name="fxNameUse"></param>
        /// <param name="fxNameBoom"></param>
        /// <param name="needFly"></param>
        /// <param name="flyTime"></param>
        /// <param name="boomLocalPos"></param>
        /// <param name="boomTime"></param>
        /// <returns></returns>
        public IEnumerator SetBombBoom(string fxNameUse, string fxNameBoom, bool needFly, float flyTime, Vector3 boomLocalPos, float boomTime)
        {
            // When fxNameBoom was never preloaded, the coroutine ends at once, with no mask and no
            // change to the count.
            if (bbEffectDict.TryGetValue(fxNameBoom, out var fxObj))
            {
                //将爆炸动画从脚本层级移出(为了后续代码的调节方便)
                Transform tran = fxObj.transform;
                // Parenting to FxPai first makes boomLocalPos relative to FxPai. SetParent keeps
                // world position by default, so moving the effect back under the pool leaves it at
                // that spot.
                tran.SetParent(this.FxPai);
                tran.localPosition = boomLocalPos;
                tran.SetParent(this.effectPoolTrans);
                fxObj.SetActive(true);
                playingEffectCount++;
                Animator anim = fxObj.GetComponent<Animator>();
                // Pad screens use the _Pad animator states. The 3W and 4W paths have their own
                // states, and every other name falls back to the hupai_01 state.
                if (GameCommon.IsPadScreen())
                {
                    if(fxNameBoom== "DDZ_biaodekuai_hupai_02_saiche/DDZ_biaodekuai_hupai_02_saiche_3W.prefab")
                    {
                        anim.Play("DDZ_biaodekuai_hupai_02_saiche_Pad");
                    }
                    else if(fxNameBoom == "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_4W.prefab")
                    {
                        anim.Play("DDZ_biaodekuai_hupai_03_saiche_4W_Pad");
                    }
                    else
                    {
                        anim.Play("DDZ_biaodekuai_hupai_01_saiche_Pad");
                    }
                }
                else
                {
                    if(fxNameBoom == "DDZ_biaodekuai_hupai_02_saiche/DDZ_biaodekuai_hupai_02_saiche_3W.prefab")
                    {
                        anim.Play("DDZ_biaodekuai_hupai_02_saiche");
                    }
                    else if(fxNameBoom == "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_4W.prefab")
                    {
                        anim.Play("DDZ_biaodekuai_hupai_03_saiche_4W");
                    }
                    else
                    {
                        anim.Play("DDZ_biaodekuai_hupai_01_saiche");
                    }
                }
                // The mask fades to 0.8 alpha in 0.06 s and holds until 0.1 s before boomTime. It
                // then fades out over 0.1 s, so the total is about boomTime; with boomTime 1.5
                // that is a 1.4 s wait plus 0.1 s.
                bombMask.gameObject.SetActiveEx(true);
                bombMask.DOFade(0.8f, 0.06f);
                yield return new WaitForSeconds(boomTime - 0.1f);
                bombMask.DOFade(0, 0.1f);
                yield return new WaitForSeconds(0.1f);
                bombMask.gameObject.SetActiveEx(false);
                // The instance is hidden, not destroyed, so the same pooled object can play again
                // on the next call.
                fxObj.SetActive(false);
                playingEffectCount--;
                   
                
            }
        }

        /// <summary>
        /// 播放池化特效
        /// </summary>
        /// <param name="name"></param>
        /// <param name="time"></param>
        /// <param name="parentTrans"></param>
        /// <returns></returns>
        public IEnumerator LoadEffectFromPool(string name, float time = 3f, Transform parentTrans = null, float delay = 0, Vector3 localPosition = default, bool isLast = false, bool isfanzhuan = false, int cardNum = 0)
        {
            // Unlike SetBombBoom, this clones the pooled object, so several copies can play at
            // once. Each clone is destroyed when its time is up.
            if (bbEffectDict.ContainsKey(name))
            {
                GameObject go = bbEffectDict[name];
                var tran = Instantiate(go.transform, effectPoolTrans);
                if (parentTrans != null)
                {
                    // The same parent swap as in SetBombBoom: localPosition is read relative to
                    // parentTrans, and the clone then returns to the pool at that world spot.
                    tran.SetParent(parentTrans);
                    tran.localPosition = localPosition;
                    tran.SetParent(effectPoolTrans);
                }
                // isLast moves the clone to the end of the pool's children so it draws above the
                // other pooled effects.
                if (isLast)
                    tran.SetAsLastSibling();
                // The count is raised only after the delay, so a clone still waiting does not keep
                // the effect camera on.
                yield return new WaitForSeconds(delay);
                tran.localScale = Vector3.one;
                playingEffectCount++;
                tran.gameObject.SetActiveEx(true);
                var ske = tran.GetComponent<SkeletonGraphic>();
                // Only the GUAN_MEN_PREFAB key plays the non-looping "guanmen" animation on track
                // 0; other effects rely on their own default playback.
                if (ske != null && name == GUAN_MEN_PREFAB)
                {
                    string aniName = "guanmen";
                    ske.AnimationState.SetAnimation(0, aniName, false);
                }
                // The clone stays visible for time seconds, 3 by default, before it is hidden and
                // destroyed.
                yield return new WaitForSeconds(time);
                playingEffectCount--;
                tran.gameObject.SetActiveEx(false);
                Destroy(tran.gameObject);
            }
            else
            {
                // An unknown name only logs an error; nothing is cloned and the count is
                // unchanged.
                Debug.LogError("no effect!");
            }
        }

        public void AddPlayingEffectCount(int count)
        {
            // Goes through the property so the effect camera is re-evaluated; a negative count
            // lowers the total.
            this.playingEffectCount += count;
        }
    }
}
