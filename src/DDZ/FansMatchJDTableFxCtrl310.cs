/*
 * Plays the fans-match table's visual and sound effects: normal bombs, the four special bomb
 * types, rockets, screen shakes and the end-of-round gold flight between seats. The component
 * publishes itself as the static Instance in Awake and starts the async load of the gold-fly
 * effect there. Effect prefabs come through ResourceMgr.LoadEff, are instantiated under a given
 * transform and removed by DestroyByTime, and DOTween sequences set their timing. Several paths
 * send UI_CHENGHAO_ADD_BLOOM with +1 when the effect starts and -1 once it ends. For the gold
 * flight, SetDicFlyParent and SetDicFlyDest must be called for each seat before PlayFxGoldFly, and
 * the fly effect must have finished loading.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;
using DDZ.UI;
using System;

namespace DDZ
{
    public class FansMatchJDTableFxCtrl310 : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and never cleared here, so a later instance's Awake replaces an earlier
        /// one.
        /// </summary>
        public static FansMatchJDTableFxCtrl310 Instance;
        /// <summary>
        /// Table window used for the themed bomb animator and for pooled special-bomb effects; it
        /// must be assigned before those paths run, because they call it without a null check.
        /// </summary>
        public UITableJD_FansMatch310 _uiTableFansMatchJD;

        /// <summary>
        /// Inactive gold-fly instance created by InitResultGoldFly; it stays null until the async
        /// load succeeds, and is passed to TableGoldFly as it is.
        /// </summary>
        private Transform _fxFlyPrefab;

        void Awake()
        {
            Instance = this;
            // Runs after Instance is set, so callers can reach this component while the fly effect
            // is still loading.
            InitResultGoldFly();
        }

        public void PlayFx_PlayCardBomb2D(int seatPosition, Transform pos, int bombType = 0, Transform lastSeat = null, FansMatchJDHeadPlayerInfo310 headPlayerInfo = null)
        {
            Debug.Log("<color=#3E3D9A>PlayFx_PlayBomb2D bombTyp:</color>" + bombType.ToString());
            // bombType 0 or any value in TableManager.BOMB_NORMAL plays the normal bomb and its
            // "bomb" voice; every other value goes to PlayFx_PlaySpecialBomb, which only acts on
            // 4, 9, 15 and 18, so any other type plays nothing.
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

        public void PlayFx_PlayCardNormalBomb2D(int seatPosition, Transform pos, Transform lastSeat = null, FansMatchJDHeadPlayerInfo310 headPlayerInfo = null)
        {  
            // With lastSeat, the bomb flies from the player's head to the middle of that seat's
            // played cards, which then burn; without it, a seat-sided launch effect plays at pos.
            if (lastSeat != null)
            {
                Transform outcard = lastSeat.Find("outCardList");
                int count = outcard.childCount;
                Vector3 endposition = Vector3.zero;

              
                // Target is the average position of the played cards; for two cards at x=1 and x=3
                // the flight ends at x=2.
                for (int i = 0; i < count; i++)
                {
                    endposition += outcard.GetChild(i).position;
                }
                endposition /= count;

                // Falls back to outCardEff when the heiEff child is missing; if neither exists,
                // effectTran is null and the PlayFx calls below return without loading anything.
                Transform effectTran = lastSeat.Find("outCardEff/heiEff");
                if (effectTran == null)
                {
                    effectTran = lastSeat.Find("outCardEff");
                }
                // Default flight prefab; themed resources swap in the theme's "bombBlast" path.
                string path = "ZhadanEff/BombFlyOff.prefab";
                if(Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                {
                    path = Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast");
                }

                // The callback runs after loading, using outcard, count and endposition as they
                // were captured when this method was called.
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, prefab =>
                {
                    GameObject go = GameObject.Instantiate(prefab, pos);
                    Transform bom = go.transform;
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                    go.SetActive(true);
                    if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                    {
                        go.GetComponent<Animator>().Play("BombFlyOff", 0, 0);
                    }
                    DestroyByTime temp = go.AddComponent<DestroyByTime>();
                    // Matches the 0.36666667 s flight tween below, so the flying effect disappears
                    // as it arrives.
                    temp.destroyTime = 0.36666667F;
                    temp.isDestroyTween = true;

                    // headPlayerInfo is dereferenced here, so callers that pass lastSeat must also
                    // pass it.
                    bom.position = headPlayerInfo.transform.position + new Vector3(0,-1,0);

                    Sequence seq = DOTween.Sequence();
                    seq.Append(bom.DOMove(endposition, 0.36666667F));
                    seq.AppendInterval(0.1F);
                    seq.AppendCallback(() =>
                    {
                        // childCount is read once; Unity's Destroy takes effect at the end of the
                        // frame, so GetChild(index) stays valid for every index during the loop.
                        for (int childCount = outcard.childCount, index = 0; index < childCount; index++)
                        {
                            GameObject.Destroy(outcard.GetChild(index).gameObject);
                        }
                        // Uses count from before the destroy, so one burnt-card effect plays per
                        // card that was on the table.
                        for (int i = 0; i < count; i++)
                        {
                            // Random.Range with int bounds excludes the maximum, so the suffix is
                            // 1 or 2.
                            string hei = string.Format("{0}{1}.prefab", "DDZ_UI_HeiPai_TY/Hei", UnityEngine.Random.Range(1, 3));//产生爆炸的牌
                            PlayFx(hei, effectTran, 3f);
                        }
                    });
                    // Three seconds matches the burnt cards' 3 s lifetime; the -1 balances the +1
                    // sent when the flight began.
                    seq.AppendInterval(3).AppendCallback(() =>
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                    });
                },false, false,false);
                // Issued in parallel with the flight load: the blast appears at the cards' centre,
                // 0.18 s later under themed resources, and lives 1.2 s.
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast"), prefab =>
                {
                    Sequence seq = DOTween.Sequence();
                    float time = 0;
                    if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                    {
                        time = 0.18F;
                    }
                    seq.AppendInterval(time);
                    seq.AppendCallback(() =>
                    {
                        GameObject go = GameObject.Instantiate(prefab, pos);
                        if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                        {
                            go.GetComponent<Animator>().Play("BombBlast", 0, 0);
                        }
                        go.transform.position = endposition;
                        go.SetActive(true);
                        DestroyByTime temp = go.AddComponent<DestroyByTime>();
                        temp.destroyTime = 1.2F;
                    });
                }, false, false, false);
            }
            else
            {
                // Themed path picks the animator state by side, defaulting to the bottom state
                // when the seat is neither left nor right.
                if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                {
                    string bomPath = "BombFlyOff_B";
                    if (GameCommon.IsLeftSeatPosition(seatPosition))
                    {
                        bomPath = "BombFlyOff_L";
                    }
                    else if (GameCommon.IsRightSeatPosition(seatPosition))
                    {
                        bomPath = "BombFlyOff_R";
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                    _uiTableFansMatchJD.PlayAnimatorTheme(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast"), bomPath, pos);
                    // The bloom is held for 0.5 s on this path.
                    DOTween.Sequence().AppendInterval(0.5F).AppendCallback(() =>
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                    });
                }
                else
                {
                    // Unthemed path picks the launch prefab by side; a seat that is not mine, left
                    // or right plays nothing here.
                    if (GameCommon.IsMySeatPosition(seatPosition))
                    {
                        PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos, 3f); //发射爆炸
                        PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast"), pos, 1.2F);
                    }
                    else if (GameCommon.IsLeftSeatPosition(seatPosition))
                    {
                        PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos, 3f); //发射爆炸
                        PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast"), pos, 1.2F);
                    }
                    else if (GameCommon.IsRightSeatPosition(seatPosition))
                    {
                        PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos, 3f); //发射爆炸
                        PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("bombBlast"), pos, 1.2F);
                    }
                }
                // Only this branch schedules the reward check, 1.2 s later to match the blast
                // lifetime.
                StartCoroutine(GetBombShowEnd(1.2F));
            }

            // Both branches shake at once, without waiting for the effect loads.
            ShakeForCardBomb(); //画面晃动
        }

        public void PlayFx_PlaySpecialBomb(Transform posTran, int bombType)
        {
            // Each type maps to a numbered set of theme keys: 4 uses effect2, effectZiTi2 and
            // voiceBg2; 9 uses set 3; 15 set 4; 18 set 5.
            if (bombType == 4)
            {
                // The pooled effect runs as a coroutine on this component, so it stops if this
                // GameObject is deactivated.
                StartCoroutine(_uiTableFansMatchJD.LoadEffectFromPool(Singleton<ThemeMgr>.Instance.GetPathByName("effect2"), 3f, posTran));
                PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("effectZiTi2"), posTran, 3f);
                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceBg2"), null);
            }
            else if (bombType == 9)
            {
                StartCoroutine(_uiTableFansMatchJD.LoadEffectFromPool(Singleton<ThemeMgr>.Instance.GetPathByName("effect3"), 3f, posTran));
                PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("effectZiTi3"), posTran, 3f);
                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceBg3"), null);
            }
            else if (bombType == 15)
            {
                StartCoroutine(_uiTableFansMatchJD.LoadEffectFromPool(Singleton<ThemeMgr>.Instance.GetPathByName("effect4"), 3f, posTran));
                PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("effectZiTi4"), posTran, 3f);
                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceBg4"), null);
            }
            else if (bombType == 18)
            {
                StartCoroutine(_uiTableFansMatchJD.LoadEffectFromPool(Singleton<ThemeMgr>.Instance.GetPathByName("effect5"), 3f, posTran));
                PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("effectZiTi5"), posTran, 3f);
                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceBg5"), null);
            }
        }

        private void ShakeForCardBomb()
        {
            // Shakes only when the table window is active and its view is found, by swapping the
            // Animation clip to "Shake" and playing it.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                UITableJD_FansMatch310 game2DScene =
                    MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableJD_FansMatch310>();
                if (game2DScene != null)
                {
                    game2DScene.GetComponent<Animation>().clip =
                        game2DScene.GetComponent<Animation>().GetClip("Shake");
                    game2DScene.GetComponent<Animation>().Play();
                }
            }
        }
        public void New_PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos, bool isMyself = false)
        {
            // Themed resources take the separate theme method, which differs only in its voices.
            if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
            {
                New_PlayFx_PlayCardRocket2D_theme(pathPos, bombPos, isMyself);
                return;
            }
            SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha2"), null);
            // My rocket launches from pathPos, shifted 100 on x, and blasts at bombPos 0.4 s
            // later; another seat's rocket blasts at once. The bloom ends 1.9 s after the blast.
            if (isMyself)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                // The offset is applied to localPosition only when the effect has a RectTransform.
                PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("rocketTakeOff"), pathPos, 3f, false, new Vector3(100, 0, 0));   //火箭
                Sequence seq = DOTween.Sequence();
                seq.AppendInterval(0.4F);
                seq.AppendCallback(() =>
                {
                    PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("rocketBlast"), bombPos, 3f);   //火箭炸弹
                });
                seq.AppendInterval(1.9F).AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                });
                ShakeForCardRocket(); //画面晃动
            }
            else
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                Sequence seq = DOTween.Sequence();
                seq.AppendCallback(() =>
                {
                    PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("rocketBlast"), bombPos, 3f);   //火箭炸弹
                });
                seq.AppendInterval(1.9F).AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                });
                // Other seats' rockets use the king-bomb shake clip; mine use the rocket clip.
                ShakeForWangZha();
            }
            // Reward check 1.5 s after either kind of rocket starts.
            StartCoroutine(GetBombShowEnd(1.5F));
        }
        public void New_PlayFx_PlayCardRocket2D_theme(Transform pathPos, Transform bombPos, bool isMyself = false)
        {
            // Voices: my rocket plays voiceWangzha2 at launch and voiceWangzha3 at the blast;
            // another seat's plays only voiceWangzha3.
            if (isMyself)
            {
                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha2"), null);
                EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("rocketTakeOff"), pathPos, 3f, false, new Vector3(100, 0, 0));   //火箭
                Sequence seq = DOTween.Sequence();
                seq.AppendInterval(0.4F);
                seq.AppendCallback(() =>
                {
                    SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha3"), null);
                    PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("rocketBlast"), bombPos, 3f);   //火箭炸弹
                });
                seq.AppendInterval(1.9F).AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                });
                ShakeForCardRocket(); //画面晃动
            }
            else
            {
                SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha3"), null);
                EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                Sequence seq = DOTween.Sequence();
                seq.AppendCallback(() =>
                {
                    PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("rocketBlast"), bombPos, 3f);   //火箭炸弹
                });
                seq.AppendInterval(1.9F).AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                });
                ShakeForWangZha();
            }
            StartCoroutine(GetBombShowEnd(1.5F));
        }
        private void ShakeForWangZha() //王炸画面晃动
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                UITableJD_FansMatch310 game2DScene = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableJD_FansMatch310>();
                if (game2DScene != null)
                {
                    // Replaces the window's current Animation clip, so a shake already playing is
                    // cut off.
                    game2DScene.GetComponent<Animation>().clip = game2DScene.GetComponent<Animation>().GetClip("DDZ_Rocket_zhendong");
                    game2DScene.GetComponent<Animation>().Play();
                }
            }
        }
        private void ShakeForCardRocket() //火箭画面晃动
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                UITableJD_FansMatch310 game2DScene = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableJD_FansMatch310>();
                if (game2DScene != null)
                {
                    // Same guards as the other shakes, with the "ShakeForRocket" clip.
                    game2DScene.GetComponent<Animation>().clip = game2DScene.GetComponent<Animation>().GetClip("ShakeForRocket");
                    game2DScene.GetComponent<Animation>().Play();
                }
            }
        }

        public void PlayFx(string path, Transform tran, float destroyTime = 3.0F, bool isfanzhuan = false, Vector3 offset = new Vector3())
        {
            // Returns before loading on an empty path or null parent; tran is not checked again
            // when the load callback runs.
            if (string.IsNullOrEmpty(path) || tran == null)
            {
                return;
            }
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, go =>
            {
                Transform fx = GameObject.Instantiate(go, tran).transform;
                fx.gameObject.SetActive(true);
                fx.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                RectTransform rect = fx.GetComponent<RectTransform>();
                if (rect)
                {
                    rect.localPosition += offset;
                }
                if(isfanzhuan)
                {
                    // Mirrors the effect on x by setting localScale, which overwrites any scale
                    // the prefab had.
                    fx.localScale = new Vector3(-1, 1, 1);
                }
            }, false, false, false);
        }

        IEnumerator GetBombShowEnd(float effEndTime)
        {
            yield return new WaitForSeconds(effEndTime);
            // After the wait, the reward event is sent only if BFGetBulletMgr still flags a
            // pending bullet reward.
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW_BF_REWARDS);
            }
        }

        /// <summary>
        /// 花门落
        /// </summary>
        /// <param name="path"></param>
        public void PlayFx_HML(string path, Transform tran, float destroyTime = 3.0F , bool isfanzhuan = false)
        {
            // Unlike PlayFx, the parent and the loaded asset are checked inside the callback,
            // after loading, and LoadEff gets true as its first flag.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, go =>
            {
                if (go == null || tran == null)
                {
                    return;
                }
                Transform fx = GameObject.Instantiate(go, tran).transform;
                fx.gameObject.SetActiveEx(true);
                fx.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                if (isfanzhuan)
                {
                    fx.localScale = new Vector3(-1,1,1);
                }
            }, true, false, false);
        }

        #region 游戏的滚动/金币特效

        /// <summary>
        /// Per-seat fly anchors keyed by seat position (1001 to 1003); gold flies from and to these
        /// transforms.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyParent = new Dictionary<int, Transform>();
        /// <summary>
        /// Per-seat targets; each anchor is moved onto its target before a gold flight.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyDest = new Dictionary<int, Transform>();

        public void SetDicFlyParent(int seatPosition, Transform parent)
        {
            // A second call for the same seat replaces the earlier anchor.
            _dicFlyParent[seatPosition] = parent;
        }
        public void SetDicFlyDest(int seatPosition, Transform parent)
        {
            _dicFlyDest[seatPosition] = parent;
        }

        /// <summary>
        /// Default gold-fly path; InitResultGoldFly replaces it for score matches, once, in Awake.
        /// </summary>
        private string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab";

        void InitResultGoldFly()
        {
            // Reads FansMatchJDManager310's score-match flag at Awake, so the manager must exist
            // by then.
            if(MonoSingleton<FansMatchJDManager310>.Instance.isMatch_Score)
            {
                RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle_shuiyou.prefab";
            }

            if (null == _fxFlyPrefab)
            {
                // If the prefab or BottomParent/Fxcoin is missing, _fxFlyPrefab stays null and
                // later flights get a null effect.
                Transform flyParent = transform.Find("BottomParent/Fxcoin");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject), (pref) =>
                {
                    if (pref != null && flyParent != null)
                    {
                        Transform tran = GameObject.Instantiate(pref as GameObject).transform;
                        tran.SetParent(flyParent);
                        // Kept inactive with TableGoldFly added and initialised, for TableGoldFly
                        // to use when it flies gold.
                        tran.gameObject.SetActiveEx(false);
                        _fxFlyPrefab = tran;
                        _fxFlyPrefab.gameObject.AddComponent<TableGoldFly>().InitUi();
                    }
                }, true, false);
            }
        }

        /// <summary>
        /// 播放结算飞金币特效
        /// </summary>
        /// <param name="dicWin">各位置是否赢</param>
        /// <param name="dicChangeChip">输赢数量</param>
        public void PlayFxGoldFly(Dictionary<int, bool> dicWin, Dictionary<int, long> dicChangeChip)
        {
            // Snaps each of the three seats' anchors onto their targets; a seat lacking either
            // entry keeps its anchor where it is.
            if (_dicFlyParent.ContainsKey(1001) && _dicFlyDest.ContainsKey(1001))
            {
                _dicFlyParent[1001].position = _dicFlyDest[1001].position;
            }
            if (_dicFlyParent.ContainsKey(1002) && _dicFlyDest.ContainsKey(1002))
            {
                _dicFlyParent[1002].position = _dicFlyDest[1002].position;
            }
            if (_dicFlyParent.ContainsKey(1003) && _dicFlyDest.ContainsKey(1003))
            {
                _dicFlyParent[1003].position = _dicFlyDest[1003].position;
            }

            List<int> listLose = new List<int>();
            List<int> listWin = new List<int>();
            // Splits seats by their win flag; seats absent from dicWin take no part.
            foreach (var winSeat in dicWin.Keys)
            {
                if (dicWin[winSeat])
                {
                    listWin.Add(winSeat);
                }
                else
                {
                    listLose.Add(winSeat);
                }
            }

            // Every loser sends a flight to every winner. With 1002 and 1003 losing to 1001, two
            // flights run; each carries the loser's full changeChip value, which dicChangeChip
            // must hold for every losing seat or the lookup throws.
            for (int i = 0; i < listLose.Count; i++)
            {
                int fromSeatPosition = listLose[i];
                for (int j = 0; j < listWin.Count; j++)
                {
                    int toSeatPosition = listWin[j];
                    long changeChip = dicChangeChip[fromSeatPosition];
                    EachPlayerGoldFly(fromSeatPosition, toSeatPosition, changeChip);
                    Debug.LogWarning("fromSeatPosition---------->>" + fromSeatPosition.ToString() + "---------->>toSeatPosition" + toSeatPosition.ToString());
                }
            }
            // The coin sound plays at once; the winners' light follows 1.6 s later in the
            // coroutine.
            SoundMgr.Instance.PlayVoice("win_coin", null);
            StartCoroutine(CoPlayFx_GoldSwipeLight(listWin));
        }

        void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip)
        {
            // A loser with no anchor is skipped; a winner with no anchor passes a null destination
            // to TableGoldFly.
            if (!_dicFlyParent.ContainsKey(fromSeatPosition))
            {
                return;
            }
            Transform flyFromTran = _dicFlyParent[fromSeatPosition];
            Transform flyToTran = null;
            if (_dicFlyParent.ContainsKey(toSeatPosition))
            {
                flyToTran = _dicFlyParent[toSeatPosition];
            }
            // The table config's winCoinLimit goes along with each flight's amount.
            MonoSingleton<TableManager>.Instance.TableGoldFly(_fxFlyPrefab, flyFromTran, flyToTran, changeChip, MonoSingleton<FansMatchJDManager310>.Instance.tableInfo.config.winCoinLimit);
        }

        IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin)
        {
            float aniTime = 1.6f;
            // The 1.6 s delay lets the coins arrive before the light plays.
            yield return new WaitForSeconds(aniTime);
            for (int i = 0; i < listWin.Count; i++)
            {
                int seatPosition = listWin[i];
                if (_dicFlyParent.ContainsKey(seatPosition))
                {
                    var tran = _dicFlyParent[seatPosition];
                    // One-second light at each winner's anchor, if that seat registered one.
                    PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1.0F, tran.position);
                }
            }
        }

        FxLoader PlayUiFx(string fxName, float duration, Vector3 pos)
        {
            // The callback reparents the effect to the scene layer and normalises it before
            // setting the world position, so the position is not reset afterwards.
            return MonoSingleton<FxMgr>.Instance.CreateFx(fxName, duration, true, (fxLoader, o) =>
            {
                var tran = fxLoader.transRoot;
                tran.SetParent(MonoSingleton<DDZUIMgr>.Instance.layers[UILayers.SceneLayer.Name].transform);
                tran.LocalNormalize();
                tran.position = pos;
            });
        }

        #endregion 游戏的滚动/金币特效
    }
}
