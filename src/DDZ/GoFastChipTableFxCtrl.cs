/*
 * Plays the table's visual and sound effects for this card-game mode: coin flights from losing
 * seats to winning seats at round end, bomb and rocket explosions, the standby bomb hint and the
 * per-seat gate effect. Seat views register an anchor transform and a destination transform per
 * seat through SetDicFlyParent and SetDicFlyDest, and the coin-flight methods read those
 * dictionaries. Win and loss flags come from GoFastChipManager (or the caller), and the actual
 * flight runs in TableManager.TableGoldFly. Many effects are handed to the UITableGoFastChip view
 * held in _uiTableGoFast, so most branches do nothing while that reference is unset. The coin
 * prefab copies are loaded asynchronously in Awake and stay hidden under this object.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using DDZ.UI;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// Reached through the static Instance, which Awake sets, so the most recently awakened
    /// controller is the one other code talks to.
    /// </summary>
    public class GoFastChipTableFxCtrl : MonoBehaviour
    {
        public static GoFastChipTableFxCtrl Instance = null;
        private const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab";
        private const string RESULT_GOLD_FLY_PREFAB_JINBIDUI = "EffPref/DDZ_jinbidui_fly_particle/DDZ_jinbidui_fly_particle.prefab";

        private Transform _tableViewTrans;
        private Transform _fxResultGoldFlyPrefab;
        /// <summary>
        /// Seat position to the transform that coins fly from or to; ResultGoldFly and
        /// PlayFxGoldFly first move each of these onto its matching entry in _dicFlyDest.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyParent = new Dictionary<int, Transform>();
        /// <summary>
        /// Seat position to the transform whose world position the matching fly anchor is moved to
        /// before a coin flight starts.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyDest = new Dictionary<int, Transform>();
        private Transform _fxFlyPrefab;
        private Transform _fxFlyPrefab_jinbidui;
        /// <summary>
        /// The six bomb hint effects that PlayGoFastBombStandbyFx turns off before it turns one
        /// back on.
        /// </summary>
        private List<string> bombStandbyFxNameList = new List<string>{"DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_5_zi.prefab", 
            "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_6_zi.prefab", 
            "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_7_zi.prefab", 
            "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_8_zi.prefab", 
            "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_3W_zi.prefab", 
            "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_4W_zi.prefab", 
        };

        //飞金币参数
        private Vector3 GOLD_FLY_SCALE = new Vector3(0.4f, 0.4f, 0.4f);
        public DDZ.UI.UITableGoFastChip _uiTableGoFast = null;
        private const float EXPLODE_DURATION = 0.3f;
        private const float FLY_DURATION = 0.8f;
        private const float RANDOM_RANGE = 80f;

        private void Awake()
        {
            // Overwritten by each new instance, so it points at whichever controller awoke last.
            Instance = this;
            _tableViewTrans = transform;

            InitResultGoldFly();
        }

        /// <summary>
        /// Starts two independent asynchronous loads, one per coin prefab. Each is skipped if its
        /// field is already set, and each field stays null until its load callback runs.
        /// </summary>
        private void InitResultGoldFly()
        {
            if (null == _fxFlyPrefab)
            {
                var preRoot = transform;
                // preRoot is captured so the callback can detect that this object was destroyed
                // before loading finished; Unity's null comparison on a destroyed Transform makes
                // the check return early.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject), (pref) =>
                {
                    if (pref == null || preRoot == null)
                        return;
                    var go = GameObject.Instantiate(pref as GameObject);
                    if (go == null)
                        return;

                    //绑定特效的根节点
                    go.transform.SetParent(preRoot);
                    // The copy is kept hidden under this object; it serves as the template passed
                    // to TableGoldFly rather than being shown itself.
                    go.SetActiveEx(false);
                    _fxFlyPrefab = go.transform;
                    // A TableGoldFly component is attached and initialised once here, so each
                    // flight gets a prepared template.
                    var gameg = _fxFlyPrefab.gameObject.AddComponent<DDZ.UI.TableGoldFly>();
                    gameg.InitUi();
                }, true);
            }

            // Same steps as the block above for the second coin prefab, storing the result in
            // _fxFlyPrefab_jinbidui.
            if (null == _fxFlyPrefab_jinbidui)
            {
                var preRoot = transform;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB_JINBIDUI, typeof(GameObject), (pref) =>
                {
                    if (pref == null || preRoot == null)
                        return;
                    var go = GameObject.Instantiate(pref as GameObject);
                    if (go == null)
                        return;

                    //绑定特效的根节点
                    go.transform.SetParent(preRoot);
                    go.SetActiveEx(false);
                    _fxFlyPrefab_jinbidui = go.transform;
                    var gameg = _fxFlyPrefab_jinbidui.gameObject.AddComponent<DDZ.UI.TableGoldFly>();
                    gameg.InitUi();
                }, true);
            }
        }

        /// <summary>
        /// Registering a seat again replaces its previous anchor; the coin-flight methods need
        /// these entries to exist before they run.
        /// </summary>
        public void SetDicFlyParent(int seatPosition, Transform parent)
        {
            _dicFlyParent[seatPosition] = parent;
        }

        /// <summary>
        /// Destination entries are keyed the same way as the anchors, and the flight methods index
        /// them directly without checking for the key.
        /// </summary>
        public void SetDicFlyDest(int seatPosition, Transform parent)
        {
            _dicFlyDest[seatPosition] = parent;
        }

        /// <summary>
        /// Loads the effect, creates it under tran, and schedules its removal after destroyTime
        /// seconds. A true isfanzhuan mirrors it by setting the x scale to -1.
        /// </summary>
        public void PlayFx_HML(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                var fxObj = GameObject.Instantiate(go, tran).transform;
                fxObj.gameObject.SetActive(true);
                fxObj.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                if (isfanzhuan)
                {
                    fxObj.localScale = new Vector3(-1, 1, 1);
                }
            }, true);
        }

        /// <summary>
        /// Coin flights run only while the UITableGoFastChip window is active.
        /// </summary>
        private bool ResultGoldFlyEnabled()
        {
            return DDZUIMgr.Instance.GetWindowActive<DDZ.UI.UITableGoFastChip>();
        }

        /// <summary>
        /// 播放飞金币特效。
        /// </summary>
        /// <param name="dicChangeChip">玩家金币变化。</param>
        public void PlayFx_ResultGoldFly(Dictionary<int, List<long>> dicChangeChip)
        {
            if (!ResultGoldFlyEnabled())
                return;

            ResultGoldFly(dicChangeChip);
        }

        /// <summary>
        /// 目的地特效飞金币。
        /// </summary>
        private void ResultGoldFly(Dictionary<int, List<long>> dicChangeChip)
        {
            // Seats 1001 to 1004 must all be registered in both dictionaries before this runs, or
            // the indexer throws; the anchors are snapped to their destinations so each flight
            // starts and ends at the current seat positions.
            _dicFlyParent[1001].position = _dicFlyDest[1001].position;
            _dicFlyParent[1002].position = _dicFlyDest[1002].position;
            _dicFlyParent[1003].position = _dicFlyDest[1003].position;
            _dicFlyParent[1004].position = _dicFlyDest[1004].position;

            // Winning seats go to listWin. A losing seat counts as a coin source only if it is the
            // player's own seat, or another seat whose player state is not STATE_CHECK.
            var dicWin = GoFastChipManager.Instance.DicWin;
            var listLose = new List<int>();
            var listWin = new List<int>();
            foreach (var seatPosition in dicWin.Keys)
            {
                if (dicWin[seatPosition])
                {
                    listWin.Add(seatPosition);
                    continue;
                }
                // The player's own seat always pays when it did not win, whatever its state.
                if (seatPosition == (int)eTableSeatPosition.ROLE_MYSELF)
                {
                    listLose.Add(seatPosition);
                    continue;
                }
                // For the side and opposite seats, the state is read from tableseatDict through
                // the seat id stored for that side on the manager.
                if (seatPosition == (int)eTableSeatPosition.ROLE_LEFT)
                {
                    if (GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.leftSeatId].state != (int)eTablePlayerState.STATE_CHECK)
                    {
                        listLose.Add(seatPosition);
                    }
                    continue;
                }
                if (seatPosition == (int)eTableSeatPosition.ROLE_RIGHT)
                {
                    if (GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.rightSeatId].state != (int)eTablePlayerState.STATE_CHECK)
                    {
                        listLose.Add(seatPosition);
                    }
                }
                if (seatPosition == (int)eTableSeatPosition.ROLE_OPPOSITE)
                {
                    if (GoFastChipManager.Instance.tableseatDict[GoFastChipManager.Instance.oppositeSeatId].state != (int)eTablePlayerState.STATE_CHECK)
                    {
                        listLose.Add(seatPosition);
                    }
                }
            }
            // Counts loser-winner pairs with a nonzero change. For example, one loser with a
            // change of -200 and two winners gives 2, but the sound and shine still start only
            // once.
            int isShow = 0;
            for (int m = 0; m < listLose.Count; m++)
            {
                var fromSeatPosition = listLose[m];
                for (int n = 0; n < listWin.Count; n++)
                {
                    var toSeatPosition = listWin[n];
                    // Only the first element of a losing seat's list is used, so every loser needs
                    // an entry with at least one value. The same amount is passed to every winner
                    // it pays.
                    var changeChip = dicChangeChip[fromSeatPosition][0];
                    EachPlayerGoldFly(fromSeatPosition, toSeatPosition, changeChip);
                    if (changeChip != 0)
                    {
                        isShow++;
                    }
                    Debug.LogWarning("fromSeatPosition---------->>" + fromSeatPosition + "---------->>toSeatPosition" + toSeatPosition);
                }
            }

            // With no nonzero change, neither the coin sound nor the winner shine plays.
            if (isShow > 0)
            {
                SoundMgr.Instance.PlayVoice("win_coin",null);
                StartCoroutine(CoPlayFx_GoldSwipeLight(listWin));
            }
            // The bomb score flight on the view starts whether or not any coins flew, with a 1.8
            // second argument.
            StartCoroutine(_uiTableGoFast.BombLoseScoreFly(dicChangeChip,1.8f));
        }

        /// <summary>
        /// 单个玩家飞金币。
        /// </summary>
        private void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip)
        {
            // A zero change produces no flight, and a seat with no registered anchor cannot be a
            // source.
            if (changeChip == 0) return;
            if (!_dicFlyParent.ContainsKey(fromSeatPosition)) return;
            var fromTrans = _dicFlyParent[fromSeatPosition];
            Transform toTrans = null;
            // A winner without a registered anchor still produces a flight, with a null
            // destination.
            if (_dicFlyParent.ContainsKey(toSeatPosition))
            {
                toTrans = _dicFlyParent[toSeatPosition];
            }
     
            
            // The coin template is whatever _fxFlyPrefab holds at call time, which depends on the
            // load started in Awake having completed; the table's win coin limit is passed through
            // as well.
            MonoSingleton<TableManager>.Instance.TableGoldFly(_fxFlyPrefab, fromTrans, toTrans, changeChip, GoFastChipManager.Instance.tableInfo.config.winCoinLimit);
        }

        /// <summary>
        /// Creates a pooled effect through FxMgr and, once it loads, moves its root into the scene
        /// UI layer. The world position is set last, so the effect ends up at pos after the local
        /// normalisation.
        /// </summary>
        private FxLoader PlayUiFx(string fxName, float duration, Vector3 pos)
        {
            return FxMgr.Instance.CreateFx(fxName, duration, true, (fxLoader, o) =>
            {
                var trans = fxLoader.transRoot;
                trans.SetParent(DDZUIMgr.Instance.layers[UILayers.SceneLayer.Name].transform);
                UnityExtension.LocalNormalize(trans);
                trans.position = pos;
        });
        }

        /// <summary>
        /// Destroys the object held in _fxResultGoldFlyPrefab, and does nothing while that field is
        /// null.
        /// </summary>
        private void DestroyFx_GoldFly()
        {
            if (null != _fxResultGoldFlyPrefab)
            {
                Destroy(_fxResultGoldFlyPrefab.gameObject);
            }
        }

        /// <summary>
        /// 赢家的特效。
        /// </summary>
        private System.Collections.IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin)
        {
            // Waits 1.6 seconds so the winner shine plays after the coins have had time to fly,
            // then plays a one second effect at each registered winner anchor.
            var delay = 1.6f;
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(delay);

            for (int i = 0; i < listWin.Count; i++)
            {
                var seatPosition = listWin[i];
                if (_dicFlyParent.ContainsKey(seatPosition))
                {
                    var tran = _dicFlyParent[seatPosition];
                    PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1.0f, tran.position);
                }
            }
        }
        /// <summary>
        /// Same flight as ResultGoldFly, but every non-winner pays, each seat's change is a single
        /// long, and only the three seats moved below are snapped to their destinations.
        /// </summary>
        public void PlayFxGoldFly(Dictionary<int, bool> dicWin, Dictionary<int, long> dicChangeChip)
        {
            // The own, left and right seats must be registered in both dictionaries, or these
            // lines throw.
            _dicFlyParent[(int)eTableSeatPosition.ROLE_MYSELF].position = _dicFlyDest[(int)eTableSeatPosition.ROLE_MYSELF].position;
            _dicFlyParent[(int)eTableSeatPosition.ROLE_LEFT].position = _dicFlyDest[(int)eTableSeatPosition.ROLE_LEFT].position;
            _dicFlyParent[(int)eTableSeatPosition.ROLE_RIGHT].position = _dicFlyDest[(int)eTableSeatPosition.ROLE_RIGHT].position;

            var listLose = new List<int>();
            var listWin = new List<int>();
            foreach (var seatPosition in dicWin.Keys)
            {
                if (dicWin[seatPosition])
                {
                    listWin.Add(seatPosition);

                }
                else
                {
                    listLose.Add(seatPosition);
                }
            }
            // Returns before any sound when nobody won. If there are winners but no losers, the
            // sound and shine still play with no coin flights.
            if (listWin.Count == 0) return;

            for (int m = 0; m < listLose.Count; m++)
            {
                var fromSeatPosition = listLose[m];
                for (int n = 0; n < listWin.Count; n++)
                {
                    var toSeatPosition = listWin[n];
                    // Every losing seat needs an entry in dicChangeChip, otherwise the indexer
                    // throws.
                    var changeChip = dicChangeChip[fromSeatPosition];
                    EachPlayerGoldFly(fromSeatPosition, toSeatPosition, changeChip);
                }
            }
            SoundMgr.Instance.PlayVoice("win_coin", null);
            StartCoroutine(CoPlayFx_GoldSwipeLight(listWin));
        }

        /// <summary>
        /// Hides every hint in bombStandbyFxNameList first, so at most one stays visible; when
        /// isShow is true, the bombType value selects which one to show.
        /// </summary>
        public void PlayGoFastBombStandbyFx(bool isShow, int bombType)
        {
            for (int i = 0; i < bombStandbyFxNameList.Count; i++)
            {
                string fxNameUse = bombStandbyFxNameList[i];
                if (_uiTableGoFast != null)
                {
                    _uiTableGoFast.SetBombStandBy(false, fxNameUse);
                }
            }
            if (isShow)
            {
                string fxNameUse = "";
                // Only bombType values 3, 5, 6, 10, 7 and 11 map to a hint name; any other value
                // leaves fxNameUse unset.
                if (bombType == 3)
                {
                    fxNameUse = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_5_zi.prefab";
                }
                else if (bombType == 5)
                {
                    fxNameUse = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_6_zi.prefab";
                }
                else if (bombType == 6)
                {
                    fxNameUse = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_7_zi.prefab";
                }
                else if (bombType == 10)
                {
                    fxNameUse = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_8_zi.prefab";
                }
                else if (bombType == 7)
                {
                    fxNameUse = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_3W_zi.prefab";
                }
                else if (bombType == 11)
                {
                    fxNameUse = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_4W_zi.prefab";
                }
                // Both the hiding loop and the showing step are skipped while _uiTableGoFast is
                // unset.
                if (_uiTableGoFast != null)
                {
                    _uiTableGoFast.SetBombStandBy(true, fxNameUse);
                }
            }
        }

        #region 处理过关动画

        /// <summary>
        /// Plays the same pooled gate effect for 1.33 seconds at posTran. The argument list depends
        /// on seatIndex, and values outside 1 to 4 play nothing.
        /// </summary>
        public void PlayFx_PlayGuanMen(Transform posTran, int seatIndex)
        {
            // Seat 1 is the only case that passes 1 as the last argument; all the other seats pass
            // 0.
            if (seatIndex == 1)
            {
                if (_uiTableGoFast != null)
                    StartCoroutine(_uiTableGoFast.LoadEffectFromPool("DDZ_GDY/guanmen/TableGuanMenEffect.prefab", 1.33f,
                        posTran, 0, Vector3.zero, false, false, 1));
            }
            else if (seatIndex == 2)
            {
                // Seats 2 and 4 shift the effect by -160 on y, while seats 1 and 3 use no offset.
                if (_uiTableGoFast != null)
                    StartCoroutine(_uiTableGoFast.LoadEffectFromPool("DDZ_GDY/guanmen/TableGuanMenEffect.prefab", 1.33f,
                        posTran, 0, new Vector3(0, -160, 0), false, false, 0));
            }
            else if (seatIndex == 3)
            {
                if (_uiTableGoFast != null)
                    StartCoroutine(_uiTableGoFast.LoadEffectFromPool("DDZ_GDY/guanmen/TableGuanMenEffect.prefab", 1.33f,
                        posTran, 0, Vector3.zero, false, false, 0));
            }
            else if (seatIndex == 4)
            {
                if (_uiTableGoFast != null)
                    StartCoroutine(_uiTableGoFast.LoadEffectFromPool("DDZ_GDY/guanmen/TableGuanMenEffect.prefab", 1.33f,
                        posTran, 0, new Vector3(0, -160, 0), false, false, 0));
            }
        }

        #endregion

        #region 炸弹2D.

        /// <summary>
        /// Chooses the fly-off variant from the seat's side and plays it for 3 seconds, together
        /// with a shared blast that lasts 1.2 seconds; a seat matching no side gets neither effect.
        /// </summary>
        public void PlayFx_PlayCardBomb2D(int seatPosition, Transform pos)
        {
            if (GameCommon.IsMySeatPosition(seatPosition))
            {
                GoFastChipManager.Instance.PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos, 3);
                GoFastChipManager.Instance.PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f);
            }
            else if (GameCommon.IsLeftSeatPosition(seatPosition))
            {
                GoFastChipManager.Instance.PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos, 3);
                GoFastChipManager.Instance.PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f);
            }
            else if (GameCommon.IsRightSeatPosition(seatPosition))
            {
                GoFastChipManager.Instance.PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos, 3);
                GoFastChipManager.Instance.PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f);
            }
            else if (GameCommon.IsOppositeSeatPosition(seatPosition))
            {
                GoFastChipManager.Instance.PlayFx("ZhadanEff/BombFlyOff_T.prefab", pos, 3);
                GoFastChipManager.Instance.PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f);
            }
            // The end check is timed to the 1.2 second blast, so the reward event follows the
            // explosion.
            StartCoroutine(GetBombShowEnd(1.2f));
        }

        /// <summary>
        /// The showBulletRewardGetEff flag is read after the wait rather than when the coroutine
        /// starts, so a change during the delay is honoured.
        /// </summary>
        private System.Collections.IEnumerator GetBombShowEnd(float effEndTime)
        {
            yield return new WaitForSeconds(effEndTime);
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                EventCenter.Instance.SendEvent(DDZEventType.BFGetBulletReward_Show);
            }
        }
        #endregion

        #region 炸弹3D.
        //正常飞行特效
        public void PlayFx_PlayCardBom3D(int outBombType, string fxNameUse, int gender)
        {
            // Each recognised bomb type sets the prefab path, lifetime, delay, bomb sound and
            // voice line. An unrecognised type leaves all of them empty and zero, and they are
            // still passed on.
            string path = "";
            float destroyTime = 0;
            float tripDelay = 0;
            string goFast_bomb_1_effect = "";
            string voiceName = "";
            string isMale = "male";
            // A gender of 1 selects the female voice and every other value selects the male voice.
            // For example, gender 1 with CT_CONTINUE_THREE builds table_voice_female_dbz_5.
            if (gender == 1)
            {
                isMale = "female";
            }
            if (outBombType == (int)MJ.CardHelper.CardType.CT_DOUBLE_THREE)
            {
                path = "DDZ_biaodekuai_hupai_01_saiche/DDZ_biaodekuai_hupai_01_saiche_5X.prefab";
                destroyTime = 1.0f;
                tripDelay = 1.83f;
                goFast_bomb_1_effect = "goFast_bomb_1";
                voiceName = "table_voice_" + isMale + "_dbz_3";
            }
            else if (outBombType == (int)MJ.CardHelper.CardType.CT_CONTINUE_THREE)
            {
                path = "DDZ_biaodekuai_hupai_01_saiche/DDZ_biaodekuai_hupai_01_saiche_6x.prefab";
                destroyTime = 1.0f;
                tripDelay = 1.83f;
                goFast_bomb_1_effect = "goFast_bomb_1";
                voiceName = "table_voice_" + isMale + "_dbz_5";
            }
            else if (outBombType == (int)MJ.CardHelper.CardType.CT_CONTINUE_FOUR)
            {
                path = "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_7X.prefab";
                destroyTime = 1.0f;
                tripDelay = 4.5f;
                goFast_bomb_1_effect = "goFast_bomb_3";
                voiceName = "table_voice_" + isMale + "_dbz_6";
            }
            else if (outBombType == (int)MJ.CardHelper.CardType.CT_THREE_CONTINUE_FOUR)
            {
                path = "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_8X.prefab";
                destroyTime = 1.333f;
                tripDelay = 4.5f;
                goFast_bomb_1_effect = "goFast_bomb_3";
                voiceName = "table_voice_" + isMale + "_dbz_10";
            }
            else if (outBombType == (int)MJ.CardHelper.CardType.CT_THREE)
            {
                path = "DDZ_biaodekuai_hupai_02_saiche/DDZ_biaodekuai_hupai_02_saiche_3W.prefab";
                destroyTime = 1.333f;
                tripDelay = 4;
                goFast_bomb_1_effect = "goFast_bomb_2";
                voiceName = "table_voice_" + isMale + "_wuwangzha_4";
            }
            else if (outBombType == (int)MJ.CardHelper.CardType.CT_COUPLE_CONTINUE_FOUR)
            {
                path = "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_4W.prefab";
                destroyTime = 1.333f;
                tripDelay = 4.5f;
                goFast_bomb_1_effect = "goFast_bomb_3";
                voiceName = "table_voice_" + isMale + "_wuwangzha_6";
            }
            // Sounds and the effect coroutine run only while the view reference is set, so no
            // audio plays when the effect cannot be shown.
            if (_uiTableGoFast != null)
            {
                SoundMgr.Instance.PlayVoice(goFast_bomb_1_effect,null);
                SoundMgr.Instance.PlayVoice(voiceName,null);
                StartCoroutine(_uiTableGoFast.SetBombBoom(fxNameUse, path, false, destroyTime, new Vector3(0, 0, 0), tripDelay));
            }
        }
        #endregion

        #region 王炸2D.

        /// <summary>
        /// 王炸。
        /// </summary>
        /// <param name="pathPos">播放路径特效节点。</param>
        /// <param name="bombPos">爆炸特效节点。</param>
        public void New_PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos, bool isMyself = false)
        {
            // The rocket voice path is resolved through ThemeMgr, so the active theme decides
            // which clip plays.
            SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha2"),null);

            // Both branches raise PlayerViewFlag by 1 and lower it by 1 at the end, keeping the
            // two sends balanced. The own seat plays a take-off at a 100 unit x offset, and its
            // blast starts 0.4 seconds later.
            if (isMyself)
            {
                EventCenter.Instance.SendEvent(EventCode.PlayerViewFlag, 1);
                PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("rocketTakeOff"), pathPos, 3f, false, new Vector3(100f, 0f, 0f));
                var _sequence = DOTween.Sequence();
                // The blast is delayed 0.4 seconds after take-off. The flag is then restored 1.9
                // seconds after that, about 2.3 seconds after the call.
                _sequence.AppendInterval(0.4f);
                _sequence.AppendCallback(() =>
                 {
                     PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("rocketBlast"), bombPos, 3);
                 });
                _sequence.AppendInterval(1.9f);
                _sequence.AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent(EventCode.PlayerViewFlag, -1);
                });
            }
            else
            {
                // Other seats skip the take-off: the blast plays at once and the flag is restored
                // after 1.9 seconds.
                EventCenter.Instance.SendEvent(EventCode.PlayerViewFlag, 1);
                var _sequence = DOTween.Sequence();
                _sequence.AppendCallback(() =>
                {
                    PlayFx(Singleton<ThemeMgr>.Instance.GetPathByName("rocketBlast"), bombPos, 3);
                });
                _sequence.AppendInterval(1.9f);
                _sequence.AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent(EventCode.PlayerViewFlag, -1);
                });
            }
            // The shake is started right away, alongside the blast, and does nothing unless the
            // table window is active.
            ShakeForCardRocket();
            
            // The reward check for the rocket waits 1.5 seconds, compared with 1.2 seconds for an
            // ordinary bomb.
            StartCoroutine(GetBombShowEnd(1.5f));
        }

        /// <summary>
        /// 加载特效。
        /// </summary>
        public void PlayFx(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false, Vector3 offset = default)
        {
            // An empty path or a missing parent returns without loading anything.
            if (string.IsNullOrEmpty(path) || tran == null)
                return;
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                var fxObj = GameObject.Instantiate(go, tran).transform;
                fxObj.gameObject.SetActive(true);
                fxObj.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                // The offset is added to localPosition only when the created object has a
                // RectTransform; other objects ignore it.
                var rectTrans = fxObj.GetComponent<RectTransform>();
                if (rectTrans)
                {
                    rectTrans.localPosition += offset;
                }
                // Mirroring replaces the whole local scale with (-1, 1, 1), discarding any scale
                // the prefab had.
                if (isfanzhuan)
                {
                    fxObj.localScale = new Vector3(-1, 1, 1);
                }
            });
        }

        #endregion

        /// <summary>
        /// Works only while the table window is active and its view exists. The view's Animation
        /// component must have a ShakeForRocket clip, which is set as the default clip and played
        /// from the start.
        /// </summary>
        private void ShakeForCardRocket()
        {
            if (!DDZUIMgr.Instance.GetWindowActive<DDZ.UI.UITableGoFastChip>())
                return;
            var uiWin = DDZUIMgr.Instance.GetWindowView<DDZ.UI.UITableGoFastChip>();
            if (uiWin != null)
            {
                uiWin.GetComponent<Animation>().clip = uiWin.GetComponent<Animation>().GetClip("ShakeForRocket");
                uiWin.GetComponent<Animation>().Play();
            }
        }
    }
}
