/*
 * Plays card-table visual effects and coin flights for one scene component, which publishes itself
 * through the static Instance on Awake and starts async loads of three text sprites and two
 * coin-flight templates. Most effect methods pass a prefab path, lifetime, anchor, delay, offset
 * and an int to LoadEffectFromPool on _uiTableGDY, or on _guideUITableGDY when the first is unset.
 * When both are null they do nothing. PlayFx and PlayFx_HML instead instantiate a loaded prefab
 * under a transform and give it a timed destroy. Coin flights read seat transforms registered
 * through SetDicFlyParent and SetDicFlyDest, so those calls must come first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class GDYTableFxCtrl : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the most recently awakened component is the one other code reaches
        /// through this field.
        /// </summary>
        public static GDYTableFxCtrl Instance;

        /// <summary>
        /// The three sprites are filled by the async callbacks in InitBombTextImage, which
        /// overwrite any Inspector value; the `as Sprite` cast leaves null if the loaded object is
        /// not a Sprite. PlayFx reads them when it dresses the blast text, so an effect played
        /// before loading finishes gets whatever value is current.
        /// </summary>
        public Sprite sizha;
        public Sprite wuzha;
        public Sprite shuangwangzha;
        /// <summary>
        /// Resource paths read only by InitBombTextImage, one for each of the sprite fields above.
        /// </summary>
        private const string PATH_SIZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangBomb_4.png";
        private const string PATH_WUZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangBomb_5.png";
        private const string PATH_SHUANGWANG_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangShuangwang.png";

        /// <summary>
        /// Every forwarding method checks this view first; _guideUITableGDY is used only when this
        /// one is null, so assigning both means the guide view is never used.
        /// </summary>
        public UITableGDY _uiTableGDY;
        public GuideUITableGDY _guideUITableGDY;

        /// <summary>
        /// Holds exactly the nine standby prefab names that PlayGDYBombStandbyFx can choose in its
        /// three-by-three branch. Each call clears every name here before showing one, so a new
        /// standby name must be added both here and in the branch, or it will never be switched
        /// off.
        /// </summary>
        private List<string> bombStandbyFxNameList = new List<string>()
        {
            "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab",
            "DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab",
            "DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab",
            "DDZ_gandengyan_zhadan_4/erlunzha_02_01_zhishengji_use.prefab",
            "DDZ_gandengyan_zhadan_4/erlunzha_02_02_hongzhaji_use.prefab",
            "DDZ_gandengyan_zhadan_4/erlunzha_02_03_feidiei_use.prefab",
            "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_03_01_use.prefab",
            "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_02_use.prefab",
            "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_03_use.prefab",
        };


        /// <summary>
        /// Instance is assigned before the asset loads start, so callers can reach the component at
        /// once even though the sprites and coin templates arrive later through callbacks.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            InitBombTextImage();
            InitResultGoldFly();
        }

        /// <summary>
        /// A fixed two-second effect with a caller-supplied delay and a zero offset. The trailing
        /// arguments are passed as given, and the last int is 0 here rather than a seat index.
        /// </summary>
        public void PlayFx_PlayShangLou(Transform posTran, float delay)
        {
            if (_uiTableGDY != null)
            {
                StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_GDY/shanglou2/TableShangLouEffect2.prefab", 2f, posTran, delay, default(Vector3), true, false, 0));
            }
            else if (_guideUITableGDY != null)
            {
                StartCoroutine(_guideUITableGDY.LoadEffectFromPool("DDZ_GDY/shanglou2/TableShangLouEffect2.prefab", 2f,
                    posTran, delay, default(Vector3), true, false, 0));
            }
        }

        /// <summary>
        /// Uses a 1.22-second lifetime and an offset argument of (0,120,0). Only the first of the
        /// two trailing bools is passed, and LoadEffectFromPool's defaults fill the rest.
        /// </summary>
        public void PlayFx_PlayJueSha(Transform posTran, float delay)
        {
            if (_uiTableGDY != null)
            {
                StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_juesha_zi_Ani.prefab", 1.22f, posTran, delay,
                    new Vector3(0,120,0), true));
            }
            else if (_guideUITableGDY != null)
            {
                StartCoroutine(_guideUITableGDY.LoadEffectFromPool("DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_juesha_zi_Ani.prefab", 1.22f, posTran, delay,
                    new Vector3(0, 120, 0), true));
            }
        }

        /// <summary>
        /// prefabName comes from the caller, so the same method serves different prefabs. Only the
        /// _uiTableGDY path checks CheckEffectPlaying and returns early when that prefab is already
        /// running; the guide-view path always starts a new copy.
        /// </summary>
        public void PlayFx_PlayQiaoZhuoZi(string prefabName, Transform posTran, int seatIndex)
        {
            if (_uiTableGDY != null)
            {
                if (_uiTableGDY.CheckEffectPlaying(prefabName))
                {
                    return;
                }
                StartCoroutine(_uiTableGDY.LoadEffectFromPool(prefabName, 1.067f, posTran, 0, default(Vector3), false, false, seatIndex));
            }
            else if (_guideUITableGDY != null)
            {
                StartCoroutine(_guideUITableGDY.LoadEffectFromPool(prefabName, 1.067f, posTran, 0, default(Vector3), false, false, seatIndex));
            }
        }

        /// <summary>
        /// Passes an offset of (0,50,0) and a 2.34-second lifetime, and forwards seatIndex as the
        /// final int.
        /// </summary>
        public void PlayFx_ShouChu(Transform posTran, int seatIndex)
        {
            if (_uiTableGDY != null)
            {
                StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_GDY/shouchu/ShouChuEffect.prefab", 2.34f, posTran, 0,
                    new Vector3(0, 50, 0), false, false, seatIndex));
            }
            else if (_guideUITableGDY != null)
            {
                StartCoroutine(_guideUITableGDY.LoadEffectFromPool("DDZ_GDY/shouchu/ShouChuEffect.prefab",
                    2.34f, posTran, 0, new Vector3(0, 50, 0), false, false, seatIndex));
            }
        }

        /// <summary>
        /// Closes the same prefab path that PlayFx_PlayBombArrow starts, so the two strings must
        /// stay identical.
        /// </summary>
        public void CloseBombArrowEffect()
        {
            if (_uiTableGDY != null)
            {
                _uiTableGDY.CloseEffect("DDZ_GDY/bombarrow/TableBombArrowEffect.prefab");
            }
            else if (_guideUITableGDY != null)
            {
                _guideUITableGDY.CloseEffect("DDZ_GDY/bombarrow/TableBombArrowEffect.prefab");
            }
        }

        /// <summary>
        /// Starts the one-second bomb-arrow effect; CloseBombArrowEffect can end it early by the
        /// same path.
        /// </summary>
        public void PlayFx_PlayBombArrow(Transform posTran, int seatIndex)
        {
            if (_uiTableGDY != null)
            {
                StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_GDY/bombarrow/TableBombArrowEffect.prefab", 1f, posTran, 0, default(Vector3), false, false, seatIndex));
            }
            else if (_guideUITableGDY != null)
            {
                StartCoroutine(_guideUITableGDY.LoadEffectFromPool("DDZ_GDY/bombarrow/TableBombArrowEffect.prefab", 1f, posTran, 0, default(Vector3), false, false, seatIndex));
            }
        }

        /// <summary>
        /// Maps seatIndex 0 to 4 onto a prefab key, an offset and a final int. Seats 0 and 1 share
        /// one key but use different offsets and pass 3 and 1. Seats 2, 3 and 4 each use their own
        /// key and pass 0. Any other seatIndex plays nothing. Unlike the other methods, seatIndex
        /// itself is never forwarded.
        /// </summary>
        public void PlayFx_PlayGuanMen(Transform posTran, int seatIndex)
        {
            if (seatIndex == 0) //自己关门
            {
                if (_uiTableGDY != null)
                {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("GUAN_MEN_PREFAB_MY", 1.33f, posTran, 0,
                        new Vector3(0, -130, 0), false, false, 3));
                }
                else if (_guideUITableGDY != null)
                {
                    StartCoroutine(_guideUITableGDY.LoadEffectFromPool("GUAN_MEN_PREFAB_MY", 1.33f,
                        posTran, 0, new Vector3(0, -130, 0), false, false, 3));
                }
            }
            else if (seatIndex == 1)
            {
                if (_uiTableGDY != null)
                {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("GUAN_MEN_PREFAB_MY", 1.33f, posTran, 0,
                        new Vector3(30, -50, 0), false, false, 1));
                }
                else if (_guideUITableGDY != null)
                {
                    StartCoroutine(_guideUITableGDY.LoadEffectFromPool("GUAN_MEN_PREFAB_MY", 1.33f,
                        posTran, 0, new Vector3(30, -50, 0), false, false, 1));
                }
            }
            else if (seatIndex == 2)
            {
                if (_uiTableGDY != null)
                {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("GUAN_MEN_PREFAB_RIGHT", 1.33f, posTran, 0,
                        new Vector3(-100, -160, 0), false, false, 0));
                }
                else if (_guideUITableGDY != null)
                {
                    StartCoroutine(_guideUITableGDY.LoadEffectFromPool("GUAN_MEN_PREFAB_RIGHT", 1.33f,
                        posTran, 0, new Vector3(-100, -160, 0), false, false, 0));
                }
            }
            else if (seatIndex == 3)
            {
                if (_uiTableGDY != null)
                {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("GUAN_MEN_PREFAB_OPPOSITE", 1.33f, posTran, 0,
                        new Vector3(0, -332, 0), false, false, 0));
                }
                else if (_guideUITableGDY != null)
                {
                    StartCoroutine(_guideUITableGDY.LoadEffectFromPool("GUAN_MEN_PREFAB_OPPOSITE", 1.33f,
                        posTran, 0, new Vector3(0, -332, 0), false, false, 0));
                }
            }
            else if (seatIndex == 4)
            {
                if (_uiTableGDY != null)
                {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("GUAN_MEN_PREFAB_LEFT", 1.33f, posTran, 0,
                        new Vector3(100, -160, 0), false, false, 0));
                }
                else if (_guideUITableGDY != null)
                {
                    StartCoroutine(_guideUITableGDY.LoadEffectFromPool("GUAN_MEN_PREFAB_LEFT", 1.33f, posTran, 0,
                        new Vector3(100, -160, 0), false, false, 0));
                }
            }
        }

        /// <summary>
        /// Puts count, not a seat index, in the final int slot of LoadEffectFromPool.
        /// </summary>
        public void PlayFx_PlayNXingZha(int seatPosition, Transform posTran, int count)
        {
            if (_uiTableGDY != null)
            {
                StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_Guan_Egg/n_xing_zha/TableNXingZhaEffect.prefab", 1f, posTran, 0, default(Vector3), false, false, count));
            }
            else if (_guideUITableGDY != null)
            {
                StartCoroutine(_guideUITableGDY.LoadEffectFromPool("DDZ_Guan_Egg/n_xing_zha/TableNXingZhaEffect.prefab", 1f, posTran, 0, default(Vector3), false, false, count));
            }
        }

        /// <summary>
        /// 播放炸弹2D特效
        /// </summary>
        public void PlayFx_PlayBomb2D(int seatPosition, Transform posTran, List<int> cards, int bombType)
        {
            // For a type listed in TableManager.BOMB_NORMAL, the card count goes to
            // PlayFx_PlayCardBomb2D, which only has text for 0, 4 or 5 cards. With four cards, for
            // example, the blast shows the sizha sprite at 293x150. Every other type goes to
            // PlayFx_PlaySpecialBomb instead, which plays its own voice, so the "bomb" voice
            // belongs to normal bombs only.
            if (TableManager.BOMB_NORMAL.Contains(bombType))
            {
                PlayFx_PlayCardBomb2D(seatPosition, posTran, cards.Count);
                SoundMgr.Instance.PlayVoice("bomb");
            }
            else
            {
                PlayFx_PlaySpecialBomb(posTran,bombType);
            }
        }

        /// <summary>
        /// 播放特殊炸弹特效
        /// </summary>
        public void PlayFx_PlaySpecialBomb(Transform posTran,int bombType)
        {
            // Types 2, 3 and 4 each pick their own three-second prefab and voice. Every other
            // value, including normal types that reach this method directly, falls to the last
            // branch.
            if (bombType == 2) //狼
            {
                if (_uiTableGDY != null)
                {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab", 3f, posTran, 0));
                }
                else if (_guideUITableGDY != null)
                {
                    StartCoroutine(_guideUITableGDY.LoadEffectFromPool("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab", 3f,
                        posTran, 0));
                }
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_lang");
            }
            else if (bombType == 3) //白虎
            {
                if (_uiTableGDY != null)
                {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab", 3f, posTran, 0));
                }
                else if (_guideUITableGDY != null)
                {
                    StartCoroutine(_guideUITableGDY.LoadEffectFromPool("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab", 3f,
                        posTran, 0));
                }
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_baihu");
            }
            else if (bombType == 4) //凤凰
            {
                if (_uiTableGDY != null)
                {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab", 3f, posTran, 0));
                }
                else if (_guideUITableGDY != null)
                {
                    StartCoroutine(_guideUITableGDY.LoadEffectFromPool("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab", 3f,
                        posTran, 0));
                }
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_fenghuang");
            }
            else
            {
                if (_uiTableGDY != null)
                {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab", 3f, posTran, 0));
                }
                else if (_guideUITableGDY != null)
                {
                    StartCoroutine(_guideUITableGDY.LoadEffectFromPool("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab", 3f,
                        posTran, 0));
                }
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_long");
            }

            string fxName;
            // The text effect is keyed by bombType in the same FxName.GDYEffectZitiDict that
            // PlayGDYBombBoomFx keys by bomb count. A type with no entry plays its prefab and
            // voice but no text.
            if (FxName.GDYEffectZitiDict.TryGetValue(bombType, out fxName))
            {
                this.PlayFx(fxName, posTran, 3);
            }
        }


        /// <summary>
        /// Chooses a burst prefab and two timings from bombLun (1 to 3) and outBombType, and hands
        /// them to SetBombBoom on the active view. It then plays a count text and shakes the table.
        /// A bombLun outside 1 to 3 skips SetBombBoom but still plays the text and the shake.
        /// </summary>
        public void PlayGDYBombBoomFx(Transform posTran, int bombLun, int bombNumber, int outBombType, string fxNameUse,
            Transform flyStartParent, Vector3 flyStartLocalPos, bool isMe)
        {
            string fxName = "";
            float interval = 0;
            float effectInterval = 0;
            // In round 1 the fifth SetBombBoom argument is always true, while rounds 2 and 3 pass
            // isMe in that slot. An outBombType of 0, 1 or below matches no branch, so SetBombBoom
            // still runs, with an empty fxName and zero timings.
            if (bombLun == 1) //一轮炸弹
            {
                if (outBombType == 3) //千变
                {
                    fxName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_boom.prefab";
                    interval = 0.667f;
                    effectInterval = 1.9f;
                }
                else if (outBombType == 4) //火箭
                {
                    fxName = "DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_boom.prefab";
                    interval = 0.667f;
                    effectInterval = 1.9f;
                }
                else if (outBombType == 2 || outBombType >= 5)
                {
                    fxName = "DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_boom.prefab";
                    interval = 0.667f;
                    effectInterval = 1.9f;
                }
                if (_uiTableGDY != null)
                {
                    this.StartCoroutine(_uiTableGDY.SetBombBoom(fxNameUse, fxName, flyStartParent, flyStartLocalPos, true,
                        interval, isMe, posTran, new Vector3(0, 0, 0), effectInterval));
                }
                else if (_guideUITableGDY != null)
                {
                    this.StartCoroutine(_guideUITableGDY.SetBombBoom(fxNameUse, fxName, flyStartParent,
                        flyStartLocalPos, true, interval, isMe, posTran, new Vector3(0, 0, 0), effectInterval));
                }
            }
            else if (bombLun == 2) //二轮炸弹
            {
                // Round 2 uses a one-second interval for every type, with effectInterval 2 for
                // types 3 and 4 and 2.4 for type 2 or 5 and above.
                if (outBombType == 3) //千变
                {
                    fxName = "DDZ_gandengyan_zhadan_4/erlianzha_02_01_zhishengji.prefab";
                    interval = 1f;
                    effectInterval = 2f;
                }
                else if (outBombType == 4) //火箭
                {
                    fxName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_02_02_boom.prefab";
                    interval = 1f;
                    effectInterval = 2f;
                }
                else if (outBombType == 2 || outBombType >= 5)
                {
                    fxName = "DDZ_gandengyan_zhadan_4/erlunzha_02_03_feidie.prefab";
                    interval = 1f;
                    effectInterval = 2.4f;
                }

                if (_uiTableGDY != null)
                {
                    this.StartCoroutine(_uiTableGDY.SetBombBoom(fxNameUse, fxName, flyStartParent, flyStartLocalPos,
                        isMe ? true : false, interval, isMe, posTran, new Vector3(0, 0, 0), effectInterval));
                }
                else if (_guideUITableGDY != null)
                {
                    this.StartCoroutine(_guideUITableGDY.SetBombBoom(fxNameUse, fxName, flyStartParent,
                        flyStartLocalPos, isMe ? true : false, interval, isMe, posTran, new Vector3(0, 0, 0),
                        effectInterval));
                }
            }
            else if (bombLun == 3) //三轮炸弹
            {
                // Round 3 uses a 1.333-second interval for every type, with effectInterval 1.4 for
                // type 3 and 1.6 for the others.
                if (outBombType == 3) //千变
                {
                    fxName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_03_01_boom.prefab";
                    interval = 1.333f;
                    effectInterval = 1.4f;
                }
                else if (outBombType == 4) //火箭
                {
                    fxName = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_02_boom.prefab";
                    interval = 1.333f;
                    effectInterval = 1.6f;
                }
                else if (outBombType == 2 || outBombType >= 5)
                {
                    fxName = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_03_boom.prefab";
                    interval = 1.333f;
                    effectInterval = 1.6f;
                }
                if (_uiTableGDY != null)
                {
                    this.StartCoroutine(_uiTableGDY.SetBombBoom(fxNameUse, fxName, flyStartParent, flyStartLocalPos,
                        isMe ? true : false, interval, isMe, posTran, new Vector3(0, 0, 0), effectInterval));
                }
                else if (_guideUITableGDY != null)
                {
                    this.StartCoroutine(_guideUITableGDY.SetBombBoom(fxNameUse, fxName, flyStartParent,
                        flyStartLocalPos, isMe ? true : false, interval, isMe, posTran, new Vector3(0, 0, 0),
                        effectInterval));
                }
            }

            // Caps the count before the lookup, so any count above 10 reuses the key-10 text; 13
            // bombs, for example, look up key 10.
            if (bombNumber > 10)
            {
                bombNumber = 10;
            }

            string fxName1;
            // A missing key skips only the text; the shake still runs. The text lives one second,
            // unlike the three seconds used for special-bomb text.
            if (FxName.GDYEffectZitiDict.TryGetValue(bombNumber, out fxName1))
            {
                this.PlayFx(fxName1, posTran, 1);
            }

            ShakeForCardBomb();
        }

        /// <summary>
        /// Always clears all nine standby effects first, even when isShow is false, so any call
        /// leaves at most one standby effect visible. The row comes from the current trick's bomb
        /// number plus one, capped at 3; the column comes from nStar, capped at 5. For example, a
        /// trick bomb count of 1 with nStar 4 gives row 2 and the hongzhaji prefab.
        /// </summary>
        public void PlayGDYBombStandbyFx(bool isShow, int nStar = 0)
        {
            //先取消全部待机特效
            for (int i = 0; i < bombStandbyFxNameList.Count; i++)
            {
                string fxName = bombStandbyFxNameList[i];
                if (_uiTableGDY != null)
                {
                    _uiTableGDY.SetBombStandBy(false, fxName);
                }
                else if (_guideUITableGDY != null)
                {
                    _guideUITableGDY.SetBombStandBy(false, fxName);
                }

            }

            if (isShow)
            {
                int nowNum = 0;
                if (_uiTableGDY != null)
                {
                    nowNum = _uiTableGDY.GetNowTrickBombNum() + 1;
                }
                else if (_guideUITableGDY != null)
                {
                    nowNum = _guideUITableGDY.GetNowTrickBombNum() + 1;
                }

                // The cap keeps the fourth and later bombs of a trick on the third-row prefabs.
                if (nowNum > 3)
                {
                    nowNum = 3;
                }

                if (nStar > 5)
                {
                    nStar = 5;
                }

                // Stars below 3 show nothing. Because the clearing loop has already run, such a
                // call still hides any earlier standby effect.
                if (nStar < 3)
                {
                    return;
                }

                string fxName;
                // Row 1 is used only when nowNum is exactly 1, and row 2 only when it is 2. Any
                // other value, including 0 when neither view is set, selects the third row.
                if (nowNum == 1)
                {
                    if (nStar == 3)
                    {
                        fxName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab";
                    }
                    else if (nStar == 4)
                    {
                        fxName = "DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab";
                    }
                    else
                    {
                        fxName = "DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab";
                    }
                }
                else if (nowNum == 2)
                {
                    if (nStar == 3)
                    {
                        fxName = "DDZ_gandengyan_zhadan_4/erlunzha_02_01_zhishengji_use.prefab";
                    }
                    else if (nStar == 4)
                    {
                        fxName = "DDZ_gandengyan_zhadan_4/erlunzha_02_02_hongzhaji_use.prefab";
                    }
                    else
                    {
                        fxName = "DDZ_gandengyan_zhadan_4/erlunzha_02_03_feidiei_use.prefab";
                    }
                }
                else
                {
                    if (nStar == 3)
                    {
                        fxName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_03_01_use.prefab";

                    }
                    else if (nStar == 4)
                    {
                        fxName = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_02_use.prefab";
                    }
                    else
                    {
                        fxName = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_03_use.prefab";
                    }
                }

                if (_uiTableGDY != null)
                {
                    _uiTableGDY.SetBombStandBy(true, fxName);
                }
                else if (_guideUITableGDY != null)
                {
                    _guideUITableGDY.SetBombStandBy(true, fxName);
                }


            }

        }

        /// <summary>
        /// Forwards only the two transforms to PlayFx_PlayCardRocket2D.
        /// </summary>
        public void PlayFx_PlayRocket2D(Transform startTran, Transform endTran, int bombType)
        {
            PlayFx_PlayCardRocket2D(startTran, endTran);
        }

        /// <summary>
        /// The seat side, checked by the GameCommon predicates, picks the fly-off prefab variant
        /// (B, L, R or T), which lives three seconds. The shared blast lives 1.2 seconds and
        /// receives cardNum for its text. A seat matching none of the four tests plays no effect
        /// but still shakes and schedules the reward check.
        /// </summary>
        public void PlayFx_PlayCardBomb2D(int seatPosition, Transform pos, int cardNum)
        {
            //播送炸弹2D特效效果
            if (GameCommon.IsMySeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos, 3, false, 0);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }
            else if (GameCommon.IsLeftSeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos, 3, false, 0);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }
            else if (GameCommon.IsRightSeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos, 3, false, 0);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }
            else if (GameCommon.IsOppositeSeatPosition(seatPosition))
            {
                PlayFx("ZhadanEff/BombFlyOff_T.prefab", pos, 3, false, 0);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }

            //震动屏幕
            ShakeForCardBomb();

            //特效结束判断是否发奖
            StartCoroutine(GetBombShowEnd(1.2f));
        }

        /// <summary>
        /// Looks the table window up through DDZUIMgr rather than the _uiTableGDY field, so the
        /// guide view never shakes. The window must carry an Animation component that has a clip
        /// named "Shake"; that clip is made the default clip before Play so the parameterless call
        /// plays it.
        /// </summary>
        private void ShakeForCardBomb()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>())
            {
                UITableGDY uiTableGdy = DDZUIMgr.Instance.GetWindowView<UITableGDY>();
                if (uiTableGdy != null)
                {
                    uiTableGdy.GetComponent<Animation>().clip = uiTableGdy.GetComponent<Animation>().GetClip("Shake");
                    uiTableGdy.GetComponent<Animation>().Play();
                }
            }
        }

        /// <summary>
        /// Plays the take-off at pathPos and the blast at bombPos, each for three seconds. The
        /// blast text always uses the shuangwangzha sprite at 179x68, set in PlayFx.
        /// </summary>
        public void PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos)
        {
            PlayFx("RocketEff/RocketEffectTakeOff.prefab", pathPos, 3, false, 0);
            PlayFx("RocketEff/RocketEffectBlast.prefab", bombPos, 3, false, 0);

            ShakeForCardRocket();

            //特效结束判断是否发奖
            StartCoroutine(GetBombShowEnd(1.5f));
        }

        /// <summary>
        /// Same window lookup as ShakeForCardBomb, but it plays the "ShakeForRocket" clip.
        /// </summary>
        private void ShakeForCardRocket()
        {
            if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>())
            {
                UITableGDY uiTableGdy = DDZUIMgr.Instance.GetWindowView<UITableGDY>();
                if (uiTableGdy != null)
                {
                    uiTableGdy.GetComponent<Animation>().clip = uiTableGdy.GetComponent<Animation>().GetClip("ShakeForRocket");
                    uiTableGdy.GetComponent<Animation>().Play();
                }
            }
        }

        /// <summary>
        /// Loads asynchronously, so the instance appears after this method returns, and only if the
        /// loaded object is not null. Two paths are special-cased by exact string: BombBlast sets
        /// its Text child by cardNum, and RocketEffectBlast sets Boom/Text. Any other prefab is
        /// only activated, timed and optionally scaled.
        /// </summary>
        public void PlayFx(string path, Transform tran, float destroyTime = 3, bool isfanzhuan = false, int cardNum = 0, bool isNLunZha = false)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (GameObject go) =>
                {
                    if(go == null)
                    {
                        return;
                    }

                    var item = Instantiate(go, tran).transform;

                    if (path == "ZhadanEff/BombBlast.prefab")
                    {
                        var ani = item.GetComponent<Animation>();

                        var effBlastText = item.Find("Text").GetComponent<Image>();
                        var effBlastRectT = item.Find("Text").GetComponent<RectTransform>();

                        // Only counts 0, 4 and 5 are handled. Count 0 plays zhadanBlast1 and keeps
                        // the prefab's own text. A count such as 6 matches no case, so neither the
                        // sprite nor the size is set and no clip is chosen here.
                        switch (cardNum)
                        {
                            case 0:
                                ani.clip = ani.GetClip("zhadanBlast1");
                                ani.Play("zhadanBlast1");
                                break;
                            case 4:
                                effBlastText.sprite = sizha;
                                effBlastRectT.sizeDelta = new Vector2(293, 150);
                                ani.clip = ani.GetClip("zhadanBlast");
                                ani.Play("zhadanBlast");
                                break;
                            case 5:
                                effBlastText.sprite = wuzha;
                                effBlastRectT.sizeDelta = new Vector2(424, 150);
                                ani.clip = ani.GetClip("zhadanBlast");
                                ani.Play("zhadanBlast");
                                break;
                        }
                    }
                    else if (path == "RocketEff/RocketEffectBlast.prefab")
                    {
                        var effBlastText = item.Find("Boom").Find("Text").GetComponent<Image>();
                        var effBlastRectT = item.Find("Boom").Find("Text").GetComponent<RectTransform>();

                        effBlastText.sprite = shuangwangzha;
                        effBlastRectT.sizeDelta = new Vector2(179, 68);
                    }

                    // DestroyByTime is added to the instance, so each call creates an object that
                    // removes itself after destroyTime seconds. SetParent repeats the parent that
                    // Instantiate already gave.
                    item.gameObject.SetActive(true);
                    item.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                    item.gameObject.transform.SetParent(tran);
                    // isfanzhuan mirrors the X axis. If isNLunZha is also true, the uniform scale
                    // below replaces the mirror.
                    if (isfanzhuan)
                    {
                        item.localScale = new Vector3(-1, 1, 1);
                    }
                    if (isNLunZha)
                    {
                        // Uses the FLY_DURATION constant as a scale factor, so n-round effects are
                        // drawn at 0.8 on every axis.
                        item.localScale = new Vector3(FLY_DURATION,
                            FLY_DURATION, FLY_DURATION);
                    }

                }
            );
        }

        /// <summary>
        /// Runs on this component after the effect time and only sends UI_TABLE_SHOW_BF_REWARDS
        /// when BFGetBulletMgr's showBulletRewardGetEff flag is set at that moment, not when the
        /// bomb started.
        /// </summary>
        private IEnumerator GetBombShowEnd(float effEndTime)
        {
            yield return new WaitForSeconds(effEndTime);

            //发送事件 按钮闪烁
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff)
            {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW_BF_REWARDS);
            }
        }

        //播放红绿灰特效
        public void PlayFx_HML(string path, Transform tran, float destroyTime = 3, bool isfanzhuan = false)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (GameObject go) =>
            {
                var item = Instantiate(go, tran).transform;
                item.gameObject.SetActive(true);
                item.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                if (isfanzhuan)
                {
                    item.localScale = new Vector3(-1, 1, 1);
                }

            }, true);
        }

        /// <summary>
        /// 设置座位对应的transform（金币飞行）
        /// </summary>
        public void SetDicFlyParent(int seatPosition,Transform parent)
        {
            // The indexer adds a missing seat or replaces an earlier transform, so the latest call
            // per seat wins. These transforms are the start and end points of every coin flight
            // and the anchors of the swipe light.
            _dicFlyParent[seatPosition] = parent;
        }

        /// <summary>
        /// 设置座位对应的transform（金币飞行）
        /// </summary>
        public void SetDicFlyDest(int seatPosition,Transform parent)
        {
            // Read only by PlayFxGoldFly, for keys 1001, 1002 and 1003.
            _dicFlyDest[seatPosition] = parent;
        }

        /// <summary>
        /// Each template is loaded only while its field is still null. The loaded prefab is
        /// instantiated as an inactive child of this transform, gets a TableGoldFly component with
        /// InitUi called, and is then kept for TableManager.TableGoldFly to use. Until a callback
        /// runs, its field stays null.
        /// </summary>
        private void InitResultGoldFly()
        {
            if (null == _fxFlyPrefab)
            {
                var preRoot = this.transform;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject),
                    (UnityEngine.Object pref) =>
                    {
                        // preRoot is a Unity object, so the == null test is also true after this
                        // component's transform has been destroyed, and a late callback then does
                        // nothing.
                        if (pref == null || preRoot == null)
                        {
                            return;
                        }
                        var go = UnityEngine.Object.Instantiate(pref as GameObject);
                        if (go == null)
                        {
                            return;
                        }

                        go.transform.SetParent(preRoot);
                        go.SetActiveEx(false);
                        _fxFlyPrefab = go.transform;
                        _fxFlyPrefab.gameObject.AddComponent<TableGoldFly>().InitUi();
                    });

            }
            if (null == _fxFlyPrefab_jinbidui)
            {
                var preRoot = this.transform;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB_JINBIDUI, typeof(GameObject),
                    (UnityEngine.Object pref) =>
                    {
                        if (pref == null || preRoot == null)
                        {
                            return;
                        }
                        var go = UnityEngine.Object.Instantiate(pref as GameObject);
                        if (go == null)
                        {
                            return;
                        }

                        go.transform.SetParent(preRoot);
                        go.SetActiveEx(false);
                        _fxFlyPrefab_jinbidui = go.transform;
                        _fxFlyPrefab_jinbidui.gameObject.AddComponent<TableGoldFly>().InitUi();
                    });

            }
        }

        /// <summary>
        /// Starts three independent async loads; the callbacks may finish in any order, and each
        /// writes only its own sprite field.
        /// </summary>
        private void InitBombTextImage()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_SIZHA_PATH, typeof(Sprite), (UnityEngine.Object obj) =>
            {
                sizha = obj as Sprite;
            });

            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_WUZHA_PATH, typeof(Sprite), (UnityEngine.Object obj) =>
            {
                wuzha = obj as Sprite;
            });
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_SHUANGWANG_PATH, typeof(Sprite), (UnityEngine.Object obj) =>
            {
                shuangwangzha = obj as Sprite;
            });
        }

        /// <summary>
        /// Template for seat-to-seat flights and bomb losses; filled in InitResultGoldFly.
        /// </summary>
        private Transform _fxFlyPrefab;

        /// <summary>
        /// Template used only by PlayJinbiduiGoldFly through EachPointsGoldFly.
        /// </summary>
        private Transform _fxFlyPrefab_jinbidui;
        // 结算阶段，炸弹掉分和获得得分
        private const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab";
        /// <summary>
        /// Loaded into _fxFlyPrefab_jinbidui; the constant above is loaded into _fxFlyPrefab.
        /// </summary>
        private const string RESULT_GOLD_FLY_PREFAB_JINBIDUI = "EffPref/DDZ_jinbidui_fly_particle/DDZ_jinbidui_fly_particle.prefab";

        /// <summary>
        /// Keyed by the int seat position that GDYManager.SeatIdToIntSeatPosition returns, not by
        /// the raw seat id.
        /// </summary>
        private Dictionary<int, Transform> _dicFlyParent = new Dictionary<int, Transform>();
        private Dictionary<int, Transform> _dicFlyDest = new Dictionary<int, Transform>();

        //金币
        private Vector3 GOLD_FLY_SCALE = new Vector3(0.4f, 0.4f, 0.4f);

        private const float EXPLODE_DURATION = 0.3f;
        /// <summary>
        /// Besides its name, PlayFx reads this value as the 0.8 uniform scale for n-round effects.
        /// </summary>
        private const float FLY_DURATION = 0.8f;
        private const float RANDOM_RANGE = 80f;

        #region 金币飞和金币滑光

        /// <summary>
        /// Plays the view's score flight with the whole loseChips map, then one coin flight per
        /// losing seat to target. The i-th seat id is paired with the i-th dictionary entry, and
        /// that entry's first value is the coin amount. Both collections must be built in matching
        /// order, loseChips needs at least as many entries as loseSeatIds, and every seat must
        /// already be registered through SetDicFlyParent.
        /// </summary>
        public void BombLoseGoldFly(Dictionary<string, List<long>> loseChips, List<int> loseSeatIds, Transform target)
        {
            // 播放炸弹掉分
            if (_uiTableGDY != null)
            {
                StartCoroutine(_uiTableGDY.BombLoseScoreFly(loseChips));
            }
            else if (_guideUITableGDY != null)
            {
                StartCoroutine(_guideUITableGDY.BombLoseScoreFly(loseChips));
            }

            for (int i = 0; i < loseSeatIds.Count; i++)
            {
                int loseSeatPosition = MonoSingleton<GDYManager>.Instance.SeatIdToIntSeatPosition(loseSeatIds[i]);
                // The indexer, unlike the ContainsKey checks elsewhere, throws when the seat was
                // never registered.
                Transform fromPanel = _dicFlyParent[loseSeatPosition];
                var value = loseChips.ElementAt(i).Value;
                var coin = value[0];
                TableManager.Instance.TableGoldFly(_fxFlyPrefab, fromPanel, target, coin, MonoSingleton<GDYManager>.Instance.tableInfo.config.winCoinLimit);
            }
            SoundMgr.Instance.PlayVoice("win_coin");
        }

        public void PlayJinbiduiGoldFly(int winSeatId, List<Transform> jinbiduiPoints, long changeChip)
        {
            // The winner's registered transform, despite the local name, is the destination.
            // EachPointsGoldFly receives each point as its source, so coins fly from every point
            // to the winner, each flight carrying the full changeChip.
            var winSeatPosition = MonoSingleton<GDYManager>.Instance.SeatIdToIntSeatPosition(winSeatId); // 前端
            var fromPanel = _dicFlyParent[winSeatPosition];
            for (int i = 0; i < jinbiduiPoints.Count; i++)
            {
                var item = jinbiduiPoints[i];
                EachPointsGoldFly(item, fromPanel, changeChip);
            }

            SoundMgr.Instance.PlayVoice("win_coin");

            // Wraps the single winner in a list so it can reuse the same delayed swipe-light
            // coroutine as PlayFxGoldFly.
            List<int> objList = new List<int>() { winSeatPosition };
            StartCoroutine(CoPlayFx_GoldSwipeLight(objList));
        }

        private void EachPointsGoldFly(Transform fromPanel, Transform toPanel, long changeChip)
        {
            TableManager.Instance.TableGoldFly(_fxFlyPrefab_jinbidui, fromPanel, toPanel, changeChip, MonoSingleton<GDYManager>.Instance.tableInfo.config.winCoinLimit);
        }

        /// <summary>
        /// 一个玩家可能人赢也可能输，所以播放特殊的金币飞行
        /// </summary>
        /// <param name="dicWin"></param>
        /// <param name="dicChangeChip"></param>
        public void PlayFxGoldFly(Dictionary<int, bool> dicWin, Dictionary<int, long> dicChangeChip)
        {
            // Moves the fly-parent transforms for keys 1001 to 1003 onto their destination
            // positions before any flight starts. All three keys must exist in both dictionaries.
            _dicFlyParent[1001].position = _dicFlyDest[1001].position;
            _dicFlyParent[1002].position = _dicFlyDest[1002].position;
            _dicFlyParent[1003].position = _dicFlyDest[1003].position;
            List<int> listLose = new List<int>();
            List<int> listWin = new List<int>();

            foreach (var item in dicWin.Keys)
            {
                if (dicWin[item])
                {
                    //赢家
                    listWin.Add(item);
                }
                else
                {
                    //输家
                    listLose.Add(item);
                }
            }

            // With no winner the method returns before any flight, sound or swipe light, even if
            // there are losers.
            if (listWin.Count == 0)
            {
                return;
            }

            // Every loser flies to every winner, and each flight carries the loser's full amount.
            // For example, two losers and two winners give four flights; a loser with 300 in
            // dicChangeChip sends 300 toward each winner. Each loser must have a dicChangeChip
            // entry.
            for (int i = 0; i < listLose.Count; i++)
            {
                int fromSeatPosition = listLose[i];
                for (int k = 0; k < listWin.Count; k++)
                {
                    int toSeatPosition = listWin[k];
                    long changeChip = dicChangeChip[fromSeatPosition];
                    EachPlayerGoldFly(fromSeatPosition, toSeatPosition, changeChip);
                }
            }

            SoundMgr.Instance.PlayVoice("win_coin");

            StartCoroutine(CoPlayFx_GoldSwipeLight(listWin));
        }


        /// <summary>
        /// A source seat without a registered transform is skipped. An unknown destination seat is
        /// not skipped; it is passed to TableGoldFly as a null toPanel.
        /// </summary>
        private void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip)
        {
            if (!_dicFlyParent.ContainsKey(fromSeatPosition))
            {
                return;
            }
            var fromPanel = _dicFlyParent[fromSeatPosition];

            Transform toPanel = null;
            if (_dicFlyParent.ContainsKey(toSeatPosition))
            {
                toPanel = _dicFlyParent[toSeatPosition];
            }

            TableManager.Instance.TableGoldFly(_fxFlyPrefab, fromPanel, toPanel, changeChip, MonoSingleton<GDYManager>.Instance.tableInfo.config.winCoinLimit);
        }


        /// <summary>
        /// The 1.6-second wait lets the coins arrive before the swipe light plays. Winners without
        /// a registered transform are skipped.
        /// </summary>
        private IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin)
        {
            float flyTime = 1.6f;
            yield return new WaitForSeconds(flyTime);
            for (int i = 0; i < listWin.Count; i++)
            {
                int seatPosition = listWin[i];
                if (!_dicFlyParent.ContainsKey(seatPosition))
                {
                    continue;
                }
                var fromPanel = _dicFlyParent[seatPosition];
                PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1f, fromPanel.position);
            }
        }

        /// <summary>
        /// The effect is re-parented to the scene UI layer and LocalNormalize is called before the
        /// position is assigned. Setting the position last makes pos the final world position,
        /// whatever the normalize call changes.
        /// </summary>
        private FxLoader PlayUiFx(string fxName, float duration, Vector3 pos)
        {
            return MonoSingleton<FxMgr>.Instance.CreateFx(fxName, duration, true, (fxLoader, paramObj) =>
            {
                var trans = fxLoader.transRoot;
                trans.SetParent(DDZUIMgr.Instance.layers[UILayers.SceneLayer.Name].transform);
                trans.LocalNormalize();
                trans.position = pos;
            });
        }
        #endregion 金币飞和金币滑光

    }
}
