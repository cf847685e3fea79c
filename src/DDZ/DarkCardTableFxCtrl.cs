/*
 * Plays the visual and audio effects of the dark-card table: battle strikes that travel between
 * two points and burst on impact, full-screen effects chosen by a card-type string, suppression
 * bursts, multi-winner and draw banners, and the end-of-round coin flight between seats. Prefabs
 * are loaded by path through ResourceMgr and instantiated under a caller-supplied parent inside
 * the load callback. Each is later destroyed by a DOTween sequence or by GameCommon.DelayCallBack.
 * Battle strikes raise UiEvents.UpdateBattleEffectCount by one when created and send minus one in
 * their destroy callback, so listeners can track how many are on screen. The coin flight depends
 * on state set up beforehand: seat transforms registered through SetDicFlyParent and
 * SetDicFlyDest, and a coin template loaded asynchronously from Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ.UI;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ
{
    /// <summary>
    /// Holds the effect entry points together with the seat transform maps and coin template that
    /// the end-of-round flight reads; other code reaches it through the static Instance.
    /// </summary>
    public class DarkCardTableFxCtrl : DDZMonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it points at whichever instance woke most recently.
        /// </summary>
        public static DarkCardTableFxCtrl Instance;

        /// <summary>
        /// Maps a seat key to the transform a coin flight starts from or lands on. PlayFxGoldFly
        /// moves each entry onto its matching _dicFlyDest entry before any coin flies, and the gold
        /// glow later reads these moved positions.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyParent = new Dictionary<int, Transform>();
        /// <summary>
        /// Maps a seat key to the target transform whose world position PlayFxGoldFly copies onto
        /// the matching _dicFlyParent entry; only keys 1001 to 1004 are read.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyDest = new Dictionary<int, Transform>();
        /// <summary>
        /// Receives the full-screen card effect when GuideManager reports that no guide is running;
        /// _guideUITableDarkCard receives it otherwise.
        /// </summary>
        public DDZ.UI.UITableDarkCard _uiTableDarkCard;
        public DDZ.UI.GuideUITableDarkCard _guideUITableDarkCard;
        /// <summary>
        /// Inactive coin template under BottomParent/Fxcoin, handed to TableManager.TableGoldFly
        /// for each flight; it stays null until the asynchronous load in InitResultGoldFly
        /// completes.
        /// </summary>
        private Transform _fxFlyPrefab = null;

        Vector3 GOLD_FLY_SCALE = new Vector3(0.4f, 0.4f, 0.4f);
        const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_AnPai_jinbi_fly_particle.prefab";
        private const float EXPLODE_DURATION = 0.3f;
        private const float FLY_DURATION = 0.8f;
        private const float RANDOM_RANGE = 80f;

        void Awake()
        {
            Instance = this;
            // Starts the coin template load as soon as the component wakes; PlayFxGoldFly does not
            // wait for it to finish.
            InitResultGoldFly();
        }

#region 战斗

        /// <summary>
        /// 大牌释放特效
        /// </summary>
        /// <param name="cardType">牌型</param>

        public void PlayBattleEffectAudio(string cardType)
        {
            // Stays empty when the card type matches no branch, and PlayVoice is still called with
            // the empty name.
            string effAudioName = "";
            // Branches are tested in order with substring checks and the first match wins, so a
            // type containing both "zhadan" and "shunzi" picks the lightning sound.
            // PlayEachBattleEffect and PlayBattleBigEff test the same groups in the same order,
            // which keeps sound and visuals on the same element.
            if (cardType.Contains("zhadan"))
            {
                //"闪电" 
                effAudioName = "darkcard_lightning";
            }
            else if (cardType.Contains("feiji") || cardType.Contains("sandai"))
            {
                 //"火球"
                effAudioName = "darkcard_fire";
            }
            else if (cardType.Contains("liandui") || cardType.Contains("duizi"))
            {
                //"石头"
                effAudioName = "darkcard_stone";
            }
            else if (cardType.Contains("shunzi") || cardType.Contains("danpai"))
            {
                //"冰锥"
                effAudioName = "darkcard_ice";
            }

            SoundMgr.Instance.PlayVoice(effAudioName);
        }

        /// <summary>
        /// Chooses the trail and impact prefab pair for one strike from the card type and effect
        /// level, then starts it. Only levels 1 and 2 fill the paths; any other level, or a type
        /// that matches no branch, passes empty paths on to the flight method.
        /// </summary>
        public void PlayEachBattleEffect(Transform parent, Vector3 fromPos, Vector3 toPos, string cardType, int effLevel)
        {
            string effAttackPath = "";
            string effBombPath = "";
            if (effLevel == 1)
            {
                if (cardType.Contains("zhadan"))
                {
                    effAttackPath = "DDZ_2024_anpai_gongjituowei/DDZ_anpai_shandian_tuowei1.prefab";
                    effBombPath = "DDZ_2024_anpai_shouji/DDZ_anpai_shandian_shouji1.prefab";
                }
                else if (cardType.Contains("feiji") || cardType.Contains("sandai"))
                {
                    effAttackPath = "DDZ_2024_anpai_gongjituowei/DDZ_anpai_huoqiu_tuowei1.prefab";
                    effBombPath = "DDZ_2024_anpai_shouji/DDZ_anpai_huoqiu_shouji1.prefab";
                }
                else if (cardType.Contains("liandui") || cardType.Contains("duizi"))
                {
                    effAttackPath = "DDZ_2024_anpai_gongjituowei/DDZ_anpai_shitou_tuowei1.prefab";
                    effBombPath = "DDZ_2024_anpai_shouji/DDZ_anpai_shitou_shouji1.prefab";
                }
                else if (cardType.Contains("shunzi") || cardType.Contains("danpai"))
                {
                    effAttackPath = "DDZ_2024_anpai_gongjituowei/DDZ_anpai_bing_tuowei1.prefab";
                    effBombPath = "DDZ_2024_anpai_shouji/DDZ_anpai_bingzhui_shouji1.prefab";
                }
            }
            else if (effLevel == 2)
            {
                // Level 2 tests the same four groups in the same order and selects the prefab
                // variants ending in 2.
                if (cardType.Contains("zhadan"))
                {
                    effAttackPath = "DDZ_2024_anpai_gongjituowei/DDZ_anpai_shandian_tuowei2.prefab";
                    effBombPath = "DDZ_2024_anpai_shouji/DDZ_anpai_shandian_shouji2.prefab";
                }
                else if (cardType.Contains("feiji") || cardType.Contains("sandai"))
                {
                    effAttackPath = "DDZ_2024_anpai_gongjituowei/DDZ_anpai_huoqiu_tuowei2.prefab";
                    effBombPath = "DDZ_2024_anpai_shouji/DDZ_anpai_huoqiu_shouji2.prefab";
                }
                else if (cardType.Contains("liandui") || cardType.Contains("duizi"))
                {
                    effAttackPath = "DDZ_2024_anpai_gongjituowei/DDZ_anpai_shitou_tuowei2.prefab";
                    effBombPath = "DDZ_2024_anpai_shouji/DDZ_anpai_shitou_shouji2.prefab";
                }
                else if (cardType.Contains("shunzi") || cardType.Contains("danpai"))
                {
                    effAttackPath = "DDZ_2024_anpai_gongjituowei/DDZ_anpai_bing_tuowei2.prefab";
                    effBombPath = "DDZ_2024_anpai_shouji/DDZ_anpai_bingzhui_shouji2.prefab";
                }
            }

            // Level 1 "zhadan" strikes use the stretched beam in PlayBattleShandianFly, which
            // stays at fromPos and reaches toPos by scaling. Every other pairing, including level
            // 2 "zhadan", uses the moving projectile in PlayBattleFlyEff.
            if (effLevel == 1 && cardType.Contains("zhadan"))
            {
                PlayBattleShandianFly(parent, fromPos, toPos, effAttackPath, effBombPath);
            }
            else
            {
                PlayBattleFlyEff(parent, fromPos, toPos, effAttackPath, effBombPath);
            }
        }

        /// <summary>
        /// 大牌特效
        /// </summary>
        /// <param name="cardType">牌型</param>
        /// <param name="playerGender">释放大招的玩家性别</param>
        public void PlayBattleBigEff(string cardType, int playerGender)
        {
            // Both stay empty for an unmatched type, which skips the effect and the element sound
            // but not the gendered voice further down.
            string effPath = "";
            string effAudioName = "";
            {
                if (cardType.Contains("zhadan"))
                {
                    effPath = $"UI/Prefabs/View/DarkCard/DarkCardBigEff/DDZAnPaiFanXingDian.prefab";
                    effAudioName = "darkcard_effect_lightning_3"; //"精灵，闪电！"
                }
                else if (cardType.Contains("feiji") || cardType.Contains("sandai"))
                {
                    effPath = $"UI/Prefabs/View/DarkCard/DarkCardBigEff/DDZAnPaiFanXingHuo.prefab";
                    effAudioName = "darkcard_effect_fire_3"; //"火龙附体！"
                }
                else if (cardType.Contains("liandui") || cardType.Contains("duizi"))
                {
                    effPath = $"UI/Prefabs/View/DarkCard/DarkCardBigEff/DDZAnPaiFanXingTu.prefab"; //"碎壳狂舞！"
                    effAudioName = "darkcard_effect_stone_3"; //"碎壳狂舞！"
                }
                else if (cardType.Contains("shunzi") || cardType.Contains("danpai"))
                {
                    effPath = $"UI/Prefabs/View/DarkCard/DarkCardBigEff/DDZAnPaiFanXingBing.prefab"; //"冰封蛋壳！"
                    effAudioName = "darkcard_effect_ice_3"; //"冰封蛋壳！"
                }
            }

            if (!string.IsNullOrEmpty(effPath))
            {
                // The guide screen and the normal table each have their own UI instance, so the
                // effect goes to whichever one is active; both receive the same path and the value
                // 4.
                if (MonoSingleton<GuideManager>.Instance.isGuide)
                    _guideUITableDarkCard.LoadBigEffect(effPath, 4);
                else
                    _uiTableDarkCard.LoadBigEffect(effPath, 4);
            }

            if (!string.IsNullOrEmpty(effAudioName))
            {
                SoundMgr.Instance.PlayVoice(effAudioName);
            }

            // Plays independently of the element sound above, so a matched type can start two
            // voices together: the fixed element line and the one TableVoiceHelper picks from card
            // type and gender.
            string voiceName = TableVoiceHelper.DarkCardBigEffAudio(cardType, playerGender);
            if (!string.IsNullOrEmpty(voiceName))
            {
                SoundMgr.Instance.PlayVoice(voiceName);
            }
        }

        /// <summary>
        /// 暗牌战斗特效飞行
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="fromPos"></param>
        /// <param name="toPos"></param>
        /// <param name="effAttackPath"></param>
        /// <param name="effBombPath"></param>
        public void PlayBattleFlyEff(Transform parent, Vector3 fromPos, Vector3 toPos, string effAttackPath, string effBombPath)
        {
            // LoadEff delivers the prefab through a callback, so everything below runs after the
            // load. If the load returns nothing or parent is gone by then, no trail is created and
            // the counter is not raised.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(effAttackPath, (go) =>
            {
                if (parent != null && go != null)
                {
                    // This increment is paired with the minus one sent in the destroy callback
                    // below.
                    EventCenter.Instance.SendEvent(UiEvents.UpdateBattleEffectCount, 1);
                    Quaternion quaterion = new Quaternion();
                    // The trail is rotated about Z by the angle GlobalFunc computes from fromPos
                    // to toPos, so it points along its path.
                    float angle = GlobalFunc.Instance.GetAngle(fromPos, toPos);
                    quaterion.eulerAngles = new Vector3(0.001f, 0.001f, angle);
                    GameObject effectGameObject = GameObject.Instantiate(go, parent);
                    effectGameObject.transform.position = fromPos;
                    effectGameObject.transform.localScale = Vector3.one;
                    effectGameObject.GetComponent<RectTransform>().rotation = quaterion;
                    effectGameObject.SetActiveEx(true);

                    // Timeline: the trail moves to toPos in 0.5 s, holds there for 0.5 s and is
                    // destroyed at 1.0 s.
                    Sequence sequenceDestroy = DOTween.Sequence();
                    sequenceDestroy.Append(effectGameObject.transform.DOMove(toPos, 0.5f));
                    sequenceDestroy.AppendInterval(0.5f);
                    sequenceDestroy.AppendCallback(() => {
                        if (effectGameObject != null)
                        {
                            EventCenter.Instance.SendEvent(UiEvents.UpdateBattleEffectCount, -1);
                            GameObject.DestroyImmediate(effectGameObject);
                        }
                    });

                    // Runs in parallel with the sequence above. The impact starts at 0.42 s, 0.08
                    // s before the trail arrives, so the burst is already showing when it lands.
                    // This callback does not check the trail, so the impact is still requested if
                    // the trail has already been destroyed.
                    Sequence sequenceBomb = DOTween.Sequence();
                    sequenceBomb.AppendInterval(0.42f);
                    sequenceBomb.AppendCallback(() => {
                        PlayBattleFlyBombEff(parent, toPos, effBombPath);
                    });
                }
            }, false);
        }

        /// <summary>
        /// 暗牌战斗特效飞行后爆炸
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="toPos"></param>
        /// <param name="effBombPath"></param>
        public void PlayBattleFlyBombEff(Transform parent, Vector3 toPos, string effBombPath)
        {
            // Places the impact at the world position toPos and keeps it for 1 s. It is counted
            // like the trail, so one strike can raise the count to two while trail and impact
            // overlap.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(effBombPath, (go) =>
            {
                if (parent != null && go != null)
                {
                    EventCenter.Instance.SendEvent(UiEvents.UpdateBattleEffectCount, 1);
                    GameObject effectGameObject = GameObject.Instantiate(go, parent);
                    effectGameObject.transform.position = toPos;
                    effectGameObject.SetActiveEx(true);

                    GameCommon.DelayCallBack(1f, () =>
                    {
                        if (effectGameObject != null)
                        {
                            EventCenter.Instance.SendEvent(UiEvents.UpdateBattleEffectCount, -1);
                            GameObject.DestroyImmediate(effectGameObject);
                        }
                    });
                }
            }, false);
        }

        #endregion

        /// <summary>
        /// 压制特效
        /// </summary>
        /// <param name="toPos">当前玩家位置</param>
        /// <param name="suppressedLevel">压制特效级别 1的小1压制的，2的小2压制的，3的王炸压制的</param>
        /// <param name="suppressedCount">压制的人数</param>
        public void PlaySuppressedEff(Transform parent, Vector3 toPos, int suppressedLevel, int suppressedCount = 0, List<int> winIds = null)
        {
            // suppressedCount defaults to 0, so a caller must pass a positive count or nothing
            // plays.
            if (suppressedCount <= 0)
            {
                return;
            }

            // Any level other than 2 or 3, including level 1, keeps this first prefab and a 0.93 s
            // lifetime; levels 2 and 3 replace both values.
            string effPath = "EffPref/DDZ_anpai_ui_paiju_zi/DDZ_anpai_ui_normal_baoji_01.prefab";
            float delayTime = 0.93f;

            if (suppressedLevel == 2)
            {
                effPath = "EffPref/DDZ_anpai_ui_paiju_zi/DDZ_anpai_ui_normal_baoji_02.prefab";
                delayTime = 1.13f;
            }
            else if (suppressedLevel == 3)
            {
                effPath = "EffPref/DDZ_anpai_ui_paiju_zi/DDZ_anpai_ui_normal_baoji_03.prefab";
                delayTime = 1.16f;
            }

            //有BaoJi动作
            string baoji_roleId = "";
            // The first winner whose role lists "effects_darkCards" and has a "baojiAct" entry in
            // the role config replaces the prefab with that role's entry for the level (index 0, 1
            // or 2). Its roleId is recorded for the voice, later winners are not checked, and
            // delayTime keeps the value chosen above.
            if (winIds != null && winIds.Count > 0)
            {
                for (int n = 0; n < winIds.Count; n++)
                {
                    var userId = winIds[n];
                    // Each winner id must be present in tableUserIdDict and its seat in
                    // tableseatDict, because the dictionary indexers throw KeyNotFoundException
                    // for a missing key.
                    var seatid = MonoSingleton<DarkCardManager>.Instance.tableUserIdDict[userId];
                    var seatInfo = MonoSingleton<DarkCardManager>.Instance.tableseatDict[seatid];
                    if (seatInfo.roleInfo.effects != null && seatInfo.roleInfo.effects.Contains("effects_darkCards"))
                    {
                        if (Singleton<ConfigFormMgr>.Instance.TryGetObject<string[]>("role", out var effBaoji, seatInfo.roleId,
                                "baojiAct"))
                        {
                            // Level 3 reads index 2, so the config array needs at least three
                            // entries for that case.
                            effPath = effBaoji[0];
                            if (suppressedLevel == 2)
                            {
                                effPath = effBaoji[1];
                            }
                            else if (suppressedLevel == 3)
                            {
                                effPath = effBaoji[2];
                            }

                            baoji_roleId = seatInfo.roleId;
                            break;
                        }
                    }
                }
            }
            
            // Loads with LoadItem and the full EffPref path rather than LoadEff. The voice and the
            // timed destroy both happen only if the prefab loads and parent still exists.
            MonoSingleton<ResourceMgr>.Instance.LoadItem<GameObject>(effPath, (go) =>
            {
                if (parent != null && go != null)
                {
                    GameObject effectGameObject = GameObject.Instantiate(go, parent);
                    effectGameObject.transform.position = toPos;
                    effectGameObject.SetActiveEx(true);
                    
                    // Without a matching role the default voice plays. With one, the role's
                    // "baojiVoi" entry is indexed by level in the same way as the prefab, and the
                    // default is used when the role has no such entry.
                    if (string.IsNullOrEmpty(baoji_roleId))
                    {
                        SoundMgr.Instance.PlayVoice("darkcard_baoji");
                    }
                    else
                    {
                        string effsound = "darkcard_baoji";
                        if (Singleton<ConfigFormMgr>.Instance.TryGetObject<string[]>("role", out var effsounds, baoji_roleId,
                                "baojiVoi"))
                        {
                            effsound = effsounds[0];
                            if (suppressedLevel == 2)
                            {
                                effsound = effsounds[1];
                            }
                            else if (suppressedLevel == 3)
                            {
                                effsound = effsounds[2];
                            }
                        }
                        SoundMgr.Instance.PlayVoice(effsound);
                    }

                    // The lifetime per level is 0.93 s, 1.13 s or 1.16 s, set near the top and not
                    // changed by a role override.
                    GameCommon.DelayCallBack(delayTime, () =>
                    {
                        if (effectGameObject != null)
                        {
                            GameObject.DestroyImmediate(effectGameObject);
                        }
                    });

                }
            });
        }

        /// <summary>
        /// 双赢特效
        /// </summary>
        /// <param name="parent"></param>
        public void PlayDoubleWinEff(Transform parent)
        {
            // Centred on parent through localPosition zero, unlike the battle effects, which use
            // world positions; it lives for 1.0 s. The three banner methods share this pattern and
            // differ only in prefab and lifetime.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("DDZ_anpai_ui_paiju_zi/DDZ_anpai_ui_shuangying.prefab", (go) =>
            {
                if (parent != null && go != null)
                {
                    GameObject effectGameObject = GameObject.Instantiate(go, parent);
                    effectGameObject.transform.localPosition = Vector3.zero;
                    effectGameObject.SetActiveEx(true);

                    GameCommon.DelayCallBack(1.0f, () =>
                    {
                        if (effectGameObject != null)
                        {
                            GameObject.DestroyImmediate(effectGameObject);
                        }
                    });
                }
            }, false);
        }

        /// <summary>
        /// 三赢特效
        /// </summary>
        /// <param name="parent"></param>
        public void PlayTripleWinEff(Transform parent)
        {
            // Same pattern as PlayDoubleWinEff, with a 1.17 s lifetime.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("DDZ_anpai_ui_paiju_zi/DDZ_anpai_ui_sanying.prefab", (go) =>
            {
                if (parent != null && go != null)
                {
                    GameObject effectGameObject = GameObject.Instantiate(go, parent);
                    effectGameObject.transform.localPosition = Vector3.zero;
                    effectGameObject.SetActiveEx(true);

                    GameCommon.DelayCallBack(1.17f, () =>
                    {
                        if (effectGameObject != null)
                        {
                            GameObject.DestroyImmediate(effectGameObject);
                        }
                    });
                }
            }, false);
        }

        /// <summary>
        /// 平局做平局特效
        /// </summary>
        /// <param name="parent"></param>
        public void PlayScoreDrawEff(Transform parent)
        {
            // Same pattern as the other banners, with a 1.17 s lifetime.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>("DDZ_anpai_ui_paiju_zi/DDZ_anpai_ui_pingju.prefab", (go) =>
            {
                if (parent != null && go != null)
                {
                    GameObject effectGameObject = GameObject.Instantiate(go, parent);
                    effectGameObject.transform.localPosition = Vector3.zero;
                    effectGameObject.SetActiveEx(true);

                    GameCommon.DelayCallBack(1.17f, () =>
                    {
                        if (effectGameObject != null)
                        {
                            GameObject.DestroyImmediate(effectGameObject);
                        }
                    });
                }
            }, false);
        }

        /// <summary>
        /// 雷电特效
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="fromPos"></param>
        /// <param name="toPos"></param>
        /// <param name="effAttackPath"></param>
        /// <param name="effBombPath"></param>
        public void PlayBattleShandianFly(Transform parent, Vector3 fromPos, Vector3 toPos, string effAttackPath, string effBombPath)
        {
            // Lightning variant of PlayBattleFlyEff. The beam is never moved: it is anchored at
            // fromPos, rotated toward toPos and stretched along X to span the gap between them.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(effAttackPath, (go) =>
            {
                if (parent != null && go != null)
                {
                    EventCenter.Instance.SendEvent(UiEvents.UpdateBattleEffectCount, 1);
                    Quaternion quaterion = new Quaternion();
                    float angle = GlobalFunc.Instance.GetAngle(fromPos, toPos);
                    quaterion.eulerAngles = new Vector3(0.001f, 0.001f, angle);
                    GameObject effectGameObject = GameObject.Instantiate(go, parent);
                    effectGameObject.transform.position = fromPos;
                    effectGameObject.transform.localScale = Vector3.one;
                    effectGameObject.GetComponent<RectTransform>().rotation = quaterion;
                    // The distance from GlobalFunc is used only to size the beam.
                    float distance = GlobalFunc.Instance.GetDistance(fromPos, toPos);
                    GameCommon.ColorDebug("fenrovia say diatance:" + distance, null);
                    // Every level 1 lightning prefab must contain the child path
                    // dian/dian_01/dian. Find returns null otherwise, and calling GetComponent on
                    // that result throws.
                    ParticleSystem.MainModule main = effectGameObject.transform.Find("dian/dian_01/dian").GetComponent<ParticleSystem>().main;
                    //设置粒子为3D状态
                    main.startSize3D = true;
                    //这样可以得到精准距离，由于粒子自身比例是0.01， 需要设置 x:77.3259f
                    main.startSizeX = 77.3259f * distance;
                    // Only X follows the distance, while Y and Z stay fixed. For example, a
                    // distance of 2 gives an X size of 77.3259 × 2 = 154.6518.
                    main.startSizeY = 100f;
                    main.startSizeZ = 1f;
                    effectGameObject.SetActiveEx(true);
                    
                    // Unlike PlayBattleFlyEff, this variant plays its own sound on every strike.
                    SoundMgr.Instance.PlayVoice("talvario_shandian");

                    // Shorter timeline than the projectile: the beam is removed at 0.5 s and the
                    // impact starts at 0.1 s, because the stretched beam already reaches toPos
                    // when it appears.
                    Sequence sequenceDestroy = DOTween.Sequence();
                    sequenceDestroy.AppendInterval(0.5f);
                    sequenceDestroy.AppendCallback(() =>
                    {
                        if (effectGameObject != null)
                        {
                            EventCenter.Instance.SendEvent(UiEvents.UpdateBattleEffectCount, -1);
                            GameObject.DestroyImmediate(effectGameObject);
                        }
                    });

                    Sequence sequenceBomb = DOTween.Sequence();
                    sequenceBomb.AppendInterval(0.1f);
                    sequenceBomb.AppendCallback(() =>
                    {
                        PlayBattleFlyBombEff(parent, toPos, effBombPath);
                    });
                }
            }, false);
        }

        /// <summary>
        /// Registers or replaces the start transform for a seat key; a later call with the same key
        /// overwrites the earlier one.
        /// </summary>
        public void SetDicFlyParent(int seatPosition, Transform parent)
        {
            this._dicFlyParent[seatPosition] = parent;
        }

        /// <summary>
        /// Registers or replaces the landing transform for a seat key; PlayFxGoldFly copies its
        /// position onto that seat's start transform.
        /// </summary>
        public void SetDicFlyDest(int seatPosition, Transform parent)
        {
            this._dicFlyDest[seatPosition] = parent;
        }

        /// <summary>
        /// Loads the coin template. The instance is parented under BottomParent/Fxcoin, kept
        /// inactive and given a TableGoldFly component initialised through InitUi. If that child or
        /// the prefab is missing, _fxFlyPrefab stays null.
        /// </summary>
        private void InitResultGoldFly()
        {
            if (null == _fxFlyPrefab)
            {
                var flyParent = transform.Find("BottomParent/Fxcoin");

                MonoSingleton<ResourceMgr>.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject), (pref) =>
                {
                    if (pref != null && flyParent != null)
                    {
                        Transform trans = GameObject.Instantiate(pref as GameObject).transform;
                        trans.SetParent(flyParent);
                        trans.gameObject.SetActiveEx(false);
                        _fxFlyPrefab = trans;
                        _fxFlyPrefab.gameObject.AddComponent<UI.TableGoldFly>().InitUi();
                    }
                });
            }
        }

        /// <summary>
        /// Sends coins from every losing seat to every winning seat, then plays the win sound and,
        /// after a delay, a glow on each winner. dicWin maps a seat key to its win flag, and
        /// dicChangeChip must hold an entry for every losing key, which is read once per winner.
        /// </summary>
        public void PlayFxGoldFly(Dictionary<int, bool> dicWin, Dictionary<int, long> dicChangeChip)
        {
            // These debug lines index seat 1003 directly and are skipped if that seat has not been
            // registered through SetDicFlyParent and SetDicFlyDest.
            if (this._dicFlyParent.ContainsKey(1003) && this._dicFlyDest.ContainsKey(1003))
            {
            GameCommon.ColorDebug("fenrovia say _dicFlyParent:" + this._dicFlyParent[1003].position.x +
                                  "  y:" + this._dicFlyParent[1003].position.y + " z:" + this._dicFlyParent[1003].position.z);
            GameCommon.ColorDebug("fenrovia say _dicFlyDest:" + this._dicFlyDest[1003].position.x +
                                  "  y:" + this._dicFlyDest[1003].position.y + " z:" + this._dicFlyDest[1003].position.z);
            }

            // Moves each registered start transform onto its landing transform before any flight,
            // so both the coin paths and the later glow use the landing positions. A seat missing
            // from either dictionary keeps its current position.
            if (this._dicFlyParent.ContainsKey(1001) && this._dicFlyDest.ContainsKey(1001))
            {
                this._dicFlyParent[1001].position = this._dicFlyDest[1001].position;
            }
            if (this._dicFlyParent.ContainsKey(1002) && this._dicFlyDest.ContainsKey(1002))
            {
                this._dicFlyParent[1002].position = this._dicFlyDest[1002].position;
            }
            if (this._dicFlyParent.ContainsKey(1003) && this._dicFlyDest.ContainsKey(1003))
            {
                this._dicFlyParent[1003].position = this._dicFlyDest[1003].position;
            }
            if (this._dicFlyParent.ContainsKey(1004) && this._dicFlyDest.ContainsKey(1004))
            {
                this._dicFlyParent[1004].position = this._dicFlyDest[1004].position;
            }

            // Each key of dicWin goes into exactly one of the two lists, in the dictionary's
            // enumeration order.
            List<int> listLose = new List<int>();
            List<int> listWin = new List<int>();
            foreach (var position in dicWin.Keys)
            {
                if (dicWin[position])
                {
                    listWin.Add(position);
                }
                else
                {
                    listLose.Add(position);
                }
            }

            // Each loser sends its own change amount to every winner. For example, with loser 1002
            // at -300 and winners 1001 and 1003, two flights start and each carries -300. A loser
            // at 0 starts no flight, and with no winners the inner loop never runs.
            for (int i = 0; i < listLose.Count; i++)
            {
                int fromSeatPosition = listLose[i];
                for (int j = 0; j < listWin.Count; j++)
                {
                    int toSeatPosition = listWin[j];
                    long changeChip = dicChangeChip[fromSeatPosition];
                    if (changeChip != 0)
                    {
                        EachPlayerGoldFly(fromSeatPosition, toSeatPosition, changeChip);
                        GameCommon.ColorDebug("fenrovia say fromSeatPosition---------->>" + fromSeatPosition + "---------->>toSeatPosition" + toSeatPosition);
                    }
                }
            }

            // Plays even when no flight started, for example when every change is zero.
            SoundMgr.Instance.PlayVoice("win_coin");

            // The glow begins 1.6 s later on a coroutine owned by this component, so deactivating
            // or destroying its GameObject before then stops the glow.
            StartCoroutine(CoPlayFx_GoldSwipeLight(listWin));
        }

        /// <summary>
        /// A loser without a registered start transform is skipped, while a winner without one is
        /// passed on as a null target. The template, both transforms, the amount and the table's
        /// winCoinLimit go to TableManager.TableGoldFly.
        /// </summary>
        private void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip)
        {
            if (!_dicFlyParent.ContainsKey(fromSeatPosition))
            {
                return;
            }

            var fromParent = _dicFlyParent[fromSeatPosition];
            Transform toParent = null;
            if (this._dicFlyParent.ContainsKey(toSeatPosition))
            {
                toParent = _dicFlyParent[toSeatPosition];
            }

            MonoSingleton<TableManager>.Instance.TableGoldFly(_fxFlyPrefab, fromParent, toParent, changeChip, MonoSingleton<DarkCardManager>.Instance.tableInfo.config.winCoinLimit);
        }

        /// <summary>
        /// Waits 1.6 s, then plays a 1 s glow at each winner's start transform, which PlayFxGoldFly
        /// has already moved to the landing position. Winners without a registered transform get no
        /// glow.
        /// </summary>
        IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin)
        {
            float delayTimer = 1.6f;
            yield return new WaitForSeconds(delayTimer);

            for (int i = 0; i < listWin.Count; i++)
            {
                int seatPosition = listWin[i];
                if (this._dicFlyParent.ContainsKey(seatPosition))
                {
                    Transform finalTransform = this._dicFlyParent[seatPosition];
                    PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1f, finalTransform.position);
                }
            }
        }

        /// <summary>
        /// Creates an effect through FxMgr for the given duration. The callback parents its root to
        /// the scene UI layer and applies LocalNormalize before setting the world position, so that
        /// position is the last value written.
        /// </summary>
        private FxLoader PlayUiFx(string fxName, float duration, Vector3 pos)
        {
            return MonoSingleton<FxMgr>.Instance.CreateFx(fxName, duration, true,
                (FxLoader fxLoader, object o) =>
                {
                    Transform fxRoot = fxLoader.transRoot;
                    fxRoot.SetParent(MonoSingleton<DDZUIMgr>.Instance.layers[UILayers.SceneLayer.Name].transform);
                    fxRoot.LocalNormalize();
                    fxRoot.position = pos;
                });
        }
    }
}
