/*
 * Drives the effects and sounds of the TALVARIO card table: bomb blasts and standby lights,
 * rockets, table knocks, the first-play and finishing-blow effects, and the end-of-hand gold and
 * lightning flights between seats. Awake publishes the component as the static Instance, requests
 * the three bomb-text sprites, and preloads the gold-pile and lightning templates as inactive
 * children. Most effect calls go to the normal table UI when _uiTableTALVARIO is set, otherwise to
 * the guide table, and run as coroutines on this component. Settlement flights need the
 * seat-to-Transform dictionaries filled through the SetDicFly setters first. A gold flight ends
 * with a delayed sweep-light effect on each winning seat.
 */
using DDZ;
using DDZ.Table;
using DDZ.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// 特殊牌桌表现管理，与前端协议无接触
    /// 尽量不用coroutine 功能尽量分离
    /// </summary>
    public class TALVARIOTableFxCtrl : MonoBehaviour
    {
        /// <summary>
        /// These four names must match the ones chosen in PlayTALVARIOBombStandbyFx, or a light turned
        /// on there is never turned off.
        /// </summary>
        private List<string> bombStandbyFxNameList = new List<string>
        {
            "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_01.prefab",
            "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_02.prefab",
            "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_03.prefab",
            "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab"
        };
        /// <summary>
        /// Set in Awake and never cleared here, so it holds whichever instance woke last, even
        /// after that object is destroyed.
        /// </summary>
        public static TALVARIOTableFxCtrl Instance;
        /// <summary>
        /// Inactive template for seat-to-seat gold flights, set only when its async load returns;
        /// it stays null until then.
        /// </summary>
        private Transform _fxFlyPrefab;
        private const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab";

        /// <summary>
        /// Inactive template for gold-pile flights; PlayJinbidui* pass it to
        /// TableManager.TableGoldFly and depend on its load having finished.
        /// </summary>
        private Transform _fxFlyPrefab_jinbidui;
        private const string RESULT_GOLD_FLY_PREFAB_JINBIDUI = "EffPref/DDZ_jinbidui_fly_particle/DDZ_jinbidui_fly_particle.prefab";
        /// <summary>
        /// Keyed by seat position, not seat id: the flight start and end panel for each seat.
        /// PlayFxGoldFly reads keys 1001 to 1003 directly.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyParent = new Dictionary<int, Transform>();
        /// <summary>
        /// Resting spot for each seat's flight panel; PlayFxGoldFly copies these positions back
        /// onto _dicFlyParent before a new flight.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyDest = new Dictionary<int, Transform>();
        private Vector3 GOLD_FLY_SCALE = new Vector3(0.4f, 0.4f, 0.4f);
        private const float EXPLODE_DURATION = 0.3f;
        /// <summary>
        /// Used as a wait time as well: PlayShandianFly hides its markers after 0.8 s, and the
        /// sweep light waits twice this, 1.6 s.
        /// </summary>
        private const float FLY_DURATION = 0.8f;
        private const float RANDOM_RANGE = 80f;
        /// <summary>
        /// Bomb-text sprites that PlayFx puts on the blast prefab; InitBombTextImage fills them
        /// when its loads return.
        /// </summary>
        public Sprite sizha, wuzha, shuangwangzha;
        private const string PATH_SIZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangBomb_4.png";
        private const string PATH_WUZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangBomb_5.png";
        private const string PATH_SHUANGWANG_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangShuangwang.png";
        /// <summary>
        /// When set, this table UI takes every forwarded effect call; the guide table is used only
        /// while this is null.
        /// </summary>
        public UITableTALVARIO _uiTableTALVARIO;
        public GuideUITableTALVARIO _guideUITableTALVARIO;
        private Transform _fxFlyShandianPrefab;
        private const string RESULT_SHANDIAN_FLY_PREFAB = "EffPref/DDZ_qiwangtie_junei_shandian/DDZ_qiwangtie_junei_shandian.prefab";
        /// <summary>
        /// Per seat position: the panel each lightning bolt starts from or points to.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyShandian = new Dictionary<int, Transform>();
        /// <summary>
        /// Per seat position: the marker shown on the winning seat while its lightning plays.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyShandianStart = new Dictionary<int, Transform>();
        /// <summary>
        /// Per seat position: the marker shown on each losing seat that a bolt hits.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyShandianEnd = new Dictionary<int, Transform>();

        private void Awake()
        {
            Instance = this;
            // The sprite loads start first, so they may return before any blast is shown; all
            // three loads are asynchronous, and none of them blocks Awake.
            InitBombTextImage();
            //预加载
            InitResultGoldFly();
            // Both preloads skip work when their template is already set, so a second call does
            // not load again.
            InitResultShandian();
        }

        /// <summary>
        /// 齐王贴
        /// </summary>
        public void PlayFx_CiTie_Tie(string prefabName, Transform posTran)
        {
            // If neither table UI is set, no effect plays and no coroutine starts; the same
            // pattern holds for every forwarding method below.
            if (_uiTableTALVARIO != null)
            {
                // The coroutine runs on this component, so it stops if this object is disabled or
                // destroyed, not when the table UI is.
                StartCoroutine(_uiTableTALVARIO.LoadEffectFromPool(prefabName, 1, posTran));
            }
            else if (_guideUITableTALVARIO != null)
            {
                StartCoroutine(_guideUITableTALVARIO.LoadEffectFromPool(prefabName, 1, posTran));
            }
        }

        /// <summary>
        /// 敲桌子特效
        /// </summary>
        public void PlayFx_PlayQiaoZhuoZi(string prefabName, Transform posTran, int seatIndex)
        {
            if (_uiTableTALVARIO != null)
            {
                // Unlike the call above, this one also passes the seat index, with the other
                // optional arguments at their defaults.
                StartCoroutine(_uiTableTALVARIO.LoadEffectFromPool(prefabName, 1.067f, posTran, 0, default, false, false, seatIndex));
            }
            else if (_guideUITableTALVARIO != null)
            {
                StartCoroutine(_guideUITableTALVARIO.LoadEffectFromPool(prefabName, 1.067f, posTran, 0, default, false, false, seatIndex));
            }
        }

        /// <summary>
        /// 首出
        /// </summary>
        public void PlayFx_ShouChu(Transform posTran, int seatIndex)
        {
            if (_uiTableTALVARIO != null)
            {
                // The first-play effect is shown 50 units above posTran and lasts 2.34 s.
                StartCoroutine(_uiTableTALVARIO.LoadEffectFromPool("DDZ_GDY/shouchu/ShouChuEffect.prefab", 2.34f, posTran, 0, new Vector3(0, 50, 0), false, false, seatIndex));
            }
            else if (_guideUITableTALVARIO != null)
            {
                StartCoroutine(_guideUITableTALVARIO.LoadEffectFromPool("DDZ_GDY/shouchu/ShouChuEffect.prefab", 2.34f, posTran, 0, new Vector3(0, 50, 0), false, false, seatIndex));
            }
        }

        /// <summary>
        /// 播放绝杀特效
        /// </summary>
        public void PlayFx_PlayJueSha(Transform posTran, float delay)
        {
            // The voice plays at once; only the hammer effect waits for delay.
            SoundMgr.Instance.PlayVoice("qiwangwuersan_juesha", null);
            if (_uiTableTALVARIO != null)
            {
                // The trailing true is the only flag this call sets, and it is shared with the
                // guide-table branch.
                StartCoroutine(_uiTableTALVARIO.LoadEffectFromPool("DDZ_qiwangtie_dabaichui_spine/DDZ_7wangtie_dabaichui_spine.prefab", 1.25f, posTran, delay, new Vector3(0, 50, 0), true));
            }
            else if (_guideUITableTALVARIO != null)
            {
                StartCoroutine(_guideUITableTALVARIO.LoadEffectFromPool("DDZ_qiwangtie_dabaichui_spine/DDZ_7wangtie_dabaichui_spine.prefab", 1.25f, posTran, delay, new Vector3(0, 50, 0), true));
            }
        }

        #region 炸弹相关
        /// <summary>
        /// 关闭爆炸箭特效
        /// </summary>
        public void CloseBombArrowEffect() {
            if (_uiTableTALVARIO != null)
            {
                // Closes by the same prefab path that PlayFx_PlayBombArrow loads, so the two paths
                // must stay equal.
                _uiTableTALVARIO.CloseEffect("DDZ_GDY/bombarrow/TableBombArrowEffect.prefab");
            }
            else if (_guideUITableTALVARIO != null)
            {
                _guideUITableTALVARIO.CloseEffect("DDZ_GDY/bombarrow/TableBombArrowEffect.prefab");
            }
        }

        public void PlayFx_PlayBombArrow(Transform posTran, int seatIndex)
        {
            if (_uiTableTALVARIO != null)
            {
                StartCoroutine(_uiTableTALVARIO.LoadEffectFromPool("DDZ_GDY/bombarrow/TableBombArrowEffect.prefab", 1f, posTran, 0, default, false, false, seatIndex));
            }
            else if (_guideUITableTALVARIO != null)
            {
                StartCoroutine(_guideUITableTALVARIO.LoadEffectFromPool("DDZ_GDY/bombarrow/TableBombArrowEffect.prefab", 1f, posTran, 0, default, false, false, seatIndex));
            }
        }

        /// <summary>
        /// Chooses the blast prefab and its timings from outBombType, then forwards them to the
        /// table UI's SetBombBoom. bombLun and bombNumber are not read here.
        /// </summary>
        public void PlayTALVARIOBombBoomFx(Transform posTran, int bombLun, int bombNumber, int outBombType, string fxNameUse,
            Transform flyStartParent, Vector3 flyStartLocalPos, bool isMe)
        {
            string fxName = "";
            float duration = 0;
            float fxTime = 0;
            // Mapping: 2 gives the joker-bomb blast with fxTime 2.4, 3 and 4 give their star
            // blasts with 2, and 5 or more give the star-sword blast with duration 1.333 and
            // fxTime 3. Any value below 2 keeps the empty name and zero times.
            if (outBombType == 3)
            {
                fxName = "DDZ_cltx_3xingzha/DDZ_cltx_3xingzha.prefab";
                duration = 1f;
                fxTime = 2f;
            }
            else if (outBombType == 4)
            {
                fxName = "DDZ_cltx_4xingzha/DDZ_cltx_4xingzha.prefab";
                duration = 1f;
                fxTime = 2f;
            }
            else if (outBombType == 2)
            {
                fxName = "DDZ_cltx_wangzha/DDZ_cltx_wangzha.prefab";
                duration = 1f;
                fxTime = 2.4f;
            }
            else if (outBombType >= 5)// 5星及以上为星剑
            {
                fxName = "DDZ_cltx_xingjian/DDZ_7wangtieitietie_Xingjian_boom_3D.prefab";
                duration = 1.333f;
                fxTime = 3f;
            }

            if (_uiTableTALVARIO != null)
            {
                // isMe fills two argument slots of SetBombBoom, and the offset is the zero vector.
                StartCoroutine(_uiTableTALVARIO.SetBombBoom(fxNameUse, fxName, flyStartParent, flyStartLocalPos, isMe, duration, isMe, posTran, new Vector3(0f, 0f, 0f), fxTime));
            }
            else if (_guideUITableTALVARIO !=null)
            {
                StartCoroutine(_guideUITableTALVARIO.SetBombBoom(fxNameUse, fxName, flyStartParent, flyStartLocalPos, isMe, duration, isMe, posTran, new Vector3(0f, 0f, 0f), fxTime));
            }
        }
        /// <summary>
        /// 未出牌的时候显示灯光闪烁
        /// </summary>
        public void PlayTALVARIOBombStandbyFx(bool isShow, int nStar = 0)
        {
            // Every standby light in the list is switched off first, so at most one stays lit
            // after the call, and isShow false only clears them.
            for (int i = 0; i < bombStandbyFxNameList.Count; i++)
            {
                var fxName = bombStandbyFxNameList[i];
                if (_uiTableTALVARIO != null)
                {
                    _uiTableTALVARIO.SetBombStandBy(false, fxName);
                }
                else if (_guideUITableTALVARIO !=null)
                {
                    _guideUITableTALVARIO.SetBombStandBy(false, fxName);
                }
            }
            if (isShow)
            {
                // nStar is clamped to 5. For example, 7 becomes 5 and falls into the last branch,
                // so it gets the same light as 5.
                if (nStar > 5)
                {
                    nStar = 5;
                }
                // Below 2 stars, nothing is lit again; the lights were already cleared above.
                if (nStar < 2)
                {
                    return;
                }
                string fxName;
                // The star counts do not follow the file-name order: 2 maps to use_02, 3 to use_01
                // and 4 to use_03.
                if (nStar == 3)
                {
                    fxName = "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_01.prefab";
                }
                else if (nStar == 4)
                {
                    fxName = "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_03.prefab";
                }
                else if (nStar == 2)
                {
                    fxName = "DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_02.prefab";
                }
                else
                {
                    // Reached only for nStar 5 after clamping.
                    fxName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab";
                }

                if (_uiTableTALVARIO != null)
                {
                    _uiTableTALVARIO.SetBombStandBy(true, fxName);
                }
                else if (_guideUITableTALVARIO !=null)
                {
                    _guideUITableTALVARIO.SetBombStandBy(true, fxName);
                }
            }

        }
        /// <summary>
        /// 播放炸弹火箭特效
        /// </summary>
        public void PlayFx_PlayRocket2D(Transform startTran, Transform endTran, int bombType)
        {
            // Only the two transforms are passed on, and endTran becomes the blast position.
            PlayFx_PlayCardRocket2D(startTran, endTran);
        }

        private void ShakeForCardBomb()
        {
            // Runs only while the UITableTALVARIO window is active, and it needs an Animation
            // component with a "Shake" clip on that view.
            if (DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>())
            {
                UITableTALVARIO tableUI = DDZUIMgr.Instance.GetWindowView<UITableTALVARIO>();
                if (tableUI != null)
                {
                    // Setting the default clip before Play() is needed because Play() with no name
                    // plays the default clip.
                    tableUI.GetComponent<Animation>().clip = tableUI.GetComponent<Animation>().GetClip("Shake");
                    tableUI.GetComponent<Animation>().Play();
                }
            }
        }

        /// <summary>
        /// 炸弹火箭
        /// </summary>
        public void PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos)
        {
            // Take-off and blast effects start together and both remove themselves after 3 s; the
            // reward event follows 1.5 s later.
            PlayFx("RocketEff/RocketEffectTakeOff.prefab", pathPos, 3f);
            PlayFx("RocketEff/RocketEffectBlast.prefab", bombPos, 3f);
            ShakeForCardRocket();
            StartCoroutine(GetBombShowEnd(1.5f));
        }

        private void ShakeForCardRocket()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>())
            {
                UITableTALVARIO tableUI = DDZUIMgr.Instance.GetWindowView<UITableTALVARIO>();
                if (tableUI != null)
                {
                    // Same as ShakeForCardBomb, but it selects the "ShakeForRocket" clip.
                    tableUI.GetComponent<Animation>().clip = tableUI.GetComponent<Animation>().GetClip("ShakeForRocket");
                    tableUI.GetComponent<Animation>().Play();
                }
            }
        }

        /// <summary>
        /// 播放特效
        /// </summary>
        /// <param name="path"></param>
        /// <param name="tran"></param>
        public void PlayFx(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false, int cardNum = 0, bool isNLunZha = false)
        {
            // A null or empty path returns before any load request is made.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            // Everything below runs in the load callback, so tran and the parameters are used only
            // when the asset arrives.
            ResourceMgr.Instance.LoadEff<GameObject>(path, (go) =>
            {
                if (go == null)
                {
                    return;
                }
                // The instance is created under tran at once; the later SetParent(tran) keeps that
                // same parent.
                Transform root = Instantiate(go, tran).transform;
                //爆炸特效需要使用本地的文本资源
                if (path == "ZhadanEff/BombBlast.prefab")
                {
                    Animation boomAnimation = root.GetComponent<Animation>();
                    Image boomText = root.Find("Text").GetComponent<Image>();
                    RectTransform boomTextRect = root.Find("Text").GetComponent<RectTransform>();
                    switch (cardNum)
                    {
                        // cardNum 0 plays "zhadanBlast1" and leaves the text sprite as it is. 4
                        // and 5 swap in the four- or five-bomb sprite, widen the text to 293 or
                        // 424 by 150, and play "zhadanBlast". Any other count changes nothing.
                        case 0:
                            {
                                boomAnimation.clip = boomAnimation.GetClip("zhadanBlast1");
                                boomAnimation.Play("zhadanBlast1");
                                break;
                            }
                        case 4:
                            {
                                boomText.sprite = sizha;
                                boomTextRect.sizeDelta = new Vector2(293, 150);
                                boomAnimation.clip = boomAnimation.GetClip("zhadanBlast");
                                boomAnimation.Play("zhadanBlast");
                                break;
                            }
                        case 5:
                            {
                                boomText.sprite = wuzha;
                                boomTextRect.sizeDelta = new Vector2(424, 150);
                                boomAnimation.clip = boomAnimation.GetClip("zhadanBlast");
                                boomAnimation.Play("zhadanBlast");
                                break;
                            }
                        default:
                            {
                                break;
                            }
                    }
                }
                // The rocket blast needs a "Boom/Text" child; its text becomes the double-joker
                // sprite at 179 by 68.
                if (path == "RocketEff/RocketEffectBlast.prefab")
                {
                    Image boomText = root.Find("Boom").Find("Text").GetComponent<Image>();
                    RectTransform boomTextRect = root.Find("Boom").Find("Text").GetComponent<RectTransform>();
                    boomText.sprite = shuangwangzha;
                    boomTextRect.sizeDelta = new Vector2(179, 68);
                }
                root.gameObject.SetActive(true);
                // The attached DestroyByTime gets destroyTime, 3 s by default.
                root.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                root.transform.SetParent(tran);
                // isNLunZha is applied after isfanzhuan, so when both are true the scale ends at
                // 0.8 on every axis and the mirror is lost.
                if (isfanzhuan)
                {
                    root.localScale = new Vector3(-1, 1, 1);
                }
                if (isNLunZha)
                {
                    root.localScale = new Vector3(FLY_DURATION, FLY_DURATION, FLY_DURATION);
                }

            }, false);
        }

        /// <summary>
        /// 炸弹火箭结束后发送抽奖效果
        /// </summary>
        /// <param name="effEndTime"></param>
        /// <returns></returns>
        private IEnumerator GetBombShowEnd(float effEndTime)
        {
            // Called after rocket effects with 1.5 s; the reward event is sent only if the bullet
            // manager's showBulletRewardGetEff flag is set once that wait ends.
            yield return new WaitForSeconds(effEndTime);
            //先触发奖励
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW_BF_REWARDS);
            }
        }

        /// <summary>
        /// 播放特效 演示ui 播放必须先加载
        /// </summary>
        /// <param name="path"></param>
        /// <param name="tran"></param>
        public void PlayFx_HML(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false)
        {
            // Unlike PlayFx, this has no path check, no null check on the loaded asset, and no
            // bomb-text setup; its load flags also differ.
            ResourceMgr.Instance.LoadEff<GameObject>(path, (go) =>
            {
                Transform root = Instantiate(go, tran).transform;
                root.gameObject.SetActive(true);
                root.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                if (isfanzhuan)
                {
                    root.localScale = new Vector3(-1, 1, 1);
                }

            }, true, false);
        }
        #endregion

        /// <summary>
        /// 结算闪电飞翔
        /// </summary>
        public void SetDicFlyShandian(int seatPosition, Transform parent)
        {
            // The three lightning setters overwrite any earlier entry for the same seat position,
            // so registering a seat again simply replaces it.
            _dicFlyShandian[seatPosition] = parent;
        }
        public void SetDicFlyShandianStart(int seatPosition, Transform parent)
        {
            _dicFlyShandianStart[seatPosition] = parent;
        }
        public void SetDicFlyShandianEnd(int seatPosition, Transform parent)
        {
            _dicFlyShandianEnd[seatPosition] = parent;
        }
        /// <summary>
        /// 结算飞金币
        /// </summary>
        public void SetDicFlyParent(int seatPosition, Transform parent)
        {
            // Registers the panel a seat's gold flies from and to; PlayFxGoldFly also moves it
            // back to the matching _dicFlyDest entry.
            _dicFlyParent[seatPosition] = parent;
        }
        /// <summary>
        /// 结算飞金币
        /// </summary>
        public void SetDicFlyDest(int seatPosition, Transform parent)
        {
            _dicFlyDest[seatPosition] = parent;
        }

        #region 飞金币
        /// <summary>
        /// 预先加载金币飞prefab
        /// </summary>
        private void InitResultGoldFly()
        {
            // Each template loads once: the check skips the load when the field is already set,
            // but two calls before the first load returns would each request it.
            if (null == _fxFlyPrefab)
            {
                Transform preRoot = transform;
                ResourceMgr.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject), delegate (Object pref)
                {
                    // preRoot is a captured Unity object, so it compares equal to null if this
                    // component's transform was destroyed before the load returned.
                    if (pref == null || preRoot == null) return;
                    GameObject go = Instantiate(pref as GameObject);
                    if (go == null) return;
                    go.transform.SetParent(preRoot);
                    _fxFlyPrefab = go.transform;
                    //飞金币
                    _fxFlyPrefab.gameObject.AddComponent<TableGoldFly>().InitUi();
                    //增加canvas使控件层级提到整个桌面之上做表现
                    Canvas canvas = _fxFlyPrefab.gameObject.AddComponent<Canvas>();
                    // overrideSorting lets this nested Canvas use its own sortingOrder, 2, instead
                    // of the parent's drawing order.
                    canvas.overrideSorting = true;
                    canvas.sortingOrder = 2;
                    // The template stays inactive; only copies made from it are shown.
                    go.SetActiveEx(false);
                }, true, false);
            }
            if (null == _fxFlyPrefab_jinbidui)
            {
                Transform preRoot = transform;
                ResourceMgr.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB_JINBIDUI, typeof(GameObject), delegate (Object pref)
                {
                    if (pref == null || preRoot == null) return;
                    GameObject go = Instantiate(pref as GameObject);
                    if (go == null) return;
                    go.transform.SetParent(preRoot);
                    // Same setup as the template above, but for the gold-pile asset; it has the
                    // same canvas order and inactive state.
                    _fxFlyPrefab_jinbidui = go.transform;
                    //飞金币
                    _fxFlyPrefab_jinbidui.gameObject.AddComponent<TableGoldFly>().InitUi();
                    //增加canvas使控件层级提到整个桌面之上做表现
                    Canvas canvas = _fxFlyPrefab_jinbidui.gameObject.AddComponent<Canvas>();
                    canvas.overrideSorting = true;
                    canvas.sortingOrder = 2;
                    go.SetActiveEx(false);
                }, true, false);
            }
        }

        /// <summary>
        /// 预先加载卡牌下闪电
        /// </summary>
        private void InitResultShandian()
        {
            if (null == _fxFlyShandianPrefab)
            {
                Transform preRoot = transform;
                ResourceMgr.Instance.LoadAsync(RESULT_SHANDIAN_FLY_PREFAB, typeof(GameObject), delegate (Object pref)
                {
                    if (pref == null || preRoot == null) return;
                    GameObject go = Instantiate(pref as GameObject);
                    if (go == null) return;
                    go.transform.SetParent(preRoot);
                    // Deactivated before it is stored, so the field never holds an active
                    // template.
                    go.SetActiveEx(false);
                    _fxFlyShandianPrefab = go.transform;
                }, true, false);
            }
        }
        /// <summary>
        /// 加载炸弹字体
        /// </summary>
        private void InitBombTextImage()
        {
            // The three loads are not awaited; a blast shown before a load returns uses whatever
            // sprite the field holds.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_SIZHA_PATH, typeof(Sprite), (obj) =>
            {
                sizha = obj as Sprite;
            }, false, false);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_WUZHA_PATH, typeof(Sprite), (obj) =>
            {
                wuzha = obj as Sprite;
            }, false, false);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_SHUANGWANG_PATH, typeof(Sprite), (obj) =>
            {
                shuangwangzha = obj as Sprite;
            }, false, false);
        }

        /// <summary>
        /// 播放闪电飞行
        /// </summary>
        public void PlayShandianFly(int winSeatId, List<int> loseSeatIds)
        {
            // winSeatId is a seat id, not a position; TALVARIOManager converts it before any
            // dictionary lookup.
            int winSeatPosition = MonoSingleton<TALVARIOManager>.Instance.SeatIdToIntSeatPosition(winSeatId);
            
            // Seat ids become positions through TALVARIOManager; each position used must have been
            // registered with the SetDicFlyShandian setters, or the lookup throws.
            Transform winParent = _dicFlyShandian[winSeatPosition];
            // The start marker is shown once, while each loser gets its own bolt and end marker in
            // the loop.
            _dicFlyShandianStart[winSeatPosition].gameObject.SetActiveEx(true);
            for (int i = 0; i < loseSeatIds.Count; i++)
            {
                var loseSeatId = loseSeatIds[i];
                int loseSeatPosition = MonoSingleton<TALVARIOManager>.Instance.SeatIdToIntSeatPosition(loseSeatId);
                Transform losePanel = _dicFlyShandian[loseSeatPosition];
                // Each bolt starts on the winner's panel and points at the loser's panel.
                EachPointsShandianFly(winParent, losePanel);
                _dicFlyShandianEnd[loseSeatPosition].gameObject.SetActiveEx(true);
            }
            SoundMgr.Instance.PlayVoice("win_coin");
            // After 0.8 s the start marker and every loser's end marker are hidden. The positions
            // are converted again inside the callback, so loseSeatIds must not change before then.
            MonoSingleton<CoroutineMgr>.Instance.WaitTime(FLY_DURATION, true, () =>
            {
                _dicFlyShandianStart[winSeatPosition].gameObject.SetActiveEx(false);
                for (int i = 0; i < loseSeatIds.Count; i++)
                {
                    var loseSeatId = loseSeatIds[i];
                    int loseSeatPosition = MonoSingleton<TALVARIOManager>.Instance.SeatIdToIntSeatPosition(loseSeatId);
                    _dicFlyShandianEnd[loseSeatPosition].gameObject.SetActiveEx(false);
                }
            });
        }
        /// <summary>
        /// 金币堆飞行
        /// </summary>
        /// <param name="winSeatId"></param>
        /// <param name="jinbiduiPoints"></param>
        /// <param name="changeChip"></param>
        public void PlayJinbiduiGoldFly(int winSeatId, List<Transform> jinbiduiPoints, long changeChip)
        {
            // Every entry in jinbiduiPoints flies to the winner with the same changeChip, so three
            // points send three flights of that full amount.
            int winSeatPosition = MonoSingleton<TALVARIOManager>.Instance.SeatIdToIntSeatPosition(winSeatId);
            Transform winParent = _dicFlyParent[winSeatPosition];
            
            for (int i = 0; i < jinbiduiPoints.Count; i++)
            {
                var point = jinbiduiPoints[i];
                EachPointsGoldFly(point, winParent, changeChip);
            }
            SoundMgr.Instance.PlayVoice("win_coin");

            // The sweep light waits 1.6 s, then plays on the winner's panel.
            base.StartCoroutine(CoPlayFx_GoldSwipeLight(new List<int>() { winSeatPosition }));
        }
        /// <summary>
        /// 金币堆飞行
        /// </summary>
        /// <param name="winSeatId"></param>
        /// <param name="loseSeatIds"></param>
        /// <param name="winLoseChips"></param>
        public void PlayJinbiduiFly(int winSeatId, List<int> loseSeatIds, Dictionary<string, QiWangTrickSettle> winLoseChips)
        {
            // Only the winner must be registered before the loop; each loser's panel is looked up
            // inside it.
            int winSeatPosition = MonoSingleton<TALVARIOManager>.Instance.SeatIdToIntSeatPosition(winSeatId);
            Transform winParent = _dicFlyParent[winSeatPosition];
            for (int i = 0; i < loseSeatIds.Count; i++)
            {
                var loseSeatId = loseSeatIds[i];
                int loseSeatPosition = MonoSingleton<TALVARIOManager>.Instance.SeatIdToIntSeatPosition(loseSeatId);
                Transform losePanel = _dicFlyParent[loseSeatPosition];
                // Chips are paired by position in the loop: the i-th entry of winLoseChips gives
                // the amount for loseSeatIds[i]. The dictionary needs at least as many entries as
                // loseSeatIds, or ElementAt throws.
                var chipsData = winLoseChips.ElementAt(i);
                long tempChip = chipsData.Value.deltaChip;
                EachPointsGoldFly(losePanel, winParent, tempChip);
            }
            SoundMgr.Instance.PlayVoice("win_coin");
            //增加金币扫过星星特效
            base.StartCoroutine(CoPlayFx_GoldSwipeLight(new List<int>() { winSeatPosition }));
        }

        /// <summary>
        /// 金币堆从一点飞到另一点
        /// </summary>
        private void EachPointsGoldFly(Transform fromPanel, Transform toPanel, long changeChip)
        {
            // Uses the gold-pile template; if its preload has not returned, the field is still
            // null when passed. The table's winCoinLimit goes with every flight.
            MonoSingleton<TableManager>.Instance.TableGoldFly(_fxFlyPrefab_jinbidui,
                fromPanel, toPanel, changeChip, MonoSingleton<TALVARIOManager>.Instance.tableInfo.config.winCoinLimit);
        }

        /// <summary>
        /// 飞
        /// </summary>
        /// <param name="dicWin">是否胜利</param>
        /// <param name="dicChangeChip"></param>
        public void PlayFxGoldFly(Dictionary<int, bool> dicWin, Dictionary<int, long> dicChangeChip)
        {
            //reset 坐标位置 速度太快会回不到
            _dicFlyParent[1001].position = _dicFlyDest[1001].position;
            // Keys 1001, 1002 and 1003 must be in both dictionaries, or these lines throw before
            // anything plays.
            _dicFlyParent[1002].position = _dicFlyDest[1002].position;
            _dicFlyParent[1003].position = _dicFlyDest[1003].position;

            List<int> loseListSeat = new List<int>();
            List<int> winListSeat = new List<int>();
            // Splits seats by the win flag; the order follows dicWin's key enumeration.
            foreach (var seat in dicWin.Keys)
            {
                if (dicWin[seat])
                {
                    winListSeat.Add(seat);
                }
                else
                {
                    loseListSeat.Add(seat);
                }
            }
            //不播放
            if (winListSeat.Count == 0)
            {
                return;
            }
            // Each loser flies to every winner with the loser's full chip change. For example, one
            // loser with 500 and two winners gives two flights of 500 each.
            for (int i = 0; i < loseListSeat.Count; i++)
            {
                int loseSeatPosition = loseListSeat[i];
                for (int j = 0; j < winListSeat.Count; j++)
                {
                    int winSeatPosition = winListSeat[j];
                    // Every losing seat must have a dicChangeChip entry, or this lookup throws.
                    long changeChip = dicChangeChip[loseSeatPosition];
                    EachPlayerGoldFly(loseSeatPosition, winSeatPosition, changeChip);
                }
            }
            SoundMgr.Instance.PlayVoice("win_coin");
            base.StartCoroutine(CoPlayFx_GoldSwipeLight(winListSeat));
        }

        /// <summary>
        /// 一个玩家到另一个玩家
        /// </summary>
        private void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip)
        {
            // A source seat without a registered panel is skipped without error; a missing target
            // seat is passed on as a null toParent.
            if (!_dicFlyParent.ContainsKey(fromSeatPosition))
            {
                return;
            }
            Transform fromParent = _dicFlyParent[fromSeatPosition];
            Transform toParent = null;
            if (_dicFlyParent.ContainsKey(toSeatPosition))
            {
                toParent = _dicFlyParent[toSeatPosition];
            }
            MonoSingleton<TableManager>.Instance.TableGoldFly(_fxFlyPrefab,
                fromParent, toParent, changeChip, MonoSingleton<TALVARIOManager>.Instance.tableInfo.config.winCoinLimit);
        }

        /// <summary>
        /// 闪电飞
        /// </summary>
        private void EachPointsShandianFly(Transform fromPanel, Transform toPanel)
        {
            // The bolt is aimed with a z-only angle from GetAngle; a NaN angle returns before
            // anything is created.
            Quaternion rotation = new Quaternion();
            float angle = GlobalFunc.Instance.GetAngle(fromPanel.position, toPanel.position);
            if (float.IsNaN(angle))
                return;

            // The z angle rotates the bolt in the UI plane; the tiny x and y values are kept as
            // given.
            rotation.eulerAngles = new Vector3(0.001f, 0.001f, angle);
            GameObject newFly = Instantiate(_fxFlyShandianPrefab).gameObject;
            // Starting under fromPanel at local zero puts the bolt's origin exactly on the
            // winner's panel.
            newFly.transform.SetParent(fromPanel);
            newFly.transform.localPosition = Vector3.zero;
            newFly.transform.localScale = Vector3.one;
            newFly.GetComponent<RectTransform>().rotation = rotation;
            float width = newFly.GetComponent<RectTransform>().sizeDelta.x;
            // The child named "empty" is moved onto the target's world position, so the distance
            // below measures from the bolt's origin to that spot.
            GameObject dest = newFly.transform.Find("empty").gameObject;
            dest.transform.position = toPanel.position;
            float distance = GlobalFunc.Instance.GetDistance(newFly.GetComponent<RectTransform>().anchoredPosition, dest.GetComponent<RectTransform>().anchoredPosition);
            var dian01 = newFly.transform.Find("dian/dian_01");
            // Stretches the bolt segment to reach the target. For example, a prefab width of 100
            // and a distance of 350 give an x scale of 3.5.
            dian01.localScale = new Vector3(distance / width, 1, 1);
            if (_uiTableTALVARIO != null)
            {
                // The parent is reassigned through the parent property, which keeps the world
                // position, so the bolt stays on the winner's panel once it is moved to the table
                // UI.
                newFly.transform.parent = _uiTableTALVARIO.transform;
            }
            else
            {
                newFly.transform.parent = _guideUITableTALVARIO.transform;
            }
            // Last sibling draws last among its siblings, so the bolt appears above the rest of
            // the table UI.
            newFly.transform.SetAsLastSibling();
            newFly.SetActiveEx(true);
            //增加自动销毁脚本
            newFly.gameObject.AddComponent<DestroyByTime>().destroyTime = 0.65f;
            SoundMgr.Instance.PlayVoice("talvario_shandian");
        }
        /// <summary>
        /// 协程控制金币扫光效果
        /// </summary>
        /// <returns></returns>
        private IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin)
        {
            // Waits 1.6 s, twice FLY_DURATION, so the sweep starts after the gold flights.
            var durationBonusLight = FLY_DURATION * 2;
            yield return new WaitForSeconds(durationBonusLight);
            for (int i = 0; i < listWin.Count; i++)
            {
                int winSeatPosition = listWin[i];
                // Winners without a registered panel get no sweep light and raise no error.
                if (_dicFlyParent.ContainsKey(winSeatPosition))
                {
                    Transform winParent = _dicFlyParent[winSeatPosition];
                    //在赢家桌面上播放扫光特效
                    PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1, winParent.position);
                }
            }
            
        }

        /// <summary>
        /// 播放UI特效
        /// </summary>
        private FxLoader PlayUiFx(string fxName, float duration, Vector3 pos)
        {
            // The fx loader is returned at once; its transform is placed only inside the callback,
            // after the effect is created.
            var fxLoader = MonoSingleton<FxMgr>.Instance.CreateFx(fxName, duration, true, (loader, o) =>
            {
                Transform fxTransform = loader.transRoot;
                // The effect moves to the DDZUIMgr scene layer, not the table, and then takes the
                // given world position.
                fxTransform.SetParent(MonoSingleton<DDZUIMgr>.Instance.layers[UILayers.SceneLayer.Name].transform);
                fxTransform.LocalNormalize();
                fxTransform.position = pos;
            });
            return fxLoader;
        }
        #endregion
    }
}
