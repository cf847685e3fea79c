/*
 * Plays the table's effects and voices for the super guan egg game's plays, and runs the
 * end-of-round gold flight between seats. The public PlayFx_* entry points choose a prefab by bomb
 * type, card count or seat. They hand it either to the table window's pooled loader or to PlayFx,
 * which loads, instantiates, customises and times out each effect. Awake publishes the static
 * Instance and starts asynchronous loads of three text sprites and the gold-fly template, which
 * later calls read. Gold flight needs seat transforms registered through SetDicFlyParent and
 * SetDicFlyDest before PlayFxGoldFly runs.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using QFramework;

namespace DDZ
{
    public class DDZSuperGuanEggTableFxCtrl : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so callers reach whichever controller awoke most recently.
        /// </summary>
        public static DDZSuperGuanEggTableFxCtrl Instance;

        /// <summary>
        /// Text sprites for the blast and rocket effects. InitBombTextImage overwrites them when
        /// each load finishes, so PlayFx uses whatever a field holds at the moment an effect's own
        /// load returns.
        /// </summary>
        public Sprite sizha;
        public Sprite wuzha;
        public Sprite shuangwangzha;

        const string PATH_SIZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangBomb_4.png";
        const string PATH_WUZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangBomb_5.png";
        const string PATH_SHUANGWANG_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangShuangwang.png";

        public UITableSuperGuanEgg _uiTable;

        /// <summary>
        /// Maps a seat position to the transform that gold flights start from and land on.
        /// PlayFxGoldFly first moves each one onto the matching _dicFlyDest transform.
        /// </summary>
        Dictionary<int, Transform> _dicFlyParent = new Dictionary<int, Transform>();
        Dictionary<int, Transform> _dicFlyDest = new Dictionary<int, Transform>();
        /// <summary>
        /// Hidden template for gold flights. It stays null until InitResultGoldFly's load returns,
        /// and until then null is what TableGoldFly receives.
        /// </summary>
        Transform _fxFlyPrefab = null;
        const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab";
        const float EXPLODE_DURATION = 0.3f;//预爆炸持续时间
        const float FLY_DURATION = 0.8f;//飞行时间
        const float RANDOM_RANGE = 80;

        Vector3 GOLD_FLY_SCALE = new Vector3(0.4f, 0.4f, 0.4f);

        /// <summary>
        /// Both loads are asynchronous, so effects fired right after Awake may run before the
        /// sprites or the template exist.
        /// </summary>
        void Awake()
        {
            Instance = this;
            InitBombTextImage();
            InitResultGoldFly();
        }

        /// <summary>
        /// seatPosition is ignored; only posTran decides where the pooled effect appears.
        /// </summary>
        public void PlayFx_PlayGangBan(int seatPosition, Transform posTran)
        {
            StartCoroutine(
                _uiTable.LoadEffectFromPool(
                    "DDZ_Guan_Egg/gang_ban/TableGangBanEffect.prefab", 1.0f,
                    posTran, 0f, default, false));
        }

        /// <summary>
        /// Picks the effect by count. Below 6, one shared prefab receives count itself. From 6 to
        /// 12, each count has its own prefab and voice, with 8 to 12 sharing one voice. Counts
        /// above 12 play nothing. For example, count 9 loads the 9X prefab with a 2.5 argument and
        /// plays the same voice as 8.
        /// </summary>
        public void PlayFx_PlayNXingZha(int seatPosition, Transform posTran, int count)
        {
            if (count < 6)
            {
                StartCoroutine(
                    _uiTable.LoadEffectFromPool(
                        "DDZ_Guan_Egg/n_xing_zha/TableNXingZhaEffect.prefab", 1.0f,
                        posTran, 0f, default, false, false, count));
            }
            else if (count == 6)
            {
                StartCoroutine(
                    _uiTable.LoadEffectFromPool("DDZ_superguandan_lvji_01/DDZ_superguandan_lvji_6X.prefab", 1.5f, posTran,
                        0f, default, false, false, count));
                SoundMgr.Instance.PlayVoice("super_guanegg_lvji");
            }
            else if (count == 7)
            {
                StartCoroutine(
                    _uiTable.LoadEffectFromPool(
                        "DDZ_superguandan_lanying_01/DDZ_superguandan_lanyiny_7X.prefab", 1.5f, posTran, 0f, default,
                        false, false, count));
                SoundMgr.Instance.PlayVoice("super_guanegg_laoying");
            }
            else if (count == 8)
            {
                StartCoroutine(
                    _uiTable.LoadEffectFromPool("DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_8X.prefab",
                        2.5f, posTran, 0f, default, false, false, count));
                SoundMgr.Instance.PlayVoice("super_guanegg_fenghuang");
            }
            else if (count == 9)
            {
                StartCoroutine(
                    _uiTable.LoadEffectFromPool("DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_9X.prefab",
                        2.5f, posTran, 0f, default, false, false, count));
                SoundMgr.Instance.PlayVoice("super_guanegg_fenghuang");
            }
            else if (count == 10)
            {
                StartCoroutine(
                    _uiTable.LoadEffectFromPool("DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_10X.prefab",
                        2.5f, posTran, 0f, default, false, false, count));
                SoundMgr.Instance.PlayVoice("super_guanegg_fenghuang");
            }
            else if (count == 11)
            {
                StartCoroutine(
                    _uiTable.LoadEffectFromPool("DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_11X.prefab",
                        2.5f, posTran, 0f, default, false, false, count));
                SoundMgr.Instance.PlayVoice("super_guanegg_fenghuang");
            }
            else if (count == 12)
            {
                StartCoroutine(
                    _uiTable.LoadEffectFromPool("DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_12X.prefab",
                        2.5f, posTran, 0f, default, false, false, count));
                SoundMgr.Instance.PlayVoice("super_guanegg_fenghuang");
            }

        }

        public void PlayFx_PlayTianWangZha(int seatPosition, Transform posTran)
        {
            StartCoroutine(
                _uiTable.LoadEffectFromPool("DDZ_superguandan_tianwangzha/DDZ_superguandan_tianwangzha.prefab", 2.5f,
                    posTran, 0f, default, false));
        }

        public void PlayFx_PlayTongHuaShun(int seatPosition, Transform posTran)
        {
            StartCoroutine(
                _uiTable.LoadEffectFromPool("DDZ_superguandan_xianhe_01/DDZ_superguandan_xianhe_tonghuashun.prefab",
                    2.5f, posTran, 0f, default, false));
            SoundMgr.Instance.PlayVoice("super_guanegg_xianhe");
        }

        /// <summary>
        /// Types in TableManager.BOMB_NORMAL get the card-count blast plus the shared bomb voice.
        /// Every other type goes to PlayFx_PlaySpecialBomb, which picks its own voices.
        /// </summary>
        public void PlayFx_PlayBomb2D(int seatPosition, Transform posTran, List<int> cards, int bombType)
        {
            Debug.Log("<color=#3E3D9A>PlayFx_PlayBomb2D bombTyp:</color>" + bombType);
            if (TableManager.BOMB_NORMAL.Contains(bombType))
            {
                PlayFx_PlayCardBomb2D(seatPosition, posTran, cards.Count);
                SoundMgr.Instance.PlayVoice("bomb");
            }
            else
            {
                PlayFx_PlaySpecialBomb(posTran, bombType);
            }


        }

        /// <summary>
        /// Each special group gets its own effect and voice, and only group 1 is shifted 156 units
        /// below posTran. A type in none of the five groups plays no effect or voice here.
        /// </summary>
        public void PlayFx_PlaySpecialBomb(Transform posTran, int bombType)
        {
            if (TableManager.BOMB_SPECIAL_1.Contains(bombType))
            {
                var offset =  new Vector3(0f, -156f, 0f);
                StartCoroutine(
                    _uiTable.LoadEffectFromPool("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab", 3.0f, posTran, 0f, offset));
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_huli");
            }
            else if (TableManager.BOMB_SPECIAL_2.Contains(bombType))
            {
                StartCoroutine(
                    _uiTable.LoadEffectFromPool("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab", 3.0f, posTran, 0f, default));
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_lang");
            }
            else if (TableManager.BOMB_SPECIAL_3.Contains(bombType))
            {
                StartCoroutine(
                    _uiTable.LoadEffectFromPool("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab", 3.0f, posTran, 0f, default));
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_baihu");
            }
            else if (TableManager.BOMB_SPECIAL_4.Contains(bombType))
            {
                StartCoroutine(
                    _uiTable.LoadEffectFromPool("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab", 3.0f, posTran, 0f, default));
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_fenghuang");
            }
            else if (TableManager.BOMB_SPECIAL_5.Contains(bombType))
            {
                StartCoroutine(
                    _uiTable.LoadEffectFromPool("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab", 3.0f, posTran, 0f, default));
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_long");
            }
           // The text overlay is attempted for every type. TryGetValue leaves path null when the
           // dictionary has no entry, and PlayFx's empty-path check then makes the call a no-op.
           FxName.DDZBBEffectZitiDict.TryGetValue(bombType,out var path);
            PlayFx(path,posTran,3f,false,0);
        }

        /// <summary>
        /// Only bombType 2 plays the regular rocket from startTran to endTran. Types 7 and 11 play
        /// as special bombs at endTran, and any other value does nothing beyond the log.
        /// </summary>
        public void PlayFx_PlayRocket2D(Transform startTran, Transform endTran, int bombType)
        {
         
            Debug.Log("<color=#3E3D9A>PlayFx_PlayRocket2D bombTyp:</color>" + bombType);

            if (bombType == 2)
            {
                PlayFx_PlayCardRocket2D(startTran, endTran);
            }
            else if (bombType == 7||bombType == 11)
            {
                PlayFx_PlaySpecialBomb(endTran, bombType);
            }
        }
        /// <summary>
        /// The seat's side selects the fly-off variant, and all four sides add the same blast
        /// tagged with cardNum. A seat that matches no side gets no visuals, but the shake and the
        /// end timer still run. The timer's 1.2 s equals the blast's lifetime.
        /// </summary>
        public void PlayFx_PlayCardBomb2D(int seatPosition, Transform pos, int cardNum)
        {
            if (GameCommon.IsMySeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }
            else if (GameCommon.IsLeftSeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f,false, cardNum);
            }
            else if (GameCommon.IsRightSeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }
            else if (GameCommon.IsOppositeSeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_T.prefab", pos);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }

            ShakeForCardBomb();
            StartCoroutine(GetBombShowEnd(1.2f));
        }

        /// <summary>
        /// Does nothing unless the table window is active and its view exists. The Shake clip is
        /// assigned before playing, replacing whatever clip the Animation held.
        /// </summary>
        void ShakeForCardBomb()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableSuperGuanEgg>())
            {
                var view = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableSuperGuanEgg>();
                if (view != null)
                {
                    var anim = view.GetComponent<Animation>();
                    anim.clip = anim.GetClip("Shake");
                    anim.Play();
                }
            }
        }
        /// <summary>
        /// Take-off plays at pathPos and the blast at bombPos, each with PlayFx's default 3 s
        /// lifetime. The end timer here waits 1.5 s instead of the bomb's 1.2 s.
        /// </summary>
        public void PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos)
        {
            //播放出发动画
            PlayFx("RocketEff/RocketEffectTakeOff.prefab", pathPos);
            //播放爆炸动画
            PlayFx("RocketEff/RocketEffectBlast.prefab", bombPos);

            ShakeForCardRocket();
            StartCoroutine(GetBombShowEnd(1.5f));
        }
        /// <summary>
        /// Same flow as ShakeForCardBomb, but with the ShakeForRocket clip.
        /// </summary>
        void ShakeForCardRocket()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableSuperGuanEgg>())
            {
                var view = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableSuperGuanEgg>();
                if (view != null)
                {
                    var anim = view.GetComponent<Animation>();
                    anim.clip = anim.GetClip("ShakeForRocket");
                    anim.Play();
                }
            }
        }

        /// <summary>
        /// Loads asynchronously and does all setup in the callback. It instantiates under tran,
        /// customises two known prefabs matched by exact path, activates the object, attaches
        /// DestroyByTime with destroyTime and optionally mirrors on x. A null or empty path returns
        /// before any load.
        /// </summary>
        public void PlayFx(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false, int cardNum = 0)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            MonoSingleton<ResourceMgr>.Instance.LoadEff(path, delegate (GameObject
                go)
            {
                var fxTran = GameObject.Instantiate(go, tran).transform;
                // For the blast, cardNum picks the clip and text. 0 plays zhadanBlast1 and keeps
                // the prefab's own text. 4 and 5 swap in sizha or wuzha at widths of 293 or 424
                // and play zhadanBlast. Any other count sets neither clip nor text.
                if (path == "ZhadanEff/BombBlast.prefab")
                {
                    var anim = fxTran.GetComponent<Animation>();
                    var textImage = fxTran.Find("Text").GetComponent<UnityEngine.UI.Image>();
       
                    var textSizeImg = fxTran.Find("Text").GetComponent<RectTransform>();
                    switch (cardNum)
                    {
                        case 0:
                            anim.clip = anim.GetClip("zhadanBlast1");
                            anim.Play("zhadanBlast1");
                            break;
                        case 4:
                            textImage.sprite = sizha;
                            textSizeImg.sizeDelta = new Vector2(293,150);
                            anim.clip = anim.GetClip("zhadanBlast");
                            anim.Play("zhadanBlast");
                            break;
                        case 5:
                            textImage.sprite = wuzha;
                            textSizeImg.sizeDelta = new Vector2(424,150);
                            anim.clip = anim.GetClip("zhadanBlast");
                            anim.Play("zhadanBlast");
                            break;
                    }
                }
                else if(path == "RocketEff/RocketEffectBlast.prefab")
                {
                    
                    var textSizeTran = fxTran.Find("Boom").Find("Text");
                    var textImgae = textSizeTran.GetComponent<UnityEngine.UI.Image>();
                    var textSizeImg = textSizeTran.GetComponent<RectTransform>();
                    textImgae.sprite = shuangwangzha;
                    textSizeImg.sizeDelta = new Vector2(179,68);
                }
                fxTran.gameObject.SetActive(true);
                // Nothing here keeps a reference to the instance; its timing is left to the
                // DestroyByTime component and destroyTime.
                fxTran.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                fxTran.gameObject.transform.parent = tran;
                // Mirroring sets localScale to (-1, 1, 1), overwriting any scale the prefab had.
                if (isfanzhuan)
                {
                    fxTran.localScale = new Vector3(-1, 1, 1);
                }

            }, false, false, false);
        }

        /// <summary>
        /// After effEndTime, raises BFGBBombShowEnd only if BFGetBulletMgr's showBulletRewardGetEff
        /// flag is set at that moment, not when the bomb started.
        /// </summary>
        IEnumerator GetBombShowEnd(float effEndTime)
        {
            yield return new WaitForSeconds(effEndTime);
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                EventCenter.Instance.SendEvent(CalcEvent.BFGBBombShowEnd);
            }
        }

        /// <summary>
        /// A lighter variant of PlayFx: no empty-path check, no per-prefab customisation and no
        /// reparenting after instantiation. It also passes true rather than false as LoadEff's
        /// first flag.
        /// </summary>
        public void PlayFx_HML(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff(path, delegate (GameObject
                go)
            {
                var fxTran = GameObject.Instantiate(go, tran).transform;
                fxTran.gameObject.SetActive(true);
                fxTran.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                if (isfanzhuan)
                {
                    fxTran.localScale = new Vector3(-1, 1, 1);
                }
            }, true, false, false);
        }


        /// <summary>
        /// Registering a seat again replaces its previous transform instead of throwing.
        /// </summary>
        public void SetDicFlyParent(int seatPosition, Transform parent)
        {
            _dicFlyParent[seatPosition] = parent;
        }

        public void SetDicFlyDest(int seatPosition, Transform parent)
        {
            _dicFlyDest[seatPosition] = parent;
        }

        /// <summary>
        /// Loads only while no template exists. The loaded prefab is copied once, parented under
        /// this object and hidden. That copy gets a TableGoldFly component initialised through
        /// InitUi before it becomes the template.
        /// </summary>
        void InitResultGoldFly()
        {
            if (null == _fxFlyPrefab)
            {
                var preRoot = transform;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject), (Object pref) =>
                {
                    // preRoot goes through Unity's null check, so if this controller is destroyed
                    // before the load returns, the callback stops without instantiating.
                    if (null == pref || null == preRoot) { return; }
                    var fxFlyPrefab = GameObject.Instantiate(pref as GameObject);

                    if (null == fxFlyPrefab) { return; }
                    fxFlyPrefab.transform.SetParent(preRoot);
                    fxFlyPrefab.SetActiveEx(false);

                    _fxFlyPrefab = fxFlyPrefab.transform;
                    _fxFlyPrefab.gameObject.AddComponent<TableGoldFly>().InitUi();
                }, true, false);
            }

        }

        /// <summary>
        /// Three independent loads. Each callback assigns its own field, and a result that is not a
        /// Sprite becomes null through the as cast.
        /// </summary>
        private void InitBombTextImage()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_SIZHA_PATH,typeof(Sprite),(Object obj) =>
            {
                sizha = obj as Sprite;
            }, false, false);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_WUZHA_PATH,typeof(Sprite),(Object obj) =>
            {
                wuzha = obj as Sprite;
            }, false, false);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_SHUANGWANG_PATH,typeof(Sprite),(Object obj) =>
            {
                shuangwangzha = obj as Sprite;
            }, false, false);
        }
        /// <summary>
        /// 金币飞翔
        /// </summary>
        /// <param name="dicWin"></param>
        /// <param name="dicChangeChip">这是负数</param>
        public void PlayFxGoldFly(Dictionary<int, bool> dicWin, Dictionary<int, long> dicChangeChip)
        {
            // Requires seats 1001, 1002 and 1003 in both dictionaries; a missing key throws before
            // any flight starts. Each flight parent is first snapped to its destination position.
            _dicFlyParent[1001].position = _dicFlyDest[1001].position;
            _dicFlyParent[1002].position = _dicFlyDest[1002].position;
            _dicFlyParent[1003].position = _dicFlyDest[1003].position;
            var listFrom = new List<int>();
            var listTo = new List<int>();

            // Every key lands in exactly one list: seats marked true receive gold and seats marked
            // false send it.
            foreach (var key in dicWin.Keys)
            {
                if (dicWin[key])
                {
                    listTo.Add(key);
                }
                else
                {
                    listFrom.Add(key);
                }
            }

            // Every loser flies to every winner with its own full chip change. For example, one
            // loser and two winners start two flights, both carrying that loser's amount.
            // dicChangeChip must hold every losing seat, or its indexer throws.
            for (int i = 0; i < listFrom.Count; i++)
            {
                var from = listFrom[i];
                for (int j = 0; j < listTo.Count; j++)
                {
                    var to = listTo[j];
                    var changeChip = dicChangeChip[from];
                    EachPlayerGoldFly(from, to, changeChip);
                    Debug.LogWarning("fromSeatPosition---------->>" + from + "---------->>toSeatPosition" + to);
                }
            }

            SoundMgr.Instance.PlayVoice("win_coin");
            // The swipe light is scheduled for winners only, after all flights have been started.
            StartCoroutine(CoPlayFx_GoldSwipeLight(listTo));
        }


        /// <summary>
        /// A sender without a registered parent is skipped. A receiver without one is passed to
        /// TableGoldFly as null rather than skipped, and the table config's winCoinLimit goes along
        /// with the amount.
        /// </summary>
        void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip)
        {
            if (!_dicFlyParent.ContainsKey(fromSeatPosition)) { return; }

            var parentFrom = _dicFlyParent[fromSeatPosition];
            Transform parentTo = null;

            if (_dicFlyParent.ContainsKey(toSeatPosition))
            {
                parentTo = _dicFlyParent[toSeatPosition];
            }

            MonoSingleton<TableManager>.Instance.TableGoldFly(_fxFlyPrefab, parentFrom, parentTo, changeChip,
                MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.config.winCoinLimit);
        }

        /// <summary>
        /// The 1.6 s wait runs once before the loop, so all winners light up together. Seats
        /// missing from _dicFlyParent are skipped.
        /// </summary>
        IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin)
        {
            //延时延时消失时间
            float delayTime = 1.6f;
            yield return new WaitForSeconds(delayTime);

            for (int i = 0; i < listWin.Count; i++)
            {
                var winSeatPostion = listWin[i];
                if (_dicFlyParent.ContainsKey(winSeatPostion))
                {
                    var parentTo = _dicFlyParent[winSeatPostion];
                    PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1, parentTo.position);
                }
            }

           
        }

        /// <summary>
        /// LocalNormalize runs after reparenting to the scene layer and before the world position
        /// is set, so pos is the last value applied.
        /// </summary>
        FxLoader PlayUiFx(string fxName, float duration, Vector3 pos)
        {
            return MonoSingleton<FxMgr>.Instance.CreateFx(fxName, duration, true, (fxLoader, o) =>
            {
                Transform fxTransform = fxLoader.transRoot;
                fxTransform.SetParent(MonoSingleton<DDZUIMgr>.Instance.layers[UILayers.SceneLayer.Name].transform);
                fxTransform.LocalNormalize();
                fxTransform.position = pos;

            });
        }
    }
}
