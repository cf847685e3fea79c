/*
 * Plays the end-of-hand gold flight and the bomb effects on the table. Awake publishes the
 * component through the static Instance. If the UITableRun window is open at that moment, Awake
 * also starts an async load of the gold-fly prefab, whose hidden clone gets a TableGoldFly
 * component. Callers register start and destination transforms for each seat through the two
 * setters. PlayFx_ResultGoldFly then splits the seats by PaodekuaiManager.DicWin, asks
 * TableManager for one flight per loser–winner pair, and after a delay shows a highlight at each
 * winner.
 */
using DDZ.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ
{
    public class PDKTableFxCtrl : MonoBehaviour
    {
        // 全局配置
        public static PDKTableFxCtrl Instance;

        // 金币飞行
        private const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab";
        /// <summary>
        /// Maps a seat position to the transform where its gold flights start or end. It is filled
        /// only by SetDicResultGoldFlyParent, so seats that were never registered are skipped as
        /// flight sources and when winners are highlighted.
        /// </summary>
        Dictionary<int, Transform> _dicResultGoldFlyParent = new Dictionary<int, Transform>();
        Dictionary<int, Transform> _dicResultGoldFlyDest = new Dictionary<int, Transform>();
        Vector3 GOLD_FLY_SCALE = new Vector3(0.4f, 0.4f, 0.4f);
        Transform _tableViewTrans;
        /// <summary>
        /// The inactive clone of the loaded prefab, given to TableManager for every flight; it
        /// stays null until the async load finishes.
        /// </summary>
        Transform _fxResultGoldFlyPrefab;

        #region UNITY
        /// <summary>
        /// Each Awake overwrites Instance. InitResultGoldFly is called only here, so the prefab is
        /// loaded only if the table window is already open when this component wakes.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            _tableViewTrans = transform;
            //异步初始化金币飞行
            InitResultGoldFly();
        }
        private bool ResultGoldFlyEnabled()
        {
            return DDZUIMgr.Instance.GetWindowActive<UITableRun>();
        }
        // 结算金币飞行初始化
        private void InitResultGoldFly()
        {
            if (ResultGoldFlyEnabled() && null == _fxResultGoldFlyPrefab)
            {
                ResourceMgr.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject), (UnityEngine.Object pref) =>
                {
                    // The callback can run after this object has been destroyed; in that case
                    // Unity's overloaded null check on _tableViewTrans makes it return without
                    // instantiating anything.
                    if (pref == null || _tableViewTrans == null) return;
                    Transform tmpFlyObj = GameObject.Instantiate(pref as GameObject).transform;
                    tmpFlyObj.SetParent(_tableViewTrans.Find("BottomParent/Fxcoin"));
                    tmpFlyObj.gameObject.SetActive(false);
                    _fxResultGoldFlyPrefab = tmpFlyObj;
                    _fxResultGoldFlyPrefab.gameObject.AddComponent<TableGoldFly>().InitUi();
                }
            );
            }
        }
        // 设置结算金币飞行的父节点
        public void SetDicResultGoldFlyParent(int seatPosition, Transform parent)
        {
            _dicResultGoldFlyParent[seatPosition] = parent;
        }
        // 设置结算金币飞行的目的位置
        public void SetDicResultGoldFlyDest(int seatPosition, Transform parent)
        {
            _dicResultGoldFlyDest[seatPosition] = parent;
        }
        // 播放结算金币飞行
        public void PlayFx_ResultGoldFly(Dictionary<int, long> dicChangeChip)
        {
            if (ResultGoldFlyEnabled())
            {
                ResultGoldFly(dicChangeChip);
            }
        }
        // 结算金币飞行
        private void ResultGoldFly(Dictionary<int, long> dicChangeChip)
        {
            // 此操作是因为在重连之后动画会没播出来，所以手动归位
            _dicResultGoldFlyParent[1001].position = _dicResultGoldFlyDest[1001].position;
            // Seats 1001, 1002 and 1003 must be registered through both setters before a result is
            // played, or these indexers throw KeyNotFoundException.
            _dicResultGoldFlyParent[1002].position = _dicResultGoldFlyDest[1002].position;
            _dicResultGoldFlyParent[1003].position = _dicResultGoldFlyDest[1003].position;

            // Example: DicWin {1001: true, 1002: false, 1003: false} gives listWin [1001] and
            // listLose [1002, 1003]. Two flights then run, 1002→1001 with dicChangeChip[1002] and
            // 1003→1001 with dicChangeChip[1003]. With two winners and one loser, that loser's
            // single amount is sent on both flights.
            Dictionary<int, bool> tmpCurrStageWin = MonoSingleton<PaodekuaiManager>.Instance.DicWin;
            List<int> listLose = new List<int>();
            List<int> listWin = new List<int>();
            foreach (int seatPosition in tmpCurrStageWin.Keys)
            {
                if (tmpCurrStageWin[seatPosition])
                {
                    listWin.Add(seatPosition);
                }
                else
                {
                    listLose.Add(seatPosition);
                }
            }
            for (int i = 0; i < listLose.Count; i++)
            {
                int fSeatPos = listLose[i];
                for (int j = 0; j < listWin.Count; j++)
                {
                    int tSeatPos = listWin[j];
                    // dicChangeChip must contain every losing seat or this indexer throws; winning
                    // seats are never looked up in it.
                    long tmpChangeChip = dicChangeChip[fSeatPos];
                    EachPlayerGoldFly(fSeatPos, tSeatPos, tmpChangeChip);
                    Debug.LogWarning("fromSeatPosition---------->>" + fSeatPos.ToString() + "---------->>toSeatPosition" + tSeatPos.ToString());
                }
            }
            SoundMgr.Instance.PlayVoice("win_coin");
            //金币飞行完成后，胜利玩家播放飞溅光点
            StartCoroutine(CoPlayFx_GoldSwipeLight(listWin));
        }
        // 每个闲家金币飞行
        private void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip)
        {
            // An unregistered source seat cancels the flight. An unregistered destination seat
            // only leaves the target null, which TableManager.TableGoldFly receives along with the
            // table's winCoinLimit.
            if (!_dicResultGoldFlyParent.ContainsKey(fromSeatPosition)) return;
            Transform tmpFromFlyObjTrams = _dicResultGoldFlyParent[fromSeatPosition];
            Transform tmpToFlyObjTrams = null;
            if (_dicResultGoldFlyParent.ContainsKey(toSeatPosition))
            {
                tmpToFlyObjTrams = _dicResultGoldFlyParent[toSeatPosition];
            }
            MonoSingleton<TableManager>.Instance.TableGoldFly(_fxResultGoldFlyPrefab, tmpFromFlyObjTrams, tmpToFlyObjTrams, changeChip, MonoSingleton<PaodekuaiManager>.Instance.tableInfo.config.winCoinLimit);
        }
        // 播放人物UI特效
        private FxLoader PlayUiFx(string fxName, float duration, Vector3 pos)
        {
            // Returns the loader from CreateFx immediately. The callback moves the effect onto the
            // UI scene layer and then places it at pos in world space.
            return MonoSingleton<FxMgr>.Instance.CreateFx(fxName, duration, true, (fxLoader, o) =>
            {
                var fx = fxLoader.transRoot;
                fx.SetParent(DDZUIMgr.Instance.layers[UILayers.SceneLayer.Name].transform);
                fx.LocalNormalize();
                fx.position = pos;
            });
        }
        // 销毁金币飞行资源
        private void DestroyFx_GoldFly()
        {
            if (null != _fxResultGoldFlyPrefab) GameObject.Destroy(_fxResultGoldFlyPrefab.gameObject);
        }
        // 金币飞行完成后，胜利玩家播放飞溅光点
        private IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin)
        {
            // Each highlight lives 1 second, and winners without a registered parent transform get
            // no highlight.
            float waitTime = 1.6f;
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(waitTime);
            for (int i = 0; i < listWin.Count; i++)
            {
                int seatPosition = listWin[i];
                if (_dicResultGoldFlyParent.ContainsKey(seatPosition))
                {
                    Transform winFlyTrans = _dicResultGoldFlyParent[seatPosition];
                    PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1f, winFlyTrans.position);
                }
            }
        }
        /// <summary>
        /// The seat is checked against my, then left, then right. Each side plays its own fly-off
        /// prefab for 3 seconds plus the shared blast for 1.2 seconds. A seat that matches none
        /// plays no effect, but the shake and the delayed event below still run.
        /// </summary>
        public void PlayFx_PlayCardBomb2D(int seatPosition, Transform pos)
        {
            // 根据方位播放2D抛出特效
            if (GameCommon.IsMySeatPosition(seatPosition))
            {
                MonoSingleton<PaodekuaiManager>.Instance.PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos, 3f);
                MonoSingleton<PaodekuaiManager>.Instance.PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f);
            }
            else if (GameCommon.IsLeftSeatPosition(seatPosition))
            {
                MonoSingleton<PaodekuaiManager>.Instance.PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos, 3f);
                MonoSingleton<PaodekuaiManager>.Instance.PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f);
            }
            else if (GameCommon.IsRightSeatPosition(seatPosition))
            {
                MonoSingleton<PaodekuaiManager>.Instance.PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos, 3f);
                MonoSingleton<PaodekuaiManager>.Instance.PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f);
            }
            // 震动反馈
            ShakeForCardBomb();

            //核弹弹头光球在爆炸特效开始播放一段时间播放
            float effEndTime = 1.2f;
            StartCoroutine(GetBombShowEnd(effEndTime));
        }


        /// <summary>
        /// Animation.Play() with no name plays the default clip, so Shake is assigned as the
        /// default first. Nothing happens while the UITableRun window is closed.
        /// </summary>
        private void ShakeForCardBomb()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableRun>())
            {
                UITableRun tableRun = DDZUIMgr.Instance.GetWindowView<UITableRun>();
                if (tableRun != null)
                {
                    tableRun.GetComponent<Animation>().clip = tableRun.GetComponent<Animation>().GetClip("Shake");
                    tableRun.GetComponent<Animation>().Play();
                }
            }
        }

        IEnumerator GetBombShowEnd(float effEndTime)
        {
            // A new WaitForSeconds follows Time.timeScale. The BFGetBulletMgr flag is read when
            // the wait ends, not when the bomb was played.
            yield return new WaitForSeconds(effEndTime);
            if (BFGetBulletMgr.Instance.showBulletRewardGetEff)
                EventCenter.Instance.SendEvent(EventID.OnBombShow);
        }
        #endregion
        const float EXPLODE_DURATION = 0.3f;
        const float FLY_DURATION = 0.8f;
    
        const float RANDOM_RANGE = 80f;
    }
}
