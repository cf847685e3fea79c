/*
 * Plays the table's effects: pooled prefab animations anchored to given transforms, bomb and
 * rocket blasts with word sprites and window shakes, a standby effect that follows the current
 * bomb round, and coin flights between seats at settlement. Most effects go through _uiTableGDY
 * when it is set and otherwise through _guideUITableGDY_XL, so one of the two should be assigned;
 * with neither, those calls do nothing. Awake publishes the component as Instance and starts async
 * loads of three word sprites and two coin-flight templates, which later calls read from fields.
 * Seat transforms must be registered through SetDicFlyParent and SetDicFlyDest before the
 * coin-flight methods run, because several of them index those dictionaries directly. Blasts and
 * rockets end with a delayed event from GetBombShowEnd, and coin flights end with a delayed sweep
 * light over each winner.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine.UI;
using System.Linq;

namespace DDZ {
    public class GDYTableFxCtrl_XL : MonoBehaviour {
        /// <summary>
        /// Set in Awake to whichever instance woke last, so a second copy on the scene replaces the
        /// first as the static entry point.
        /// </summary>
        public static GDYTableFxCtrl_XL Instance;
        /// <summary>
        /// Word sprite placed on the BombBlast prefab when cardNum is 4; overwritten by the async
        /// load in InitBombTextImage once its callback runs, so an Inspector value only lasts until
        /// then.
        /// </summary>
        public Sprite sizha;
        /// <summary>
        /// Word sprite used for cardNum 5 in PlayFx, filled the same way from PATH_WUZHA_PATH.
        /// </summary>
        public Sprite wuzha;
        /// <summary>
        /// Word sprite set on the rocket blast's Boom/Text image, filled from PATH_SHUANGWANG_PATH.
        /// </summary>
        public Sprite shuangwangzha;
        const string PATH_SIZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangBomb_4.png";
        const string PATH_WUZHA_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangBomb_5.png";
        const string PATH_SHUANGWANG_PATH = "UI/Atlas/table_base/effects/BombFxImg/BigBangShuangwang.png";
        /// <summary>
        /// Main table window; when non-null it takes priority over the guide window in every
        /// branching call below.
        /// </summary>
        public UITableGDY_XL _uiTableGDY;
        /// <summary>
        /// Guide table window, used only when _uiTableGDY is null; it exposes the same effect
        /// methods (LoadEffectFromPool, SetBombBoom, SetBombStandBy and others).
        /// </summary>
        public GuideUITableGDY_XL _guideUITableGDY_XL;

        /// <summary>
        /// Every standby effect name PlayGDYBombStandbyFx can choose appears in this list, which
        /// lets that method switch all of them off before showing one; a new standby prefab must be
        /// added here too or it will stay on screen.
        /// </summary>
        List<string> bombStandbyFxNameList = new List<string>()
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
            "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab",
        };

        /// <summary>
        /// Hidden instance of RESULT_GOLD_FLY_PREFAB used as the template for seat-to-seat coin
        /// flights; null until its async load completes, and it is passed to TableGoldFly as is.
        /// </summary>
        Transform _fxFlyPrefab;
        /// <summary>
        /// Hidden template for coin-pile flights in EachPointsGoldFly, loaded from
        /// RESULT_GOLD_FLY_PREFAB_JINBIDUI.
        /// </summary>
        Transform _fxFlyPrefab_jinbidui;
        const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab";
        const string RESULT_GOLD_FLY_PREFAB_JINBIDUI = "EffPref/DDZ_jinbidui_fly_particle/DDZ_jinbidui_fly_particle.prefab";


        /// <summary>
        /// Seat position to the transform coins fly from or to; keys are whatever callers register,
        /// and PlayFxGoldFly expects 1001, 1002 and 1003 to be present.
        /// </summary>
        Dictionary<int, Transform> _dicFlyParent = new Dictionary<int, Transform>();
        /// <summary>
        /// Seat position to the transform whose world position PlayFxGoldFly copies onto the
        /// matching _dicFlyParent entry before coins fly.
        /// </summary>
        Dictionary<int, Transform> _dicFlyDest = new Dictionary<int, Transform>();

        Vector3 GOLD_FLY_SCALE = new Vector3(1, 1, 1);
        const float EXPLODE_DURATION = 0.3f;
        /// <summary>
        /// Also read by PlayFx as the uniform local scale applied when isNLunZha is true, giving a
        /// scale of 0.8 on each axis.
        /// </summary>
        const float FLY_DURATION = 0.8f;
        const float RANDOM_RANGE = 80f;

        #region 生命周期函数
        /// <summary>
        /// The sprite and template loads start here, so any effect played before their callbacks
        /// run sees null fields.
        /// </summary>
        private void Awake() {
            Instance = this;
            InitBombTextImage();
            InitResultGoldFly();
        }
        #endregion

        #region 上楼
        /// <summary>
        /// Plays the shared effect after the given delay for 2 seconds at posTran with no offset;
        /// the trailing arguments are passed unchanged to LoadEffectFromPool.
        /// </summary>
        public void PlayFx_PlayShangLou(Transform posTran, float delay) {
            if (_uiTableGDY != null) {
                StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_GDY/shanglou2/TableShangLouEffect2.prefab", 2f, posTran, delay, new Vector3(0, 0, 0), true, false, 0));
            } else if (_guideUITableGDY_XL != null) {
                StartCoroutine(_guideUITableGDY_XL.LoadEffectFromPool("DDZ_GDY/shanglou2/TableShangLouEffect2.prefab", 2f, posTran, delay, new Vector3(0, 0, 0), true, false, 0));
            }
        }

        #endregion
        #region 绝杀
        /// <summary>
        /// Same route as above, but lasts 1.22 seconds and sits 120 units above posTran.
        /// </summary>
        public void PlayFx_PlayJueSha(Transform posTran, float delay) {
            if (_uiTableGDY != null) {
                StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_juesha_zi_Ani.prefab", 1.22f, posTran, delay, new Vector3(0, 120, 0), true, false, 0));
            } else if (_guideUITableGDY_XL != null) {
                StartCoroutine(_guideUITableGDY_XL.LoadEffectFromPool("DDZ_gandengyan_zhadan_4/DDZ_dengyanzha_juesha_zi_Ani.prefab", 1.22f, posTran, delay, new Vector3(0, 120, 0), true, false, 0));
            }
        }
        #endregion

        #region 敲桌子
        /// <summary>
        /// Loading is skipped while CheckEffectPlaying reports true for prefabName, so repeated
        /// calls for one prefab do not stack copies; seatIndex is forwarded as the last argument.
        /// </summary>
        public void PlayFx_PlayQiaoZhuoZi(string prefabName, Transform posTran, int seatIndex) {
            if (_uiTableGDY != null) {
                if (!_uiTableGDY.CheckEffectPlaying(prefabName))
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool(prefabName, 1.067f, posTran, 0, new Vector3(0, 0, 0), false, false, seatIndex));
            } else if (_guideUITableGDY_XL != null) {
                if (!_guideUITableGDY_XL.CheckEffectPlaying(prefabName))
                    StartCoroutine(_guideUITableGDY_XL.LoadEffectFromPool(prefabName, 1.067f, posTran, 0, new Vector3(0, 0, 0), false, false, seatIndex));
            }
        }
        #endregion

        #region 首出
        /// <summary>
        /// Lasts 2.34 seconds, offset 50 units up, with seatIndex forwarded.
        /// </summary>
        public void PlayFx_ShouChu(Transform posTran, int seatIndex) {
            if (_uiTableGDY != null) {
                StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_GDY/shouchu/ShouChuEffect.prefab", 2.34f, posTran, 0, new Vector3(0, 50, 0), false, false, seatIndex));
            } else if (_guideUITableGDY_XL != null) {
                StartCoroutine(_guideUITableGDY_XL.LoadEffectFromPool("DDZ_GDY/shouchu/ShouChuEffect.prefab", 2.34f, posTran, 0, new Vector3(0, 50, 0), false, false, seatIndex));
            }
        }
        #endregion

        #region 报炸箭头
        /// <summary>
        /// Closes the effect by the same prefab name PlayFx_PlayBombArrow loads, so the two names
        /// must stay identical.
        /// </summary>
        public void CloseBombArrowEffect() {
            if (_uiTableGDY != null) {
                _uiTableGDY.CloseEffect("DDZ_GDY/bombarrow/TableBombArrowEffect.prefab");
            } else if (_guideUITableGDY_XL != null) {
                _guideUITableGDY_XL.CloseEffect("DDZ_GDY/bombarrow/TableBombArrowEffect.prefab");
            }
        }

        /// <summary>
        /// Plays for 1 second at posTran with seatIndex forwarded; CloseBombArrowEffect can end it
        /// early.
        /// </summary>
        public void PlayFx_PlayBombArrow(Transform posTran, int seatIndex) {
            if (_uiTableGDY != null) {
                StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_GDY/bombarrow/TableBombArrowEffect.prefab", 1f, posTran, 0, new Vector3(0, 0, 0), false, false, seatIndex));
            } else if (_guideUITableGDY_XL != null) {
                StartCoroutine(_guideUITableGDY_XL.LoadEffectFromPool("DDZ_GDY/bombarrow/TableBombArrowEffect.prefab", 1f, posTran, 0, new Vector3(0, 0, 0), false, false, seatIndex));
            }
        }
        #endregion
        #region 关门
        /// <summary>
        /// Each seat from 0 to 4 picks its own prefab key, offset and trailing argument; any other
        /// seatIndex plays nothing. For example seat 2 loads GUAN_MEN_PREFAB_RIGHT offset by (-100,
        /// -160) with trailing argument 0.
        /// </summary>
        public void PlayFx_PlayGuanMen(Transform posTran, int seatIndex) {
            // Seats 0 and 1 share GUAN_MEN_PREFAB_MY but differ in offset, (0, -130) against (30,
            // -50), and pass 3 and 1 as the last argument.
            if (seatIndex == 0) {
                if (_uiTableGDY != null) {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("GUAN_MEN_PREFAB_MY", 1.33f, posTran, 0, new Vector3(0, -130, 0), false, false, 3));
                } else if (_guideUITableGDY_XL != null) {
                    StartCoroutine(_guideUITableGDY_XL.LoadEffectFromPool("GUAN_MEN_PREFAB_MY", 1.33f, posTran, 0, new Vector3(0, -130, 0), false, false, 3));
                }
            } else if (seatIndex == 1) {
                if (_uiTableGDY != null) {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("GUAN_MEN_PREFAB_MY", 1.33f, posTran, 0, new Vector3(30, -50, 0), false, false, 1));
                } else if (_guideUITableGDY_XL != null) {
                    StartCoroutine(_guideUITableGDY_XL.LoadEffectFromPool("GUAN_MEN_PREFAB_MY", 1.33f, posTran, 0, new Vector3(30, -50, 0), false, false, 1));
                }
            } else if (seatIndex == 2) {
                if (_uiTableGDY != null) {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("GUAN_MEN_PREFAB_RIGHT", 1.33f, posTran, 0, new Vector3(-100, -160, 0), false, false, 0));
                } else if (_guideUITableGDY_XL != null) {
                    StartCoroutine(_guideUITableGDY_XL.LoadEffectFromPool("GUAN_MEN_PREFAB_RIGHT", 1.33f, posTran, 0, new Vector3(-100, -160, 0), false, false, 0));
                }
            } else if (seatIndex == 3) {
                if (_uiTableGDY != null) {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("GUAN_MEN_PREFAB_OPPOSITE", 1.33f, posTran, 0, new Vector3(0, -332, 0), false, false, 0));
                } else if (_guideUITableGDY_XL != null) {
                    StartCoroutine(_guideUITableGDY_XL.LoadEffectFromPool("GUAN_MEN_PREFAB_OPPOSITE", 1.33f, posTran, 0, new Vector3(0, -332, 0), false, false, 0));
                }
            } else if (seatIndex == 4) {
                if (_uiTableGDY != null) {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("GUAN_MEN_PREFAB_LEFT", 1.33f, posTran, 0, new Vector3(100, -160, 0), false, false, 0));
                } else if (_guideUITableGDY_XL != null) {
                    StartCoroutine(_guideUITableGDY_XL.LoadEffectFromPool("GUAN_MEN_PREFAB_LEFT", 1.33f, posTran, 0, new Vector3(100, -160, 0), false, false, 0));
                }
            }
        }
        #endregion

        #region N星炸                                                                                                         
        /// <summary>
        /// seatPosition is not read; count is passed as the last LoadEffectFromPool argument where
        /// other methods pass a seat index.
        /// </summary>
        public void PlayFx_PlayNXingZha(int seatPosition, Transform posTran, int count) {
            if (_uiTableGDY != null) {
                StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_Guan_Egg/n_xing_zha/TableNXingZhaEffect.prefab", 1f, posTran, 0, new Vector3(0, 0, 0), false, false, count));
            } else if (_guideUITableGDY_XL != null) {
                StartCoroutine(_guideUITableGDY_XL.LoadEffectFromPool("DDZ_Guan_Egg/n_xing_zha/TableNXingZhaEffect.prefab", 1f, posTran, 0, new Vector3(0, 0, 0), false, false, count));
            }
        }
        #endregion

        #region 牌型炸



        /// <summary>
        /// Bomb types listed in TableManager.BOMB_NORMAL play the card bomb with the number of
        /// cards as cardNum plus the "bomb" voice; every other type goes to the special bomb. For
        /// example a four-card normal bomb reaches PlayFx with cardNum 4 and gets the sizha word
        /// sprite.
        /// </summary>
        public void PlayFx_PlayBomb2D(int seatPosition, Transform posTran, List<int> cards, int bombType) {
            // cards must be non-null on this branch because its Count is read.
            if (TableManager.BOMB_NORMAL.Contains(bombType)) {
                PlayFx_PlayCardBomb2D(seatPosition, posTran, cards.Count);
                SoundMgr.Instance.PlayVoice("bomb");
            } else {
                PlayFx_PlaySpecialBomb(posTran, bombType);
            }
        }

        /// <summary>
        /// 牌型炸弹
        /// </summary>
        /// <param name="posTran"></param>
        /// <param name="bombType">1基础炸弹 2浪 3白虎 4凤凰</param>
        public void PlayFx_PlaySpecialBomb(Transform posTran, int bombType) {
            // Types 2, 3 and 4 each have their own prefab and voice; any other value, type 1
            // included, falls to the last branch.
            if (bombType == 2) {
                if (_uiTableGDY != null) {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab", 3f, posTran, 0, new Vector3(0, 0, 0), false, false, 0));
                } else if (_guideUITableGDY_XL != null) {
                    StartCoroutine(_guideUITableGDY_XL.LoadEffectFromPool("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab", 3f, posTran, 0, new Vector3(0, 0, 0), false, false, 0));
                }
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_lang");
            } else if (bombType == 3) {
                if (_uiTableGDY != null) {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab", 3f, posTran, 0, new Vector3(0, 0, 0), false, false, 0));
                } else if (_guideUITableGDY_XL != null) {
                    StartCoroutine(_guideUITableGDY_XL.LoadEffectFromPool("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab", 3f, posTran, 0, new Vector3(0, 0, 0), false, false, 0));
                }
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_baihu");
            } else if (bombType == 4) {
                if (_uiTableGDY != null) {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab", 3f, posTran, 0, new Vector3(0, 0, 0), false, false, 0));
                } else if (_guideUITableGDY_XL != null) {
                    StartCoroutine(_guideUITableGDY_XL.LoadEffectFromPool("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab", 3f, posTran, 0, new Vector3(0, 0, 0), false, false, 0));
                }
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_fenghuang");
            } else {
                if (_uiTableGDY != null) {
                    StartCoroutine(_uiTableGDY.LoadEffectFromPool("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab", 3f, posTran, 0, new Vector3(0, 0, 0), false, false, 0));
                } else if (_guideUITableGDY_XL != null) {
                    StartCoroutine(_guideUITableGDY_XL.LoadEffectFromPool("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab", 3f, posTran, 0, new Vector3(0, 0, 0), false, false, 0));
                }
                SoundMgr.Instance.PlayVoice("ddz_bigbang_effect_long");

            }
            // The word effect is keyed by bombType in the same FxName.GDYEffectZitiDict that
            // PlayGDYBombBoomFx keys by bomb count, so both share one key space; a missing key
            // just skips the word.
            string fxWord;
            if (FxName.GDYEffectZitiDict.TryGetValue(bombType, out fxWord)) {
                // The word stays for 3 seconds, matching the 3-second bomb prefabs above.
                PlayFx(fxWord, posTran, 3);
            }
        }

        #region 炸弹炸响
        /// <summary>
        /// Chooses an explosion prefab, start delay and length from the round (bombLun 1 to 4) and
        /// outBombType, hands them with the fly start point to SetBombBoom, then shows a word for
        /// the bomb count and shakes the window. For example bombLun 2 with outBombType 4 gives
        /// gandengyan_zhadan_02_02_boom with a 1 second delay and 2 seconds length.
        /// </summary>
        public void PlayGDYBombBoomFx(Transform posTran, int bombLun, int bombNumber, int outBombType, string fxNameUse, Transform flyStartParent, Vector3 flyStartLocalPos, bool isMe) {
            string fxName = "";
            float delayTime = 0;
            float duration = 0;
            // In rounds 1 to 3, outBombType 3 and 4 have their own prefab, and 2 or anything from
            // 5 up share the third; types 0 and 1 leave fxName empty with zero delay and length,
            // and that is still passed on.
            if (bombLun == 1) {
                if (outBombType == 3) {
                    fxName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_boom.prefab";
                    delayTime = 0.667f;
                    duration = 1.9f;

                } else if (outBombType == 4) {
                    fxName = "DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_boom.prefab";
                    delayTime = 0.667f;
                    duration = 1.9f;
                } else if (outBombType == 2 || outBombType >= 5) {
                    fxName = "DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_boom.prefab";
                    delayTime = 0.667f;
                    duration = 1.9f;
                }
                if (_uiTableGDY != null) {
                    // Round 1 passes true as the fifth argument whatever isMe is, while rounds 2
                    // to 4 pass isMe there.
                    StartCoroutine(_uiTableGDY.SetBombBoom(fxNameUse, fxName, flyStartParent, flyStartLocalPos, true, delayTime, isMe, posTran, new Vector3(0, 0, 0), duration));
                } else if (_guideUITableGDY_XL != null) {
                    StartCoroutine(_guideUITableGDY_XL.SetBombBoom(fxNameUse, fxName, flyStartParent, flyStartLocalPos, true, delayTime, isMe, posTran, new Vector3(0, 0, 0), duration));
                }
            } else if (bombLun == 2) {
                if (outBombType == 3) {
                    fxName = "DDZ_gandengyan_zhadan_4/erlianzha_02_01_zhishengji.prefab";
                    delayTime = 1f;
                    duration = 2f;

                } else if (outBombType == 4) {
                    fxName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_02_02_boom.prefab";
                    delayTime = 1f;
                    duration = 2f;

                } else if (outBombType == 2 || outBombType >= 5) {
                    fxName = "DDZ_gandengyan_zhadan_4/erlunzha_02_03_feidie.prefab";
                    delayTime = 1f;
                    duration = 2.4f;
                }
                if (_uiTableGDY != null) {
                    StartCoroutine(_uiTableGDY.SetBombBoom(fxNameUse, fxName, flyStartParent, flyStartLocalPos, isMe ? true : false, delayTime, isMe, posTran, new Vector3(0, 0, 0), duration));
                } else if (_guideUITableGDY_XL != null) {
                    StartCoroutine(_guideUITableGDY_XL.SetBombBoom(fxNameUse, fxName, flyStartParent, flyStartLocalPos, isMe ? true : false, delayTime, isMe, posTran, new Vector3(0, 0, 0), duration));
                }
            } else if (bombLun == 3) {
                if (outBombType == 3) {
                    fxName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_03_01_boom.prefab";
                    delayTime = 1.333f;
                    duration = 1.4f;

                } else if (outBombType == 4) {
                    fxName = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_02_boom.prefab";
                    delayTime = 1.333f;
                    duration = 1.6f;
                } else if (outBombType == 2 || outBombType >= 5) {
                    fxName = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_03_boom.prefab";
                    delayTime = 1.333f;
                    duration = 1.6f;
                }
                if (_uiTableGDY != null) {
                    StartCoroutine(_uiTableGDY.SetBombBoom(fxNameUse, fxName, flyStartParent, flyStartLocalPos, isMe ? true : false, delayTime, isMe, posTran, new Vector3(0, 0, 0), duration));
                } else if (_guideUITableGDY_XL != null) {
                    StartCoroutine(_guideUITableGDY_XL.SetBombBoom(fxNameUse, fxName, flyStartParent, flyStartLocalPos, isMe ? true : false, delayTime, isMe, posTran, new Vector3(0, 0, 0), duration));
                }
            } else if (bombLun == 4) {
                fxName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_boom.prefab";
                delayTime = 1.333f;
                duration = 3f;
                if (_uiTableGDY != null) {
                    StartCoroutine(_uiTableGDY.SetBombBoom(fxNameUse, fxName, flyStartParent, flyStartLocalPos, isMe ? true : false, delayTime, isMe, posTran, new Vector3(0, 0, 0), duration));
                } else if (_guideUITableGDY_XL != null) {
                    StartCoroutine(_guideUITableGDY_XL.SetBombBoom(fxNameUse, fxName, flyStartParent, flyStartLocalPos, isMe ? true : false, delayTime, isMe, posTran, new Vector3(0, 0, 0), duration));
                }
            }


            // Counts above 10 share the entry for 10, so 12 looks up key 10.
            if (bombNumber > 10) {
                bombNumber = 10;
            }
            string fxWord;
            if (FxName.GDYEffectZitiDict.TryGetValue(bombNumber, out fxWord)) {
                PlayFx(fxWord, posTran, 1);
            }
            // Shakes the windows even when no explosion prefab was chosen.
            ShakeForCardBomb();
        }
        #endregion

        #region 炸弹保存buff特效
        /// <summary>
        /// All standby effects are switched off first, so at most one is shown after the call, and
        /// isShow false only clears. The round is GetNowTrickBombNum plus one, capped at 4, and
        /// stars above 5 count as 5. For example a trick bomb count of 1 with nStar 7 gives round 2
        /// and star 5, which picks erlunzha_02_03_feidiei_use.
        /// </summary>
        public void PlayGDYBombStandbyFx(bool isShow, int nStar = 0) {
            for (int i = 0; i < bombStandbyFxNameList.Count; i++) {
                string fxName = bombStandbyFxNameList[i];
                if (_uiTableGDY != null) {
                    _uiTableGDY.SetBombStandBy(false, fxName);
                } else if (_guideUITableGDY_XL != null) {
                    _guideUITableGDY_XL.SetBombStandBy(false, fxName);
                }
            }

            // With neither window set, nLun stays 0 and the final else branch picks a name, but no
            // window receives it.
            if (isShow) {
                int nLun = 0;
                if (_uiTableGDY != null) {
                    nLun = _uiTableGDY.GetNowTrickBombNum();
                    nLun += 1;
                } else if (_guideUITableGDY_XL != null) {
                    nLun = _guideUITableGDY_XL.GetNowTrickBombNum();
                    nLun += 1;
                }
                if (nLun > 4) {
                    nLun = 4;
                }
                if (nStar > 5) {
                    nStar = 5;
                }
                // Fewer than 3 stars shows nothing, after the clearing above.
                if (nStar < 3) {
                    return;
                }

                string fxName;
                // In rounds 1 to 3, stars 3 and 4 each have their own name and star 5 takes the
                // else branch.
                if (nLun == 1) {
                    if (nStar == 3) {
                        fxName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_01_01_use.prefab";
                    } else if (nStar == 4) {
                        fxName = "DDZ_gandengyan_zhadan_4/yilunzha_01_02_zhayaotong_use.prefab";
                    } else {
                        fxName = "DDZ_gandengyan_zhadan_4/yilunzha_01_03_shuilei_use.prefab";
                    }
                } else if (nLun == 2) {
                    if (nStar == 3) {
                        fxName = "DDZ_gandengyan_zhadan_4/erlunzha_02_01_zhishengji_use.prefab";
                    } else if (nStar == 4) {
                        fxName = "DDZ_gandengyan_zhadan_4/erlunzha_02_02_hongzhaji_use.prefab";
                    } else {
                        fxName = "DDZ_gandengyan_zhadan_4/erlunzha_02_03_feidiei_use.prefab";
                    }
                } else if (nLun == 3) {
                    if (nStar == 3) {
                        fxName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_03_01_use.prefab";
                    } else if (nStar == 4) {
                        fxName = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_02_use.prefab";
                    } else {
                        fxName = "DDZ_gandengyan_zhadan_4/sanlunzha_zhadan_03_03_use.prefab";
                    }
                } else if (nLun == 4) {
                    fxName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab";
                } else {
                    fxName = "DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab";
                }
                if (_uiTableGDY != null) {
                    _uiTableGDY.SetBombStandBy(true, fxName);
                } else if (_guideUITableGDY_XL != null) {
                    _guideUITableGDY_XL.SetBombStandBy(true, fxName);
                }
            }
        }
        #endregion

        #region 火箭炸弹

        /// <summary>
        /// 播放火箭炸弹特效
        /// </summary>
        /// <param name="startTran">动画起始位置坐标</param>
        /// <param name="endTran">动画结束位置坐标</param>
        /// <param name="bombType">炸弹类型</param>

        public void PlayFx_PlayRocket2D(Transform startTran, Transform endTran, int bombType) {


            PlayFx_PlayCardRocket2D(startTran, endTran);



        }


        /// <summary>
        /// 播放炸弹特效
        /// </summary>
        /// <param name="seatPosition">播放位置的座位</param>
        /// <param name="pos">播放的位置</param>
        /// <param name="cardNum">牌的数量</param>
        public void PlayFx_PlayCardBomb2D(int seatPosition, Transform pos, int cardNum) {
            // Each seat side picks its own fly-off prefab, kept 3 seconds, and the blast is
            // destroyed after 1.2 seconds with cardNum choosing its animation and word. A seat
            // matching none of the four checks plays no effect, but the shake and delayed event
            // below still run.
            if (GameCommon.IsMySeatPosition(seatPosition)) {
                PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos, 3);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            } else if (GameCommon.IsLeftSeatPosition(seatPosition)) {
                PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos, 3);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            } else if (GameCommon.IsRightSeatPosition(seatPosition)) {
                PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos, 3);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            } else if (GameCommon.IsOppositeSeatPosition(seatPosition)) {
                PlayFx("ZhadanEff/BombFlyOff_T.prefab", pos, 3);
                PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f, false, cardNum);
            }

            ShakeForCardBomb();
            // The event wait of 1.2 seconds equals the blast's destroy time.
            StartCoroutine(GetBombShowEnd(1.2f));
        }

        /// <summary>
        /// 炸弹播放后震动
        /// </summary>
        private void ShakeForCardBomb() {

            // The main and guide windows are checked separately, so if both are active both shake;
            // each needs an Animation component with a clip named "Shake".
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY_XL>()) {
                UITableGDY_XL window = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableGDY_XL>();
                if (window != null) {
                    // The clip is assigned before Play, so Play with no name starts the shake
                    // rather than the previously assigned clip.
                    window.GetComponent<Animation>().clip = window.GetComponent<Animation>().GetClip("Shake");
                    window.GetComponent<Animation>().Play();
                }
            }
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY_XL>()) {
                GuideUITableGDY_XL window = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<GuideUITableGDY_XL>();
                if (window != null) {
                    window.GetComponent<Animation>().clip = window.GetComponent<Animation>().GetClip("Shake");
                    window.GetComponent<Animation>().Play();
                }
            }
        }


        /// <summary>
        /// 播放火箭炸弹特效
        /// </summary>
        /// <param name="pathPos">出发位置</param>
        /// <param name="bombPos">结束位置</param>
        public void PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos) {

            // Both prefabs use PlayFx's default 3 second lifetime, and the event fires 1.5 seconds
            // in.
            PlayFx("RocketEff/RocketEffectTakeOff.prefab", pathPos);
            PlayFx("RocketEff/RocketEffectBlast.prefab", bombPos);
            ShakeForCardRocket();
            StartCoroutine(GetBombShowEnd(1.5f));
        }


        /// <summary>
        /// 火箭播放后震动
        /// </summary>
        private void ShakeForCardRocket() {

            // Only the main table window shakes for a rocket, using its "ShakeForRocket" clip; the
            // guide window is not touched here.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY_XL>()) {
                UITableGDY_XL window = MonoSingleton<DDZUIMgr>.Instance.GetWindowView<UITableGDY_XL>();
                if (window != null) {
                    window.GetComponent<Animation>().clip = window.GetComponent<Animation>().GetClip("ShakeForRocket");
                    window.GetComponent<Animation>().Play();
                }
            }
        }
        #endregion



        #region 特效播放



        #region 普通特效


        /// <summary>
        /// Loads the prefab through ResourceMgr.LoadEff and does the rest in the callback:
        /// instantiates it under tran, fills in the blast or rocket word sprite, moves every child
        /// Canvas to the "Effect" sorting layer, shows it and attaches DestroyByTime with
        /// destroyTime. An empty or null path returns at once, and a null load result does nothing.
        /// </summary>
        public void PlayFx(string path, Transform tran, float destroyTime = 3, bool isfanzhuan = false, int cardNum = 0, bool isNLunZha = false) {
            if (string.IsNullOrEmpty(path)) {
                return;
            }
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) => {

                if (go == null)
                    return;
                Transform fx = GameObject.Instantiate(go, tran).transform;
                // Only the two blast prefabs get extra setup; their layouts must keep the child
                // names "Text" and "Boom/Text".
                if (path == "ZhadanEff/BombBlast.prefab") {
                    Animation anim = fx.GetComponent<Animation>();
                    Image bombImg = (fx.Find("Text")).GetComponent<Image>();
                    RectTransform tranSize = (fx.Find("Text")).GetComponent<RectTransform>();
                    // cardNum 0 plays "zhadanBlast1" without a word; 4 and 5 set their sprite and
                    // width (293 or 424 by 150) and play "zhadanBlast"; any other count leaves the
                    // prefab's own clip and image.
                    switch (cardNum) {
                        case 0:
                            anim.clip = anim.GetClip("zhadanBlast1");
                            anim.Play("zhadanBlast1");
                            break;

                        case 4:
                            bombImg.sprite = sizha;
                            tranSize.sizeDelta = new Vector2(293, 150);
                            anim.clip = anim.GetClip("zhadanBlast");
                            anim.Play("zhadanBlast");
                            break;

                        case 5:
                            bombImg.sprite = wuzha;
                            tranSize.sizeDelta = new Vector2(424, 150);
                            anim.clip = anim.GetClip("zhadanBlast");
                            anim.Play("zhadanBlast");
                            break;

                    }

                } else if (path == "RocketEff/RocketEffectBlast.prefab") {
                    Transform tf = fx.Find("Boom").Find("Text");
                    Image bombImg = tf.GetComponent<Image>();
                    RectTransform tranSize = tf.GetComponent<RectTransform>();
                    bombImg.sprite = shuangwangzha;
                    tranSize.sizeDelta = new Vector2(179, 68);
                }

                // Every Canvas under the effect, nested ones included, is moved to the "Effect"
                // sorting layer.
                Canvas[] canvases = fx.GetComponentsInChildren<Canvas>();
                foreach (Canvas canvas in canvases) {
                    canvas.sortingLayerName = "Effect";
                }
                fx.gameObject.SetActive(true);
                // The lifetime comes from the caller's destroyTime, so each effect cleans itself
                // up with no further call.
                fx.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                fx.gameObject.transform.SetParent(tran);
                // A flip sets x scale to -1, and isNLunZha then replaces the whole scale, so with
                // both set only the N-round scale remains.
                if (isfanzhuan) {
                    fx.localScale = new Vector3(-1, 1, 1);
                }
                if (isNLunZha) {
                    fx.localScale = new Vector3(FLY_DURATION, FLY_DURATION, FLY_DURATION);
                }




            }, false);
        }


        /// <summary>
        /// The flag is read after the wait rather than at call time, so a reward that turns on
        /// during the effect still triggers UI_TABLE_SHOW_BF_REWARDS.
        /// </summary>
        IEnumerator GetBombShowEnd(float effEndTime) {
            yield return new WaitForSeconds(effEndTime);
            if (Singleton<BFGetBulletMgr>.Instance.showBulletRewardGetEff) {
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW_BF_REWARDS);
            }
        }
        #endregion

        #region 补丁特效
        /// <summary>
        /// 播放补丁特效
        /// </summary>
        public void PlayFx_HML(string path, Transform tran, float destroyTime = 3, bool isfanzhuan = false) {
            // A separate path from PlayFx: it passes true as LoadEff's last argument, does no
            // empty-path or null-result check, changes no sorting layer and sets no word sprites.
            MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) => {
                Transform fx = GameObject.Instantiate(go, tran).transform;
                fx.gameObject.SetActive(true);
                fx.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
                if (isfanzhuan) {
                    fx.localScale = new Vector3(-1, 1, 1);
                }
            }, true);
        }

        #endregion
        #endregion

        /// <summary>
        /// Overwrites any transform already stored for the seat, so a later registration replaces
        /// the earlier one.
        /// </summary>
        public void SetDicFlyParent(int seatPosition, Transform parent) {
            _dicFlyParent[seatPosition] = parent;
        }
        /// <summary>
        /// Stores where PlayFxGoldFly should move the seat's fly parent; also overwrites.
        /// </summary>
        public void SetDicFlyDest(int seatPosition, Transform parent) {
            _dicFlyDest[seatPosition] = parent;
        }
        /// <summary>
        /// Each template is loaded once, instantiated, parented under this object, hidden, given a
        /// TableGoldFly initialised with InitUi and kept in its field. The null checks stop a
        /// repeat call from loading a second copy once the field is set.
        /// </summary>
        private void InitResultGoldFly() {
            if (null == _fxFlyPrefab) {
                Transform preRoot = transform;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject), (pref) => {
                    // preRoot is compared with Unity's null, so a callback arriving after this
                    // object has been destroyed creates nothing.
                    if (pref == null || preRoot == null) {
                        return;
                    }
                    GameObject go = GameObject.Instantiate(pref as GameObject);
                    if (go == null) {
                        return;
                    }
                    go.transform.SetParent(preRoot);
                    go.SetActiveEx(false);
                    _fxFlyPrefab = go.transform;
                    _fxFlyPrefab.gameObject.AddComponent<TableGoldFly>().InitUi();
                }, true, false);
            }

            if (null == _fxFlyPrefab_jinbidui) {
                Transform preRoot = transform;
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB_JINBIDUI, typeof(GameObject), (pref) => {
                    if (pref == null || preRoot == null) {
                        return;
                    }
                    GameObject go = GameObject.Instantiate(pref as GameObject);
                    if (go == null) {
                        return;
                    }
                    go.transform.SetParent(preRoot);
                    go.SetActiveEx(false);
                    _fxFlyPrefab_jinbidui = go.transform;
                    _fxFlyPrefab_jinbidui.gameObject.AddComponent<TableGoldFly>().InitUi();
                }, true, false);
            }
        }
        /// <summary>
        /// The three sprite loads run independently, and each callback just stores its result,
        /// which is null when the loaded object is not a Sprite.
        /// </summary>
        private void InitBombTextImage() {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_SIZHA_PATH, typeof(Sprite), (obj) => { sizha = obj as Sprite; }, false, false);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_WUZHA_PATH, typeof(Sprite), (obj) => { wuzha = obj as Sprite; }, false, false);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(PATH_SHUANGWANG_PATH, typeof(Sprite), (obj) => { shuangwangzha = obj as Sprite; }, false, false);
        }




        /// <summary>
        /// Starts the window's score fly for loseChips, then sends coins from each losing seat to
        /// target, using loseSeatIds[i] paired with the i-th entry of loseChips in dictionary
        /// enumeration order. loseChips needs at least as many entries as loseSeatIds and each list
        /// a first value, and every seat must be registered in _dicFlyParent, or the lookups throw.
        /// </summary>
        public void BombLoseGoldFly(Dictionary<string, List<long>> loseChips, List<int> loseSeatIds, Transform target) {

            if (_uiTableGDY != null) {
                StartCoroutine(_uiTableGDY.BombLoseScoreFly(loseChips));
            } else if (_guideUITableGDY_XL != null) {
                StartCoroutine(_guideUITableGDY_XL.BombLoseScoreFly(loseChips));
            }



            for (int i = 0; i < loseSeatIds.Count; i++) {
                int sp = GDYManager_XL.Instance.SeatIdToIntSeatPosition(loseSeatIds[i]);
                Transform loseTran = _dicFlyParent[sp];
                var element = loseChips.ElementAt(i);
                // Only the first amount of each entry's list sets the flight size.
                long changeChip = element.Value[0];
                // The fly limit is read from the table config on each flight, so
                // GDYManager_XL.Instance and its tableInfo must be set.
                MonoSingleton<TableManager>.Instance.TableGoldFly(_fxFlyPrefab, loseTran, target, changeChip, GDYManager_XL.Instance.tableInfo.config.winCoinLimit);
            }
            SoundMgr.Instance.PlayVoice("win_coin");
        }

        #region 金币堆
        /// <summary>
        /// 播放赢了的玩家金币飞行特效
        /// </summary>
        /// <param name="winSeatId">赢了玩家的SeatId</param>
        /// <param name="jinbiduiPoints">金币堆的位置</param>
        /// <param name="changeChip">变化的金币数</param>
        public void PlayJinbiduiGoldFly(int winSeatId, List<Transform> jinbiduiPoints, long changeChip) {
            // The winner's seat must already be registered, because _dicFlyParent is indexed
            // directly and throws for a missing key.
            int winSeatPosition = GDYManager_XL.Instance.SeatIdToIntSeatPosition(winSeatId);
            Transform TerPos = _dicFlyParent[winSeatPosition];
            // Every pile point sends its own flight carrying the same changeChip, so three points
            // make three flights of equal size.
            for (int i = 0; i < jinbiduiPoints.Count; i++) {
                Transform TerPtos = jinbiduiPoints[i];
                EachPointsGoldFly(TerPtos, TerPos, changeChip);
            }
            SoundMgr.Instance.PlayVoice("win_coin");

            List<int> winPlayer = new List<int> { winSeatPosition };
            // After the 1.6 second wait in CoPlayFx_GoldSwipeLight, the sweep light plays over the
            // single winner.
            StartCoroutine(CoPlayFx_GoldSwipeLight(winPlayer));
        }
        private void EachPointsGoldFly(Transform fromPanel, Transform toPanel, long changeChip) {
            // Unlike the seat-to-seat flights this uses the coin-pile template.
            MonoSingleton<TableManager>.Instance.TableGoldFly(_fxFlyPrefab_jinbidui, fromPanel, toPanel, changeChip, GDYManager_XL.Instance.tableInfo.config.winCoinLimit);
        }


        #endregion
        /// <summary>
        /// 播放金币飞行特效
        /// </summary>
        /// <param name="dicWin">位置对应输赢情况的字典</param>
        public void PlayFxGoldFly(Dictionary<int, bool> dicWin, Dictionary<int, long> dicChangeChip) {

            // Seats 1001, 1002 and 1003 must be in both dictionaries or this throws; each fly
            // parent is moved onto its destination's world position before any flight starts.
            _dicFlyParent[1001].position = _dicFlyDest[1001].position;
            _dicFlyParent[1002].position = _dicFlyDest[1002].position;
            _dicFlyParent[1003].position = _dicFlyDest[1003].position;

            List<int> lose = new List<int>();
            List<int> win = new List<int>();
            // Seats in dicWin split into winners and losers by their flag; seats absent from
            // dicWin take no part.
            foreach (var sp in dicWin.Keys) {
                if (dicWin[sp]) {
                    win.Add(sp);
                } else {
                    lose.Add(sp);
                }
            }

            // Without a winner nothing flies and no sound plays, though the fly parents above have
            // already moved.
            if (0 == win.Count) {
                return;
            }

            // Every loser sends a flight to every winner, each carrying the loser's full change,
            // so 2 losers and 2 winners make 4 flights. dicChangeChip must hold every loser's key.
            for (int i = 0; i < lose.Count; i++) {
                int losePosition = lose[i];
                for (int j = 0; j < win.Count; j++) {
                    int winPosition = win[j];

                    long changeChip = dicChangeChip[losePosition];
                    EachPlayerGoldFly(losePosition, winPosition, changeChip);
                }
            }
            SoundMgr.Instance.PlayVoice("win_coin");

            StartCoroutine(CoPlayFx_GoldSwipeLight(win));
        }
        /// <summary>
        /// A source seat that is not registered is skipped; a missing destination is passed as null
        /// to TableGoldFly.
        /// </summary>
        public void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip) {
            if (!_dicFlyParent.ContainsKey(fromSeatPosition)) {
                return;
            }
            Transform fromTranParent = _dicFlyParent[fromSeatPosition];
            Transform toTranParent = null;
            if (_dicFlyParent.ContainsKey(toSeatPosition)) {
                toTranParent = _dicFlyParent[toSeatPosition];
            }
            MonoSingleton<TableManager>.Instance.TableGoldFly(_fxFlyPrefab, fromTranParent, toTranParent, changeChip, GDYManager_XL.Instance.tableInfo.config.winCoinLimit);
        }






        /// <summary>
        /// The wait before the light is fixed at 1.6 seconds; winners with no registered transform
        /// are skipped, and the light is placed at the world position of each winner's fly parent.
        /// </summary>
        IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin) {
            float sweepDelay = 1.6f;
            yield return new WaitForSeconds(sweepDelay);
            for (int i = 0; i < listWin.Count; i++) {
                int pos = listWin[i];
                if (_dicFlyParent.ContainsKey(pos)) {
                    Transform FxSweepParent = _dicFlyParent[pos];
                    PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1f, FxSweepParent.position);
                }
            }
        }

        /// <summary>
        /// The callback moves the effect root under the scene layer, normalises it, then sets its
        /// world position last so pos is where it ends up; the FxLoader is returned to the caller.
        /// </summary>
        FxLoader PlayUiFx(string fxName, float duration, Vector3 pos) {
            return MonoSingleton<FxMgr>.Instance.CreateFx(fxName, duration, true, (fxLoader, o) => {
                Transform tran = fxLoader.transRoot;
                tran.SetParent(MonoSingleton<DDZUIMgr>.Instance.layers[UILayers.SceneLayer.Name].transform);
                tran.LocalNormalize();
                tran.position = pos;
            });
        }
        #endregion


    }
}
