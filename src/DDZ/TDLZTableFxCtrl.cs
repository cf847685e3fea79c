/*
 * Plays the table's visual effects for a card game: bomb and rocket plays, the end-of-round coin
 * flight from losers to winners, and the glow on winning seats. The bomb path picks a
 * seat-specific fly-off prefab, loads and caches the word sprite for the bomb kind, then spawns a
 * blast whose "Text" image shows that sprite. The bomb and rocket paths also shake the table
 * window and, after a fixed delay, may send the reward event. The coin flight relies on
 * InitResultGoldFly having loaded its template in Awake and on SetDicFlyParent and SetDicFlyDest
 * having registered transforms for every seat.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ
{
    public class TDLZTableFxCtrl : MonoSingleton<TDLZTableFxCtrl>
    {
        /// <summary>
        /// Word sprites cached by card count, so each soft or wildcard bomb size is loaded once.
        /// The hard bomb has a single sprite.
        /// </summary>
        Dictionary<int, Sprite> _dicMultBombFxImg = new Dictionary<int, Sprite>();
        Dictionary<int, Sprite> _dicSoftBombFxImg = new Dictionary<int, Sprite>();
        Dictionary<int, Sprite> _dicWildcardBombFxImg = new Dictionary<int, Sprite>();
        Sprite _hardBombFxImg;

        const string PATH_BOMB_FX = "UI/Atlas/table_base/effects/BombFxImg/";
        const string KEY_SOFT_BOMB = "UI/Atlas/table_base/effects/BombFxImg/SoftBomb_{0}.png";
        const string KEY_WILDCARD_BOMB = "UI/Atlas/table_base/effects/BombFxImg/WildcardBomb_{0}.png";
        const string KEY_HARD_BOMB = "UI/Atlas/table_base/effects/BombFxImg/HardBomb.png";

        private void Awake()
        {
            InitResultGoldFly();
        }

        public void PlayFx_PlayCardBomb2D(int seatPosition, Transform pos, CardGroupType groupType, int cardNum)
        {
            // Stays empty for BOMB_CARD. PlayBombFx never loads for that kind, so the blast keeps
            // the sprite already in its prefab. For SOFT_BOMB with cardNum 5 the path ends in
            // SoftBomb_5.png.
            string wordPath = "";
            switch (groupType)
            {
                case CardGroupType.HARD_BOMB:
                    wordPath = KEY_HARD_BOMB;
                    break;
                case CardGroupType.SOFT_BOMB:
                    wordPath = string.Format(KEY_SOFT_BOMB, cardNum);
                    break;
                case CardGroupType.WILDCARD_BOMB:
                    wordPath = string.Format(KEY_WILDCARD_BOMB, cardNum);
                    break;
                case CardGroupType.BOMB_CARD:
                    break;
            }
            // Only the fly-off prefab differs by seat. A seat that matches none of the three
            // checks gets no fly-off or blast, but still gets the shake and the delayed reward
            // check below.
            if (GameCommon.IsMySeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos, 3);
                StartCoroutine(PlayBombFx("ZhadanEff/BombBlast.prefab", wordPath, pos, groupType, cardNum, destroyTime: 1.2f));
            }
            else if (GameCommon.IsLeftSeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos, 3);
                StartCoroutine(PlayBombFx("ZhadanEff/BombBlast.prefab", wordPath, pos, groupType, cardNum, destroyTime: 1.2f));
            }
            else if (GameCommon.IsRightSeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos, 3);
                StartCoroutine(PlayBombFx("ZhadanEff/BombBlast.prefab", wordPath, pos, groupType, cardNum, destroyTime: 1.2f));
            }

            ShakeForCardBomb();
            // 1.2 s matches the blast's destroyTime, so the reward event fires as the blast
            // disappears.
            StartCoroutine(GetBombShowEnd(1.2f));
        }
        void ShakeForCardBomb()
        {
            // Does nothing unless the table window is open. The view needs an Animation component
            // holding a clip named "Shake".
            if (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>())
            {
                UITableTDLZ tableUi = DDZUIMgr.Instance.GetWindowView<UITableTDLZ>();
                if (tableUi != null)
                {
                    tableUi.GetComponent<Animation>().clip = tableUi.GetComponent<Animation>().GetClip("Shake");
                    tableUi.GetComponent<Animation>().Play();
                }
            }
        }

        public void PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos)
        {
            PlayFx("RocketEff/RocketEffectTakeOff.prefab", pathPos, 3);
            PlayFx("RocketEff/RocketEffectBlast.prefab", bombPos, 3);

            ShakeForCardRocket();

            // The rocket waits 1.5 s before the reward check, longer than the bomb's 1.2 s.
            StartCoroutine(GetBombShowEnd(1.5f));

        }
        void ShakeForCardRocket()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>())
            {
                UITableTDLZ tableUi = DDZUIMgr.Instance.GetWindowView<UITableTDLZ>();
                if (tableUi != null)
                {
                    tableUi.GetComponent<Animation>().clip = tableUi.GetComponent<Animation>().GetClip("ShakeForRocket");
                    tableUi.GetComponent<Animation>().Play();
                }
            }
        }

        /// <summary>
        /// Coroutine that first resolves the word sprite, from the cache or by an async load that
        /// fills the cache, and then spawns the blast prefab. temp carries the sprite from the load
        /// callback into the spawn callback.
        /// </summary>
        IEnumerator PlayBombFx(string path, string wordPath, Transform tran, CardGroupType groupType, int cardNum,
            float destroyTime = 3, bool isfanzhuan = false)
        {
            Sprite temp = null;
            bool isLoad = false;
            switch (groupType)
            {
                case CardGroupType.BOMB_CARD:
                    isLoad = false;
                    break;
                case CardGroupType.HARD_BOMB:
                    isLoad = _hardBombFxImg == null;
                    if (!isLoad)
                    {
                        temp = _hardBombFxImg;
                    }
                    break;
                case CardGroupType.SOFT_BOMB:
                    // A cached null entry counts as missing, so a failed load is retried on the
                    // next bomb of that size.
                    isLoad = !_dicSoftBombFxImg.ContainsKey(cardNum) || _dicSoftBombFxImg[cardNum] == null;
                    if (!isLoad)
                    {
                        temp = _dicSoftBombFxImg[cardNum];
                    }
                    break;
                case CardGroupType.WILDCARD_BOMB:
                    isLoad = !_dicWildcardBombFxImg.ContainsKey(cardNum) || _dicWildcardBombFxImg[cardNum] == null;
                    if (!isLoad)
                    {
                        temp = _dicWildcardBombFxImg[cardNum];
                    }
                    break;
            }
            if (isLoad)
            {
                // Waits on the loader's result before going on. The callback stores the sprite
                // both in the cache and in temp for this blast.
                yield return ResourceMgr.Instance.CoLoadAsync(wordPath, typeof(Sprite), (obj) => {
                    switch (groupType)
                    {
                        case CardGroupType.HARD_BOMB:
                            _hardBombFxImg = obj as Sprite;
                            temp = _hardBombFxImg;
                            break;
                        case CardGroupType.SOFT_BOMB:
                            _dicSoftBombFxImg[cardNum] = obj as Sprite;
                            temp = _dicSoftBombFxImg[cardNum];
                            break;
                        case CardGroupType.WILDCARD_BOMB:
                            _dicWildcardBombFxImg[cardNum] = obj as Sprite;
                            temp = _dicWildcardBombFxImg[cardNum];
                            break;
                    }
                });
            }
            // Yields a bool, which Unity treats as a one-frame pause. It does not wait for temp to
            // be set.
            yield return temp != null;

            ResourceMgr.Instance.LoadEff<GameObject>(path, (go) => {
                Transform fx = GameObject.Instantiate(go, tran).transform;
                // The blast prefab must have a child named "Text" with an Image. Without one, this
                // line throws before the effect is activated.
                var img = fx.Find("Text").GetComponent<Image>();
                if (temp != null)
                {
                    img.sprite = temp;
                    // Resizes the Image to the sprite's own pixel size, since word sprites differ
                    // in width by bomb kind.
                    img.SetNativeSize();
                }
                fx.gameObject.SetActive(true);
                fx.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                // Assigning parent keeps world position. The blast appears at tran but ends up
                // owned by this controller, not by the seat transform.
                fx.gameObject.transform.parent = this.transform;
                if (isfanzhuan)
                {
                    fx.localScale = new Vector3(-1, 1, 1);
                }
            }, needlmh: false);

        }

        /// <summary>
        /// Spawns a one-off effect under tran and lets DestroyByTime remove it after destroyTime
        /// seconds, 3 by default. When isfanzhuan is true, it mirrors the effect by flipping its X
        /// scale.
        /// </summary>
        public void PlayFx(string path, Transform tran
            , float destroyTime = 3, bool isfanzhuan = false)
        {
            ResourceMgr.Instance.LoadEff<GameObject>(path, (go) => {
                Transform fx = GameObject.Instantiate(go, tran).transform;
                fx.gameObject.SetActive(true);
                fx.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                fx.gameObject.transform.parent = tran;
                if (isfanzhuan)
                {
                    fx.localScale = new Vector3(-1, 1, 1);
                }
            }, needlmh: false);
        }

        /// <summary>
        /// Shared tail of the bomb and rocket effects. After the delay it sends the reward-display
        /// event only if the bullet manager's flag is set when the timer ends.
        /// </summary>
        IEnumerator GetBombShowEnd(float effEndTime)
        {
            yield return new WaitForSeconds(effEndTime);
            if (BFGetBulletMgr.Instance.showBulletRewardGetEff)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW_BF_REWARDS);
            }
            yield break;

        }

        /// <summary>
        /// Same as PlayFx but loads with LoadEff's default needlmh value instead of false.
        /// </summary>
        public void PlayFx_HML(string path, Transform tran
         , float destroyTime = 3, bool isfanzhuan = false)
        {
            ResourceMgr.Instance.LoadEff<GameObject>(path, (go) => {
                Transform fx = GameObject.Instantiate(go, tran).transform;
                fx.gameObject.SetActive(true);
                fx.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                if (isfanzhuan)
                {
                    fx.localScale = new Vector3(-1, 1, 1);
                }
            });
        }




        /// <summary>
        /// 飞金币粒子
        /// </summary>
        const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab";

        /// <summary>
        /// These three values are not read anywhere in this class.
        /// </summary>
        const float EXPLODE_DURATION = 0.3f;
        const float FLY_DURATION = 0.8f;
        const float RANDOM_RANGE = 80;

        /// <summary>
        /// Seat position to the transform coins fly from and to, and to the point it is snapped to
        /// before a flight. Both are filled through the setters below.
        /// </summary>
        Dictionary<int, Transform> _dicFlyParent = new Dictionary<int, Transform>();
        Dictionary<int, Transform> _dicFlyDest = new Dictionary<int, Transform>();

        Transform _fxFlyPrefab;
        Vector3 GOLD_FLY_SCALE = new Vector3(0.4f, 0.4f, 0.4f);
        /// <summary>
        /// 设置飞金币的父节点
        /// </summary>
        public void SetDicFlyParent(int seatPosition,Transform parent)
        {
            _dicFlyParent[seatPosition] = parent;
        }

        /// <summary>
        /// 设置飞金币的目标节点
        /// </summary>
        public void SetDicFlyDest(int seatPosition, Transform parent)
        {
            _dicFlyDest[seatPosition] = parent;
        }

        /// <summary>
        /// 飞金币初始化
        /// </summary>
        private void InitResultGoldFly()
        {
            // Runs once from Awake. Until the async load finishes, _fxFlyPrefab stays null, and
            // that null is what EachPlayerGoldFly passes on.
            if (null == _fxFlyPrefab)
            {
                ResourceMgr.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject), (pref) => {
                    Transform fx = GameObject.Instantiate(pref as GameObject).transform;
                    // The template lives inactive under the "BottomParent/Fxcoin" child of this
                    // object and gets a TableGoldFly component once the load has finished.
                    fx.SetParent(transform.Find("BottomParent/Fxcoin"));
                    fx.gameObject.SetActive(false);
                    _fxFlyPrefab = fx;
                    _fxFlyPrefab.gameObject.AddComponent<TableGoldFly>().InitUi();
                }
                );
            }
        }
        /// <summary>
        /// 播放飞金币的动画
        /// </summary>
        public void PlayFxGoldFly(Dictionary<int, bool> dicWin, Dictionary<int, long> dicChangeChip)
        {
            // Seats 1001 to 1003 must be registered in both dictionaries, or these lookups throw
            // KeyNotFoundException.
            _dicFlyParent[1001].position = _dicFlyDest[1001].position;
            _dicFlyParent[1002].position = _dicFlyDest[1002].position;
            _dicFlyParent[1003].position = _dicFlyDest[1003].position;

            List<int> lose = new List<int>();
            List<int> win = new List<int>();
            // Seats are split by their win flag. Each loser then sends one flight to every winner,
            // each carrying that loser's full change. For example, with 1001 losing and 1002 and
            // 1003 winning, two flights leave 1001, both using dicChangeChip[1001].
            foreach (var seatPosition in dicWin.Keys)
            {
                if (dicWin[seatPosition])
                {
                    win.Add(seatPosition);
                }
                else
                {
                    lose.Add(seatPosition);
                }
            }
            for (int i = 0; i < lose.Count; i++)
            {
                var _fromseatPosition = lose[i];
                for (int index = 0; index < win.Count; index++)
                {
                    var _toseatPosition = win[index];
                    // dicChangeChip must hold an entry for every losing seat. Winners' entries are
                    // never read.
                    var _changeChip = dicChangeChip[_fromseatPosition];
                    EachPlayerGoldFly(_fromseatPosition, _toseatPosition, _changeChip);
                    Debug.LogWarning("fromSeatPosition---------->>" + _fromseatPosition + "---------->>toSeatPosition" + _toseatPosition);
                }
            }

            //播放赢家结算音效
            SoundMgr.Instance.PlayVoice("win_coin");
            
            // The winner glow starts on a timer in parallel with the coin flights and does not
            // wait for them.
            StartCoroutine(CoPlayFx_GoldSwipeLight(win));
        }

        /// <summary>
        /// 每个玩家飞金币的动画
        /// </summary>
        /// <param name="fromSeatPosition">飞金币来源玩家位置</param>
        /// <param name="toSeatPosition">飞金币去向玩家位置</param>
        /// <param name="changeChip">飞金额</param>
        private void EachPlayerGoldFly(int fromSeatPosition,int toSeatPosition,long changeChip)
        {
            // A source seat without a registered parent is skipped without a flight. A missing
            // destination is passed on as a null to_parent.
            if (!_dicFlyParent.ContainsKey(fromSeatPosition))
                return;
            var from_parent = _dicFlyParent[fromSeatPosition];
            Transform to_parent = null;
            if (_dicFlyParent.ContainsKey(toSeatPosition))
            {
                to_parent = _dicFlyParent[toSeatPosition];
            }
            // The per-flight cap comes from the current table config's winCoinLimit.
            MonoSingleton<TableManager>.Instance.TableGoldFly(_fxFlyPrefab, from_parent, to_parent, changeChip,
                    MonoSingleton<TiandilaiziManager>.Instance.tableInfo.config.winCoinLimit);
        }

        IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin)
        {
            float delayTime = 1.6f;
            // 1.6 s delay before the glow plays on each winner that has a registered parent.
            yield return new WaitForSeconds(delayTime);

            for (int i = 0; i < listWin.Count; i++)
            {
                var winseatPosition = listWin[i];
                if (_dicFlyParent.ContainsKey(winseatPosition))
                {
                    var parent = _dicFlyParent[winseatPosition];
                    PlayUiFx($"juesepaiwei/jinbixijie_01.prefab", 1f, parent.position);
                }
            }
        }

        private FxLoader PlayUiFx(string fxName, float duration, Vector3 pos)
        {

            return MonoSingleton<FxMgr>.Instance.CreateFx(fxName, duration, true, (fxLoader, o) =>
            {
                Transform transRoot = fxLoader.transRoot;
                // Moves the effect root onto the scene UI layer and resets its local transform.
                // The world position is set last so the reset does not overwrite it.
                transRoot.SetParent(DDZUIMgr.Instance.layers[UILayers.SceneLayer.Name].transform);
                transRoot.LocalNormalize();
                transRoot.position = pos;
            });
        }
    }
}
