/*
 * Plays the card-table visual effects: bomb and rocket plays, their table shakes, and the
 * end-of-round coin flights from losing seats to winning seats. Awake registers the single
 * instance and starts loading the coin-flight template. Table UI code then fills the per-seat
 * parent and destination maps and calls the play methods. Most effects follow one path: a prefab
 * path, often looked up through ThemeMgr, is loaded through ResourceMgr, instantiated under a
 * given transform in the load callback and given a DestroyByTime lifetime, while DOTween sequences
 * and coroutines run the later steps. Bomb and rocket plays raise UI_CHENGHAO_ADD_BLOOM by one and
 * send a matching minus one after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using FMODUnity;
using UnityEngine;
using DDZ.UI;
using DG.Tweening;

namespace DDZ
{
    public class DLJDTableFxCtrl : MonoBehaviour
    {
        /// <summary>
        /// Holds whichever instance ran Awake most recently; other code reaches the controller
        /// through it.
        /// </summary>
        public static DLJDTableFxCtrl Instance;

        /// <summary>
        /// Per-seat node that coin flights start from and that the winners' swipe light is placed
        /// at, keyed by seat position and filled by SetDicFlyParent.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyParent = new Dictionary<int, Transform>();
        /// <summary>
        /// Per-seat reference node whose world position is copied onto the matching fly parent
        /// before each settlement.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyDest = new Dictionary<int, Transform>();
        /// <summary>
        /// Plays the themed and pooled bomb effects, and so does _guideUITableJD; when both are
        /// set, this one takes precedence in every branch below.
        /// </summary>
        public UITableJD_DoubleLandlord _uiTableJD = null;
        public GuideUITableJD_DL _guideUITableJD = null;

        /// <summary>
        /// Inactive coin-flight template carrying a TableGoldFly; it stays null until the
        /// asynchronous load in InitResultGoldFly completes.
        /// </summary>
        private Transform _fxFlyPrefab;

        // 结算金币飞行资源路径
        private const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab";
        private const float EXPLODE_DURATION = 0.3f;
        private const float FLY_DURATION = 0.8f;
        private const float RANDOM_RANGE = 80f;
        private Vector3 GOLD_FLY_SCALE = new Vector3(0.4f,0.4f,0.4f);
        
        void Awake()
        {
            Instance = this;
            // Loading starts here, at creation, so the template can be ready before settlement;
            // InitResultGoldFly does nothing if the template already exists.
            InitResultGoldFly();
        }

        #region 炸弹

        /// <summary>
        /// 播放出牌特效
        /// </summary>
        /// <param name="seatPosition"> 玩家位置 </param>
        /// <param name="pos"> 特效父节点 </param>
        /// <param name="bombType"> 出牌类型 </param>
        /// <param name="lastSeat"> 上家位置 </param>
        public void PlayFx_PlayCardBomb2D(int seatPosition, Transform pos, int bombType = 0, Transform lastSeat = null, DLJDHeadPlayerInfo headPlayerInfo = null)
        {
            Debug.Log("<color=#3E3D9A>PlayFx_PlayBomb2D bombTyp:</color>" + bombType);
            // Type 0 and the normal bomb types take the seat-based path with the shared bomb
            // voice; every other type goes to PlayFx_PlaySpecialBomb, which only has branches for
            // 4, 9, 15 and 18, so other values play nothing.
            if (TableManager.BOMB_NORMAL.Contains(bombType) || bombType == 0)
            {
                PlayFx_PlayCardNormalBomb2D(seatPosition, pos, lastSeat, headPlayerInfo);
                SoundMgr.Instance.PlayVoice("bomb", null);
            }
            else
            {
                PlayFx_PlaySpecialBomb(pos, bombType);
            }
        }

        // 普通炸弹
        public void PlayFx_PlayCardNormalBomb2D(int seatPosition, Transform pos, Transform lastSeat = null, DLJDHeadPlayerInfo headPlayerInfo = null)
        {
            // When lastSeat is given, this is the target of the sweep and blast: the average world
            // position of the previous player's shown cards. For three cards at x = 0, 2 and 4 it
            // is x = 2.
            Vector3 endposition;

            if (lastSeat != null)
            {
                // 十个牌的最上面中间点
                var outcard = lastSeat.Find("outCardList");
                var count1 = outcard.childCount;
                endposition = Vector3.zero;
                for (var i = 0; i < count1; i++)
                {
                    endposition += outcard.GetChild(i).position;
                }
                endposition /= count1;
                // Burn effects attach to outCardEff/heiEff when that node exists, otherwise to
                // outCardEff itself.
                var effectTran = lastSeat.Find("outCardEff/heiEff");
                if (effectTran == null)
                {
                    effectTran = lastSeat.Find("outCardEff");
                }

                // 大镰刀扫过桌子
                var bombFlyOffPrefabPath = Singleton<ThemeMgr>.Instance.IsThemeTypeRes() ? Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast") : "ZhadanEff/BombFlyOff.prefab";
                // The sweep here and the blast below are loaded by two separate calls, each built
                // in its own callback, and both use the endposition computed above.
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(bombFlyOffPrefabPath, delegate (GameObject prefab) {
                    var go = Instantiate(prefab, pos);
                    var goTrans = go.transform;
                    EventCenter.Instance.SendEvent<int>(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                    go.SetActive(true);
                    if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                    {
                        // Starts the BombFlyOff state on layer 0 from normalized time 0.
                        go.GetComponent<Animator>().Play("BombFlyOff", 0, 0);
                    }
                    var destroyByTime = go.AddComponent<DestroyByTime>();
                    // The lifetime, 11/30 ≈ 0.367 s, equals the DOMove duration below, so the
                    // sweep object's lifetime matches its flight to the cards.
                    destroyByTime.destroyTime = (float)11 / 30;
                    destroyByTime.isDestroyTween = true;
                    // 特效发出点
                    goTrans.position = headPlayerInfo.transform.position + new Vector3(0, -1, 0);
                    // Timeline: fly 0.367 s to the cards, wait 0.1 s, remove and burn the old
                    // cards, then 3 s later release the bloom, about 3.47 s after the sweep
                    // starts.
                    var _seq = DOTween.Sequence();
                    _seq.Append(goTrans.DOMove(endposition, (float)11 / 30));
                    _seq.AppendInterval(0.1f);
                    _seq.AppendCallback(() =>
                    {

                        // Destroying children by index in a forward loop works because Unity's
                        // Destroy defers removal to the end of the frame, so childCount and the
                        // indices stay stable during the loop.
                        var cnt = outcard.childCount;
                        for (var i = 0; i < cnt; i++)
                        {
                            Destroy(outcard.GetChild(i).gameObject);
                        }

                        // count1 was read before the cards were destroyed, so one burn effect
                        // plays for each card that was on the table.
                        for (var i = 0; i < count1; i++)
                        {
                            // The integer overload of Random.Range excludes its upper bound, so
                            // each card gets Hei1 or Hei2.
                            var hei = string.Format("{0}{1}.prefab", "DDZ_UI_HeiPai_TY/Hei", UnityEngine.Random.Range(1, 3));
                            PlayFx(hei, effectTran);
                        }
                    });
                    _seq.AppendInterval(3).AppendCallback(() =>
                    {
                        EventCenter.Instance.SendEvent<int>(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                    });
                }
                );
                // 震动山牌
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast"), delegate (GameObject prefab)
                {
                    // The themed blast starts 0.18 s late; without a theme it appears as soon as
                    // the sequence runs.
                    var delayTime = 0f;
                    if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                    {
                        delayTime = 0.18f;
                    }
                    var _seq = DOTween.Sequence();
                    _seq.AppendInterval(delayTime);
                    _seq.AppendCallback(() =>
                    {
                        var go = Instantiate(prefab, pos);
                        if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                        {
                            go.GetComponent<Animator>().Play("BombBlast", 0, 0);
                        }
                        go.transform.position = endposition;
                        go.SetActive(true);
                        var destroyByTime = go.AddComponent<DestroyByTime>();
                        // 36/30 = 1.2 s lifetime for the blast placed at the centre of the cards.
                        destroyByTime.destroyTime = (float)36 / 30;
                    });
                }
                );
            }
            else
            {
                if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                {
                    // Seat picks the sweep direction; any seat that is neither left nor right uses
                    // the bottom variant.
                    var bombFlyOffPrefabPath = "BombFlyOff_B";
                    if (GameCommon.IsLeftSeatPosition(seatPosition))
                    {
                        bombFlyOffPrefabPath = "BombFlyOff_L";
                    }
                    else if (GameCommon.IsRightSeatPosition(seatPosition))
                    {
                        bombFlyOffPrefabPath = "BombFlyOff_R";

                    }
                    EventCenter.Instance.SendEvent<int>(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                    // The themed animation goes through whichever table UI is attached; if neither
                    // is set, only the bloom raise and its release happen.
                    if (_uiTableJD != null)
                    {
                        _uiTableJD.PlayAnimatorTheme(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast"), bombFlyOffPrefabPath, pos);
                    }
                    else if (_guideUITableJD != null)
                    {
                        _guideUITableJD.PlayAnimatorTheme(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast"), bombFlyOffPrefabPath, pos);
                    }
                    var _seq = DOTween.Sequence();
                    // Sends the minus one 0.5 s after the raise above.
                    _seq.AppendInterval(0.5f).AppendCallback(() =>
                    {
                        EventCenter.Instance.SendEvent<int>(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                    });
                }
                else
                {
                    // Without a theme one of the three seat checks must match; a seat that matches
                    // none plays no sweep or blast.
                    if (GameCommon.IsMySeatPosition(seatPosition))
                    {
                        PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos);
                        // The blast lives 1.2 s, the same delay GetBombShowEnd waits below.
                        PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast"), pos,1.2f);
                    }
                    else if (GameCommon.IsLeftSeatPosition(seatPosition))
                    {
                        PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos);
                        PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                    }
                    else if (GameCommon.IsRightSeatPosition(seatPosition))
                    {
                        PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos);
                        PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                    }
                }

                // Only this branch, with no previous cards, schedules the reward check.
                StartCoroutine(GetBombShowEnd(1.2f));
            }

            // Runs for both branches, at once, rather than when the loaded effects appear.
            ShakeForCardBomb();
        }

        /// <summary>
        /// 播放特殊炸弹特效
        /// </summary>
        /// <param name="posTran"> 位置节点 </param>
        /// <param name="bombType">rocket = 18 kingBoom = 15 iceBoom = 9 blackBoomThree = 4</param>
        public void PlayFx_PlaySpecialBomb(Transform posTran, int bombType)
        {
            // Each supported type runs the same three steps with its own theme keys: type 4 uses
            // the keys ending in 2, type 9 those in 3, type 15 those in 4 and type 18 those in 5.
            // The pooled effect gets 3.0 s, and the effectZiTi effect and the voice play through
            // PlayFx and SoundMgr.
            if (bombType == 4)
            {
                if (_uiTableJD != null)
                {
                    // LoadEffectFromPool is a coroutine on the table UI but is started on this
                    // controller, so it stops if this controller's GameObject is deactivated or
                    // destroyed.
                    StartCoroutine(_uiTableJD.LoadEffectFromPool(Singleton<ThemeMgr>.Instance.GetPathByName("effect2"), 3.0f, posTran));
                }
                else if (_guideUITableJD != null)
                {
                    StartCoroutine(_guideUITableJD.LoadEffectFromPool(Singleton<ThemeMgr>.Instance.GetPathByName("effect2"), 3.0f, posTran));
                }
                //面条特效炸弹
                PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("effectZiTi2"), posTran);
                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceBg2"), null);

            }
            else if (bombType == 9)
            {
                if (_uiTableJD != null)
                {
                    StartCoroutine(_uiTableJD.LoadEffectFromPool(Singleton<ThemeMgr>.Instance.GetPathByName("effect3"), 3.0f, posTran));
                }
                else if (_guideUITableJD != null)
                {
                    StartCoroutine(_guideUITableJD.LoadEffectFromPool(Singleton<ThemeMgr>.Instance.GetPathByName("effect3"), 3.0f, posTran));
                }

                //天威特效炸弹
                PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("effectZiTi3"), posTran);
                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceBg3"), null);

            }
            else if (bombType == 15)
            {
                if (_uiTableJD != null)
                {
                    StartCoroutine(_uiTableJD.LoadEffectFromPool(Singleton<ThemeMgr>.Instance.GetPathByName("effect4"), 3.0f, posTran));
                }
                else if (_guideUITableJD != null)
                {
                    StartCoroutine(_guideUITableJD.LoadEffectFromPool(Singleton<ThemeMgr>.Instance.GetPathByName("effect4"), 3.0f, posTran));
                }
                //围棋特效炸弹
                PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("effectZiTi4"), posTran);
                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceBg4"), null);

            }
            else if (bombType == 18)
            {
                if (_uiTableJD != null)
                {
                    StartCoroutine(_uiTableJD.LoadEffectFromPool(Singleton<ThemeMgr>.Instance.GetPathByName("effect5"), 3.0f, posTran));
                }
                else if (_guideUITableJD != null)
                {
                    StartCoroutine(_guideUITableJD.LoadEffectFromPool(Singleton<ThemeMgr>.Instance.GetPathByName("effect5"), 3.0f, posTran));
                }
                //签到特效炸弹
                PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("effectZiTi5"), posTran);
                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceBg5"), null);
            }
        }

        /// <summary>
        /// Shakes only the first active table window, checked in a fixed order; if none of the five
        /// windows is active, nothing shakes.
        /// </summary>
        private void ShakeForCardBomb()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
            {
                var table = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableJD_DoubleLandlord>();
                if (table != null)
                {
                    // Assigning the clip first makes the parameterless Play start the Shake clip
                    // instead of the previous default clip.
                    table.GetComponent<Animation>().clip = table.GetComponent<Animation>().GetClip("Shake");
                    table.GetComponent<Animation>().Play();
                }
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIFriendTableJD>())
            {
                var table = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIFriendTableJD>();
                if (table != null)
                {
                    table.GetComponent<Animation>().clip = table.GetComponent<Animation>().GetClip("Shake");
                    table.GetComponent<Animation>().Play();
                }
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
            {
                var table = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableErdou>();
                if (table != null)
                {
                    table.GetComponent<Animation>().clip = table.GetComponent<Animation>().GetClip("Shake");
                    table.GetComponent<Animation>().Play();
                }
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
            {
                var table = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableNormal4>();
                if (table != null)
                {
                    table.GetComponent<Animation>().clip = table.GetComponent<Animation>().GetClip("Shake");
                    table.GetComponent<Animation>().Play();
                }
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>())
            {
                var table = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableMatchJD>();
                if (table != null)
                {
                    table.GetComponent<Animation>().clip = table.GetComponent<Animation>().GetClip("Shake");
                    table.GetComponent<Animation>().Play();
                }
            }
        }

        #endregion
        /// <summary>
        /// 火箭特效 之前版本
        /// </summary>
        public void PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos)
        {

            // Take-off and blast are requested in the same call, and the reward check follows 1.5
            // s later.
            PlayFx("RocketEff/RocketEffectTakeOff.prefab", pathPos);

            PlayFx("RocketEff/RocketEffectBlast.prefab", bombPos);

            ShakeForCardRocket();

            StartCoroutine(GetBombShowEnd(1.5f));
        }

        public void New_PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos, bool isMyself = false)
        {
            // Themed resources use their own method, so the whole call is handed over and nothing
            // below runs.
            if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes()) {
                New_PlayFx_PlayCardRocket2D_theme(pathPos, bombPos, isMyself);
                return;
            }
            SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha2"), null);

            // The player's own rocket shows the take-off shifted 100 units right in local space
            // and the blast 0.4 s later; the bloom is released 1.9 s after the blast, 2.3 s after
            // the start.
            if (isMyself)
            {
                EventCenter.Instance.SendEvent<int>(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("rocketTakeOff"), pathPos, destroyTime: 3f, isfanzhuan: false, new(100, 0, 0));

                var _seq = DOTween.Sequence();
                _seq.AppendInterval(0.4f);
                _seq.AppendCallback(() =>
                {
                    PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("rocketBlast"), bombPos);
                });
                _seq.AppendInterval(1.9f).AppendCallback(() =>
                {
                    // Releases the +1 sent when the take-off started.
                    EventCenter.Instance.SendEvent<int>(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                });
                ShakeForCardRocket();
            }
            else
            {
                EventCenter.Instance.SendEvent<int>(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                var _seq = DOTween.Sequence();
                // Other players get no take-off: the blast is the first step of the sequence, and
                // the bloom is released 1.9 s later.
                _seq.AppendCallback(() =>
                {
                    PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("rocketBlast"), bombPos);
                });
                _seq.AppendInterval(1.9f).AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent<int>(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                });
                // Other players' rockets shake only the double-landlord table, using its rocket
                // vibration clip.
                ShakeForWangZha();
            }

            // Both branches schedule the reward check 1.5 s after the call.
            StartCoroutine(GetBombShowEnd(1.5f));
        }

        /// <summary>
        /// Same timing as the unthemed version, but the voices differ: the own rocket plays
        /// voiceWangzha2 at take-off and voiceWangzha3 at the blast, while other players' rockets
        /// play voiceWangzha3 at once.
        /// </summary>
        public void New_PlayFx_PlayCardRocket2D_theme(Transform pathPos, Transform bombPos, bool isMyself = false)
        {
            if (isMyself)
            {
                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha2"), null);
                EventCenter.Instance.SendEvent<int>(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("rocketTakeOff"), pathPos, destroyTime: 3f, isfanzhuan: false, new(100, 0, 0));

                var _seq = DOTween.Sequence();
                _seq.AppendInterval(0.4f);
                _seq.AppendCallback(() =>
                {
                     SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha3"), null);
                    PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("rocketBlast"), bombPos);
                });
                _seq.AppendInterval(1.9f).AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent<int>(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                });
                ShakeForCardRocket();
            }
            else
            {
                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha3"), null);
                EventCenter.Instance.SendEvent<int>(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                var _seq = DOTween.Sequence();
                _seq.AppendCallback(() =>
                {
                    PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("rocketBlast"), bombPos);
                });
                _seq.AppendInterval(1.9f).AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent<int>(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                });
                ShakeForWangZha();
            }

            StartCoroutine(GetBombShowEnd(1.5f));
        }

        /// <summary>
        /// 王炸抖屏
        /// </summary>
        private void ShakeForWangZha()
        {
            // Unlike the other shake methods, only the double-landlord table window is checked.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
            {
                var table = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableJD_DoubleLandlord>();
                if (table != null)
                {
                    table.GetComponent<Animation>().clip = table.GetComponent<Animation>().GetClip("DDZ_Rocket_zhendong");
                    table.GetComponent<Animation>().Play();
                }
            }
        }
        /// <summary>
        /// 火箭碰撞抖动屏幕弹窗 之前版本
        /// </summary>
        private void ShakeForCardRocket()
        {
            // Same window order as ShakeForCardBomb, with the ShakeForRocket clip instead.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
            {
                var table = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableJD_DoubleLandlord>();
                if (table != null)
                {
                    table.GetComponent<Animation>().clip = table.GetComponent<Animation>().GetClip("ShakeForRocket");
                    table.GetComponent<Animation>().Play();
                }
            }

            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIFriendTableJD>())
            {
                var table = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIFriendTableJD>();
                if (table != null)
                {
                    table.GetComponent<Animation>().clip = table.GetComponent<Animation>().GetClip("ShakeForRocket");
                    table.GetComponent<Animation>().Play();
                }
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
            {
                var table = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableErdou>();
                if (table != null)
                {
                    table.GetComponent<Animation>().clip = table.GetComponent<Animation>().GetClip("ShakeForRocket");
                    table.GetComponent<Animation>().Play();
                }
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
            {
                var table = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableNormal4>();
                if (table != null)
                {
                    table.GetComponent<Animation>().clip = table.GetComponent<Animation>().GetClip("ShakeForRocket");
                    table.GetComponent<Animation>().Play();
                }
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>())
            {
                var table = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableMatchJD>();
                if (table != null)
                {
                    table.GetComponent<Animation>().clip = table.GetComponent<Animation>().GetClip("ShakeForRocket");
                    table.GetComponent<Animation>().Play();
                }
            }
        }
        #region 出牌特效
        /// <summary>
        /// Shared loader for one-shot effects: it returns at once on an empty path or a missing
        /// parent, otherwise instantiates the loaded prefab under tran in the load callback and
        /// gives it the requested DestroyByTime lifetime.
        /// </summary>
        public void PlayFx(string path, Transform tran, float destroyTime = 3.0f, bool isfanzhuan = false,Vector3 offset = default)
        {
            if (string.IsNullOrEmpty(path) || tran == null)
            {
                return;
            }
            MonoSingleton<ResourceMgr>.Instance.LoadEff(path, delegate (GameObject go)
            {
                var obj = Instantiate(go, tran);
                var trans = obj.transform;
                trans.gameObject.SetActive(true);
                trans.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                RectTransform rect = trans.GetComponent<RectTransform>();
                // offset moves only objects with a RectTransform, by adding to their local
                // position; objects with a plain Transform ignore it.
                if (rect) rect.localPosition += offset;
                if (isfanzhuan)
                {
                    // Mirrors horizontally by replacing the whole local scale, so any other scale
                    // on the prefab is not kept.
                    trans.localScale = new Vector3(-1, 1, 1);
                }
            });
        }

        /// <summary>
        /// Waits effEndTime seconds after a bomb or rocket, then asks the table to show bullet
        /// rewards only if BFGetBulletMgr reports one pending at that moment.
        /// </summary>
        private IEnumerator GetBombShowEnd(float effEndTime)
        {
            yield return new WaitForSeconds(effEndTime);
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW_BF_REWARDS);
            }
        }

        // 健康游戏检测，休闲桌子特效
        public void PlayFx_HML(string path, Transform tran, float destroyTime = 3.0f, bool isfanzhuan = false)
        {
            // Unlike PlayFx, prefab and parent are checked inside the callback, after loading;
            // Unity's overloaded null check there also catches a parent destroyed while the load
            // was running.
            MonoSingleton<ResourceMgr>.Instance.LoadEff(path, delegate (GameObject go)
            {
                if (go == null || tran == null)
                {
                    return;
                }

                var obj = Instantiate(go, tran);
                var trans = obj.transform;
                trans.gameObject.SetActiveEx(true);
                trans.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                if (isfanzhuan)
                {
                    trans.localScale = new Vector3(-1, 1, 1);
                }
            }, true);
        }

        #endregion

        #region 结算金币飞行

        /// <summary>
        /// 设置结算飞行金币飞行的节点
        /// </summary>
        /// <param name="seatPosition"></param>
        /// <param name="parent"></param>
        public void SetDicFlyParent(int seatPosition, Transform parent)
        {
            // Indexer assignment adds or replaces, so registering a seat again overwrites its
            // node.
            _dicFlyParent[seatPosition] = parent;
        }

        public void SetDicFlyDest(int seatPosition, Transform parent)
        {
            _dicFlyDest[seatPosition] = parent;
        }

        /// <summary>
        /// 初始化结算金币
        /// </summary>
        private void InitResultGoldFly()
        {
            // The field is assigned only in the load callback, so this guard sees only a finished
            // load.
            if (null == _fxFlyPrefab)
            {
                // Found before loading so the callback can attach the copy; if this node is
                // missing, the loaded prefab is not instantiated and the template stays null.
                var flyParent = transform.Find("BottomParent/Fxcoin");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject),
                    delegate (Object pref)
                    {
                        if (pref != null && flyParent != null)
                        {
                            var goldParent = Instantiate(pref as GameObject).transform;
                            goldParent.SetParent(flyParent);
                            // The copy stays inactive and serves as the template each coin flight
                            // is built from.
                            goldParent.gameObject.SetActiveEx(false);
                            _fxFlyPrefab = goldParent;
                            _fxFlyPrefab.gameObject.AddComponent<TableGoldFly>().InitUi();
                        }
                    }, true
                );
            }
        }

        /// <summary>
        /// 结算飞金币动画
        /// </summary>
        /// <param name="dicWin"></param>
        /// <param name="dicChangeChip"></param>
        public void PlayFxGoldFly(Dictionary<int, bool> dicWin, Dictionary<int, long> dicChangeChip)
        {
            //重置飞金币的父节点位置， 避免topBar 隐藏 头像位置变化， 导致金币飞行动画出错
            if (_dicFlyParent.ContainsKey(1001) && _dicFlyDest.ContainsKey(1001))
            {
                // Each of the three seat keys is refreshed only when both maps hold it; afterwards
                // each such fly parent sits on its destination node, and EachPlayerGoldFly uses
                // these parents as both source and target.
                _dicFlyParent[1001].position =  _dicFlyDest[1001].position;
            }
            if (_dicFlyParent.ContainsKey(1002) && _dicFlyDest.ContainsKey(1002))
            {
                _dicFlyParent[1002].position = _dicFlyDest[1002].position;
            }
            if (_dicFlyParent.ContainsKey(1003) && _dicFlyDest.ContainsKey(1003))
            {
                _dicFlyParent[1003].position = _dicFlyDest[1003].position;
            }
            var losers = new List<int>();
            var winners = new List<int>();

            // dicWin splits seats into winners and losers, and each loser then sends one flight to
            // each winner. With seat A losing and seats B and C winning, two flights run, A to B
            // and A to C.
            foreach (var seatPosition in dicWin.Keys)
            {
                if (dicWin[seatPosition]) {
                    winners.Add(seatPosition);
                } else {
                    losers.Add(seatPosition);
                }
            }
            for (var i = 0; i < losers.Count; i++)
            {
                var lostSeatPosition = losers[i];
                for (var j = 0; j < winners.Count; j++)
                {
                    var winSeatPosition = winners[j];
                    // Each flight carries the loser's full change amount, read with the indexer,
                    // so dicChangeChip must hold every losing seat or a KeyNotFoundException is
                    // thrown.
                    var changeChip = dicChangeChip[lostSeatPosition];
                    EachPlayerGoldFly(lostSeatPosition, winSeatPosition, changeChip);
                    Debug.LogWarning("fromSeatPosition---------->>" + lostSeatPosition + "---------->>toSeatPosition" +
                                     winSeatPosition);
                }
            }
            // The coin sound and the delayed swipe light run even when no flight started, for
            // example when dicWin has no losers.
            SoundMgr.Instance.PlayVoice("win_coin", null);
            StartCoroutine(CoPlayFx_GoldSwipeLight(winners));
        }

        private void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip)
        {
            // A source seat with no registered fly parent is skipped; a target seat without one
            // gets a null destination.
            if (!_dicFlyParent.ContainsKey(fromSeatPosition)) return;
            Transform flyParent = _dicFlyParent[fromSeatPosition];
            // _fxFlyPrefab is passed as the template and is still null if the load started in
            // Awake has not finished; the table config's winCoinLimit is passed along with the
            // amount.
            Transform destParent = null;
            if (_dicFlyParent.ContainsKey(toSeatPosition))
            {
                destParent = _dicFlyParent[toSeatPosition];
            }
            // 显示结算金币
            MonoSingleton<TableManager>.Instance.TableGoldFly(_fxFlyPrefab, flyParent, destParent, changeChip, MonoSingleton<DLJingdianManager>.Instance.tableInfo.config.winCoinLimit);
        }

        /// <summary>
        /// 播放胜利扫光
        /// </summary>
        private IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin)
        {
            // Waits 1.6 s after the flights start, then plays a 1 s effect at each winner's fly
            // parent; winners without a registered parent get none.
            var waitTime = 1.6f;
            yield return new WaitForSeconds(waitTime);
            for (int i = 0; i < listWin.Count; i++)
            {
                int seatPosition = listWin[i];
                if (_dicFlyParent.ContainsKey(seatPosition))
                {
                    var flyParent = _dicFlyParent[seatPosition];
                    PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1f, flyParent.position);
                }
            }
        }
        #endregion

        #region Ui 特效


        /// <summary>
        /// Creates the effect through FxMgr with the given lifetime; the setup callback moves the
        /// root under the scene layer, calls LocalNormalize, and sets the world position last. The
        /// returned FxLoader is not used by CoPlayFx_GoldSwipeLight.
        /// </summary>
        private FxLoader PlayUiFx(string fxName, float duration, Vector3 pos)
        {
            return MonoSingleton<FxMgr>.Instance.CreateFx(fxName, duration, true, delegate (FxLoader fxLoader, object o)
            {
                var trans = fxLoader.transRoot;
                // 挂在场景底层下面
                trans.SetParent(MonoSingleton<DDZUIMgr>.Instance.layers[UILayers.SceneLayer.Name].transform);
                trans.LocalNormalize();
                trans.position = pos;
            });
        }
        #endregion
    }
}
