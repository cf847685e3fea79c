/*
 * Plays the card table's visual effects and the gold coin flights between seats at settlement.
 * Awake publishes the static Instance and starts async loads for three bomb-text sprites and a
 * hidden gold-fly template. Later calls read those fields at the moment an effect is built, so an
 * effect that plays before its load finishes uses whatever the field holds then. Most bomb, rocket
 * and special-bomb effects run either as coroutines from _uiTable.LoadEffectFromPool or through
 * PlayFx, which loads a prefab, instantiates it under a target transform and hands it a lifetime.
 * The coin flights need the seat transforms registered through SetDicFlyParent and SetDicFlyDest
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using Coffee.UIEffects;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace DDZ
{
    /// <summary>
    /// 特效控制器-自定义特效在这里写  
    /// </summary>
    public class GuideDDZSuperGuanEggTableFxCtrl : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the most recently awakened controller is the one other code reaches
        /// through this field.
        /// </summary>
        public static GuideDDZSuperGuanEggTableFxCtrl Instance;
        /// <summary>
        /// Overwritten when the async load in InitBombTextImage finishes. PlayFx puts this sprite
        /// on the BombBlast text for a four-card bomb.
        /// </summary>
        public Sprite sizha;
        /// <summary>
        /// Used as the BombBlast text for a five-card bomb, with a wider text rect than the
        /// four-card text.
        /// </summary>
        public Sprite wuzha;
        /// <summary>
        /// Put on the "Boom/Text" image of the rocket blast prefab in PlayFx.
        /// </summary>
        public Sprite shuangwangzha;

        private const string PATH_SIZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangBomb_4.png";
        private const string PATH_WUZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangBomb_5.png";
        private const string PATH_SHUANGWANG_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangShuangwang.png";
        /// <summary>
        /// 本地玩家飞到的目标  vec：0~3
        /// </summary>
        private Dictionary<int, Transform> _dicFlyParent = new Dictionary<int, Transform>();
        /// <summary>
        /// Positions that PlayFxGoldFly copies onto the matching _dicFlyParent entries before any
        /// coins fly. Both dictionaries are filled only through the public setters, keyed by seat
        /// position.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyDest = new Dictionary<int, Transform>();

        /// <summary>
        /// Public and null by default, so it must be assigned from outside before any method that
        /// starts a LoadEffectFromPool coroutine runs. Otherwise those calls throw a
        /// NullReferenceException.
        /// </summary>
        public UI.GuideUITableSuperGuanEgg _uiTable = null;
        /// <summary>
        /// A hidden instance, not an asset. It is created once in InitResultGoldFly and handed to
        /// TableManager.TableGoldFly as the template for each flight. It stays null until that
        /// async load completes.
        /// </summary>
        private Transform _fxFlyPrefab;
        private const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab";
   
        private const float EXPLODE_DURATION = 0.3f;
        private const float FLY_DURATION = 0.8f;//所有飘分的飞行时间
        private const float RANDOM_RANGE = 80f;
        private Vector3 GOLD_FLY_SCALE = new Vector3(0.4f, 0.4f, 0.4f);

        /// <summary>
        /// Both Init calls only start loads. Their results arrive in callbacks after Awake returns.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            InitBombTextImage();
            InitResultGoldFly();
        }

        private void InitBombTextImage()
        {
            // The "as Sprite" cast yields null when the loaded object is missing or is not a
            // Sprite. The field is then cleared instead of an exception being thrown.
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

        #region 刮艋
        /// <summary>
        /// The coroutine belongs to this MonoBehaviour, so deactivating this GameObject stops the
        /// effect load partway through.
        /// </summary>
        public void PlayFx_PlayGangBan(int seatPosition, Transform posTran)
        {
            StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_Guan_Egg/gang_ban/TableGangBanEffect.prefab", 1f, posTran));
        }
        #endregion

        #region N星炸
        /// <summary>
        /// Chooses the effect by count. Any value under 6, including zero or a negative number,
        /// takes the generic star prefab with count passed through. Each value from 6 to 12 has its
        /// own prefab and a voice line, and 8 through 12 share the same voice. Counts above 12
        /// match no branch and play nothing.
        /// </summary>
        public void PlayFx_PlayNXingZha(int seatPosition, Transform posTran, int count)
        {
            if (count < 6)
            {
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_Guan_Egg/n_xing_zha/TableNXingZhaEffect.prefab", 1f, posTran, 0f, default(Vector3), false, false, count));//设置count的大小决定调用几个星星的特效    
            }
            else if (count == 6)
            {
                // From 6 upward, the value after the path rises from 1 to 1.5 and then to 2.5 for
                // the phoenix prefabs. The trailing arguments stay the same and still forward
                // count.
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_superguandan_lvji_01/DDZ_superguandan_lvji_6X.prefab", 1.5f, posTran, 0f, default(Vector3), false, false, count));  
                SoundMgr.Instance.PlayVoice("super_guanegg_lvji");
            }
            else if (count == 7)
            {
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_superguandan_lanying_01/DDZ_superguandan_lanyiny_7X.prefab", 1.5f, posTran, 0f, default(Vector3), false, false, count)); 
                SoundMgr.Instance.PlayVoice("super_guanegg_laoying");
            }
            else if (count == 8)
            {
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_8X.prefab", 2.5f, posTran, 0f, default(Vector3), false, false, count));  
                SoundMgr.Instance.PlayVoice("super_guanegg_fenghuang");
            }
            else if (count == 9)
            {
               StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_9X.prefab", 2.5f, posTran, 0f, default(Vector3), false, false, count));  
               SoundMgr.Instance.PlayVoice("super_guanegg_fenghuang");
            }
            else if (count == 10)
            {
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_10X.prefab", 2.5f, posTran, 0f, default(Vector3), false, false, count));  
                SoundMgr.Instance.PlayVoice("super_guanegg_fenghuang");
            }
            else if (count == 11)
            {
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_11X.prefab", 2.5f, posTran, 0f, default(Vector3), false, false, count));  
                SoundMgr.Instance.PlayVoice("super_guanegg_fenghuang");
            }
            else if (count == 12)
            {
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_superguandan_fenghuang_01/DDZ_superguandan_fenghuang_12X.prefab", 2.5f, posTran, 0f, default(Vector3), false, false, count));  
                SoundMgr.Instance.PlayVoice("super_guanegg_fenghuang");
            }
        }
        #endregion

        #region 天王炸
        /// <summary>
        /// 播放天王炸动画
        /// </summary>
        /// <param name="seatPosition"></param>
        /// <param name="posTran"></param>
        public void PlayFx_PlayTianWangZha(int seatPosition, Transform posTran)
        {
            // Uses the same pool loader as the other named effects, with the longer 1.5 value used
            // by the larger star effects.
            StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_Guan_Egg/tian_wang_zha/TableTianWangZhaEffect.prefab", 1.5f, posTran)); 
        }
        #region 同花顺
        public void PlayFx_PlayTongHuaShun(int seatPosition, Transform posTran)
        {
            StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_Guan_Egg/tong_hua_shun/TableTongHuaShunEffect.prefab", 1f, posTran));
        }
        #endregion
        #endregion
        /// <summary>
        /// 播放炸弹特效
        /// </summary>
        /// <param name="seatPosition"></param>
        /// <param name="posTran"></param>
        /// <param name="cards"></param>
        /// <param name="bombType"></param>
        public void PlayFx_PlayBomb2D(int seatPosition, Transform posTran, List<int> cards, int bombType)
        {
            Debug.Log("<color=#3E3D9A>PlayFx_PlayBomb2D bombTyp:</color>" + bombType);
            // Membership in TableManager.BOMB_NORMAL decides the path. A normal bomb passes the
            // number of cards so the blast text can be chosen, for example 4 cards picks sizha.
            // Any other type goes to the special-bomb animations.
            if (TableManager.BOMB_NORMAL.Contains(bombType))
            {
                // cards is dereferenced only in this branch, so a null list throws here but not
                // for special bombs.
                PlayFx_PlayCardBomb2D(seatPosition, posTran, cards.Count);
                SoundMgr.Instance.PlayVoice("bomb");
            }
            else
            {
                PlayFx_PlaySpecialBomb(posTran, bombType);
            }
        }
        #region 大炸弹的特效和文字
        /// <summary>
        /// 播放大炸弹动画
        /// </summary>
        /// <param name="bombType"></param>
        /// <param name="posTran"></param>
        public void PlayFx_PlaySpecialBomb(Transform posTran, int bombType)
        {
            // The sets are checked in order and the first match wins. A type in none of them plays
            // no animation, but the text lookup below still runs.
            if (TableManager.BOMB_SPECIAL_1.Contains(bombType))
            {
                // Only this branch passes an explicit offset, which moves the fox effect 156 units
                // down relative to posTran.
                Vector3 Pos = new Vector3(0,-156f,0);
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab", 3f, posTran,0,Pos)); 
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_huli");
            }
            else if (TableManager.BOMB_SPECIAL_2.Contains(bombType))
            {
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab", 3f, posTran)); 
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_lang");
            }
            else if (TableManager.BOMB_SPECIAL_3.Contains(bombType))
            {
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab", 3f, posTran)); 
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_baihu"); 
            }
            else if (TableManager.BOMB_SPECIAL_4.Contains(bombType))
            {
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab", 3f, posTran));  
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_fenghuang");
            }
            else if (TableManager.BOMB_SPECIAL_5.Contains(bombType))
            {
                StartCoroutine(_uiTable.LoadEffectFromPool("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab", 3f, posTran));  
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_long");
            }
            //（天王炸和大炸弹）的艺术字体
            string effPrefab;
            // On a miss, TryGetValue leaves effPrefab null. PlayFx returns at once on a null or
            // empty path, so a type with no mapped text shows only its animation.
            FxName.DDZBBEffectZitiDict.TryGetValue(bombType, out effPrefab);
            PlayFx(effPrefab, posTran);

        }
        #endregion
        /// <summary>
        /// 播放火箭
        /// </summary>
        /// <param name="startTran"></param>
        /// <param name="endTran"></param>
        /// <param name="bombType"></param>
        public void PlayFx_PlayRocket2D(Transform startTran, Transform endTran, int bombType)
        {
            Debug.Log("<color=#3E3D9A>PlayFx_PlayRocket2D bombTyp:</color>" + bombType);
            // Type 2 plays the ordinary rocket between the two transforms. Types 7 and 11 play a
            // special bomb at the end transform only. Any other value does nothing.
            switch (bombType)
            {
                case 2:
                {
                    PlayFx_PlayCardRocket2D(startTran, endTran);
                    break;
                }
                case 7:
                case 11:
                {
                    PlayFx_PlaySpecialBomb(endTran, bombType);
                    break;
                }
            }
        }

        #region 炸弹
        /// <summary>
        /// 播放炸弹动画
        /// </summary>
        public void PlayFx_PlayCardBomb2D(int seatPosition, Transform pos, int cardNum)
        {
            //飞行动画
            if (GameCommon.IsMySeatPosition(seatPosition))
            {
                // The seat's direction selects the fly-off variant (B, L, R or T). The blast
                // prefab is the same in every branch, and its 1.2 lifetime matches the delay given
                // to GetBombShowEnd below.
                PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }
            else if (GameCommon.IsLeftSeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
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
            // The shake and the delayed callback run even when the seat matches no direction and
            // no prefab was played.
            ShakeForCardBomb();
            //回调
            StartCoroutine(GetBombShowEnd(1.2f));
        }

        /// <summary>
        /// Shakes only when the table window is active and its view can be fetched. The view must
        /// carry an Animation component with a "Shake" clip.
        /// </summary>
        private void ShakeForCardBomb()
        {
            if (MonoSingleton<global::DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<global::DDZ.UI.GuideUITableSuperGuanEgg>())
            {
                global::DDZ.UI.GuideUITableSuperGuanEgg table = MonoSingleton<global::DDZ.UI.DDZUIMgr>.Instance.GetWindowView<global::DDZ.UI.GuideUITableSuperGuanEgg>();
                if (table != null)
                {
                    // Play with no argument plays the component's default clip, so assigning clip
                    // first is what makes it play "Shake".
                    table.GetComponent<Animation>().clip = table.GetComponent<Animation>().GetClip("Shake");
                    table.GetComponent<Animation>().Play();
                }

            }
        }


        #endregion

        #region 火箭
        /// <summary>
        /// 播放火箭动画
        /// </summary>
        public void PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos)
        {
            // Take-off plays at the path transform and the blast plays at the bomb transform. Both
            // use PlayFx's default lifetime of 3, while the callback fires after 1.5.
            PlayFx("RocketEff/RocketEffectTakeOff.prefab", pathPos);
            PlayFx("RocketEff/RocketEffectBlast.prefab", bombPos);
            ShakeForCardRocket();
            //回调
            StartCoroutine(GetBombShowEnd(1.5f));
        }

        private void ShakeForCardRocket()
        {
            if (MonoSingleton<global::DDZ.UI.DDZUIMgr>.Instance.GetWindowActive<global::DDZ.UI.GuideUITableSuperGuanEgg>())
            {
                global::DDZ.UI.GuideUITableSuperGuanEgg table = MonoSingleton<global::DDZ.UI.DDZUIMgr>.Instance.GetWindowView<global::DDZ.UI.GuideUITableSuperGuanEgg>();
                if (table != null)
                {
                    table.GetComponent<Animation>().clip = table.GetComponent<Animation>().GetClip("ShakeForRocket");
                    table.GetComponent<Animation>().Play();
                }

            }
        }


        #endregion

        #region 加载注释的部分特效
        /// <summary>
        /// Returns at once on a null or empty path. Otherwise the load finishes asynchronously, and
        /// the callback instantiates the prefab under tran, adjusts the known blast prefabs,
        /// activates it, and assigns destroyTime to an added DestroyByTime component.
        /// </summary>
        public void PlayFx(string path, Transform tran, float destroyTime = 3, bool isfanzhuan = false,int cardNum = 0)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                Transform trans = GameObject.Instantiate(go, tran).transform;
                // Customisation is chosen by exact path string. cardNum 0 plays "zhadanBlast1" and
                // leaves the text as it is. A value of 4 or 5 swaps the text sprite, resizes it to
                // 293 or 424 wide, and plays "zhadanBlast". Any other count, for example 6, gets
                // no clip choice here.
                if (path == "ZhadanEff/BombBlast.prefab")
                {
                    Animation anim = trans.GetComponent<Animation>();
                    Image Image = trans.Find("Text").GetComponent<Image>();
                    RectTransform RT = trans.Find("Text").GetComponent<RectTransform>();
                    switch (cardNum)
                    {
                        case 0:
                            anim.clip = anim.GetClip("zhadanBlast1");
                            anim.Play("zhadanBlast1");
                            break;
                        case 4:
                            Image.sprite = sizha;
                            RT.sizeDelta = new Vector2(293,150);
                            anim.clip = anim.GetClip("zhadanBlast");
                            anim.Play("zhadanBlast");
                            break;
                        case 5:
                            Image.sprite = wuzha;
                            RT.sizeDelta = new Vector2(424,150);
                            anim.clip = anim.GetClip("zhadanBlast");
                            anim.Play("zhadanBlast");
                            break;
                    }
                }
                else if(path == "RocketEff/RocketEffectBlast.prefab")
                {
                    // The rocket blast prefab keeps its text image under "Boom/Text". The image
                    // gets the shuangwangzha sprite with a fixed 179 by 68 size.
                    Component image = trans.Find("Boom").Find("Text");
                    Image Image = image.GetComponent<Image>();
                    RectTransform RT = image.GetComponent<RectTransform>();
                    Image.sprite = shuangwangzha;
                    RT.sizeDelta = new Vector2(179,68);
                }
                // Activated after the text is set, so the instance first appears with the right
                // sprite and size.
                trans.gameObject.SetActive(true);
                var destroy = trans.gameObject.AddComponent<DestroyByTime>();
                destroy.destroyTime = destroyTime;

                trans.gameObject.transform.parent = tran;
                if (isfanzhuan)
                {
                    // Mirrors the effect horizontally by flipping the X scale.
                    trans.localScale = new Vector3(-1, 1, 1);
                }
            }, false, false, false);
        }
        /// <summary>
        /// 当炸弹动画播放完成，根据情况给予用户翻倍奖励
        /// </summary>
        /// <param name="effEndTime"></param>
        /// <returns></returns>
        IEnumerator GetBombShowEnd(float effEndTime)
        {
            // The flag is read only after the wait, so whether the event is sent depends on its
            // value when the effect ends, not when it started.
            yield return new WaitForSeconds(effEndTime);
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                EventCenter.Instance.SendEvent(CalcEvent.BFGBBombShowEnd);
            }
        }
        /// <summary>
        /// Same load-instantiate-lifetime flow as PlayFx, but without the empty-path guard or the
        /// blast-specific setup. It passes true instead of false as the first loader flag.
        /// </summary>
        public void PlayFx_HML(string path, Transform tran, float destroyTime = 3, bool isfanzhuan = false)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                Transform trans = GameObject.Instantiate(go, tran).transform;
                trans.gameObject.SetActive(true);
                var destroy = trans.gameObject.AddComponent<DestroyByTime>();
                destroy.destroyTime = destroyTime;
                if (isfanzhuan)
                {
                    trans.localScale = new Vector3(-1, 1, 1);
                }
            }, true, false, false);
        }
        #endregion

        #region 金币飞效果
        public void SetDicFlyParent(int seatPosition, Transform parent)
        {
            // Assigning through the indexer means a second call for the same seat replaces the
            // earlier transform instead of throwing.
            _dicFlyParent[seatPosition] = parent; 
        }
        public void SetDicFlyDest(int seatPosition, Transform parent)
        {
            _dicFlyDest[seatPosition] = parent;
        }
        private void InitResultGoldFly()
        {
            // Guards against creating a second template when one already exists.
            if (null == _fxFlyPrefab)
            {
                Transform preRoot = this.transform;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject), (pref) =>
                {
                    // preRoot is this component's transform, so this returns early when the
                    // controller was destroyed before the load finished, using Unity's
                    // destroyed-object null comparison.
                    if (pref == null || preRoot == null)
                    {
                        return;
                    }
                    GameObject result_d = GameObject.Instantiate(pref as GameObject);
                    if (result_d == null)
                    {
                        return;
                    }

                    result_d.transform.SetParent(preRoot);
                    // The template stays inactive, so it is never shown directly and only serves
                    // as the source passed to TableGoldFly.
                    result_d.SetActiveEx(false);
                    _fxFlyPrefab = result_d.transform;
                    _fxFlyPrefab.gameObject.AddComponent<UI.TableGoldFly>().InitUi();
                }, true, false);
            }
        }
        
        /// 金币飞
        public void PlayFxGoldFly(Dictionary<int, bool> dicWin, Dictionary<int, long> dicChangeChip)
        {
            //先把传进来的位置都归位 不然抢版的时候 共享位置 容易出bug
            _dicFlyParent[1001].position = _dicFlyDest[1001].position;
            // The indexer throws KeyNotFoundException if seat 1001, 1002 or 1003 is missing from
            // either dictionary, so all three must be registered beforehand.
            _dicFlyParent[1002].position = _dicFlyDest[1002].position;
            _dicFlyParent[1003].position = _dicFlyDest[1003].position;
            
            //计算谁输谁赢 闲家：输   庄家：赢
            List<int> listFrom = new List<int>();
            List<int> listTo = new List<int>();
            // Splits the seats by their win flag. True seats become destinations and false seats
            // become sources.
            foreach (int seatposition in dicWin.Keys)
            {
                if (dicWin[seatposition])
                {
                    listTo.Add(seatposition);
                }
                else
                {
                    listFrom.Add(seatposition);
                }
            }
            // Every loser sends one flight to every winner, and each flight carries the loser's
            // own amount. Example: losers 1001 and 1002 with winner 1003 give two flights, each
            // using that loser's entry in dicChangeChip. A loser with no entry there throws.
            for(int i = 0; i < listFrom.Count; i++)
            {
                int fromSeatPosition = listFrom[i];
                for (int j = 0; j < listTo.Count; j++)
                {
                    int toSeatPosition = listTo[j];
                    //dicwin起点 是当前循环的输家 终点是赢家
                    long changeChip = dicChangeChip[fromSeatPosition];
                    EachPlayerGoldFly(fromSeatPosition, toSeatPosition, changeChip);
                    Debug.LogWarning("fromSeatPosition---------->>" + fromSeatPosition.ToString() + "---------->>toSeatPosition" + toSeatPosition);
                }
            }
            SoundMgr.Instance.PlayVoice("win_coin");
            // The winner highlight starts in parallel with the flights and waits inside the
            // coroutine.
            StartCoroutine(CoPlayFx_GoldSwipeLight(listTo));
        }
        private void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip)
        {
            // A loser with no registered transform is skipped. A winner with none is passed to
            // TableGoldFly as a null destination.
            if (!_dicFlyParent.ContainsKey(fromSeatPosition))
            {
                return;
            }
            Transform fromParent = _dicFlyParent[fromSeatPosition];
            Transform to = null;
            if (_dicFlyParent.ContainsKey(toSeatPosition))
            {
                to = _dicFlyParent[toSeatPosition];
            }
            //起点 ——> 终点 (可能有其飞 ，闲家——>赢家   赢家——>闲家   只有赢家——>   123都有)
            MonoSingleton<TableManager>.Instance.TableGoldFly(_fxFlyPrefab, fromParent, to, changeChip, MonoSingleton<DDZSuperGuanEggManager>.Instance.tableInfo.config.winCoinLimit);
        }
        #region 金币特效

        IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin)
        {
            // A 1.6 second delay before the sweep light plays over each winner. A winner with no
            // registered transform gets no light.
            float showTime = 1.6f;
            yield return new WaitForSeconds(showTime);
            for (int i = 0; i < listWin.Count; i++)
            {
                int seatPosition = listWin[i];
                if (_dicFlyParent.ContainsKey(seatPosition))
                {
                    Transform posTran = _dicFlyParent[seatPosition];
                    PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1f, posTran.position);
                }
            }
           
        }
        /// <summary>
        /// Parents the created effect to the UI manager's scene layer and normalizes its local
        /// transform. The world position is set last, so it is not overwritten by LocalNormalize.
        /// </summary>
        private FxLoader PlayUiFx(string fxName, float duration, Vector3 pos)
        {
            return MonoSingleton<FxMgr>.Instance.CreateFx(fxName, duration, true, (fxLoader, o) =>
            {
                Transform tran = fxLoader.transRoot;
                tran.SetParent(MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.layers[DDZ.UI.UILayers.SceneLayer.Name].transform);
                tran.LocalNormalize();
                tran.position = pos;
            }, null);
        }
        #endregion
        #endregion
    }
}
