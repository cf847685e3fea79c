/*
 * Plays the table's bomb, rocket and settlement-coin effects with their sounds, and exposes itself
 * through the static Instance set in Awake. Bomb and rocket calls branch on bombType and seat,
 * spawn prefabs through PlayFx, shake the UITableBigBang window and, after a delay, may raise a
 * reward event. Awake also starts async loads of three label sprites, which PlayFx puts into blast
 * prefabs, and of a hidden coin-fly template. SetDicFlyParent and SetDicFlyDest must fill the seat
 * maps before PlayFxGoldFly, which sends coins from each losing seat to each winning seat and then
 * plays a sweep effect on the winners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DDZBigBangTableFxCtrl : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so the most recently awakened instance is the one callers reach.
        /// </summary>
        public static DDZBigBangTableFxCtrl Instance;

        #region 特效挂载
        /// <summary>
        /// Serialized defaults that InitBombTextImage overwrites when its async loads finish; the
        /// as cast stores null if a load returns something other than a Sprite.
        /// </summary>
        public Sprite sizha;
        public Sprite wuzha;
        public Sprite shuangwangzha;

        private const string PATH_SIZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangBomb_4.png";
        private const string PATH_WUZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangBomb_5.png";
        private const string PATH_SHUANGWANG_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangShuangwang.png";
        #endregion

        #region 特殊炸弹

        /// <summary>
        /// Supplies the pooled-effect coroutine for special bombs, so it must be assigned before
        /// PlayFx_PlaySpecialBomb matches any of the special sets.
        /// </summary>
        public UITableBigBang _uiTableBigBang;

        void Awake()
        {
            Instance = this;
            // Both loads are asynchronous, so effects played before their callbacks run see the
            // serialized sprites and a null coin template.
            InitBombTextImage();
            InitResultGoldFly();
        }
        

        //播放2D炸弹特效
        public void PlayFx_PlayBomb2D(int seatPosition, Transform posTran, List<int> cards, int bombType)
        {
            Debug.Log("<color=#3E3D9A>PlayFx_PlayBomb2D bombTyp:</color>"+ bombType);
            // Types in BOMB_NORMAL get the seat-directed card bomb sized by the card count (PlayFx
            // styles counts 0, 4 and 5); every other type takes the special path, which plays no
            // "bomb" voice.
            if (TableManager.BOMB_NORMAL.Contains(bombType))
            {
                this.PlayFx_PlayCardBomb2D(seatPosition, posTran, cards.Count);
                SoundMgr.Instance.PlayVoice("bomb");
            }
            else
            {
                PlayFx_PlaySpecialBomb(posTran, bombType);
            }
        }

        //播放特殊炸弹
        public void PlayFx_PlaySpecialBomb(Transform posTran, int bombType)
        {
            //播放特殊音效和特效

            
            if (TableManager.BOMB_SPECIAL_1.Contains(bombType))
            {
                // Only the first special set passes a fixed local offset of (0, -156, 0); the
                // other four rely on LoadEffectFromPool's defaults.
                Vector3 vecPos =  new Vector3(0, -156, 0);
                StartCoroutine(_uiTableBigBang.LoadEffectFromPool("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab", 3, posTran, 0, vecPos));
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_huli");
            }
            else if (TableManager.BOMB_SPECIAL_2.Contains(bombType))
            {
                StartCoroutine(_uiTableBigBang.LoadEffectFromPool("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab", 3, posTran));
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_lang");
            }
            else if (TableManager.BOMB_SPECIAL_3.Contains(bombType))
            {
                StartCoroutine(_uiTableBigBang.LoadEffectFromPool("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab", 3,posTran));
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_baihu");
            }
            else if (TableManager.BOMB_SPECIAL_4.Contains(bombType))
            {
                StartCoroutine(_uiTableBigBang.LoadEffectFromPool("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab", 3, posTran));
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_fenghuang");
            }
            else if (TableManager.BOMB_SPECIAL_5.Contains(bombType))
            {
                StartCoroutine(_uiTableBigBang.LoadEffectFromPool("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab", 3, posTran));
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_long");
            }

            //播放组合文字特效
            string zitiName;
            // If bombType has no entry, zitiName stays null and PlayFx returns at once, so only
            // the animal effect plays. The text effect is still requested when no special set
            // matched.
            FxName.DDZBBEffectZitiDict.TryGetValue(bombType,out zitiName);
            PlayFx(zitiName, posTran, 3, false);
        }


        //播放2D火箭特效
        public void PlayFx_PlayRocket2D(Transform startTran, Transform endTran, int bombType)
        {
            Debug.Log("<color=#3E3D9A>PlayFx_PlayRocket2D bombTyp:</color>"+bombType);
            //普通王炸
            if (bombType == 2)
            {
                PlayFx_PlayCardRocket2D(startTran, endTran);
            }
            // 霸王龙
            else if (bombType == 7 || bombType == 11)
            {
                PlayFx_PlaySpecialBomb(endTran, bombType);
            }
        }

        /// <summary>
        /// 播放2D炸弹
        /// </summary>
        /// <param name="pos"></param>
        /// <param name="cardNum"></param>
        public void PlayFx_PlayCardBomb2D(int seatPosition, Transform pos, int cardNum)
        {
            // The seat picks the fly-off direction (B, L, R, T), while the blast is the same for
            // all. If no seat check matches, nothing spawns, but the shake and the delayed reward
            // check still run.
            if (GameCommon.IsMySeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos, 3f);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }
            else if (GameCommon.IsLeftSeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos, 3f);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }
            else if (GameCommon.IsRightSeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos, 3f);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }
            else if (GameCommon.IsOppositeSeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_T.prefab", pos, 3f);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }

            ShakeForCardBomb();
            // 1.2 s equals the blast's destroy time, so the reward check runs as the blast is
            // removed.
            StartCoroutine(GetBombShowEnd(1.2f));
        }

        /// <summary>
        /// 炸弹震动效果
        /// </summary>
        void ShakeForCardBomb()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
            {
                UITableBigBang tableUi = DDZUIMgr.Instance.GetWindowView<UITableBigBang>();
                if (tableUi != null)
                {
                    // The clip is assigned before the parameterless Play because that overload
                    // plays the Animation's default clip; the rocket shake differs only in the
                    // clip name.
                    tableUi.GetComponent<Animation>().clip = tableUi.GetComponent<Animation>().GetClip("Shake");
                    tableUi.GetComponent<Animation>().Play();
                }
            }
        }

        /// <summary>
        /// 播放2D火箭
        /// </summary>
        /// <param name="pathPos"></param>
        /// <param name="bombPos"></param>
        public void PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos)
        {
            PlayFx("RocketEff/RocketEffectTakeOff.prefab", pathPos, 3f);
            PlayFx("RocketEff/RocketEffectBlast.prefab", bombPos, 3f);
            ShakeForCardRocket();
            // Waits 1.5 s, less than the 3 s lifetime of both rocket effects.
            StartCoroutine(GetBombShowEnd(1.5f));
        }

        /// <summary>
        /// 火箭震动效果
        /// </summary>
        void ShakeForCardRocket()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
            {
                UITableBigBang tableUi = DDZUIMgr.Instance.GetWindowView<UITableBigBang>();
                if (tableUi != null)
                {
                    tableUi.GetComponent<Animation>().clip = tableUi.GetComponent<Animation>().GetClip("ShakeForRocket");
                    tableUi.GetComponent<Animation>().Play();
                }
            }
        }

        /// <summary>
        /// Loads path asynchronously and, in the callback, instantiates it under tran, styles the
        /// two known blast prefabs, then activates the copy and schedules its removal after
        /// destroyTime seconds. isfanzhuan mirrors it with an x scale of -1, and cardNum is read
        /// only for BombBlast.
        /// </summary>
        public void PlayFx(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false, int cardNum = 0)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            ResourceMgr.Instance.LoadEff<GameObject>(path, (GameObject go) => {
                    var newtran = Instantiate(go, tran).transform;
                    // BombBlast needs a root Animation and a child named Text with Image and
                    // RectTransform; if Find or GetComponent yields null, the callback throws
                    // before activation.
                    if (path == "ZhadanEff/BombBlast.prefab")
                    {
                        Animation anim = newtran.GetComponent<Animation>();
                        Image img = newtran.Find("Text").GetComponent<Image>();
                        RectTransform rect = newtran.Find("Text").GetComponent<RectTransform>();
                        // Example: cardNum 5 sets wuzha, sizes Text to 424x150 and plays
                        // zhadanBlast, while 0 plays zhadanBlast1 and keeps the prefab's sprite.
                        // Other counts, such as 6, fall through and keep the prefab's own sprite,
                        // size and clip.
                        switch (cardNum)
                        {
                            case 0:
                                anim.clip = anim.GetClip("zhadanBlast1");
                                anim.Play("zhadanBlast1");
                                break;
                            case 4:
                                img.sprite = sizha;
                                rect.sizeDelta = new Vector2(293, 150);
                                anim.clip = anim.GetClip("zhadanBlast");
                                anim.Play("zhadanBlast");
                                break;
                            case 5:
                                img.sprite = wuzha;
                                rect.sizeDelta = new Vector2(424, 150);
                                anim.clip = anim.GetClip("zhadanBlast");
                                anim.Play("zhadanBlast");
                                break;
                        }
                    }
                    else if (path == "RocketEff/RocketEffectBlast.prefab")
                    {
                        // The rocket blast expects a Boom/Text child, whose label becomes
                        // shuangwangzha at 179x68.
                        Image img = newtran.Find("Boom").Find("Text").GetComponent<Image>();
                        RectTransform rect = newtran.Find("Boom").Find("Text").GetComponent<RectTransform>();
                        img.sprite = shuangwangzha;
                        rect.sizeDelta = new Vector2(179, 68);
                    }

                    newtran.gameObject.SetActive(true);
                    // Every spawned copy removes itself through DestroyByTime, so callers do no
                    // cleanup.
                    newtran.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                    newtran.gameObject.transform.parent = tran;
                    if (isfanzhuan)
                    {
                        newtran.localScale = new Vector3(-1, 1, 1);
                    }
                });
            
        }

        /// <summary>
        /// 炸弹特效播放完事
        /// </summary>
        IEnumerator GetBombShowEnd(float effEndTime)
        {
            yield return new WaitForSeconds(effEndTime);

            // The flag is read only after the delay, so the reward event follows the bomb effect;
            // when the flag is false, nothing is sent.
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW_BF_REWARDS);
            }
        }

        /// <summary>
        /// Like PlayFx, but it does no prefab-specific styling and no second reparenting; the
        /// trailing true is forwarded to LoadEff.
        /// </summary>
        public void PlayFx_HML(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false)
        {
            ResourceMgr.Instance.LoadEff<GameObject>(path, (GameObject go) =>
            {
                var newtran = Instantiate(go, tran).transform;
                newtran.gameObject.SetActive(true);
                newtran.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                if (isfanzhuan)
                {
                    newtran.localScale = new Vector3(-1, 1, 1);
                }
            }, true);
        }
        #endregion

        #region 结算xi特效
        /// <summary>
        /// _dicFlyParent maps each seat to the transform coins fly from and to, and _dicFlyDest
        /// holds where those transforms are moved before a settlement. A repeated seat overwrites
        /// its earlier entry.
        /// </summary>
        Dictionary<int, Transform> _dicFlyParent = new Dictionary<int, Transform>();
        Dictionary<int, Transform> _dicFlyDest = new Dictionary<int, Transform>();
        const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab";
        Transform _fxFlyPrefab;
        /// <summary>
        /// The sweep in CoPlayFx_GoldSwipeLight waits for these two plus 0.5 s: 0.3 + 0.8 + 0.5 =
        /// 1.6 s.
        /// </summary>
        const float EXPLODE_DURATION = .3f;
        const float FLY_DURATION = .8f;
        const float RANDOM_RANGE = 80;
        Vector3 GOLD_FLY_SCALE = new Vector3(.4f, .4f, .4f);//金币的大小

        // 添加定位节点
        public void SetDicFlyParent(int seatPosition, Transform parent)
        {
            _dicFlyParent[seatPosition] = parent;
        }

        //在带飞不花部分设置目的地
        public void SetDicFlyDest(int seatPosition, Transform parent)
        {
            _dicFlyDest[seatPosition] = parent;
        }

        // 初始化 穿梭的金币
        void InitResultGoldFly()
        {
            // A template that already exists is not reloaded. The loaded copy stays inactive under
            // this object and is handed to TableGoldFly for every flight.
            if (null == _fxFlyPrefab)
            {
                var preRoot = transform;
                ResourceMgr.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject), (pref) =>
                {

                    // preRoot is captured so that a callback arriving after this object is
                    // destroyed fails Unity's null check and returns without instantiating.
                    if (null == pref || null == preRoot)
                    {
                        return;
                    }
                    GameObject go = GameObject.Instantiate(pref as GameObject);
                    if (null == go)
                        return;
                    go.transform.SetParent(preRoot);
                    go.SetActiveEx(false);
                    _fxFlyPrefab = go.transform;
                    _fxFlyPrefab.gameObject.AddComponent<TableGoldFly>().InitUi();
                }, true);
            }
        }

        void InitBombTextImage()
        {
            ResourceMgr.Instance.LoadAsync(PATH_SIZHA_PATH, typeof(Sprite), (obj) =>
            {
                sizha = obj as Sprite;
            });
            ResourceMgr.Instance.LoadAsync(PATH_WUZHA_PATH, typeof(Sprite), (obj) =>
            {
                wuzha = obj as Sprite;
            });
            ResourceMgr.Instance.LoadAsync(PATH_SHUANGWANG_PATH, typeof(Sprite), (obj) =>
            {
                shuangwangzha = obj as Sprite;
            });
        }

        //播放结算金币飞速效果
        public void PlayFxGoldFly(Dictionary<int, bool> dicWin, Dictionary<int, long> dicChangeChip)
        {
            //在生成金币飞动特效之前，先将地主和小姐姐的金币飞的起点的位置提前进行一个确认，避免金币从错误的位置飞过来

            if (_dicFlyParent.ContainsKey(1001) && _dicFlyDest.ContainsKey(1001))
            {
                // Only seats 1001 to 1003 are realigned, and each needs both entries; otherwise
                // its anchor stays where it was.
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

            //进行金币飞的位置计算
            List<int> listLose = new List<int>();
            List<int> listWin = new List<int>();

            // Each seat in dicWin goes into exactly one list. Example: {1001:false, 1002:true,
            // 1003:true} gives one loser and two winners, so 1001's full change amount is sent
            // twice, once to each winner.
            foreach (var item in dicWin.Keys)
            {
                if (dicWin[item])
                {
                    listWin.Add(item);
                }
                else
                {
                    listLose.Add(item);
                }
            }

            for (int i = 0; i < listLose.Count; i++)
            {
                var fromSeatPosition = listLose[i];

                for (int j = 0; j < listWin.Count; j++)
                {
                    var toSeatPosition = listWin[j];

                    // dicChangeChip must hold every losing seat, because the indexer throws on a
                    // missing key; winners need no entry.
                    var changeChip = dicChangeChip[fromSeatPosition];

                    EachPlayerGoldFly(fromSeatPosition, toSeatPosition, changeChip);
                    Debug.LogWarning("fromSeatPosition---------->>" + fromSeatPosition + "---------->>" + "toSeatPosition" + toSeatPosition);
                }

            }

            // The coin sound and the sweep coroutine start even when no flights were made, for
            // example when dicWin is empty.
            SoundMgr.Instance.PlayVoice("win_coin");
            StartCoroutine(CoPlayFx_GoldSwipeLight(listWin));
        }

        //每个玩家金币飞
        void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip)
        {
            // A loser without an anchor is skipped, while a winner without one passes a null
            // destination to TableGoldFly.
            if (!_dicFlyParent.ContainsKey(fromSeatPosition)) return;
            var fromPosTran = _dicFlyParent[fromSeatPosition];//起始的位置

            Transform toPosTran = null;
            if (_dicFlyParent.ContainsKey(toSeatPosition))
            {
                toPosTran = _dicFlyParent[toSeatPosition];
            }
            // The amount is sent with the room's winCoinLimit; _fxFlyPrefab is still null if the
            // template load has not finished.
            MonoSingleton<TableManager>.Instance.TableGoldFly(_fxFlyPrefab, fromPosTran, toPosTran, changeChip, MonoSingleton<DDZBigBangManager>.Instance.tableInfo.config.winCoinLimit);
        }

        // 金币扫光效果
        IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin)
        {
            float waitDelay = EXPLODE_DURATION + FLY_DURATION + .5f;
            yield return new WaitForSeconds(waitDelay);
            for (int i = 0; i < listWin.Count; i++)
            {
                int seatPosition = listWin[i];
                if (_dicFlyParent.ContainsKey(seatPosition))
                {
                    var tran = _dicFlyParent[seatPosition];
                    PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1f, tran.position);
                }
            }
        }

        //播放粒子特效
        FxLoader PlayUiFx(string fxName, float duration, Vector3 pos)
        {
            // Parents the effect under the scene layer and resets its local transform, then sets
            // the world position last so the reset does not undo it.
            return FxMgr.Instance.CreateFx(fxName, duration, true, (fxLoader, o) =>
            {
                var trans = fxLoader.transRoot;
                trans.SetParent(DDZUIMgr.Instance.layers[UILayers.SceneLayer.Name].transform);
                trans.LocalNormalize();
                trans.position = pos;
            });
        }
        #endregion


    }
}
