/*
 * Plays the card-table effects: normal and special bomb effects, rocket effects, the coin flights
 * at settlement and the effect for cards counted by GetCardsLongCount. Awake publishes the
 * component through the static Instance and starts the asynchronous load of the coin-flight
 * template, so callers reach every method through Instance. Most effects are loaded through
 * ResourceMgr.LoadEff, instantiated under a caller-supplied Transform and given a DestroyByTime
 * lifetime. DOTween sequences time the later steps and bracket the show with UI_CHENGHAO_ADD_BLOOM
 * events, sending 1 first and -1 after a delay. The bomb methods come in two sets: the plain ones
 * work through _uiTableLWD and the _Match ones through _uiTableMatchJD. Coin flights only reach
 * seats whose transforms were registered first through SetDicFlyParent and SetDicFlyDest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    /// <summary>
    /// Scene component whose per-seat transforms and hidden coin-flight instance are shared by all
    /// its effect methods through the static Instance.
    /// </summary>
    public class LWDTableFxCtrl : MonoBehaviour
    {
        /// <summary>
        /// Assigned only in Awake, so the most recently awakened component is the one returned, and
        /// nothing in this class resets it.
        /// </summary>
        public static LWDTableFxCtrl Instance;


        /// <summary>
        /// Table view that the non-match bomb paths use for PlayAnimatorTheme, LoadEffectFromPool
        /// and the comboBombAdvancedEffect flag, so it must be assigned before those paths run.
        /// </summary>
        public DDZ.UI.UITableLongWangDou _uiTableLWD;
        /// <summary>
        /// Counterpart of _uiTableLWD, used only by the _Match bomb methods.
        /// </summary>
        public DDZ.UI.UITableMatchJD _uiTableMatchJD;

        /// <summary>
        /// Maps a seat position to the transform that coins fly from or to and where the winner
        /// light plays. SetDicFlyParent fills it, and PlayFxGoldFly moves the entries for 1001 to
        /// 1003 onto their destinations.
        /// </summary>
        readonly Dictionary<int, Transform> _dicFlyParent = new Dictionary<int, Transform>();
        /// <summary>
        /// Maps a seat position to the transform whose world position PlayFxGoldFly copies onto the
        /// matching _dicFlyParent entry.
        /// </summary>
        readonly Dictionary<int, Transform> _dicFlyDest = new Dictionary<int, Transform>();
        Vector3 GOLD_FLY_SCALE = new Vector3(0.4f, 0.4f, 0.4f);
        /// <summary>
        /// Inactive instance that InitResultGoldFly creates once its load finishes. It stays null
        /// until then, and EachPlayerGoldFly hands it to TableGoldFly as the flight template.
        /// </summary>
        Transform _fxFlyPrefab;
        /// <summary>
        /// Asset path that InitResultGoldFly loads once.
        /// </summary>
        const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab";

        const float EXPLODE_DURATION = 0.3f;
        const float FLY_DURATION = 0.8f;
        const float RANDOM_RANGE = 80f;

        #region 生命周期方法

        /// <summary>
        /// Sets Instance before starting the asynchronous load, so Instance is usable while
        /// _fxFlyPrefab is still null.
        /// </summary>
        void Awake()
        {
            Instance = this;
            InitResultGoldFly();
        }

        /// <summary>
        /// 播放2D普通炸弹特效
        /// </summary>
        /// <param name="seatPosition"></param>
        /// <param name="pos"></param>
        ///  <param name="bombType"> 炸弹类型</param>
        /// <param name="lastSeat"> 上个玩家</param>
        /// <param name="headPlayerInfo"></param>
        public void PlayFx_PlayCardBomb2D(int seatPosition,Transform pos, int bombType = 0, Transform lastSeat = null,LWDHeadPlayerInfo headPlayerInfo = null)
        {
            Debug.Log("<color=#3E3D9A>PlayFx_PlayBomb2D bombTyp:</color>" + bombType);

            // The default 0 and every value in TableManager.BOMB_NORMAL take the normal bomb path
            // and the generic "bomb" voice. Any other value goes to PlayFx_PlaySpecialBomb, which
            // reacts only to 4, 9, 15 and 18, so other values play nothing.
            if (TableManager.BOMB_NORMAL.Contains(bombType) || bombType == 0)
            {
                PlayFx_PlayCardNormalBomb2D(seatPosition,pos, lastSeat, headPlayerInfo);
                SoundMgr.Instance.PlayVoice("bomb");
            }
            else
            {
                PlayFx_PlaySpecialBomb(pos, bombType);
            }
        }

        /// <summary>
        /// 普通炸弹
        /// </summary>
        public void PlayFx_PlayCardNormalBomb2D(int seatPosition,Transform pos, Transform lastSeat = null, LWDHeadPlayerInfo headPlayerInfo = null)
        {
            // With lastSeat, a piece flies from the bomber's head to the centre of the previous
            // player's played cards, replaces those cards with blackening effects and blasts at
            // the centre. Without lastSeat, a seat-dependent fly-off plays at pos.
            if (lastSeat != null)
            {
                Transform outcard= lastSeat.Find("outCardList");
                // count1 is a float, so the division below gives the average position. For
                // example, cards at x = 0, 2 and 4 sum to 6, and dividing by 3 gives a centre at x
                // = 2.
                float count1 = outcard.childCount;
                Vector3 endposition=Vector3.zero;
                for (int i = 0; i < count1; i++)
                {
                    endposition = endposition + outcard.GetChild(i).position;
                }
                endposition = endposition/count1;
                // The blackening effects are parented to the nested outCardEff/heiEff child when
                // it exists, otherwise to outCardEff itself.
                Transform effectTran = lastSeat.Find("outCardEff/heiEff");
                if (effectTran == null)
                {
                    effectTran = lastSeat.Find("outCardEff");
                }
                
                // With themed resources the flying piece also uses the theme's bombBlast asset and
                // the "BombFlyOff" animator state. Otherwise it uses the fixed fly-off prefab.
                string fxName = ThemeMgr.Instance.IsThemeTypeRes() ? ThemeMgr.Instance.GetPathByName("bombBlast") : "ZhadanEff/BombFlyOff.prefab";
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(fxName, (GameObject prefab) =>
                {
                    GameObject bombFlyOffGo = GameObject.Instantiate(prefab, pos);
                    Transform bombFlyOffTran = bombFlyOffGo.transform;
                    // The matching -1 is sent by the last callback of the sequence below, about
                    // 3.47 s later: 0.367 s of movement, plus 0.1 s, plus 3 s.
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);

                    bombFlyOffGo.SetActive(true);
                    if (ThemeMgr.Instance.IsThemeTypeRes())
                    {
                        Animator animator = bombFlyOffGo.GetComponent<Animator>();
                        animator.Play("BombFlyOff", 0, 0);
                    }
                

                    // The lifetime of 0.55 / 1.5 ≈ 0.367 s equals the DOMove duration, so the
                    // piece's lifetime ends as its flight does; isDestroyTween is also set.
                    DestroyByTime dt = bombFlyOffGo.AddComponent<DestroyByTime>();
                    dt.destroyTime = 0.55f/1.5f;
                    dt.isDestroyTween = true;

                    // Moves the piece to one world unit below the bomber's head before the tween
                    // starts, so the flight begins there instead of at pos.
                    bombFlyOffTran.position = headPlayerInfo.transform.position + new Vector3(0, -1, 0);
                    Sequence sequence = DOTween.Sequence();
                    sequence.Append(bombFlyOffTran.DOMove(endposition, 0.55f/1.5f, false));
                    sequence.AppendInterval(0.1f);
                    // Runs 0.1 s after arrival. It removes all played-card children, then spawns
                    // one blackening effect per card counted earlier. Because Random.Range(int,
                    // int) excludes its upper bound, each effect picks Hei1 or Hei2.
                    sequence.AppendCallback(() =>
                    {
                        // The loop bound i captures childCount once. Destroy only takes effect at
                        // the end of the frame, so GetChild(j) still finds every child while the
                        // loop runs.
                        for (int i = outcard.childCount,j=0; j < i; j++)
                        {
                            Destroy(outcard.GetChild(j).gameObject);
                        }
                        for (int i = 0; i < count1; i++)
                        {
                            string fxName0 = string.Format("{0}{1}.prefab", "DDZ_UI_HeiPai_TY/Hei", UnityEngine.Random.Range(1, 3));
                            PlayFx(fxName0, effectTran);
                        }
                    });
                    sequence.AppendInterval(3).AppendCallback( () =>
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                    });
                });
                // Separate load for the blast at the card centre. With themed resources it is
                // delayed 0.18 s and plays the "BombBlast" state; otherwise it appears as soon as
                // the asset arrives. It lives 1.2 s.
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(ThemeMgr.Instance.GetPathByName("bombBlast"), (GameObject prefab) =>
                {
                    float showTime = 0;
                    if (ThemeMgr.Instance.IsThemeTypeRes()) showTime = 0.18f;
                    Sequence sequence = DOTween.Sequence();
                    sequence.AppendInterval(showTime);
                    sequence.AppendCallback(() =>
                    {
                        GameObject bombBlastGo = GameObject.Instantiate(prefab, pos);
                        if (ThemeMgr.Instance.IsThemeTypeRes())
                        {
                            Animator animator = bombBlastGo.GetComponent<Animator>();
                            animator.Play("BombBlast", 0, 0);
                        }
                        // The blast is parented to pos, then placed in world space at the averaged
                        // card position.
                        bombBlastGo.transform.position = endposition;
                        bombBlastGo.SetActive(true);
                        DestroyByTime dt1 = bombBlastGo.AddComponent<DestroyByTime>();
                        dt1.destroyTime = 1.2f;
                    });

                });
                

            }
            else
            {
                // Themed path: the animator state defaults to the _B suffix and switches to _L or
                // _R for left and right seats, then plays through _uiTableLWD with a 0.5 s bloom
                // pulse. Non-themed path: a seat-specific fly-off prefab plus the blast, both
                // under pos. A seat that matches none of the three checks gets no effect.
                if (ThemeMgr.Instance.IsThemeTypeRes())
                {
                    string animationNameFlyOff = "BombFlyOff_B";
                    if (GameCommon.IsLeftSeatPosition(seatPosition))
                    {
                        animationNameFlyOff = "BombFlyOff_L";
                    }else if (GameCommon.IsRightSeatPosition(seatPosition))
                    {
                        animationNameFlyOff = "BombFlyOff_R";
                    }
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                    _uiTableLWD.PlayAnimatorTheme(ThemeMgr.Instance.GetPathByName("bombBlast"), animationNameFlyOff, pos);
                    
                    Sequence sequence = DOTween.Sequence();
                    sequence.AppendInterval(0.5f);
                    sequence.AppendCallback( () =>
                    {
                        EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                    });
                }else if (GameCommon.IsMySeatPosition(seatPosition))
                {
                    PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos);
                    PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                }else if (GameCommon.IsLeftSeatPosition(seatPosition))
                {
                    PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos);
                    PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                }else if (GameCommon.IsRightSeatPosition(seatPosition))
                {
                    PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos);
                    PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                }
                // After 1.2 s, GetBombShowEnd may send the reward event.
                StartCoroutine(GetBombShowEnd(1.2f));
            }
            // The screen shake runs for both the lastSeat and the seat-only branch.
            ShakeForCardBomb();
        }

        /// <summary>
        /// 特殊炸弹
        /// </summary>
        /// <param name="posTran"></param>
        /// <param name="bombType"></param>
        public void PlayFx_PlaySpecialBomb(Transform posTran, int bombType)
        {
            // Each of the four values selects one numbered asset set, 2 to 5. With
            // comboBombAdvancedEffect on, the effectNew* pool effect plays with a fixed voice.
            // With it off, the effect* pool effect plays with the effectZiTi* overlay. The
            // voiceBg* sound plays in both cases, and every pool effect gets 3 as its second
            // argument.
            if (bombType == 4)
            {
                if (_uiTableLWD.comboBombAdvancedEffect)
                {
                    StartCoroutine(_uiTableLWD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effectNew2"), 3, posTran));
                    SoundMgr.Instance.PlayVoice("ddz_combobomb_effect_erlianzha", null);
                }
                else
                {
                    StartCoroutine(_uiTableLWD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect2"), 3, posTran));
                    PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi2"), posTran);
                }
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg2"));
            }
            else if (bombType == 9)
            {
                if (_uiTableLWD.comboBombAdvancedEffect)
                {
                    StartCoroutine(_uiTableLWD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effectNew3"), 3, posTran));
                    SoundMgr.Instance.PlayVoice("ddz_combobomb_effect_sanlianzha", null);
                }
                else
                {
                    StartCoroutine(_uiTableLWD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect3"), 3, posTran));
                    PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi3"), posTran);
                }
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg3"));
            }
            else if (bombType == 15)
            {
                if (_uiTableLWD.comboBombAdvancedEffect)
                {
                    StartCoroutine(_uiTableLWD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effectNew4"), 3, posTran));
                    SoundMgr.Instance.PlayVoice("ddz_combobomb_effect_silianzha", null);
                }
                else
                {
                    StartCoroutine(_uiTableLWD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect4"), 3, posTran));
                    PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi4"), posTran);
                }
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg4"));
            }
            else if (bombType == 18)
            {
                if (_uiTableLWD.comboBombAdvancedEffect)
                {
                    StartCoroutine(_uiTableLWD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effectNew5"), 3, posTran));
                    SoundMgr.Instance.PlayVoice("ddz_combobomb_effect_wulianzha", null);
                }
                else
                {
                    StartCoroutine(_uiTableLWD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect5"), 3, posTran));
                    PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi5"), posTran);
                }
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg5"));
            }
        }

        //比赛场2D炸弹特效
        public void PlayFx_PlayCardBomb2D_Match(int seatPosition, Transform pos, int bombType = 0,Transform lastSeat = null , DDZ.UI.MatchJDHeadPlayerInfo headPlayerInfo = null)
        {
            Debug.Log("<color=#3E3D9A>PlayFx_PlayBomb2D bombTyp:</color>" + bombType);
            // Same split as PlayFx_PlayCardBomb2D, but routed to the _Match methods, which work
            // through _uiTableMatchJD.
            if (TableManager.BOMB_NORMAL.Contains(bombType) || bombType == 0)
            {
                PlayFx_PlayCardNormalBomb2D_Match(seatPosition,pos,lastSeat,headPlayerInfo);
                SoundMgr.Instance.PlayVoice("bomb");
            }
            else
            {
                PlayFx_PlaySpecialBomb_Match(pos, bombType);
            }
        }
        
        public void PlayFx_PlayCardNormalBomb2D_Match(int seatPosition, Transform pos,Transform lastSeat = null,DDZ.UI.MatchJDHeadPlayerInfo headPlayerInfo = null)
        {
            // Compared with PlayFx_PlayCardNormalBomb2D, this version checks prefab and pos inside
            // the callbacks and accepts a null headPlayerInfo. It uses SetActiveEx, delays the
            // themed blast by 0.12 s instead of 0.18 s and sends no bloom events.
            if(lastSeat!=null)
            {
                Transform outcard= lastSeat.Find("outCardList");
                // The float count makes the centre an average. For example, two cards at x = 1 and
                // x = 3 give a centre at x = 2.
                float count1 = outcard.childCount;
                Vector3 endposition=Vector3.zero;
                for (int i = 0; i < count1; i++)
                {
                    endposition = endposition + outcard.GetChild(i).position;
                }
                endposition = endposition/count1;
                Transform effectTran = lastSeat.Find("outCardEff/heiEff");
                if (effectTran == null)
                {
                    effectTran = lastSeat.Find("outCardEff");
                }
                
                string fxName = ThemeMgr.Instance.IsThemeTypeRes() ? ThemeMgr.Instance.GetPathByName("bombBlast") : "ZhadanEff/BombFlyOff.prefab";
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(fxName, (GameObject prefab) =>
                {
                    // pos may be destroyed while the asset loads. Unity's overloaded == makes a
                    // destroyed Transform compare equal to null, so the effect is skipped in that
                    // case.
                    if (prefab == null || pos == null)
                    {
                        return;
                    }
                    GameObject bombFlyOffGo = GameObject.Instantiate(prefab, pos);
                    Transform bombFlyOffTran = bombFlyOffGo.transform;
                    bombFlyOffGo.SetActiveEx(true);
                    if (ThemeMgr.Instance.IsThemeTypeRes())
                    {
                        Animator animator = bombFlyOffGo.GetComponent<Animator>();
                        animator.Play("BombFlyOff", 0, 0);
                    }
                

                    DestroyByTime dt = bombFlyOffGo.AddComponent<DestroyByTime>();
                    dt.destroyTime = 0.55f/1.5f;
                    dt.isDestroyTween = true;

                    // With no head info, the piece starts where Instantiate placed it under pos,
                    // which is the prefab's local offset from pos.
                    if (headPlayerInfo != null)
                    {
                        bombFlyOffTran.position = headPlayerInfo.transform.position + new Vector3(0, -1, 0);
                    }
                    Sequence sequence = DOTween.Sequence();
                    sequence.Append(bombFlyOffTran.DOMove(endposition, 0.55f/1.5f, false));
                    sequence.AppendInterval(0.1f);
                    // Clears the played cards and adds one Hei1 or Hei2 effect per counted card,
                    // as in the non-match version. No bloom event is sent at the end here.
                    sequence.AppendCallback(() =>
                    {
                        for (int i = outcard.childCount,j=0; j < i; j++)
                        {
                            Destroy(outcard.GetChild(j).gameObject);
                        }
                        for (int i = 0; i < count1; i++)
                        {
                            string fxName0 = string.Format("{0}{1}.prefab", "DDZ_UI_HeiPai_TY/Hei", UnityEngine.Random.Range(1, 3));
                            PlayFx(fxName0, effectTran);
                        }
                    });
                });
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(ThemeMgr.Instance.GetPathByName("bombBlast"), (GameObject prefab) =>
                {
                    float showTime = 0;
                    // The themed delay is 0.12 s here, compared with 0.18 s in the non-match
                    // version.
                    if (ThemeMgr.Instance.IsThemeTypeRes()) showTime = 0.12f;
                    Sequence sequence = DOTween.Sequence();
                    sequence.AppendInterval(showTime);
                    sequence.AppendCallback(() =>
                    {
                        // Checked again after the delay, because pos can be destroyed while the
                        // interval runs.
                        if (prefab == null || pos == null)
                        {
                            return;
                        }
                        
                        GameObject bombBlastGo = GameObject.Instantiate(prefab, pos);
                        if (ThemeMgr.Instance.IsThemeTypeRes())
                        {
                            Animator animator = bombBlastGo.GetComponent<Animator>();
                            animator.Play("BombBlast", 0, 0);
                        }
                        bombBlastGo.transform.position = endposition;
                        bombBlastGo.SetActiveEx(true);
                        DestroyByTime dt1 = bombBlastGo.AddComponent<DestroyByTime>();
                        dt1.destroyTime = 1.2f;
                    });

                });
                

            }
            else
            {
                // Same seat-to-state choice as the non-match path, played through _uiTableMatchJD
                // and without bloom events.
                if (ThemeMgr.Instance.IsThemeTypeRes())
                {
                    string animationNameFlyOff = "BombFlyOff_B";
                    if (GameCommon.IsLeftSeatPosition(seatPosition))
                    {
                        animationNameFlyOff = "BombFlyOff_L";
                    }else if (GameCommon.IsRightSeatPosition(seatPosition))
                    {
                        animationNameFlyOff = "BombFlyOff_R";
                    }
                    _uiTableMatchJD.PlayAnimatorTheme(ThemeMgr.Instance.GetPathByName("bombBlast"), animationNameFlyOff, pos);
                }else if (GameCommon.IsMySeatPosition(seatPosition))
                {
                    PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos);
                    PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                }else if (GameCommon.IsLeftSeatPosition(seatPosition))
                {
                    PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos);
                    PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                }else if (GameCommon.IsRightSeatPosition(seatPosition))
                {
                    PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos);
                    PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                }
                StartCoroutine(GetBombShowEnd(1.2f));
            }
            ShakeForCardBomb();
        }

        
        public void PlayFx_PlaySpecialBomb_Match(Transform posTran, int bombType)
        {
            // The match variant always uses the plain effect* pool effect with the effectZiTi*
            // overlay and the voiceBg* sound. It has no advanced-effect switch and no fixed
            // voices. Values other than the four listed play nothing.
            if (bombType == 4)
            {
                StartCoroutine(_uiTableMatchJD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect2"), 3, posTran));
                PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi2"), posTran);
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg2"));
            }
            else if (bombType == 9)
            {
                StartCoroutine(_uiTableMatchJD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect3"), 3, posTran));
                PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi3"), posTran);
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg3"));
            }
            else if (bombType == 15)
            {
                StartCoroutine(_uiTableMatchJD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect4"), 3, posTran));
                PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi4"), posTran);
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg4"));
            }
            else if (bombType == 18)
            {
                StartCoroutine(_uiTableMatchJD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect5"), 3, posTran));
                PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi5"), posTran);
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg5"));
            }
        }

        /// <summary>
        /// Only the first active window in this order shakes: UITableLongWangDou, UIFriendTableJD,
        /// UITableErdou, UITableNormal4, UITableMatchJD. The "Shake" clip is assigned as the
        /// default clip before Play so that Play uses it. Each window needs an Animation component
        /// holding that clip, and nothing shakes if none of the windows is active.
        /// </summary>
        private void ShakeForCardBomb()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>())
            {
                UITableLongWangDou window = DDZUIMgr.Instance.GetWindowView<UITableLongWangDou>();
                if (window != null)
                {
                    window.GetComponent<Animation>().clip = window.GetComponent<Animation>().GetClip("Shake");
                    window.GetComponent<Animation>().Play();
                }
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UIFriendTableJD>())
            {
                UIFriendTableJD window = DDZUIMgr.Instance.GetWindowView<UIFriendTableJD>();
                if (window != null)
                {
                    window.GetComponent<Animation>().clip = window.GetComponent<Animation>().GetClip("Shake");
                    window.GetComponent<Animation>().Play();
                }
            }

            else if (DDZUIMgr.Instance.GetWindowActive<UITableErdou>())
            {
                UITableErdou window = DDZUIMgr.Instance.GetWindowView<UITableErdou>();
                if (window != null)
                {
                    window.GetComponent<Animation>().clip = window.GetComponent<Animation>().GetClip("Shake");
                    window.GetComponent<Animation>().Play();
                }
            }

            else if (DDZUIMgr.Instance.GetWindowActive<UITableNormal4>())
            {
                UITableNormal4 window = DDZUIMgr.Instance.GetWindowView<UITableNormal4>();
                if (window != null)
                {
                    window.GetComponent<Animation>().clip = window.GetComponent<Animation>().GetClip("Shake");
                    window.GetComponent<Animation>().Play();
                }
            }
            
            else if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
            {
                UITableMatchJD window = DDZUIMgr.Instance.GetWindowView<UITableMatchJD>();
                if (window != null)
                {
                    window.GetComponent<Animation>().clip = window.GetComponent<Animation>().GetClip("Shake");
                    window.GetComponent<Animation>().Play();
                }
            }
        }

        #endregion
        #region mod3.1 播放火箭特效
        /// <summary>
        /// 播放2D火箭特效
        /// </summary>
        /// <param name="pathPos"></param>
        /// <param name="bombPos"></param>
        public void PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos)
        {
            // Take-off and blast are requested together, each with the default 3 s lifetime. This
            // path sends no theme-specific assets and no bloom events.
            PlayFx("RocketEff/RocketEffectTakeOff.prefab", pathPos);
            PlayFx("RocketEff/RocketEffectBlast.prefab", bombPos);
            ShakeForCardRocket();

            StartCoroutine(GetBombShowEnd(1.5f));
        }

        /// <summary>
        /// 2D火箭特效(2020/12/22后版本)
        /// </summary>
        /// <param name="pathPos">起飞点</param>
        /// <param name="bombPos">爆炸点</param>
        /// <param name="isMyself">自己的火箭</param>
        public void New_PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos, bool isMyself = false)
        {
            // With themed resources the whole effect is handled by the _theme variant, including
            // its voices.
            if (ThemeMgr.Instance.IsThemeTypeRes())
            {
                New_PlayFx_PlayCardRocket2D_theme(pathPos, bombPos, isMyself);
                return;
            }
            SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceWangzha2"));
            // Own rocket: the take-off effect plays with a 100-unit local x offset, the blast
            // follows 0.4 s later, bloom is released at 2.3 s and the rocket shake runs. Other
            // players' rockets: the blast plays immediately, bloom is released at 1.9 s and only
            // the ShakeForWangZha clip plays.
            if (isMyself)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                PlayFx(ThemeMgr.Instance.GetPathByName("rocketTakeOff"), pathPos, 3, false, new Vector3(100, 0, 0));
                Sequence sequence = DOTween.Sequence();
                sequence.AppendInterval(0.4f);
                sequence.AppendCallback(() =>
                {
                    PlayFx(ThemeMgr.Instance.GetPathByName("rocketBlast"), bombPos);
                });
                sequence.AppendInterval(1.9f).AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                });
                ShakeForCardRocket();
            }
            else
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                Sequence sequence = DOTween.Sequence();
                sequence.AppendCallback(() =>
                {
                    PlayFx(ThemeMgr.Instance.GetPathByName("rocketBlast"), bombPos);
                });
                sequence.AppendInterval(1.9f).AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                });
                ShakeForWangZha();
            }
            
            // The reward check runs 1.5 s later in both branches.
            StartCoroutine(GetBombShowEnd(1.5f));
        }

        /// <summary>
        /// 转盘皮肤
        /// </summary>
        /// <param name="pathPos"></param>
        /// <param name="bombPos"></param>
        /// <param name="isMyself"></param>
        public void New_PlayFx_PlayCardRocket2D_theme(Transform pathPos, Transform bombPos, bool isMyself = false)
        {
            // Same timing as New_PlayFx_PlayCardRocket2D, with different voices. Own rocket plays
            // voiceWangzha2 at the start and voiceWangzha3 with the blast; other players' rockets
            // play only voiceWangzha3.
            if (isMyself)
            {
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceWangzha2"));
                EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                PlayFx(ThemeMgr.Instance.GetPathByName("rocketTakeOff"), pathPos, 3, false, new Vector3(100, 0, 0));
                Sequence sequence = DOTween.Sequence();
                sequence.AppendInterval(0.4f);
                sequence.AppendCallback(() =>
                {
                    SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceWangzha3"));
                    PlayFx(ThemeMgr.Instance.GetPathByName("rocketBlast"), bombPos);
                });
                sequence.AppendInterval(1.9f).AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                });
                ShakeForCardRocket();
            }
            else
            {
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceWangzha3"));
                EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, 1);
                Sequence sequence = DOTween.Sequence();
                sequence.AppendCallback(() =>
                {
                    PlayFx(ThemeMgr.Instance.GetPathByName("rocketBlast"), bombPos);
                });
                sequence.AppendInterval(1.9f).AppendCallback(() =>
                {
                    EventCenter.Instance.SendEvent(UIEventType.UI_CHENGHAO_ADD_BLOOM, -1);
                });
                ShakeForWangZha();
            }
            StartCoroutine(GetBombShowEnd(1.5f));
        }


        /// <summary>
        /// Only UITableLongWangDou gets the "DDZ_Rocket_zhendong" clip. When another window is
        /// active, nothing shakes for another player's rocket.
        /// </summary>
        private void ShakeForWangZha()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>())
            {
                UITableLongWangDou window = DDZUIMgr.Instance.GetWindowView<UITableLongWangDou>();
                if (window != null)
                {
                    window.GetComponent<Animation>().clip = window.GetComponent<Animation>().GetClip("DDZ_Rocket_zhendong");
                    window.GetComponent<Animation>().Play();
                }
            }
        }

        /// <summary>
        /// Same window order and default-clip step as ShakeForCardBomb, using the "ShakeForRocket"
        /// clip.
        /// </summary>
        private void ShakeForCardRocket()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>())
            {
                UITableLongWangDou window = DDZUIMgr.Instance.GetWindowView<UITableLongWangDou>();
                if (window != null)
                {
                    window.GetComponent<Animation>().clip = window.GetComponent<Animation>().GetClip("ShakeForRocket");
                    window.GetComponent<Animation>().Play();
                }
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UIFriendTableJD>())
            {
                UIFriendTableJD window = DDZUIMgr.Instance.GetWindowView<UIFriendTableJD>();
                if (window != null)
                {
                    window.GetComponent<Animation>().clip = window.GetComponent<Animation>().GetClip("ShakeForRocket");
                    window.GetComponent<Animation>().Play();
                }
            }
            else if (DDZUIMgr.Instance.GetWindowActive<UITableErdou>())
            {
                UITableErdou window = DDZUIMgr.Instance.GetWindowView<UITableErdou>();
                if (window != null)
                {
                    window.GetComponent<Animation>().clip = window.GetComponent<Animation>().GetClip("ShakeForRocket");
                    window.GetComponent<Animation>().Play();
                }
            }

            else if (DDZUIMgr.Instance.GetWindowActive<UITableNormal4>())
            {
                UITableNormal4 window = DDZUIMgr.Instance.GetWindowView<UITableNormal4>();
                if (window != null)
                {
                    window.GetComponent<Animation>().clip = window.GetComponent<Animation>().GetClip("ShakeForRocket");
                    window.GetComponent<Animation>().Play();
                }
            }
            
            else if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
            {
                UITableMatchJD window = DDZUIMgr.Instance.GetWindowView<UITableMatchJD>();
                if (window != null)
                {
                    window.GetComponent<Animation>().clip = window.GetComponent<Animation>().GetClip("ShakeForRocket");
                    window.GetComponent<Animation>().Play();
                }
            }
        }
        #endregion

        #region 特效通用方法

        /// <summary>
        /// Returns without loading when path is empty or tran is null. Otherwise the asset is
        /// instantiated under tran, activated and given destroyTime as its DestroyByTime lifetime.
        /// </summary>
        public void PlayFx(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false, Vector3 offset = new Vector3())
        {
            if (string.IsNullOrEmpty(path) || tran == null)
            {
                return;
            }
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                Transform prefabInstantiate
                    = Instantiate<GameObject>(go, tran).transform;

                prefabInstantiate.gameObject.SetActive(true);
                prefabInstantiate.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;

                //@特效偏移
                RectTransform transform = prefabInstantiate.GetComponent<RectTransform>();
                // RectTransform converts to false when the component is missing, so instances with
                // a plain Transform ignore offset. Where present, offset is added to
                // localPosition, so (100, 0, 0) moves the effect 100 units along its parent's x
                // axis.
                if (transform)
                {
                    transform.localPosition += offset;
                }

                if (isfanzhuan)
                {
                    // Mirrors the effect horizontally by replacing the instance's whole local
                    // scale with (-1, 1, 1), so any other scale the prefab had is lost.
                    prefabInstantiate.localScale = new Vector3(-1, 1, 1);
                }
            });


        }


        /// <summary>
        /// The BFGetBulletMgr flag is read only after the wait, not when the coroutine starts. The
        /// coroutine runs on this component, so it stops if this GameObject is deactivated or
        /// destroyed during the wait.
        /// </summary>
        IEnumerator GetBombShowEnd(float effEndTime)
        {
            yield return new WaitForSeconds(effEndTime);
            if (BFGetBulletMgr.Instance.showBulletRewardGetEff)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW_BF_REWARDS);
            }
        }

        /// <summary>
        /// 黑马榜特殊需求播放特效
        /// </summary>
        /// <param name="path"></param>
        /// <param name="tran"></param>
        /// <param name="destroyTime"></param>
        /// <param name="isfanzhuan"></param>
        public void PlayFx_HML(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false)
        {
            // Unlike PlayFx, tran is checked only inside the load callback, which also skips a
            // null asset. It applies no offset, uses SetActiveEx and passes true as LoadEff's
            // extra argument.
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
            {
                if (go == null || tran == null)
                {
                    return;
                }
                Transform prefabInstantiate = UnityEngine.GameObject.Instantiate(go, tran).transform;

                prefabInstantiate.gameObject.SetActiveEx(true);
                prefabInstantiate.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                if (isfanzhuan)
                {
                    prefabInstantiate.localScale = new Vector3(-1, 1, 1);
                }
            }, true);


        }

        #endregion

        #region 结算金币飞舞特效
        /// <summary>
        /// A later call for the same seat replaces the earlier transform.
        /// </summary>
        public void SetDicFlyParent(int seatPosition, Transform parent)
        {
            _dicFlyParent[seatPosition] = parent;
        }
        /// <summary>
        /// A later call for the same seat replaces the earlier destination.
        /// </summary>
        public void SetDicFlyDest(int seatPosition, Transform parent)
        {
            _dicFlyDest[seatPosition] = parent;
        }
        void InitResultGoldFly()
        {
            
            // Loads only while _fxFlyPrefab is null. If BottomParent/Fxcoin is missing or the load
            // returns null, _fxFlyPrefab stays null and coin flights get a null template.
            if (null == _fxFlyPrefab)
            {
                Transform flyParent = transform.Find("BottomParent/Fxcoin");

                MonoSingleton<ResourceMgr>.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject), (UnityEngine.Object pref) =>
                {
                    if (pref != null && flyParent != null)
                    {
                        // The template is created without a parent and then reparented. SetParent
                        // keeps its world position by default, and the object stays inactive while
                        // TableGoldFly.InitUi runs.
                        Transform tran = Instantiate(pref as GameObject).transform;
                        tran.SetParent(flyParent);
                        tran.gameObject.SetActiveEx(false);
                        _fxFlyPrefab = tran;
                        _fxFlyPrefab.gameObject.AddComponent<TableGoldFly>().InitUi();
                    }

                }, true);
            }
        }

        /// <summary>
        /// For every losing seat, one flight starts to each winning seat, and each flight carries
        /// the loser's full chip change. For example, with A lost and B and C won, two flights run
        /// (A to B and A to C), both using dicChangeChip[A]. The coin sound and the winner light
        /// run even when no pair exists.
        /// </summary>
        public void PlayFxGoldFly(Dictionary<int, bool> dicWin, Dictionary<int, long> dicChangeChip)
        {
            //统一位置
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
            List<int> listfail = new List<int>();
            List<int> listWin = new List<int>();
            // Seats mapped to true are winners and seats mapped to false are losers. dicChangeChip
            // needs no entry for winners.
            foreach (int seatposition in dicWin.Keys)
            {
                if (dicWin[seatposition])
                {
                    listWin.Add(seatposition);
                }
                else
                {
                    listfail.Add(seatposition);
                }
            }
            for (int a = 0; a < listfail.Count; a++)
            {
                int fromSeatPosition = listfail[a];
                for (int i = 0; i < listWin.Count; i++)
                {
                    int toSeatPosition = listWin[i];
                    // Dictionary indexing throws KeyNotFoundException if a losing seat has no
                    // entry in dicChangeChip.
                    long changeChip = dicChangeChip[fromSeatPosition];

                    EachPlayerGoldFly(fromSeatPosition, toSeatPosition, changeChip);
                    Debug.LogWarning("fromSeatPosition---------->>"+fromSeatPosition+"---------->>toSeatPosition"+toSeatPosition);
                }
            }
            SoundMgr.Instance.PlayVoice("win_coin");
            // The winner light starts 1.6 s after the flights.
            StartCoroutine(CoPlayFx_GoldSwipeLight(listWin));
        }
        /// <summary>
        /// Losers without a registered transform are skipped, and a winner without one is passed as
        /// a null destination. _fxFlyPrefab is passed as it currently is, and the cap comes from
        /// LWDManager's tableInfo.config.winCoinLimit.
        /// </summary>
        void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip)
        {
            if (_dicFlyParent.ContainsKey(fromSeatPosition) == false)
            {
                return;
            }
            Transform fromParent = _dicFlyParent[fromSeatPosition];
            Transform toParent = null;
            if (_dicFlyParent.ContainsKey(toSeatPosition))
            {
                toParent = _dicFlyParent[toSeatPosition];
            }
            TableManager.Instance.TableGoldFly(_fxFlyPrefab, fromParent, toParent, changeChip, LWDManager.Instance.tableInfo.config.winCoinLimit);
        }
        /// <summary>
        /// The list and _dicFlyParent are read after the 1.6 s wait, so seats registered during the
        /// wait are used, and winners with no transform get no light.
        /// </summary>
        IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin)
        {
            float startTime = 1.6F;
            yield return new WaitForSeconds(startTime);
            for (int i = 0; i < listWin.Count; i++)
            {
                int seatPosition = listWin[i];
                if (_dicFlyParent.ContainsKey(seatPosition))
                {
                    Transform tran = _dicFlyParent[seatPosition];
                    PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1, tran.position);
                }
            }
        }
        /// <summary>
        /// The loaded effect is parented to the scene layer and LocalNormalize is applied before
        /// the world position is set, so the final position is exactly pos. The duration comes from
        /// the caller.
        /// </summary>
        FxLoader PlayUiFx(string fxName, float duration, Vector3 pos)
        {
            return MonoSingleton<FxMgr>.Instance.CreateFx(fxName, duration, true, (fxLoader, o) =>
            {
                Transform tran = fxLoader.transRoot;
                tran.SetParent(DDZUIMgr.Instance.layers[UILayers.SceneLayer.Name].transform);
                UnityExtension.LocalNormalize(tran);
                tran.position = pos;
            });
        }
        #endregion

		public void PlayLongType(List<int> outCards,Transform tran,bool typeZhaDan=false)
        {
            // A count below 1 plays nothing.
            int longCount = DDZ.DDZLongWangDouCardHelper.GetCardsLongCount(outCards);
            if (longCount < 1)
            {
                return;
            }
            string fxName = "";
            string voicePath = "";
            float dlTime = 1.5f;
            // Bomb form: the effect goes to the EffectPool container with a FanXing prefab and
            // voice and lives 2.5 s, or 4.5 s when the count is 3. Plain form: a coloured prefab
            // under tran, 1.5 s and no voice. For example, a bomb with count 2 gives FanXing_02,
            // the erlongzha voice and a 2.5 s lifetime.
            if (typeZhaDan)
            {
                // Needs tran's grandparent to hold an EffectPool child, which then replaces tran
                // as the effect parent.
                tran = tran.parent.parent.Find("EffectPool");

                dlTime = 2.5f;
                switch (longCount)
                {
                    case 1:
                        fxName = "DDZ_LongPai_FanXing_01/DDZ_LongPai_FanXing_01.prefab";
                        voicePath = "dragonking_texiao_yilongzha";
                        break;
                    case 2:
                        fxName = "DDZ_LongPai_FanXing_02/DDZ_LongPai_FanXing_02.prefab";
                        voicePath = "dragonking_texiao_erlongzha";
                        break;
                    case 3:
                        dlTime = 4.5f;
                        fxName = "DDZ_LongPai_FanXing_03/DDZ_LongPai_FanXing_03.prefab";
                        voicePath = "dragonking_texiao_sanlongzha";
                        break;
                    // Counts above 3 leave fxName and voicePath empty.
                    default:
                        break;
                }
            }
            else
            {
                switch (longCount)
                {
                    case 1:
                        fxName = "DDZ_2024_longpai_chupai/DDZ_2024_longpai_lanlong.prefab";
                        break;
                    case 2:
                        fxName = "DDZ_2024_longpai_chupai/DDZ_2024_longpai_zilong.prefab";
                        break;
                    case 3:
                        fxName = "DDZ_2024_longpai_chupai/DDZ_2024_longpai_honglong.prefab";
                        break;
                    default:
                        break;
                }
            }
           

            // The voice is played inside the load callback, so it starts only when the effect
            // appears. In the plain form voicePath is empty.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(fxName, (go) =>
            {
                SoundMgr.Instance.PlayVoice(voicePath);
                UnityEngine.Component newfx = Instantiate<GameObject>(go, tran).transform;
            
                newfx.gameObject.SetActive(true);
                newfx.gameObject.AddComponent<DestroyByTime>().destroyTime = dlTime;
            });

        }
    }
    
    
}
