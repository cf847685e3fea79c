/*
 * Plays the effects for a four-seat table: bomb and rocket card effects with a table shake, and
 * the coins that fly between seats at the end of a round. Awake sets the static Instance and
 * starts async loads of the bomb-count sprites and the gold-fly template, which later calls rely
 * on. Each card effect is loaded through ResourceMgr.LoadEff, placed under a given transform and
 * removed by DestroyByTime. After a delay, a coroutine raises a rewards event if BFGetBulletMgr
 * asks for it. Gold flying needs seat transforms registered through SetDicFlyParent and
 * SetDicFlyDest first; PlayFxGoldFly pairs each losing seat with each winning seat and then lights
 * up the winners.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using DG.Tweening;

namespace DDZ
{
    public class Normal4TableFxCtrl : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it points at whichever instance woke last and stays null until
        /// then.
        /// </summary>
        public static Normal4TableFxCtrl Instance;
        /// <summary>
        /// These five sprites are replaced when InitBombTextImage's async loads finish; PlayFx uses
        /// them to swap the blast's "Text" image for cardNum 4 to 8.
        /// </summary>
        public Sprite sizha;//四炸
        public Sprite wuzha;
        public Sprite liuzha;
        public Sprite qizha;
        public Sprite bazha;//八炸

        private const string PATH_SIZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/MultBomb_4.png";
        private const string PATH_WUZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/MultBomb_5.png";
        private const string PATH_LIUZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/MultBomb_6.png";
        private const string PATH_QIZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/MultBomb_7.png";
        private const string PATH_BAZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/MultBomb_8.png";
        /// <summary>
        /// Instance is set before the loads start, so other code can reach this object while the
        /// sprites and fly template are still loading.
        /// </summary>
        void Awake()
        {
            Instance = this;
            InitBombTextImage();
            InitResultGoldFly();
        }

        /// <summary>
        /// The seat picks which directional fly-off prefab to spawn, and every seat gets the same
        /// blast carrying cardNum. If the seat matches none of the four checks, nothing is spawned,
        /// but the shake and the reward coroutine still run.
        /// </summary>
        public void PlayFx_PlayCardBomb2D(int seatPosition, Transform pos, int cardNum)
        {
            if (GameCommon.IsMySeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos, 3);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }
            else if (GameCommon.IsLeftSeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos, 3);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }
            else if (GameCommon.IsRightSeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos, 3);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }
            else if (GameCommon.IsOppositeSeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_T.prefab", pos, 3);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }

            ShakeForCardBomb();
            // The 1.2 s wait equals the blast's lifetime passed above, so the reward event fires
            // as the blast ends.
            StartCoroutine(GetBombShowEnd(1.2f));
        }

        /// <summary>
        /// Runs only while the UITableNormal4 window is active. It expects that window to have an
        /// Animation component holding a clip named "Shake", which is made the default clip and
        /// then played.
        /// </summary>
        void ShakeForCardBomb()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
            {
                UITableNormal4 table = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableNormal4>();
                if (table != null)
                {
                    table.GetComponent<Animation>().clip = table.GetComponent<Animation>().GetClip("Shake");
                    table.GetComponent<Animation>().Play();
                }
            }
        }

        /// <summary>
        /// The take-off plays on pathPos and the blast on bombPos, each for 3 s. The reward check
        /// waits 1.5 s here instead of the bomb's 1.2 s.
        /// </summary>
        public void PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos)
        {
            PlayFx("RocketEff/RocketEffectTakeOff.prefab", pathPos, 3);
            PlayFx("RocketEff/RocketTianzunEffectBlast.prefab", bombPos, 3);
            ShakeForCardRocket();
            StartCoroutine(GetBombShowEnd(1.5f));
        }

        void ShakeForCardRocket()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
            {
                UITableNormal4 table = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableNormal4>();
                if (table != null)
                {
                    table.GetComponent<Animation>().clip = table.GetComponent<Animation>().GetClip("ShakeForRocket");
                    table.GetComponent<Animation>().Play();
                }
            }
        }

        /// <summary>
        /// Loading is asynchronous and all the work happens in the callback, so this returns before
        /// the effect exists. The text swap applies only to the blast prefab when cardNum is
        /// nonzero; values outside 4 to 8 keep the prefab's own image.
        /// </summary>
        public void PlayFx(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false, int cardNum = 0)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, go =>
            {
                Transform trans = Instantiate(go, tran).transform;

                // 炸 不同动效文本特殊处理
                if (path == "ZhadanEff/BombBlast.prefab" && cardNum != 0)
                {
                    switch (cardNum)
                    {
                        case 4:
                            trans.Find("Text").GetComponent<Image>().sprite = sizha;
                            break;
                        case 5:
                            trans.Find("Text").GetComponent<Image>().sprite = wuzha;
                            break;
                        case 6:
                            trans.Find("Text").GetComponent<Image>().sprite = liuzha;
                            break;
                        case 7:
                            trans.Find("Text").GetComponent<Image>().sprite = qizha;
                            break;
                        case 8:
                            trans.Find("Text").GetComponent<Image>().sprite = bazha;
                            break;
                        default:
                            break;
                    }
                }

                trans.gameObject.SetActive(true);
                // The instance removes itself after destroyTime seconds, for example 3 s for
                // fly-offs and 1.2 s for the blast.
                trans.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                trans.gameObject.transform.parent = tran;
                if (isfanzhuan)
                {
                    // A negative x scale mirrors the effect horizontally.
                    trans.localScale = new Vector3(-1, 1, 1);
                }
            }, false, false, false);
        }

        /// <summary>
        /// Waits until the effect is done, then raises the rewards event only when BFGetBulletMgr's
        /// showBulletRewardGetEff flag is set at that moment.
        /// </summary>
        IEnumerator GetBombShowEnd(float effEndTime)
        {
            yield return new WaitForSeconds(effEndTime);

            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW_BF_REWARDS); //BF-通知表现子弹的获取动效
            }
        }

        /// <summary>
        /// Works like PlayFx, but without the bomb text swap or the parent reassignment. It also
        /// passes true as LoadEff's first flag, where PlayFx passes false.
        /// </summary>
        public void PlayFx_HML(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, go =>
            {
                Transform trans = Instantiate(go, tran).transform;
                trans.gameObject.SetActive(true);
                trans.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                if (isfanzhuan)
                {
                    trans.localScale = new Vector3(-1, 1, 1);
                }
            }, true, false, false);
        }

        /// <summary>
        /// Both maps are keyed by seat position. Fly parents are where coins start and land; dest
        /// transforms give the positions the parents are moved to when PlayFxGoldFly begins.
        /// </summary>
        Dictionary<int, Transform> _dicFlyParent = new Dictionary<int, Transform>();
        Dictionary<int, Transform> _dicFlyDest = new Dictionary<int, Transform>();

        Vector3 GOLD_FLY_SCALE = new Vector3(0.4f, 0.4f, 0.4f);

        //业务数据设置
        public void SetDicFlyParent(int seatPosition, Transform parent)
        {
            // Overwrites any earlier entry for the same seat.
            _dicFlyParent[seatPosition] = parent;
        }

        //业务数据设置
        public void SetDicFlyDest(int seatPosition, Transform parent)
        {
            _dicFlyDest[seatPosition] = parent;
        }

        /// <summary>
        /// An inactive template instance kept under this object. It stays null until
        /// InitResultGoldFly's load completes and is handed to TableManager.TableGoldFly for every
        /// flight.
        /// </summary>
        Transform _fxFlyPrefab;
        private void InitResultGoldFly()
        {
            if (null == _fxFlyPrefab)
            {
                const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab";
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject), pref =>
                {
                    // The loaded asset is instantiated once and kept inactive, so it serves as a
                    // template and is never shown itself.
                    Transform pfb = Instantiate(pref as GameObject).transform;
                    pfb.SetParent(transform);
                    pfb.gameObject.SetActive(false);
                    _fxFlyPrefab = pfb;
                    _fxFlyPrefab.gameObject.AddComponent<TableGoldFly>().InitUi();
                }, true, false);
            }
        }

        const float EXPLODE_DURATION = 0.3f;
        const float FLY_DURATION = 0.8f;
        const float RANDOM_RANGE = 80f;

        void InitBombTextImage()
        {
            // Five independent loads whose callbacks can finish in any order. Each callback sets
            // one field, and `as Sprite` yields null if the loaded object is not a Sprite.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_SIZHA_PATH, typeof(Sprite), obj => { sizha = obj as Sprite; }, false, false);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_WUZHA_PATH, typeof(Sprite), obj => { wuzha = obj as Sprite; }, false, false);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_LIUZHA_PATH, typeof(Sprite), obj => { liuzha = obj as Sprite; }, false, false);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_QIZHA_PATH, typeof(Sprite), obj => { qizha = obj as Sprite; }, false, false);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_BAZHA_PATH, typeof(Sprite), obj => { bazha = obj as Sprite; }, false, false);
        }

        /// <summary>
        /// Seats 1001, 1002 and 1003 must be registered in both maps, or the indexers throw. Each
        /// losing seat sends its full dicChangeChip amount to every winner. For example, losers
        /// 1001 and 1002 against winner 1003 make two flights, while one loser against two winners
        /// sends the same amount twice.
        /// </summary>
        public void PlayFxGoldFly(Dictionary<int, bool> dicWin, Dictionary<int, long> dicChangeChip)
        {
            _dicFlyParent[1001].position = _dicFlyDest[1001].position;
            _dicFlyParent[1002].position = _dicFlyDest[1002].position;
            _dicFlyParent[1003].position = _dicFlyDest[1003].position;
            List<int> lose = new List<int>();
            List<int> win = new List<int>();
            foreach (int seatPosition in dicWin.Keys)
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
                int fromSeatPosition = lose[i];

                for (int j = 0; j < win.Count; j++)
                {
                    int toSeatPosition = win[j];
                    // dicChangeChip must contain every losing seat; the loser's amount is not
                    // split among the winners.
                    long changeChip = dicChangeChip[fromSeatPosition];
                    EachPlayerGoldFly(fromSeatPosition, toSeatPosition, changeChip);
                    Debug.LogWarning("fromSeatPosition---------->>" + fromSeatPosition + "---------->>toSeatPosition" + toSeatPosition);
                }
            }

            SoundMgr.Instance.PlayVoice("win_coin", null);

           // The winners' list is handed to the coroutine, which adds the light effect after the
           // coins arrive.
           StartCoroutine(CoPlayFx_GoldSwipeLight(win));
        }

        /// <summary>
        /// Returns without a flight if the source seat has no fly parent. A missing destination
        /// seat is passed on as a null toTran. The win limit comes from Normal4Manager's current
        /// table config.
        /// </summary>
        void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip)
        {
            if (!_dicFlyParent.ContainsKey(fromSeatPosition))
            {
                return;
            }
            
            Transform flyParent = _dicFlyParent[fromSeatPosition];           

            Transform toTran = null;
            if (_dicFlyParent.ContainsKey(toSeatPosition))
            {
                toTran = _dicFlyParent[toSeatPosition];
            }

            //获取用于做动画对壳子
            MonoSingleton<TableManager>.Instance.TableGoldFly(_fxFlyPrefab, flyParent, toTran, changeChip, MonoSingleton<Normal4Manager>.Instance.tableInfo.config.winCoinLimit);
        }

        /// <summary>
        /// The 1.6 s delay lets the coins land first. Winners with no registered fly parent are
        /// skipped.
        /// </summary>
        IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin)
        {
            float delay = 1.6f;
            yield return new WaitForSeconds(delay);
            for (int i = 0; i < listWin.Count; i++)
            {
                int seatPosition = listWin[i];
                if (_dicFlyParent.ContainsKey(seatPosition))
                {                    
                    Transform flyParent = _dicFlyParent[seatPosition];
                    PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1.0f, flyParent.position);                   
                }
            }
        }

        /// <summary>
        /// FxMgr creates the effect for the given duration. The callback moves its root under
        /// DDZUIMgr's scene layer and calls LocalNormalize, then sets the world position last.
        /// </summary>
        FxLoader PlayUiFx(string fxName, float duration, Vector3 pos)
        {
            return MonoSingleton<FxMgr>.Instance.CreateFx(fxName, duration, true, (FxLoader fxLoader, object o) =>
            {
                var trans = fxLoader.transRoot;
                trans.SetParent(MonoSingleton<DDZUIMgr>.Instance.layers[UILayers.SceneLayer.Name].transform);
                trans.LocalNormalize();
                trans.position = pos;
            }, null);
        }
    }
}
