/*
 * Plays table-side visual and sound effects for card bombs, rockets and end-of-hand coin
 * transfers, either by instantiating loaded prefabs under given transforms or by delegating to the
 * attached table UI (_uiTable first, _guideUITable as fallback). Prefabs are loaded asynchronously
 * through ResourceMgr, instantiated, given a DestroyByTime lifetime, and timed with DOTween
 * sequences. Many bomb and rocket paths send a background-color event with 1 at the start and a
 * matching -1 once the sequence's intervals have passed. Most of them also start a coroutine that
 * waits and then may send BombShowEndEvent. For settlement, seat maps filled through
 * SetDicFlyParent and SetDicFlyDest must be set before PlayFxGoldFly, which uses the coin prefab
 * whose load Awake starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using DG.Tweening;
using UnityEngine;

namespace DDZ
{
    /// <summary>
    ///     五王炸桌子上的特效
    /// </summary>
    public class WuWangZhaTableFxCtrl : MonoBehaviour
    {
        /// <summary>
        ///     结算界面金币飞入的缩放
        /// </summary>
        private Vector3 GOLD_FLY_SCALE = new Vector3(0.4f, 0.4f, 0.4f);

        /// <summary>
        ///     五王炸的UI界面
        /// </summary>
        public UITableWuWangZha _uiTable;

        /// <summary>
        /// Fallback table UI, used for pooled and animator effects only when _uiTable is null.
        /// </summary>
        public GuideUITableWuWangZha _guideUITable;
        /// <summary>
        /// Single inactive coin-fly object created by InitResultGoldFly; stays null until that
        /// asynchronous load finishes, or for good if the prefab or the BottomParent/Fxcoin child
        /// is missing.
        /// </summary>
        private Transform _fxFlyPrefab;

        /// <summary>
        /// Set in Awake, so it refers to whichever instance woke last.
        /// </summary>
        public static WuWangZhaTableFxCtrl Instance;

        /// <summary>
        /// Seat position to the transform coins fly from and to; PlayFxGoldFly moves the entries
        /// for 1001 to 1003 onto their destinations before any flight.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyParent = new Dictionary<int, Transform>();
        /// <summary>
        /// Seat position to the transform whose world position the matching fly parent is snapped
        /// to at settlement.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyDest = new Dictionary<int, Transform>();

        private const float EXPLODE_DURATION = 0.3f;
        private const float FLY_DURATION = 0.8f;
        private const float RANDOM_RANGE = 80f;

        /// <summary>
        /// Publishes the singleton and starts the coin prefab load early, so the prefab is likely
        /// ready by the time a hand is settled.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            InitResultGoldFly();
        }
        /// <summary>
        /// Resource path that InitResultGoldFly loads once for the coin flight.
        /// </summary>
        const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab";



        /// <summary>
        /// Routes a played bomb: bombType 1 gets the normal bomb effect plus the "bomb" voice;
        /// every other value goes to PlayFx_PlaySpecialBomb, which acts only on 3, 5, 7 and 9, so
        /// the default 0 shows nothing there.
        /// </summary>
        public void PlayFx_PlayCardBomb2D(int seatPosition, Transform pos, int bombType = 0, Transform lastSeat = null,WuWangZhaHeadPlayerInfo headPlayerInfo=null)
        {
        Debug.Log("<color=#3E3D9A>PlayFx_PlayBomb2D bombTyp:</color>" + bombType );
            if (bombType == 1)
            {
                PlayFx_PlayCardNormalBomb2D(seatPosition, pos, lastSeat,headPlayerInfo);
                SoundMgr.Instance.PlayVoice("bomb");
            }
            else
            {
                PlayFx_PlaySpecialBomb(pos, bombType);
            }
        }




        /// <summary>
        /// Two modes. With lastSeat, an item flies from the bomber toward the centre of the
        /// previous seat's played cards, those cards are destroyed, and one Hei effect is spawned
        /// per card while a blast plays at that centre. Without lastSeat, a directional fly-off
        /// plays at pos, through the table UI animator when the theme is active or as prefabs
        /// otherwise. The table shake runs in both modes.
        /// </summary>
        public void PlayFx_PlayCardNormalBomb2D(int seatPosition, Transform pos, Transform lastSeat = null,WuWangZhaHeadPlayerInfo headPlayerInfo=null)
        {
            Transform effectTran;
            Vector3 endposition;
            if (lastSeat != null)
            {
                // The previous seat is expected to have an outCardList child holding the played
                // card objects.
                var outcard = lastSeat.Find("outCardList");
                var count = outcard.childCount;
                endposition = Vector3.zero;
                // Target point is the mean of the card world positions; for two cards at x=0 and
                // x=2 the flight ends at x=1.
                for (var i = 0; i < count; i++)
                    endposition = endposition + outcard.GetChild(i).position;
                endposition = endposition / count;
               
             // Prefer the nested heiEff node as parent for the per-card effects, falling back to
             // outCardEff when it is absent.
             effectTran = lastSeat.Find("outCardEff/heiEff");
                if (effectTran == null)
                {
                    effectTran = lastSeat.Find("outCardEff");
                }
            // Non-theme builds use a fixed fly-off prefab; themed builds reuse the bombBlast
            // prefab and pick the "BombFlyOff" animator state below.
            string load_path="ZhadanEff/BombFlyOff.prefab";
            if (ThemeMgr.Instance.IsThemeTypeRes())
            {
                load_path=ThemeMgr.Instance.GetPathByName("bombBlast");
            }

            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(load_path, (
                    GameObject prefab) =>
                {
                    var item = Instantiate(prefab, pos);
                    var itemTransform = item.transform;
                    // Pairs with the -1 sent at the end of this sequence, about 3.47 seconds later
                    // (0.367 move + 0.1 wait + 3 s).
                    EventCenter.Instance.SendEvent(EventDefine.OnSystemBackgroudColorEvent, 1);
                    item.SetActive(true);
                    if (ThemeMgr.Instance.IsThemeTypeRes())
                    {
                        Animator animator=item.GetComponent<Animator>();
                        animator.Play("BombFlyOff",0,0);
                    }
                    var destroyScript = item.AddComponent<DestroyByTime>();
                    // Lifetime equals the DOMove duration below (11/30 ≈ 0.367 s), so the flying
                    // item is removed about when it reaches the cards.
                    destroyScript.destroyTime = 11f / 30f; //0.366f;
                    destroyScript.isDestroyTween = true;
                    if (headPlayerInfo != null)
                    {
                        // Without head info the item starts where it was instantiated under pos;
                        // with it, it starts one unit below the player's head.
                        itemTransform.position = headPlayerInfo.transform.position+new Vector3(0f,-1,0f);
                    }
                    var sequence = DOTween.Sequence();
                    sequence.Append(itemTransform.DOMove(endposition, 11f / 30f));
                    sequence.AppendInterval(0.1f);
                    sequence.AppendCallback(() =>
                    {
                        // Unity defers Destroy to the end of the frame, so the children stay
                        // indexable by position for the whole loop.
                        var destroyCount = outcard.childCount;
                        for (var i = 0; i < destroyCount; i++)
                            Destroy(outcard.GetChild(i).gameObject);

                        // Uses count captured before the cards were destroyed, so one effect
                        // appears per card that was on the table.
                        for (var i = 0; i < count; i++)
                        {
                            // Integer Random.Range excludes its upper bound, so this picks Hei1 or
                            // Hei2.
                            var bao = "DDZ_UI_HeiPai_TY/Hei" + UnityEngine.Random.Range(1, 3) + ".prefab";
                            PlayFx(bao, effectTran, 3f);
                        }
                    });

                    sequence.AppendInterval(3f).AppendCallback(() =>
                        {
                            EventCenter.Instance.SendEvent(EventDefine.OnSystemBackgroudColorEvent, -1);
                        }
                        );
                }
            );
               


                // Loaded separately from the fly-off item, so the 0.18 s theme delay below counts
                // from when this load completes, not from the flight start.
                var path = ThemeMgr.Instance.GetPathByName("bombBlast");

                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(
                    path,
                    (
                        GameObject prefab) =>
                    {
                        var delaytime = 0f;
                        if (ThemeMgr.Instance.IsThemeTypeRes())
                        {
                            //炸弹和火箭延迟0.18秒爆炸            
                            delaytime = 0.18f;            
                        }
                        var sequence = DOTween.Sequence();
                        sequence.AppendInterval(delaytime);
                        sequence.AppendCallback(() =>
                        {
                            var item = Instantiate(prefab, pos);
                            if (ThemeMgr.Instance.IsThemeTypeRes())
                            {
                                Animator animator=item.GetComponent<Animator>();
                                animator.Play("BombBlast",0,0);
                            }
                            // Instantiated under pos for its hierarchy but placed at the card
                            // centre in world space.
                            item.transform.position = endposition;
                            item.SetActive(true);
                            var destroyScript = item.AddComponent<DestroyByTime>();
                            destroyScript.destroyTime = 1.2f; //延迟时长==动画持续时间 1.2s
                        })
                        ;
                    }
                );
            }
            else
            {
                if (ThemeMgr.Instance.IsThemeTypeRes())
                {
                    // Animator state defaults to the bottom variant and switches to _L or _R for
                    // side seats.
                    var path = "BombFlyOff_B";
                    if (GameCommon.IsLeftSeatPosition(seatPosition))
                        path = "BombFlyOff_L";
                    else if (GameCommon.IsRightSeatPosition(seatPosition))
                        path = "BombFlyOff_R";
                   
                    EventCenter.Instance.SendEvent(EventDefine.OnSystemBackgroudColorEvent, 1);
                    if (_uiTable != null)
                    {
                        _uiTable.PlayAnimatorTheme(ThemeMgr.Instance.GetPathByName("bombBlast"), path,
                            pos);
                    }
                    else if (_guideUITable != null)
                    {
                        _guideUITable.PlayAnimatorTheme(ThemeMgr.Instance.GetPathByName("bombBlast"),
                            path, pos);
                    }

                    // In the themed animator path the background color is restored after 0.5 s.
                    var sequence = DOTween.Sequence();
                    sequence.AppendInterval(0.5f);
                    sequence.AppendCallback(() =>
                        {
                            EventCenter.Instance.SendEvent(EventDefine.OnSystemBackgroudColorEvent, -1);
                        }
                    );
                }
                else
                {
                    // Seats matched by none of the three checks get no fly-off or blast here, but
                    // the shake and show-end event still run.
                    if (GameCommon.IsMySeatPosition(seatPosition))
                    {
                        //我
                        PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos);
                        PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                    }
                    else if (GameCommon.IsLeftSeatPosition(seatPosition))
                    {
                        //左边
                        PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos);
                        PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                    }
                    else if (GameCommon.IsRightSeatPosition(seatPosition))
                    {
                        //右边
                        PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos);
                        PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                    }
                }

                // Only this branch raises the show-end check; the lastSeat branch does not start
                // it.
                StartCoroutine(GetBombShowEnd(1.2f));
            }

            ShakeForCardBomb();
        }

        /// <summary>
        /// Pooled effect, title effect and voice are chosen by bombType: 3, 5, 7 and 9 map to theme
        /// keys with suffix 2, 3, 4 and 5; any other value does nothing. The pooled-effect
        /// coroutine runs on this component, and the title effect and voice play even when neither
        /// table UI is set.
        /// </summary>
        public void PlayFx_PlaySpecialBomb(Transform posTran, int bombType)
        {
            if (bombType == 3)
            {
                if (_uiTable != null)
                {
                    StartCoroutine(_uiTable.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect2"),
                        3f, posTran));
                }
                else if (_guideUITable != null)
                {
                    StartCoroutine(_guideUITable.LoadEffectFromPool(
                        ThemeMgr.Instance.GetPathByName("effect2"), 3f, posTran));
                }

                PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi2"), posTran);
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg2"));
            }
            else if (bombType == 5)
            {
                if (_uiTable != null)
                {
                    StartCoroutine(_uiTable.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect3"),
                        3f, posTran));
                }
                else if (_guideUITable != null)
                {
                    StartCoroutine(_guideUITable.LoadEffectFromPool(
                        ThemeMgr.Instance.GetPathByName("effect3"), 3f, posTran));
                }

                PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi3"), posTran);
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg3"));
            }
            else if (bombType == 7)
            {
                if (_uiTable != null)
                {
                    StartCoroutine(_uiTable.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect4"),
                        3f, posTran));
                }
                else if (_guideUITable != null)
                {
                    StartCoroutine(_guideUITable.LoadEffectFromPool(
                        ThemeMgr.Instance.GetPathByName("effect4"), 3f, posTran));
                }

                PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi4"), posTran);
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg4"));
            }
            else if (bombType == 9)
            {
                if (_uiTable != null)
                {
                    StartCoroutine(_uiTable.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect5"),
                        3f, posTran));
                }
                else if (_guideUITable != null)
                {
                    StartCoroutine(_guideUITable.LoadEffectFromPool(
                        ThemeMgr.Instance.GetPathByName("effect5"), 3f, posTran));
                }

                PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi5"), posTran);
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg5"));
            }
        }
        /// <summary>
        /// Match-mode counterpart of PlayFx_PlayCardNormalBomb2D. It drops loaded results when the
        /// prefab or pos is null, sends no background-color event, uses a 0.12 s themed blast
        /// delay, and in the no-lastSeat branch plays nothing at all when the theme is active.
        /// </summary>
        public void PlayFx_PlayCardNormalBomb2D_Match(int seatPosition, Transform pos, Transform lastSeat = null,MatchJDHeadPlayerInfo headPlayerInfo=null)
        {
            Transform effectTran;
            Vector3 endposition;
            if (lastSeat != null)
            {
                var outcard = lastSeat.Find("outCardList");
                var count = outcard.childCount;
                endposition = Vector3.zero;
                for (var i = 0; i < count; i++)
                    endposition = endposition + outcard.GetChild(i).position;
                // Same averaging as the non-match version: the mean world position of the previous
                // seat's played cards.
                endposition = endposition / count;

                effectTran = lastSeat.Find("outCardEff/heiEff");
                if (effectTran == null)
                {
                    effectTran = lastSeat.Find("outCardEff");
                }
                string load_path="ZhadanEff/BombFlyOff.prefab";
                if (ThemeMgr.Instance.IsThemeTypeRes())
                {
                    load_path=ThemeMgr.Instance.GetPathByName("bombBlast");
                }

                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(load_path, (
                        GameObject prefab) =>
                    {
                        // Checked inside the callback because pos can be destroyed while the load
                        // is pending.
                        if (prefab == null || pos == null)
                        {
                            return;
                        }

                        var item = Instantiate(prefab, pos);
                        item.SetActiveEx(true);
                        if (ThemeMgr.Instance.IsThemeTypeRes())
                        {
                            Animator animator=item.GetComponent<Animator>();
                            animator.Play("BombFlyOff",0,0);
                        }
                        var destroyScript = item.AddComponent<DestroyByTime>();
                        destroyScript.destroyTime = 11f / 30f; //0.366f;
                        destroyScript.isDestroyTween = true;
                        var itemTransform = item.transform;
                        if (headPlayerInfo != null)
                        {
                            itemTransform.position = headPlayerInfo.transform.position+new Vector3(0f,-1,0f);
                        }
                        var sequence = DOTween.Sequence();
                        sequence.Append(itemTransform.DOMove(endposition, 11f / 30f));
                        sequence.AppendInterval(0.1f);
                        sequence.AppendCallback(() =>
                        {
                            // Destroy is deferred until frame end, so indexing by position stays
                            // valid through the loop.
                            var destroyCount = outcard.childCount;
                            for (var i = 0; i < destroyCount; i++)
                                Destroy(outcard.GetChild(i).gameObject);

                            // One blackout effect per card counted before destruction;
                            // Random.Range(1, 3) yields 1 or 2.
                            for (var i = 0; i < count; i++)
                            {
                                var bao = "DDZ_UI_HeiPai_TY/Hei" + UnityEngine.Random.Range(1, 3) + ".prefab";
                                PlayFx(bao, effectTran, 3f);
                            }
                        });
                    }
                );


                var path = ThemeMgr.Instance.GetPathByName("bombBlast");
                
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(
                    path,
                    (
                        GameObject prefab) =>
                    {
                        var delaytime = 0f;
                        if (ThemeMgr.Instance.IsThemeTypeRes())
                        {
                            delaytime = 3f / 25f; //动画是40帧=1.3f秒，5帧开始出现效果0.12f秒延迟
                        }
                        var sequence = DOTween.Sequence();
                        sequence.AppendInterval(delaytime);
                        sequence.AppendCallback(() =>
                        {
                            // Rechecked after the delay, since pos may have been destroyed during
                            // the interval.
                            if (prefab == null || pos == null)
                            {
                                return;
                            }

                            var item = Instantiate(prefab, pos);
                            if (ThemeMgr.Instance.IsThemeTypeRes())
                            {
                                Animator animator=item.GetComponent<Animator>();
                                animator.Play("BombBlast",0,0);
                            }
                            item.transform.position = endposition;
                            item.SetActiveEx(true);
                            var destroyScript = item.AddComponent<DestroyByTime>();
                            destroyScript.destroyTime = 1.2f; //延迟时长==动画持续时间 1.2s
                        })
                        ;
                    }
                );
            }
            else
            {
                 // Themed match tables show no directional fly-off here; only the shake and the
                 // delayed show-end event follow.
                 if (!ThemeMgr.Instance.IsThemeTypeRes())
                 {
                    if (GameCommon.IsMySeatPosition(seatPosition))
                    {
                        //我
                        PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos);
                        PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                    }
                    else if (GameCommon.IsLeftSeatPosition(seatPosition))
                    {
                        //左边
                        PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos);
                        PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                    }
                    else if (GameCommon.IsRightSeatPosition(seatPosition))
                    {
                        //右边
                        PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos);
                        PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                    }
                 }

                 

                // Sends BombShowEndEvent after 1.2 s if the bullet reward flag is set at that
                // moment.
                StartCoroutine(GetBombShowEnd(1.2f));
            }
            ShakeForCardBomb();

        }

        /// <summary>
        /// Shakes only the first active window in this fixed order, by swapping its Animation clip
        /// to "Shake" and playing it; if none of the listed windows is active, nothing happens.
        /// </summary>
        private void ShakeForCardBomb()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>())
            {
                var uiWindow = DDZUIMgr.Instance.GetWindowView<UITableWuWangZha>();
                if (uiWindow != null)
                {
                    // Play() with no argument plays the default clip, so the clip has to be
                    // assigned first.
                    uiWindow.GetComponent<Animation>().clip = uiWindow.GetComponent<Animation>().GetClip("Shake");
                    uiWindow.GetComponent<Animation>().Play();
                }
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UIFriendTableJD>())
            {
                var uiWindow = DDZUIMgr.Instance.GetWindowView<UIFriendTableJD>();
                if (uiWindow != null)
                {
                    uiWindow.GetComponent<Animation>().clip = uiWindow.GetComponent<Animation>().GetClip("Shake");
                    uiWindow.GetComponent<Animation>().Play();
                }
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableErdou>())
            {
                var uiWindow = DDZUIMgr.Instance.GetWindowView<UITableErdou>();
                if (uiWindow != null)
                {
                    uiWindow.GetComponent<Animation>().clip = uiWindow.GetComponent<Animation>().GetClip("Shake");
                    uiWindow.GetComponent<Animation>().Play();
                }
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableNormal4>())
            {
                var uiWindow = DDZUIMgr.Instance.GetWindowView<UITableNormal4>();
                if (uiWindow != null)
                {
                    uiWindow.GetComponent<Animation>().clip = uiWindow.GetComponent<Animation>().GetClip("Shake");
                    uiWindow.GetComponent<Animation>().Play();
                }
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
            {
                var uiWindow = DDZUIMgr.Instance.GetWindowView<UITableMatchJD>();
                if (uiWindow != null)
                {
                    uiWindow.GetComponent<Animation>().clip = uiWindow.GetComponent<Animation>().GetClip("Shake");
                    uiWindow.GetComponent<Animation>().Play();
                }
            }
        }

        /// <summary>
        /// Simple rocket: take-off and blast prefabs both live 3 s, then the rocket shake, then the
        /// show-end check after 1.5 s.
        /// </summary>
        public void PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos)
        {
            PlayFx("RocketEff/RocketEffectTakeOff.prefab", pathPos, 3f);
            PlayFx("RocketEff/RocketEffectBlast.prefab", bombPos, 3f);
            ShakeForCardRocket();
            StartCoroutine(GetBombShowEnd(1.5f));
        }

        /// <summary>
        /// Themed builds are handed to the _theme variant. Otherwise voiceWangzha2 plays for
        /// everyone. The player's own rocket shows a take-off nudged 100 units right, and the blast
        /// follows 0.4 s later. Other players' rockets blast at once and use the WangZha shake
        /// instead.
        /// </summary>
        public void New_PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos, bool isMyself = false)
        {
            if (ThemeMgr.Instance.IsThemeTypeRes())
            {
                New_PlayFx_PlayCardRocket2D_theme(pathPos, bombPos, isMyself);
                return;
            }
            SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceWangzha2"));
            if (isMyself)
            {
                EventCenter.Instance.SendEvent(EventDefine.OnSystemBackgroudColorEvent, 1);
                // The offset is applied only when the spawned effect has a RectTransform; see
                // PlayFx.
                PlayFx(ThemeMgr.Instance.GetPathByName("rocketTakeOff"), pathPos, 3f,
                    false, new Vector3(100, 0, 0));
                var sequence = DOTween.Sequence();
                sequence.AppendInterval(0.4f);
                sequence.AppendCallback(delegate
                {
                    PlayFx(ThemeMgr.Instance.GetPathByName("rocketBlast"), bombPos, 3f);
                });
                // Background stays changed for 0.4 + 1.9 = 2.3 s in total on the own-rocket path.
                sequence.AppendInterval(1.9f);
                sequence.AppendCallback(() =>
                    {
                        EventCenter.Instance.SendEvent(EventDefine.OnSystemBackgroudColorEvent, -1);
                    }
                );

                ShakeForCardRocket();
            }
            else
            {
                EventCenter.Instance.SendEvent(EventDefine.OnSystemBackgroudColorEvent, 1);
                var sequence = DOTween.Sequence();
                // As the first step of the sequence, this callback runs when the sequence starts,
                // so the blast is immediate and the background returns 1.9 s later.
                sequence.AppendCallback(delegate
                {
                    PlayFx(ThemeMgr.Instance.GetPathByName("rocketBlast"), bombPos, 3f);
                });
                sequence.AppendInterval(1.9f);
                sequence.AppendCallback(() =>
                    {
                        EventCenter.Instance.SendEvent(EventDefine.OnSystemBackgroudColorEvent, -1);
                    }
                );
                ShakeForWangZha();
            }

            StartCoroutine(GetBombShowEnd(1.5f));
        }
        /// <summary>
        /// Themed rocket timing, same as the non-theme path except for voices: the player's own
        /// rocket plays voiceWangzha2 at take-off and voiceWangzha3 with the blast 0.4 s later,
        /// while others hear voiceWangzha3 right away.
        /// </summary>
        public void New_PlayFx_PlayCardRocket2D_theme(Transform pathPos, Transform bombPos, bool isMyself = false)
        {
            if (isMyself)
            {
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceWangzha2"));
                EventCenter.Instance.SendEvent(EventDefine.OnSystemBackgroudColorEvent, 1);
                PlayFx(ThemeMgr.Instance.GetPathByName("rocketTakeOff"), pathPos, 3f,
                    false, new Vector3(100, 0, 0));
                var sequence = DOTween.Sequence();
                sequence.AppendInterval(0.4f);
                sequence.AppendCallback(delegate
                {
                    SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceWangzha3"));
                    PlayFx(ThemeMgr.Instance.GetPathByName("rocketBlast"), bombPos, 3f);
                });
                sequence.AppendInterval(1.9f);
                sequence.AppendCallback(() =>
                    {
                        EventCenter.Instance.SendEvent(EventDefine.OnSystemBackgroudColorEvent, -1);
                    }
                );

                ShakeForCardRocket();
            }
            else
            {
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceWangzha3"));
                EventCenter.Instance.SendEvent(EventDefine.OnSystemBackgroudColorEvent, 1);
                var sequence = DOTween.Sequence();
                sequence.AppendCallback(delegate
                {
                    PlayFx(ThemeMgr.Instance.GetPathByName("rocketBlast"), bombPos, 3f);
                });
                sequence.AppendInterval(1.9f);
                sequence.AppendCallback(() =>
                    {
                        EventCenter.Instance.SendEvent(EventDefine.OnSystemBackgroudColorEvent, -1);
                    }
                );
                ShakeForWangZha();
            }

            StartCoroutine(GetBombShowEnd(1.5f));
        }

        /// <summary>
        /// Applies only while UITableWuWangZha is active; it plays that window's
        /// "DDZ_Rocket_zhendong" clip.
        /// </summary>
        private void ShakeForWangZha()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>())
            {
                var uiWindow = DDZUIMgr.Instance.GetWindowView<UITableWuWangZha>();
                if (uiWindow != null)
                {
                    uiWindow.GetComponent<Animation>().clip =
                        uiWindow.GetComponent<Animation>().GetClip("DDZ_Rocket_zhendong");
                    uiWindow.GetComponent<Animation>().Play();
                }
            }
        }

        /// <summary>
        /// Same as ShakeForWangZha but with the "ShakeForRocket" clip; other table windows are not
        /// shaken.
        /// </summary>
        private void ShakeForCardRocket()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>())
            {
                var uiWindow = DDZUIMgr.Instance.GetWindowView<UITableWuWangZha>();
                if (uiWindow != null)
                {
                    uiWindow.GetComponent<Animation>().clip =
                        uiWindow.GetComponent<Animation>().GetClip("ShakeForRocket");
                    uiWindow.GetComponent<Animation>().Play();
                }
            }
        }

        /// <summary>
        /// Rocket variant of the special bomb: 4, 6 and 8 map to effect3w/voiceBg2,
        /// effect4w/voiceBg3 and effect5w/voiceBg4. It plays no title effect, and other values do
        /// nothing.
        /// </summary>
        public void PlayCardSpecialRocket(Transform posTran, int bombType)
        {
            if (bombType == 4)
            {
                if (_uiTable != null)
                {
                    StartCoroutine(
                        _uiTable.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect3w"), 3f,
                            posTran));
                }
                else if (_guideUITable != null)
                {
                    StartCoroutine(
                        _guideUITable.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect3w"), 3f,
                            posTran));
                }

                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg2"));
            }
            else if (bombType == 6)
            {
                if (_uiTable != null)
                {
                    StartCoroutine(
                        _uiTable.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect4w"), 3f,
                            posTran));
                }
                else if (_guideUITable != null)
                {
                    StartCoroutine(
                        _guideUITable.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect4w"), 3f,
                            posTran));
                }

                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg3"));
            }
            else if (bombType == 8)
            {
                if (_uiTable != null)
                {
                    StartCoroutine(
                        _uiTable.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect5w"), 3f,
                            posTran));
                }
                else if (_guideUITable != null)
                {
                    StartCoroutine(
                        _guideUITable.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect5w"), 3f,
                            posTran));
                }

                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg4"));
            }
        }


        /// <summary>
        /// Shared spawner. It returns at once for an empty path or a null parent, then loads,
        /// instantiates under tran, activates, and sets a DestroyByTime lifetime. Offset shifts
        /// localPosition only for RectTransform items. isfanzhuan mirrors on X by replacing the
        /// whole scale with (-1, 1, 1).
        /// </summary>
        public void PlayFx(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false, Vector3 offset = default(Vector3))
        {
            if (string.IsNullOrEmpty(path) || tran == null)
            {
                return;
            }

            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path,
                (GameObject go) =>
                {
                    var item = Instantiate(go, tran).transform;
                    item.gameObject.SetActive(true);
                    item.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                    var rectTransf = item.GetComponent<RectTransform>();
                    if (rectTransf)
                    {
                        rectTransf.localPosition += offset;
                    }
                    if (isfanzhuan == true)
                    {
                        item.localScale = new Vector3(-1, 1, 1);
                    }
                });
        }


        /// <summary>
        /// The flag is read after the wait, so it reflects its state when the effect ends, not when
        /// it was started.
        /// </summary>
        private IEnumerator GetBombShowEnd(float effEndTime)
        {
            yield return new WaitForSeconds(effEndTime);
            if(Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff){
                EventCenter.Instance.SendEvent(BoomFlyEventDefine.BombShowEndEvent);
            }
        }

        /// <summary>
        /// Like PlayFx but without offset. It checks the loaded object and parent inside the load
        /// callback, so a parent destroyed during loading is tolerated, and it passes true as
        /// LoadEff's extra argument.
        /// </summary>
        public void PlayFx_HML(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path,
                (GameObject go) =>
                {
                    if (go == null || tran == null)
                    {
                        return;
                    }

                    var item = Instantiate(go, tran).transform;
                    item.gameObject.SetActiveEx(true);
                    item.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                    if (isfanzhuan == true)
                    {
                        item.localScale = new Vector3(-1, 1, 1);
                    }
                }
                ,true);
        }

        /// <summary>
        ///     设置金币UI坐标
        /// </summary>
        /// <param name="seatPosition">玩家位置</param>
        /// <param name="parent">面板下坐标父节点</param>
        public void SetDicFlyParent(int seatPosition, Transform parent)
        {
            // Indexer assignment, so setting the same seat again replaces the earlier parent.
            _dicFlyParent[seatPosition] = parent;
        }

        public void SetDicFlyDest(int seatPosition, Transform parent)
        {
            // Also overwrites any earlier destination for the same seat.
            _dicFlyDest[seatPosition] = parent;
        }

      
        /// <summary>
        /// Loads the coin-fly prefab once, keeps a single inactive copy under BottomParent/Fxcoin,
        /// and attaches a TableGoldFly initialised through InitUi; the _fxFlyPrefab check skips
        /// reloading once a copy exists.
        /// </summary>
        private void InitResultGoldFly()
        {

            // The check runs before the asynchronous load finishes, so a second call in the
            // meantime would start another load.
            if (null == _fxFlyPrefab)
            {
                Transform flyParent = transform.Find("BottomParent/Fxcoin");
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject), (pref) =>
                {
                    if (pref != null && flyParent != null)
                    {
                        //      ResultGoldFly + 预设 必在ResourceMgr中添加 否则 回收的特效 可无限向ResourceMgr的dic中添加  导致 特效一直存在  也不能销毁
                        Transform temp = GameObject.Instantiate(pref as GameObject).transform;
                        temp.SetParent(flyParent);
                        temp.gameObject.SetActiveEx(false);
                        _fxFlyPrefab = temp;
                        _fxFlyPrefab.gameObject.AddComponent<TableGoldFly>().InitUi();
                    }
                },true);
            }
        }

        /// <summary>
        ///     结算的时候播放金币飞入动画
        /// </summary>
        public void PlayFxGoldFly(Dictionary<int, bool> dicWin, Dictionary<int, long> dicChangeChip)
        {
            // 玩家在Table上左、中、右的坐标
            if (_dicFlyParent.ContainsKey(1001)&& _dicFlyDest.ContainsKey(1001))
            {
                // Snaps each of seats 1001 to 1003 onto its destination before the flights start;
                // seats missing from either map keep their current position.
                _dicFlyParent[1001].position = _dicFlyDest[1001].position;
            }
            if (_dicFlyParent.ContainsKey(1002)&& _dicFlyDest.ContainsKey(1002))
            {
                _dicFlyParent[1002].position = _dicFlyDest[1002].position;
            }
            if (_dicFlyParent.ContainsKey(1003)&& _dicFlyDest.ContainsKey(1003))
            {
                _dicFlyParent[1003].position = _dicFlyDest[1003].position;
            }
            // Splits seats into winners and losers by the dicWin flag.
            var listLost = new List<int>();
            var listWin = new List<int>();
            foreach (var seatPosition in dicWin.Keys)
            {
                if (dicWin[seatPosition])
                {
                    listWin.Add(seatPosition);
                }
                else
                {
                    listLost.Add(seatPosition);
                }
            }

            // Every loser flies coins to every winner, each flight using the loser's own chip
            // change. For example, with 1001 losing and 1002 and 1003 winning, two flights leave
            // 1001, both with dicChangeChip[1001]. Each loser seat must be a key in dicChangeChip,
            // or the lookup throws KeyNotFoundException.
            for (var i = 0; i < listLost.Count; i++)
            {
                var fromSeatPostion = listLost[i];
                for (int j = 0; j < listWin.Count; j++)
                {
                    var toSeatPostion = listWin[j];
                    var changeChip = dicChangeChip[fromSeatPostion];
                    EachPlayerGoldFly(fromSeatPostion, toSeatPostion, changeChip);
                    Debug.LogWarning("fromSeatPosition---------->>" + fromSeatPostion + "---------->>toSeatPosition" +
                                     toSeatPostion);
                }
            }
            SoundMgr.Instance.PlayVoice("win_coin");
            // Winner highlights start 1.6 s later, after the coins have had time to arrive.
            StartCoroutine(CoPlayFx_GoldSwipeLight(listWin));//播光
        }

        /// <summary>
        ///     从输家向赢家播放金币飞入
        /// </summary>
        private void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip)
        {
            // A loser with no registered parent is skipped; a winner without one gets a null
            // destination.
            if (!_dicFlyParent.ContainsKey(fromSeatPosition))
                return;
            var from = _dicFlyParent[fromSeatPosition];

            Transform to = null;
            if (_dicFlyParent.ContainsKey(toSeatPosition))
            {
                to = _dicFlyParent[toSeatPosition];
            }

            // Passes _fxFlyPrefab as it stands, null if the load in InitResultGoldFly has not
            // finished, together with the table config's winCoinLimit.
            MonoSingleton<TableManager>.Instance.TableGoldFly(_fxFlyPrefab, from, to, changeChip,
                 MonoSingleton<WuWangZhaManager>.Instance.tableInfo.config.winCoinLimit);
        }

        /// <summary>
        /// 播放光的效果
        /// </summary>
        IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin)
        {
            // Delay before the highlight, matching the coin flight so the light plays on arrival.
            float lastTime = 1.6f;
            yield return new WaitForSeconds(lastTime);
            // Winners without a registered fly parent get no highlight.
            for (int i = 0; i < listWin.Count; i++)
            {
                int seatPosition = listWin[i];
                if (_dicFlyParent.ContainsKey(seatPosition))
                {
                    Transform pos = _dicFlyParent[seatPosition];
                    PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1.0f, pos.position);
                }
            }
        }

        /// <summary>
        /// The created effect is reparented to the scene UI layer. Its world position is set after
        /// LocalNormalize, so whatever that call does to the local transform, the effect ends up at
        /// pos.
        /// </summary>
        private FxLoader PlayUiFx(string fxName, float duration, Vector3 pos)
        {
            return MonoSingleton<FxMgr>.Instance.CreateFx(fxName, duration, true, (FxLoader fxLoader, object o) =>
            {
                Transform root = fxLoader.transRoot;
                root.SetParent(DDZUIMgr.Instance.layers[UILayers.SceneLayer.Name].transform);
                root.LocalNormalize();
                root.position = pos;
            });
        }

    }
}
