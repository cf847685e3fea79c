/*
 * Plays table effects and sounds for ordinary bombs, combo bombs, rockets and the end-of-round
 * coin flight, at seat positions and transforms passed in by callers. Effects are loaded
 * asynchronously through ResourceMgr, instantiated under a given parent and given a DestroyByTime
 * component so each removes itself after a set time, while DOTween sequences and coroutines
 * schedule the later stages. Several paths send EVENT_DDZ_NOTIFY_CARD_SPECIAL_EVENT_PLAYING with 1
 * when an effect starts and -1 when it ends, so listeners can tell when an effect is running.
 * Awake stores the instance in a static field and starts loading the coin-fly template. The coin
 * flight also needs each seat's parent and destination transforms registered through the two
 * setters before PlayFxGoldFly runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// One component per table scene that other code reaches through Instance; it holds no game
    /// state of its own beyond the coin-fly template and the two seat-to-transform maps.
    /// </summary>
    public class JDTableFxCtrl : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so it is null until this component has awakened, and it points to
        /// whichever instance awakened last.
        /// </summary>
        public static JDTableFxCtrl Instance = null;
        /// <summary>
        /// Table view used by the non-match bomb paths to play theme animator clips and pooled
        /// combo-bomb effects, and read for its comboBombAdvancedEffect flag.
        /// </summary>
        public UITableJD _uiTableJD;
        /// <summary>
        /// Table view used the same way by the _Match bomb paths.
        /// </summary>
        public UITableMatchJD _uiTableMatchJD;
        /// <summary>
        /// Hidden, inactive copy of the coin-fly prefab that TableGoldFly uses as its template; it
        /// stays null until the asynchronous load in InitResultGoldFly completes.
        /// </summary>
        private Transform _fxFlyPrefab;

        private const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab";
        /// <summary>
        /// EXPLODE_DURATION and FLY_DURATION are only used as a sum divided by 3: (0.3 + 0.8) / 3 ≈
        /// 0.367 s, which sets both the bomb flight time and that effect's lifetime.
        /// </summary>
        private const float EXPLODE_DURATION = 0.3f;
        private const float FLY_DURATION = 0.8f;
        private const float RANDOM_RANGE = 80;

        /// <summary>
        /// Registers the singleton before starting the coin-fly load, so Instance is already set
        /// while that load is still pending.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            InitResultGoldFly();
        }

        /// <summary>
        /// Ordinary bombs, meaning any type listed in TableManager.BOMB_NORMAL or the default 0,
        /// get the flying/blast effect and the generic "bomb" voice; every other type goes to
        /// PlayFx_PlaySpecialBomb, which plays its own voices.
        /// </summary>
        public void PlayFx_PlayCardBomb2D(int seatPosition, Transform pos, int bombType = 0, Transform lastSeat = null, JDHeadPlayerInfo headPlayerInfo = null)
        {
            Debug.Log("<color=#3E3D9A>PlayFx_PlayBomb2D bombTyp:</color>" + bombType);
            if (TableManager.BOMB_NORMAL.Contains(bombType) || bombType == 0)
            {
                PlayFx_PlayCardNormalBomb2D(seatPosition, pos, lastSeat, headPlayerInfo);

                SoundMgr.Instance.PlayVoice("bomb");
            }
            else
            {
                PlayFx_PlaySpecialBomb(pos, bombType);
            }
        }

        /// <summary>
        /// With lastSeat, the bomb flies from the player's head to the middle of the cards the
        /// previous seat played, replaces those cards with effects and blasts there; without it, a
        /// fly-off effect chosen by seat plays at pos. Both paths end with the table shake.
        /// </summary>
        public void PlayFx_PlayCardNormalBomb2D(int seatPosition, Transform pos, Transform lastSeat = null, JDHeadPlayerInfo headPlayerInfo = null)
        {
            if (lastSeat != null)
            {
                // The end point is the average world position of the cards now shown in the
                // previous seat's outCardList, so that list is expected to hold at least one card.
                // Example: cards at x = 0 and x = 2 give endposition.x = 1.
                Transform outcard = lastSeat.Find("outCardList");

                int count1 = outcard.childCount;
                Vector3 endposition = Vector3.zero;
                for (int i = 0; i < count1; i++)
                {
                    endposition += outcard.GetChild(i).position;
                }

                endposition = endposition / count1;

                // Prefers the nested heiEff holder for the replacement effects and falls back to
                // the outCardEff node itself when it does not exist.
                Transform effectTran = lastSeat.Find("outCardEff/heiEff");
                if (effectTran == null)
                {
                    effectTran = lastSeat.Find("outCardEff");
                }

                // Themed skins use the theme's bombBlast prefab and drive it with the "BombFlyOff"
                // animator state below; the default skin uses a fixed fly-off prefab.
                string bomTargetFlyOffPath;
                if (ThemeMgr.Instance.IsThemeTypeRes())
                {
                    bomTargetFlyOffPath = ThemeMgr.Instance.GetPathByName("bombBlast");
                }
                else
                {
                    bomTargetFlyOffPath = "ZhadanEff/BombFlyOff.prefab";
                }
                // Everything below runs in the load callback, so the effect starts only once the
                // prefab is available; endposition, outcard and count1 are captured at call time.
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(bomTargetFlyOffPath, prefab =>
                {
                    GameObject obj = GameObject.Instantiate(prefab, pos);
                    Transform _tran = obj.transform;
                    // notify TableCardCtrl that fx is playing.
                    EventCenter.Instance.SendEvent(EventDefine.EVENT_DDZ_NOTIFY_CARD_SPECIAL_EVENT_PLAYING, 1);
                    // Activated before the Animator state is played, since an inactive Animator
                    // does not play.
                    obj.SetActive(true);
                    if (ThemeMgr.Instance.IsThemeTypeRes())
                    {
                        obj.GetComponent<Animator>().Play("BombFlyOff");
                    }

                    // The effect destroys itself after the same ≈0.367 s its move takes, so it
                    // disappears when it reaches the cards; isDestroyTween is set on DestroyByTime
                    // alongside it.
                    DestroyByTime destroyByTime = obj.AddComponent<DestroyByTime>();
                    destroyByTime.destroyTime = (EXPLODE_DURATION + FLY_DURATION) / 3;
                    destroyByTime.isDestroyTween = true;

                    if (headPlayerInfo != null)
                    {
                        // Starts the flight one world unit below the player's head; without
                        // headPlayerInfo it starts wherever it was instantiated under pos.
                        _tran.position = headPlayerInfo.transform.position + new Vector3(0, -1, 0);
                    }

                    Sequence sequence = DOTween.Sequence();
                    sequence.Append(_tran.DOMove(endposition, (EXPLODE_DURATION + FLY_DURATION) / 3));

                    // The sequence keeps running after the flying object is destroyed, because
                    // these callbacks only touch outcard and effectTran.
                    sequence.AppendInterval(0.1f);
                    sequence.AppendCallback(() =>
                    {
                        // childCount is read again here rather than reusing count1, so every card
                        // present at this moment is destroyed even if the list changed during the
                        // flight.
                        int curcount = outcard.childCount;
                        for (int i = 0; i < curcount; i++)
                        {
                            UnityEngine.Object.Destroy(outcard.GetChild(i).gameObject);
                        }

                        // Spawns one replacement effect per card counted at call time;
                        // Random.Range with int arguments excludes the upper bound, so the suffix
                        // is 1 or 2.
                        for (int i = 0; i < count1; i++)
                        {
                            string urlCd = string.Format("{0}{1}.prefab", "DDZ_UI_HeiPai_TY/Hei", UnityEngine.Random.Range(1, 3));
                            PlayFx(urlCd, effectTran, 3f);
                        }
                    });
                    // After 3 s, which matches the 3 s lifetime of the replacement effects, the -1
                    // notification ends the +1 sent when the flight began; the whole sequence
                    // lasts about 0.367 + 0.1 + 3 s.
                    sequence.AppendInterval(3f);
                    sequence.AppendCallback(() =>
                    {
                        // notify TableCardCtrl that fx is playing.
                        EventCenter.Instance.SendEvent(EventDefine.EVENT_DDZ_NOTIFY_CARD_SPECIAL_EVENT_PLAYING, -1);
                    });
                }, false, false, false);

                // The blast is loaded as a separate request, so it can start before or after the
                // flight depending on load order. It waits 0.18 s on themed skins and does not
                // wait on the default skin, then sits at endposition for 1.2 s.
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(ThemeMgr.Instance.GetPathByName("bombBlast"), prefab =>
                {
                    float anmiTime = 0;
                    if (ThemeMgr.Instance.IsThemeTypeRes())
                    {
                        anmiTime = 0.18f;
                    }
                    Sequence sequence2 = DOTween.Sequence();
                    sequence2.AppendInterval(anmiTime);
                    sequence2.AppendCallback(() =>
                    {
                        GameObject obj = GameObject.Instantiate(prefab, pos);
                        if (ThemeMgr.Instance.IsThemeTypeRes())
                        {
                            obj.GetComponent<Animator>().Play("BombBlast");
                        }

                        Transform _tran = obj.transform;
                        _tran.position = endposition;
                        obj.SetActive(true);
                        DestroyByTime destroyByTime = obj.AddComponent<DestroyByTime>();
                        destroyByTime.destroyTime = 1.2f;
                    });
                }, false, false, false);
            }
            else
            {
                // Themed path: "_B" is the default clip for any seat that is neither left nor
                // right, and the playing notification is cleared after a fixed 0.5 s.
                if (ThemeMgr.Instance.IsThemeTypeRes())
                {
                    string bombAniName = "BombFlyOff_B";
                    if (GameCommon.IsLeftSeatPosition(seatPosition))
                    {
                        bombAniName = "BombFlyOff_L";
                    }
                    else if (GameCommon.IsRightSeatPosition(seatPosition))
                    {
                        bombAniName = "BombFlyOff_R";
                    }
                    // notify TableCardCtrl that fx is playing.
                    EventCenter.Instance.SendEvent(EventDefine.EVENT_DDZ_NOTIFY_CARD_SPECIAL_EVENT_PLAYING, 1);
                    _uiTableJD.PlayAnimatorTheme(ThemeMgr.Instance.GetPathByName("bombBlast"), bombAniName, pos);
                    Sequence sequence3 = DOTween.Sequence();
                    sequence3.AppendInterval(0.5f);
                    sequence3.AppendCallback(() =>
                    {
                        EventCenter.Instance.SendEvent(EventDefine.EVENT_DDZ_NOTIFY_CARD_SPECIAL_EVENT_PLAYING, -1);
                    });
                }
                else if (GameCommon.IsMySeatPosition(seatPosition))
                {
                    PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos, 3.0f);
                    PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                }
                else if (GameCommon.IsLeftSeatPosition(seatPosition))
                {
                    PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos, 3.0f);
                    PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                }
                else if (GameCommon.IsRightSeatPosition(seatPosition))
                {
                    PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos, 3.0f);
                    PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                }

                // After 1.2 s, GetBombShowEnd may send the cancel event for the bullet reward
                // effect.
                StartCoroutine(GetBombShowEnd(1.2f));
            }

            // Shakes whichever supported table window is active, for every ordinary bomb in both
            // branches.
            ShakeForCardBomb();
        }

        /// <summary>
        /// Handles combo bomb types 2 to 5; any other value plays nothing. With
        /// comboBombAdvancedEffect set, the "effectNew" pooled effect and a fixed voice play;
        /// otherwise the pooled "effect" plus a 3 s text overlay through PlayFx. Each matched type
        /// also plays its theme "voiceBg" sound, and this method does not shake the table.
        /// </summary>
        public void PlayFx_PlaySpecialBomb(Transform posTran, int bombType)
        {
            if (bombType == BombType.Combo_BOMB_2)
            {
                if (_uiTableJD.comboBombAdvancedEffect) {
                    StartCoroutine(_uiTableJD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effectNew2"), 3f, posTran));
                    SoundMgr.Instance.PlayVoice("ddz_combobomb_effect_erlianzha");
                } else {
                    StartCoroutine(_uiTableJD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect2"), 3f, posTran));
                    PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi2"), posTran, 3.0f);
                }

                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg2"));
            }
            else if (bombType == BombType.Combo_BOMB_3)
            {
                if (_uiTableJD.comboBombAdvancedEffect) {
                    StartCoroutine(_uiTableJD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effectNew3"), 3f, posTran));
                    SoundMgr.Instance.PlayVoice("ddz_combobomb_effect_sanlianzha");
                } else {
                    StartCoroutine(_uiTableJD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect3"), 3f, posTran));
                    PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi3"), posTran, 3.0f);
                }

                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg3"));
            }
            else if (bombType == BombType.Combo_BOMB_4)
            {
                if (_uiTableJD.comboBombAdvancedEffect) {
                    StartCoroutine(_uiTableJD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effectNew4"), 3f, posTran));
                    SoundMgr.Instance.PlayVoice("ddz_combobomb_effect_silianzha");
                } else {
                    StartCoroutine(_uiTableJD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect4"), 3f, posTran));
                    PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi4"), posTran, 3.0f);
                }

                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg4"));
            }
            else if (bombType == BombType.Combo_BOMB_5)
            {
                if (_uiTableJD.comboBombAdvancedEffect) {
                    StartCoroutine(_uiTableJD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effectNew5"), 3f, posTran));
                    SoundMgr.Instance.PlayVoice("ddz_combobomb_effect_wulianzha");
                } else {
                    StartCoroutine(_uiTableJD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect5"), 3f, posTran));
                    PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi5"), posTran, 3.0f);
                }

                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg5"));
            }
        }

        /// <summary>
        /// Match-table version of PlayFx_PlayCardBomb2D, with the same dispatch between ordinary
        /// and combo bombs.
        /// </summary>
        public void PlayFx_PlayCardBomb2D_Match(int seatPosition, Transform pos, int bombType = 0, Transform lastSeat = null, MatchJDHeadPlayerInfo headPlayerInfo = null)
        {
            Debug.Log("<color=#3E3D9A>PlayFx_PlayBomb2D bombTyp:</color>" + bombType);
            if (TableManager.BOMB_NORMAL.Contains(bombType) || bombType == 0)
            {
                PlayFx_PlayCardNormalBomb2D_Match(seatPosition, pos, lastSeat, headPlayerInfo);
                SoundMgr.Instance.PlayVoice("bomb");
            }
            else
            {
                PlayFx_PlaySpecialBomb_Match(pos, bombType);
            }
        }

        /// <summary>
        /// Follows the same steps as PlayFx_PlayCardNormalBomb2D, with three differences: its
        /// callbacks skip work when the prefab or pos is null, the themed blast waits 0.12 s, and
        /// it sends no EVENT_DDZ_NOTIFY_CARD_SPECIAL_EVENT_PLAYING notifications.
        /// </summary>
        public void PlayFx_PlayCardNormalBomb2D_Match(int seatPosition, Transform pos, Transform lastSeat = null, MatchJDHeadPlayerInfo headPlayerInfo = null)
        {
            if (lastSeat != null)
            {
                Transform outcard = lastSeat.Find("outCardList");

                int count1 = outcard.childCount;
                Vector3 endposition = Vector3.zero;
                for (int i = 0; i < count1; i++)
                {
                    endposition += outcard.GetChild(i).position;
                }

                endposition = endposition / count1;

                Transform effectTran = lastSeat.Find("outCardEff/heiEff");
                if (effectTran == null)
                {
                    effectTran = lastSeat.Find("outCardEff");
                }

                string bomTargetFlyOffPath;
                if (ThemeMgr.Instance.IsThemeTypeRes())
                {
                    bomTargetFlyOffPath = ThemeMgr.Instance.GetPathByName("bombBlast");
                }
                else
                {
                    bomTargetFlyOffPath = "ZhadanEff/BombFlyOff.prefab";
                }
                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(bomTargetFlyOffPath, prefab =>
                {
                    // If the prefab failed to load or the parent was destroyed while loading,
                    // nothing flies and the played cards are not replaced.
                    if (prefab == null || pos == null)
                    {
                        return;
                    }
                    GameObject obj = GameObject.Instantiate(prefab, pos);
                    obj.SetActiveEx(true);
                    if (ThemeMgr.Instance.IsThemeTypeRes())
                    {
                        obj.GetComponent<Animator>().Play("BombFlyOff");
                    }

                    // ≈0.367 s, used both for the move and the object's lifetime, as in the
                    // non-match version.
                    float flyDuration = (EXPLODE_DURATION + FLY_DURATION) / 3;
                    DestroyByTime destroyByTime = obj.AddComponent<DestroyByTime>();
                    destroyByTime.destroyTime = flyDuration;
                    destroyByTime.isDestroyTween = true;
                    Transform _tran = obj.transform;
                    if (headPlayerInfo != null)
                    {
                        _tran.position = headPlayerInfo.transform.position + new Vector3(0, -1, 0);
                    }

                    Sequence sequence = DOTween.Sequence();
                    sequence.Append(_tran.DOMove(endposition, flyDuration));

                    sequence.AppendInterval(0.1f);
                    sequence.AppendCallback(() =>
                    {
                        // Reads the current child count at callback time so every card present
                        // when the bomb lands is removed.
                        int curcount = outcard.childCount;
                        for (int i = 0; i < curcount; i++)
                        {
                            UnityEngine.Object.Destroy(outcard.GetChild(i).gameObject);
                        }

                        // count1 is the card count captured before loading, so one effect spawns
                        // per card that was present when the bomb was played.
                        for (int i = 0; i < count1; i++)
                        {
                            string urlCd = string.Format("{0}{1}.prefab", "DDZ_UI_HeiPai_TY/Hei", UnityEngine.Random.Range(1, 3));
                            PlayFx(urlCd, effectTran, 3f);
                        }
                    });
                }, false, false, false);

                MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(ThemeMgr.Instance.GetPathByName("bombBlast"), prefab =>
                {

                    float anmiTime = 0;
                    if (ThemeMgr.Instance.IsThemeTypeRes())
                    {
                        // Themed skins delay the blast 0.12 s so it follows the "BombFlyOff"
                        // animation; the default skin blasts without waiting.
                        anmiTime = 0.12f;
                    }
                    Sequence sequence2 = DOTween.Sequence();
                    sequence2.AppendInterval(anmiTime);
                    sequence2.AppendCallback(() =>
                    {

                        // pos is checked after the delay because the parent can be destroyed while
                        // the sequence waits.
                        if (prefab == null || pos == null)
                        {
                            return;
                        }
                        GameObject obj = GameObject.Instantiate(prefab, pos);
                        if (ThemeMgr.Instance.IsThemeTypeRes())
                        {
                            obj.GetComponent<Animator>().Play("BombBlast");
                        }

                        Transform _tran = obj.transform;
                        _tran.position = endposition;
                        obj.SetActiveEx(true);
                        DestroyByTime destroyByTime = obj.AddComponent<DestroyByTime>();
                        destroyByTime.destroyTime = 1.2f;
                    });
                }, false, false, false);
            }
            else
            {
                // Themed skins pick the clip by seat, with "_B" for any seat that is neither left
                // nor right; the default skin only plays effects for my, left and right seat
                // positions.
                if (ThemeMgr.Instance.IsThemeTypeRes())
                {
                    string bombAniName = "BombFlyOff_B";
                    if (GameCommon.IsLeftSeatPosition(seatPosition))
                    {
                        bombAniName = "BombFlyOff_L";
                    }
                    else if (GameCommon.IsRightSeatPosition(seatPosition))
                    {
                        bombAniName = "BombFlyOff_R";
                    }
                    _uiTableMatchJD.PlayAnimatorTheme(ThemeMgr.Instance.GetPathByName("bombBlast"), bombAniName, pos);
                }
                else if (GameCommon.IsMySeatPosition(seatPosition))
                {
                    PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos, 3.0f);
                    PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                }
                else if (GameCommon.IsLeftSeatPosition(seatPosition))
                {
                    PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos, 3.0f);
                    PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                }
                else if (GameCommon.IsRightSeatPosition(seatPosition))
                {
                    PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos, 3.0f);
                    PlayFx(ThemeMgr.Instance.GetPathByName("bombBlast"), pos, 1.2f);
                }

                StartCoroutine(GetBombShowEnd(1.2f));
            }

            ShakeForCardBomb();
        }

        /// <summary>
        /// Match-table combo bombs always use the pooled "effect" prefab plus the text overlay,
        /// with no advanced variant, and play the theme "voiceBg" sound for types 2 to 5; any other
        /// type does nothing.
        /// </summary>
        public void PlayFx_PlaySpecialBomb_Match(Transform posTran, int bombType)
        {
            if (bombType == BombType.Combo_BOMB_2)
            {
                StartCoroutine(_uiTableMatchJD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect2"), 3f, posTran));
                PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi2"), posTran, 3.0f);

                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg2"));
            }
            else if (bombType == BombType.Combo_BOMB_3)
            {
                StartCoroutine(_uiTableMatchJD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect3"), 3f, posTran));
                PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi3"), posTran, 3.0f);

                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg3"));
            }
            else if (bombType == BombType.Combo_BOMB_4)
            {
                StartCoroutine(_uiTableMatchJD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect4"), 3f, posTran));
                PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi4"), posTran, 3.0f);

                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg4"));
            }
            else if (bombType == BombType.Combo_BOMB_5)
            {
                StartCoroutine(_uiTableMatchJD.LoadEffectFromPool(ThemeMgr.Instance.GetPathByName("effect5"), 3f, posTran));
                PlayFx(ThemeMgr.Instance.GetPathByName("effectZiTi5"), posTran, 3.0f);

                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceBg5"));
            }
        }

        /// <summary>
        /// Checks the table windows in a fixed order and shakes only the first active one by making
        /// "Shake" its Animation's default clip and playing it; if none of the five is active,
        /// nothing shakes.
        /// </summary>
        private void ShakeForCardBomb()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>())
            {
                UITableJD uiTableDJ = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableJD>();
                if (uiTableDJ != null)
                {
                    uiTableDJ.GetComponent<Animation>().clip = uiTableDJ.GetComponent<Animation>().GetClip("Shake");
                    uiTableDJ.GetComponent<Animation>().Play();
                }
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIFriendTableJD>())
            {
                UIFriendTableJD uiFriendTableJD = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIFriendTableJD>();
                if (uiFriendTableJD != null)
                {
                    uiFriendTableJD.GetComponent<Animation>().clip = uiFriendTableJD.GetComponent<Animation>().GetClip("Shake");
                    uiFriendTableJD.GetComponent<Animation>().Play();
                }
                
            } else if(MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
            {
                UITableErdou uiTableErdou = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableErdou>();
                if (uiTableErdou != null)
                {
                    uiTableErdou.GetComponent<Animation>().clip = uiTableErdou.GetComponent<Animation>().GetClip("Shake");
                    uiTableErdou.GetComponent<Animation>().Play();
                }
            } else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
            {
                UITableNormal4 uiTableNormal4 = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableNormal4>();
                if (uiTableNormal4 != null)
                {
                    uiTableNormal4.GetComponent<Animation>().clip = uiTableNormal4.GetComponent<Animation>().GetClip("Shake");
                    uiTableNormal4.GetComponent<Animation>().Play();
                }
            }else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>())
            {
                UITableMatchJD uiTableMatchJD = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableMatchJD>();
                if (uiTableMatchJD != null)
                {
                    uiTableMatchJD.GetComponent<Animation>().clip = uiTableMatchJD.GetComponent<Animation>().GetClip("Shake");
                    uiTableMatchJD.GetComponent<Animation>().Play();
                }
            }
        }

        /// <summary>
        /// 火箭
        /// </summary>
        public void PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos)
        {
            PlayFx("RocketEff/RocketEffectTakeOff.prefab", pathPos, 3.0f);
            PlayFx("RocketEff/RocketEffectBlast.prefab", bombPos, 3.0f);
            ShakeForCardRocket();

            StartCoroutine(GetBombShowEnd(1.5f));
        }

        /// <summary>
        /// Themed skins go to New_PlayFx_PlayCardRocket2D_theme. Otherwise, when isMyself is true,
        /// the takeoff plays 100 units to the right, the blast follows 0.4 s later and the playing
        /// notification clears at 2.3 s; when false, only the blast plays, the notification clears
        /// at 1.9 s and the lighter ShakeForWangZha is used.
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
                // notify TableCardCtrl that fx is playing.
                EventCenter.Instance.SendEvent(EventDefine.EVENT_DDZ_NOTIFY_CARD_SPECIAL_EVENT_PLAYING, 1);
                // The offset is only applied when the spawned effect has a RectTransform; see
                // PlayFx.
                PlayFx(ThemeMgr.Instance.GetPathByName("rocketTakeOff"), pathPos, 3.0f, false, new Vector3(100, 0, 0));
                
                Sequence sequenceBomb = DOTween.Sequence();
                sequenceBomb.AppendInterval(0.4f);
                sequenceBomb.AppendCallback(() =>
                {
                    PlayFx(ThemeMgr.Instance.GetPathByName("rocketBlast"), bombPos, 3.0f);
                });
                sequenceBomb.AppendInterval(1.9f);
                sequenceBomb.AppendCallback(() =>
                {
                    // notify TableCardCtrl that fx is playing.
                    EventCenter.Instance.SendEvent(EventDefine.EVENT_DDZ_NOTIFY_CARD_SPECIAL_EVENT_PLAYING, -1);
                });
                ShakeForCardRocket();
            }
            else
            {
                // notify TableCardCtrl that fx is playing.
                EventCenter.Instance.SendEvent(EventDefine.EVENT_DDZ_NOTIFY_CARD_SPECIAL_EVENT_PLAYING, 1);
                Sequence sequenceBomb = DOTween.Sequence();
                sequenceBomb.AppendCallback(() =>
                {
                    PlayFx(ThemeMgr.Instance.GetPathByName("rocketBlast"), bombPos, 3.0f);
                });
                sequenceBomb.AppendInterval(1.9f);
                sequenceBomb.AppendCallback(() =>
                {
                    // notify TableCardCtrl that fx is playing.
                    EventCenter.Instance.SendEvent(EventDefine.EVENT_DDZ_NOTIFY_CARD_SPECIAL_EVENT_PLAYING, -1);
                });
                ShakeForWangZha();

            }

            // Runs for both branches and reports the end after 1.5 s, before the playing
            // notification clears.
            StartCoroutine(GetBombShowEnd(1.5f));
        }

        /// <summary>
        /// Same timing as the non-themed rocket path, but the voices differ: for isMyself,
        /// voiceWangzha2 plays at takeoff and voiceWangzha3 at the blast 0.4 s later; otherwise
        /// voiceWangzha3 plays at once together with the blast.
        /// </summary>
        public void New_PlayFx_PlayCardRocket2D_theme(Transform pathPos, Transform bombPos, bool isMyself = false)
        {
            if (isMyself)
            {
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceWangzha2"));
                // notify TableCardCtrl that fx is playing.
                EventCenter.Instance.SendEvent(EventDefine.EVENT_DDZ_NOTIFY_CARD_SPECIAL_EVENT_PLAYING, 1);
                PlayFx(ThemeMgr.Instance.GetPathByName("rocketTakeOff"), pathPos, 3.0f, false, new Vector3(100, 0, 0));

                Sequence sequenceBomb = DOTween.Sequence();
                sequenceBomb.AppendInterval(0.4f);
                sequenceBomb.AppendCallback(() =>
                {
                    SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceWangzha3"));
                    PlayFx(ThemeMgr.Instance.GetPathByName("rocketBlast"), bombPos, 3.0f);
                });
                sequenceBomb.AppendInterval(1.9f);
                sequenceBomb.AppendCallback(() =>
                {
                    // notify TableCardCtrl that fx is playing.
                    EventCenter.Instance.SendEvent(EventDefine.EVENT_DDZ_NOTIFY_CARD_SPECIAL_EVENT_PLAYING, -1);
                });
                ShakeForCardRocket();
            }
            else
            {
                SoundMgr.Instance.PlayVoice(ThemeMgr.Instance.GetPathByName("voiceWangzha3"));
                // notify TableCardCtrl that fx is playing.
                EventCenter.Instance.SendEvent(EventDefine.EVENT_DDZ_NOTIFY_CARD_SPECIAL_EVENT_PLAYING, 1);
                Sequence sequenceBomb = DOTween.Sequence();
                sequenceBomb.AppendCallback(() =>
                {
                    PlayFx(ThemeMgr.Instance.GetPathByName("rocketBlast"), bombPos, 3.0f);
                });
                sequenceBomb.AppendInterval(1.9f);
                sequenceBomb.AppendCallback(() =>
                {
                    // notify TableCardCtrl that fx is playing.
                    EventCenter.Instance.SendEvent(EventDefine.EVENT_DDZ_NOTIFY_CARD_SPECIAL_EVENT_PLAYING, -1);
                });
                ShakeForWangZha();

            }

            StartCoroutine(GetBombShowEnd(1.5f));
        }
        /// <summary>
        /// Plays the "DDZ_Rocket_zhendong" clip only when UITableJD is active; no other window
        /// shakes on this path.
        /// </summary>
        private void ShakeForWangZha()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>())
            {
                UITableJD uiTableDJ = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableJD>();
                if (uiTableDJ != null)
                {
                    uiTableDJ.GetComponent<Animation>().clip = uiTableDJ.GetComponent<Animation>().GetClip("DDZ_Rocket_zhendong");
                    uiTableDJ.GetComponent<Animation>().Play();
                }
            }
        }

        /// <summary>
        /// Same window order as ShakeForCardBomb, but plays the "ShakeForRocket" clip on the first
        /// active window.
        /// </summary>
        private void ShakeForCardRocket()
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>())
            {
                UITableJD uiTableDJ = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableJD>();
                if (uiTableDJ != null)
                {
                    uiTableDJ.GetComponent<Animation>().clip = uiTableDJ.GetComponent<Animation>().GetClip("ShakeForRocket");
                    uiTableDJ.GetComponent<Animation>().Play();
                }
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIFriendTableJD>())
            {
                UIFriendTableJD uiFriendTableJD = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UIFriendTableJD>();
                if (uiFriendTableJD != null)
                {
                    uiFriendTableJD.GetComponent<Animation>().clip = uiFriendTableJD.GetComponent<Animation>().GetClip("ShakeForRocket");
                    uiFriendTableJD.GetComponent<Animation>().Play();
                }

            }else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
            {
                UITableErdou uiTableErdou = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableErdou>();
                if (uiTableErdou != null)
                {
                    uiTableErdou.GetComponent<Animation>().clip = uiTableErdou.GetComponent<Animation>().GetClip("ShakeForRocket");
                    uiTableErdou.GetComponent<Animation>().Play();
                }
            } else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
            {
                UITableNormal4 uiTableNormal4 = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableNormal4>();
                if (uiTableNormal4 != null)
                {
                    uiTableNormal4.GetComponent<Animation>().clip = uiTableNormal4.GetComponent<Animation>().GetClip("ShakeForRocket");
                    uiTableNormal4.GetComponent<Animation>().Play();
                }
            }else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>())
            {
                UITableMatchJD uiTableMatchJD = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableMatchJD>();
                if (uiTableMatchJD != null)
                {
                    uiTableMatchJD.GetComponent<Animation>().clip = uiTableMatchJD.GetComponent<Animation>().GetClip("ShakeForRocket");
                    uiTableMatchJD.GetComponent<Animation>().Play();
                }
            }
        }

        /// <summary>
        /// Loads an effect and instantiates it under tran, where it removes itself after
        /// destroyTime seconds. Empty paths and a null parent return before loading, but the parent
        /// is not checked again when the load completes. When isfanzhuan is true, the copy is
        /// mirrored horizontally by setting localScale to (-1, 1, 1).
        /// </summary>
        public void PlayFx(string path, Transform tran, float destroyTime = 3.0f, bool isfanzhuan = false, Vector3 offset = default(Vector3))
        {
            if (string.IsNullOrEmpty(path) || tran == null)
            {
                return;
            }
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (GameObject go) =>
            {
                Transform _go = GameObject.Instantiate(go, tran).transform;
                _go.gameObject.SetActive(true);
                DestroyByTime dt = _go.gameObject.AddComponent<DestroyByTime>();
                dt.destroyTime = destroyTime;
                RectTransform rt = _go.GetComponent<RectTransform>();
                if (rt)
                {
                    // offset is added to the local position, so it is in the parent's space, and
                    // it is applied only to UI effects that have a RectTransform.
                    rt.localPosition += offset;
                }
                if (isfanzhuan)
                {
                    _go.localScale = new Vector3(-1, 1, 1);
                }
            }, false, false, false);
        }

        /// <summary>
        /// Waits effEndTime seconds and then sends the cancel event only if BFGetBulletMgr's
        /// showBulletRewardGetEff flag is set at that moment.
        /// </summary>
        IEnumerator GetBombShowEnd(float effEndTime)
        {
            yield return new WaitForSeconds(effEndTime);
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                EventCenter.Instance.SendEvent(EventDefine.EVENT_FIRE_SHOW_CANDEL_EFF);
            }
        }

        /// <summary>
        /// Like PlayFx, but the null parent and the null loaded object are both checked inside the
        /// callback, no offset is supported, and the first boolean passed to LoadEff is true
        /// instead of false.
        /// </summary>
        public void PlayFx_HML(string path, Transform tran, float destroyTime = 3.0f, bool isfanzhuan = false)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (GameObject go) =>
            {
                if (go == null || tran == null)
                {
                    return;
                }
                Transform _go = GameObject.Instantiate(go, tran).transform;
                _go.gameObject.SetActiveEx(true);
                DestroyByTime dt = _go.gameObject.AddComponent<DestroyByTime>();
                dt.destroyTime = destroyTime;
                if (isfanzhuan)
                {
                    _go.localScale = new Vector3(-1, 1, 1);
                }
            }, true, false, false);

        }

        #region FlyGold Result

        /// <summary>
        /// Keyed by seat position: _dicFlyParent holds each seat's coin-fly anchor and _dicFlyDest
        /// the transform whose position that anchor is snapped to before a flight.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyParent = new Dictionary<int, Transform>();
        private Dictionary<int, Transform> _dicFlyDest = new Dictionary<int, Transform>();
        private Vector3 GOLD_FLY_SCALE = new Vector3(0.4f, 0.4f, 0.4f);

        /// <summary>
        /// Replaces any anchor already registered for the seat.
        /// </summary>
        public void SetDicFlyParent(int seatPosition, Transform parent)
        {
            _dicFlyParent[seatPosition] = parent;
        }
        /// <summary>
        /// Replaces any destination already registered for the seat.
        /// </summary>
        public void SetDicFlyDest(int seatPosition, Transform parent)
        {
            _dicFlyDest[seatPosition] = parent;
        }

        /// <summary>
        /// Creates the coin-fly template only once; if the "BottomParent/Fxcoin" child or the
        /// loaded prefab is missing, nothing is created and _fxFlyPrefab stays null.
        /// </summary>
        private void InitResultGoldFly()
        {
            if (null == _fxFlyPrefab)
            {
                Transform flyParent = transform.Find("BottomParent/Fxcoin");

                MonoSingleton<ResourceMgr>.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject), pref =>
                {
                    if (pref != null && flyParent != null)
                    {
                        // The copy stays inactive under Fxcoin and serves only as a template;
                        // TableGoldFly is added and initialised on it once, here.
                        Transform fxGo = GameObject.Instantiate(pref as GameObject).transform;
                        fxGo.SetParent(flyParent);
                        fxGo.gameObject.SetActiveEx(false);
                        _fxFlyPrefab = fxGo;

                        _fxFlyPrefab.gameObject.AddComponent<TableGoldFly>().InitUi();
                    }
                }, true, false);
            }
        }

        /// <summary>
        /// Moves the anchors of three chairs onto their destinations, splits the seats in dicWin
        /// into losers and winners, and sends one coin flight from every loser to every winner,
        /// each carrying the loser's full change. Example: one loser and two winners give two
        /// flights with the same amount. It then plays "win_coin" and starts the winner highlight.
        /// </summary>
        public void PlayFxGoldFly(Dictionary<int, bool> dicWin, Dictionary<int, long> dicChangeChip)
        {
            // Only RightPlayer2, TableOwner and LeftPlayer1 are re-anchored, and only when both
            // their parent and destination are registered.
            if (_dicFlyParent.ContainsKey((int)UVSChairConfig.RightPlayer2) && _dicFlyDest.ContainsKey((int)UVSChairConfig.RightPlayer2))
            {
                _dicFlyParent[(int)UVSChairConfig.RightPlayer2].position = _dicFlyDest[(int)UVSChairConfig.RightPlayer2].position;
            }
            if (_dicFlyParent.ContainsKey((int)UVSChairConfig.TableOwner) && _dicFlyDest.ContainsKey((int)UVSChairConfig.TableOwner))
            {
                _dicFlyParent[(int)UVSChairConfig.TableOwner].position = _dicFlyDest[(int)UVSChairConfig.TableOwner].position;
            }
            if (_dicFlyParent.ContainsKey((int)UVSChairConfig.LeftPlayer1) && _dicFlyDest.ContainsKey((int)UVSChairConfig.LeftPlayer1))
            {
                _dicFlyParent[(int)UVSChairConfig.LeftPlayer1].position = _dicFlyDest[(int)UVSChairConfig.LeftPlayer1].position;
            }
            List<int> listFalse = new List<int>();
            List<int> listTrue = new List<int>();
            // Although named uid, these keys are used as seat positions, because EachPlayerGoldFly
            // and the highlight look them up in _dicFlyParent.
            foreach (int uid in dicWin.Keys)
            {
                if (dicWin[uid] == false)
                {
                    listFalse.Add(uid);
                }
                else
                {
                    listTrue.Add(uid);
                }
            }

            for (int i = 0; i < listFalse.Count; i++)
            {
                int fromUid = listFalse[i];
                for (int j = 0; j < listTrue.Count; j++)
                {
                    int toUid = listTrue[j];
                    // dicChangeChip must contain every losing key; the lookup uses the indexer, so
                    // a missing key throws.
                    long changeChip = dicChangeChip[fromUid];
                    EachPlayerGoldFly(fromUid, toUid, changeChip);
                    Debug.LogWarning("fromSeatPosition---------->>" + fromUid + "---------->>toSeatPosition" + toUid);
                }
            }

            SoundMgr.Instance.PlayVoice("win_coin");
            StartCoroutine(CoPlayFx_GoldSwipeLight(listTrue));
        }

        /// <summary>
        /// Skips the flight when the losing seat has no anchor; a winner without an anchor is
        /// passed on as a null destination.
        /// </summary>
        private void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip)
        {
            if (!_dicFlyParent.ContainsKey(fromSeatPosition))
            {
                return;
            }
            Transform fromParentTran = _dicFlyParent[fromSeatPosition];
            Transform toParentTran = null;
            if (_dicFlyParent.ContainsKey(toSeatPosition))
            {
                toParentTran = _dicFlyParent[toSeatPosition];
            }
            // The win cap comes from ErDouManager's table config when UITableErdou is the active
            // window, and from JingdianManager's otherwise.
            MonoSingleton<TableManager>.Instance.TableGoldFly(_fxFlyPrefab, fromParentTran, toParentTran, changeChip, (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>() ? MonoSingleton<ErDouManager>.Instance.tableInfo : MonoSingleton<JingdianManager>.Instance.tableInfo).config.winCoinLimit);
        }

        /// <summary>
        /// Waits 1.6 s so the coins can arrive, then plays a 1 s light effect at each winner's
        /// anchor; winners without an anchor are skipped.
        /// </summary>
        private IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin)
        {
            float delayTime = 1.6f;
            yield return new WaitForSeconds(delayTime);
            for (int i = 0; i < listWin.Count; i++)
            {
                int uid = listWin[i];
                if (_dicFlyParent.ContainsKey(uid))
                {
                    Transform flyParent = _dicFlyParent[uid];
                    PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1f, flyParent.position);
                }
            }

        }

        /// <summary>
        /// The FxMgr callback moves the effect root into the scene UI layer, resets its local
        /// transform with LocalNormalize and then places it at the given world position, so pos
        /// wins over the reset.
        /// </summary>
        private FxLoader PlayUiFx(string fxName, float duration, Vector3 pos)
        {
            return MonoSingleton<FxMgr>.Instance.CreateFx(fxName, duration, true, (FxLoader fxLoader, object o) =>
            {
                Transform fxTransform = fxLoader.transRoot;
                fxTransform.SetParent(MonoSingleton<DDZUIMgr>.Instance.layers[UILayers.SceneLayer.Name].transform);
                fxTransform.LocalNormalize();
                fxTransform.position = pos;
            }, null);
        }
        #endregion
    }
}
