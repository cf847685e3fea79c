/*
 * Computes the table multiplier for whichever card-table window DDZUIMgr reports as active, stores
 * it on that mode's MonoSingleton manager, and shows it in a Text label inside the Bg panel. Each
 * public refresh method walks an ordered chain of GetWindowActive checks and applies that mode's
 * formula to the matching window. The formula uses its arguments, the manager's seat fields and
 * jiabeiMulti, and the result goes to ChangeMultiNum; for UITableLongWangDou it also goes to
 * ChangeMultiAni. ChangeMultiNum hides the component for values of zero or less and widens the
 * background for long text through ResizeBg. Awake must run first: it caches the Bg, MultiNum and
 * two effect transforms, and starts a coroutine that loads the effect prefab which
 * ChangeMultiNumAni instantiates later.
 */
using System;
using System.Collections;
using System.Text;
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
 
    /// <summary>
    /// The component's own GameObject is what ChangeMultiNum shows and hides, so it is the root of
    /// the multiplier widget. It needs a child named "Bg" with a RectTransform, and "MultiNum" with
    /// a Text under Bg; the two fire effects under Bg are optional.
    /// </summary>
    public class UITableMultiCom : MonoBehaviour
    {
        /// <summary>
        /// Cached in Awake. ResizeBg rewrites its sizeDelta, and it is the parent under which
        /// ChangeMultiNumAni creates the effect instance.
        /// </summary>
        private RectTransform bgRectTrans;
        /// <summary>
        /// Every display path writes its text, and its preferredWidth after that write decides
        /// whether ResizeBg widens the background.
        /// </summary>
        private Text         multiTxt;
        /// <summary>
        /// Bg's sizeDelta as authored, captured once in Awake; ResizeBg only reuses its y, so the
        /// height stays fixed while the width changes.
        /// </summary>
        private Vector2      bgSize;
        
        // 动画部分
        private StringBuilder ANI_PREFAB = new StringBuilder("EffPref/DDZ_pz_beishu_animation/MultiNum.prefab");
        /// <summary>
        /// _aniPrefab is filled asynchronously by LoadRes and stays null until loading finishes.
        /// aniGO is the single instance created from it on the first ChangeMultiNumAni call after
        /// that, and it is reused on every later call.
        /// </summary>
        private GameObject    aniGO, _aniPrefab;
        
        // 龙王斗独立动画
        private Transform BeiShu1GObj, BeiShu2GObj;

        /// <summary>
        /// These lookups must finish before any refresh method runs, because every display path
        /// dereferences multiTxt and bgRectTrans. If Bg or MultiNum is missing, Find returns null
        /// and the following GetComponent call throws a NullReferenceException here.
        /// </summary>
        private void Awake()
        {
            bgRectTrans  = transform.Find("Bg").GetComponent<RectTransform>();
            multiTxt     = bgRectTrans.transform.Find("MultiNum").GetComponent<Text>();
            // Captured before any ResizeBg call, so it holds the prefab's authored size rather
            // than a width that has already been widened.
            bgSize       = bgRectTrans.sizeDelta;

            // Find returns null when these children are absent. ChangeMultiAni checks for that and
            // returns early, so tables whose prefab lacks the fire effects still show the number.
            BeiShu1GObj = bgRectTrans.Find("DDZ_longwangdou_level_01_beishu_fire");
            BeiShu2GObj = bgRectTrans.Find("DDZ_longwangdou_level_02_beishu_fire");
            
            // The prefab load runs in the background from here on; until it completes,
            // ChangeMultiNumAni has nothing to instantiate and does nothing.
            StartCoroutine(LoadRes());
        }

        /// <summary>
        /// A coroutine on this MonoBehaviour that fetches the effect prefab once; its only output
        /// is the _aniPrefab field.
        /// </summary>
        private IEnumerator LoadRes()
        {
            // Waits one frame, so the load request is issued after Awake has returned rather than
            // during it.
            yield return null;
            
            // Yielding the CoLoadAsync enumerator nests the loader inside this coroutine. The path
            // is read from ANI_PREFAB through ToString, and the result arrives only through the
            // callback.
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(ANI_PREFAB.ToString(), typeof(GameObject), obj =>
            {
                // The as cast yields null for a loaded object that is not a GameObject, which
                // leaves the effect disabled in the same way as a load that has not finished.
                _aniPrefab           = obj as GameObject;
            });
        }

        #region 刷新倍数数值

        /// <summary>
        /// Rebuilds the running multiplier from a TableStat snapshot for the first active window in
        /// the chain; when no listed window is active, nothing is stored or shown. type is only
        /// read by the UITableJD and the two FansMatch branches. Its empty default selects their
        /// ordinary formula.
        /// </summary>
        public void RefreshMultiWithStat(TableStat stat, int baseMulti, string type = "")
        {
            // A call value of zero or below counts as 1, so the product is not zero before a call
            // has been made. For example, call 0 gives 1 and call 3 gives 3.
            int callMulti = stat.call <= 0 ? 1 : stat.call;
            // The order of these checks sets precedence when more than one window reports active:
            // the first match wins and every later branch is skipped.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>())
            {
                // Here the bomb count enters as a power of two: bomb 2 gives 4. Example: baseMulti
                // 2, callMulti 3, bomb 2, bcmulti 1, jiabeiMulti 2 and chuntian 1 give 2*3*4*1*2*1
                // = 48. Math.Pow returns a double, so the (int) cast is what lets it join the int
                // product.
                MonoSingleton<JingdianManager>.Instance.multi = baseMulti * callMulti * (int) Math.Pow(2, stat.bomb) * stat.bcmulti * MonoSingleton<JingdianManager>.Instance.jiabeiMulti * stat.chuntian;
                // For these two type strings the value just stored is overwritten by a second
                // formula, so the first assignment has no lasting effect in that case.
                if (type == "combo_bomb" || type == "combo_bomb_laizi")
                {
                    // This variant uses stat.bombMulti in place of two to the bomb count and
                    // leaves out bcmulti. With the numbers above and bombMulti 6 it gives
                    // 2*3*6*2*1 = 72.
                    MonoSingleton<JingdianManager>.Instance.multi = baseMulti * callMulti * (int)stat.bombMulti * MonoSingleton<JingdianManager>.Instance.jiabeiMulti * stat.chuntian;
                }

                // The shown value is the manager's multi, which at this point already includes
                // jiabeiMulti as one of its factors.
                ChangeMultiNum(MonoSingleton<JingdianManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableLongWangDou>())
            {
                // 刷新倍数数据
                MonoSingleton<LWDManager>.Instance.multi = baseMulti * callMulti * (int) stat.bombMulti * stat.bcmulti * MonoSingleton<LWDManager>.Instance.jiabeiMulti * stat.chuntian;
                
                // LongWangDou is the only mode in this method that also drives the fire effects,
                // and ChangeMultiAni receives the same value ChangeMultiNum displays. Its formula
                // takes stat.bombMulti and bcmulti rather than a power of two.
                ChangeMultiAni(MonoSingleton<LWDManager>.Instance.multi);
                ChangeMultiNum(MonoSingleton<LWDManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableWuWangZha>())
            {
                // 刷新倍数数据
                MonoSingleton<WuWangZhaManager>.Instance.multi = baseMulti * callMulti * (int) stat.bombMulti * MonoSingleton<WuWangZhaManager>.Instance.jiabeiMulti * stat.chuntian;
                
                // The value shown here was built without a bcmulti factor; bombs come in only
                // through stat.bombMulti, cast to int.
                ChangeMultiNum(MonoSingleton<WuWangZhaManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_DoubleLandlord>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableJD_DL>())
            {
                // 刷新倍数数据
                MonoSingleton<DLJingdianManager>.Instance.multi = baseMulti * callMulti * (int) Math.Pow(2, stat.bomb) * stat.bcmulti * MonoSingleton<DLJingdianManager>.Instance.jiabeiMulti * stat.chuntian;
                
                // Same power-of-two formula as UITableJD, but type is not consulted here, so a
                // combo bomb string does not switch the formula for this window or its guide
                // window.
                ChangeMultiNum(MonoSingleton<DLJingdianManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIFriendTableJD>())
            {
                // 刷新倍数数据
                MonoSingleton<FriendJingdianManager>.Instance.multi = baseMulti * callMulti * (int) Math.Pow(2, stat.bomb) * stat.bcmulti * MonoSingleton<FriendJingdianManager>.Instance.jiabeiMulti * stat.chuntian;
                
                // The friend table uses the power-of-two bomb form and also ignores type.
                ChangeMultiNum(MonoSingleton<FriendJingdianManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>())
            {
                // 刷新倍数数据
                MonoSingleton<TiandilaiziManager>.Instance.multi = baseMulti * callMulti * stat.bombMulti * stat.bcmulti * MonoSingleton<TiandilaiziManager>.Instance.jiabeiMulti * stat.chuntian;
                
                // bombMulti joins the product without an int cast here, unlike the LongWangDou,
                // WuWangZha and MatchJD branches.
                ChangeMultiNum(MonoSingleton<TiandilaiziManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
            {
                // 刷新倍数数据
                MonoSingleton<ErDouManager>.Instance.multi = baseMulti * callMulti * (int) Math.Pow(2, stat.bomb) * stat.bcmulti * MonoSingleton<ErDouManager>.Instance.jiabeiMulti * stat.chuntian;

                ChangeMultiNum(MonoSingleton<ErDouManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
            {
                // 刷新倍数数据
                MonoSingleton<Normal4Manager>.Instance.multi = baseMulti * callMulti * stat.bombMulti * stat.bcmulti * MonoSingleton<Normal4Manager>.Instance.jiabeiMulti * stat.chuntian;
                
                // Normal4 uses the same uncast bombMulti and bcmulti formula as the TDLZ branch.
                ChangeMultiNum(MonoSingleton<Normal4Manager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>())
            {
                // 刷新倍数数据
                MonoSingleton<DDZBigBangManager>.Instance.multi = baseMulti * stat.revealMulti * stat.bombMulti;

                // BigBang ignores call, jiabeiMulti and chuntian, storing baseMulti * revealMulti
                // * bombMulti; for example 3 * 2 * 4 = 24.
                ChangeMultiNum(MonoSingleton<DDZBigBangManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY>())
            {
                // 刷新倍数数据
                MonoSingleton<GDYManager>.Instance.multi = baseMulti;

                // For GDY and its guide table the multiplier is baseMulti unchanged, and stat is
                // not read in this branch.
                ChangeMultiNum(baseMulti);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTALVARIO>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableTALVARIO>())
            {
                // 刷新倍数数据
                MonoSingleton<TALVARIOManager>.Instance.multi = baseMulti;

                // TALVARIO follows the same pass-through rule as GDY: only baseMulti is stored and
                // shown.
                ChangeMultiNum(baseMulti);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY_XL>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY_XL>())
            {
                // 刷新倍数数据
                MonoSingleton<GDYManager_XL>.Instance.multi = baseMulti;

                // GDY_XL also stores baseMulti unchanged.
                ChangeMultiNum(baseMulti);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>())
            {
                // 刷新倍数数据
                MonoSingleton<MatchTableManager>.Instance.multi = baseMulti * callMulti * (int) stat.bombMulti * MonoSingleton<MatchTableManager>.Instance.jiabeiMulti  * stat.chuntian;
                
                // MatchJD drops bcmulti and uses the int-cast bombMulti, the same shape as
                // WuWangZha.
                ChangeMultiNum(MonoSingleton<MatchTableManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGuanEgg>())
            {
                // 刷新倍数数据
                MonoSingleton<DDZGuanEggManager>.Instance.multi = baseMulti + stat.bombMulti;
                
                // GuanEgg adds rather than multiplies: baseMulti 10 with bombMulti 4 stores 14.
                ChangeMultiNum(MonoSingleton<DDZGuanEggManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch>())
            {
                // 刷新倍数数据
                MonoSingleton<FansMatchJDManager>.Instance.multi = baseMulti * callMulti * (int) Math.Pow(2, stat.bomb) * stat.bcmulti * MonoSingleton<FansMatchJDManager>.Instance.jiabeiMulti  * stat.chuntian;
                // FansMatch accepts its own combo-bomb string next to "combo_bomb"; its override
                // formula matches the UITableJD one.
                if (type == "friendly_match_combo_bomb" || type == "combo_bomb")
                {
                    MonoSingleton<FansMatchJDManager>.Instance.multi = baseMulti * callMulti * (int)stat.bombMulti * MonoSingleton<FansMatchJDManager>.Instance.jiabeiMulti * stat.chuntian;
                }
                
                ChangeMultiNum(MonoSingleton<FansMatchJDManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                // 刷新倍数数据
                MonoSingleton<FansMatchJDManager310>.Instance.multi = baseMulti * callMulti * (int) Math.Pow(2, stat.bomb) * stat.bcmulti * MonoSingleton<FansMatchJDManager310>.Instance.jiabeiMulti  * stat.chuntian;
                // FansMatch310 checks a different prefixed string from FansMatch, so the type
                // values that trigger the override differ per window.
                if (type == "fans_match_combo_bomb" || type == "combo_bomb")
                {
                    MonoSingleton<FansMatchJDManager310>.Instance.multi = baseMulti * callMulti * (int)stat.bombMulti * MonoSingleton<FansMatchJDManager310>.Instance.jiabeiMulti  * stat.chuntian;
                }
                
                // As in the other overridden branches, this shows whichever of the two formulas
                // was assigned last.
                ChangeMultiNum(MonoSingleton<FansMatchJDManager310>.Instance.multi);
            }
        }

        /// <summary>
        /// Sets the starting multiplier as baseMulti * bcmulti, for example 3 * 2 = 6, without
        /// call, bombs, chuntian or jiabeiMulti. Windows not listed here, such as the friend table
        /// or GDY, are left unchanged.
        /// </summary>
        public void RefreshMultiWithGameReady(int baseMulti, int bcmulti)
        {
            // The BigBang and Normal4 checks are separate ifs, so each one runs even when another
            // listed window also reports active.
            if( MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>())
            {
                // 刷新倍数数据
                MonoSingleton<DDZBigBangManager>.Instance.multi = baseMulti * bcmulti;

                ChangeMultiNum(MonoSingleton<DDZBigBangManager>.Instance.multi);
            }

            if( MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
            {
                // 刷新倍数数据
                MonoSingleton<Normal4Manager>.Instance.multi = baseMulti * bcmulti;

                ChangeMultiNum(MonoSingleton<Normal4Manager>.Instance.multi);
            }

            // From here the checks form one else-if chain, so at most one of the modes from TDLZ
            // onward is updated per call, and TDLZ takes precedence over them.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>())
            {
                // 刷新倍数数据
                MonoSingleton<TiandilaiziManager>.Instance.multi = baseMulti * bcmulti;

                ChangeMultiNum(MonoSingleton<TiandilaiziManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>())
            {
                // 刷新倍数数据
                MonoSingleton<JingdianManager>.Instance.multi = baseMulti * bcmulti;

                ChangeMultiNum(MonoSingleton<JingdianManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableLongWangDou>())
            {
                // 刷新倍数数据
                MonoSingleton<LWDManager>.Instance.multi = baseMulti * bcmulti;
                // LongWangDou updates the fire effect level together with the number, using the
                // same starting value.
                ChangeMultiAni(MonoSingleton<LWDManager>.Instance.multi);
                ChangeMultiNum(MonoSingleton<LWDManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableWuWangZha>())
            {
                // 刷新倍数数据
                MonoSingleton<WuWangZhaManager>.Instance.multi = baseMulti * bcmulti;
                
                ChangeMultiNum(MonoSingleton<WuWangZhaManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_DoubleLandlord>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableJD_DL>())
            {
                // 刷新倍数数据
                MonoSingleton<DLJingdianManager>.Instance.multi = baseMulti * bcmulti;

                ChangeMultiNum(MonoSingleton<DLJingdianManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
            {
                // 刷新倍数数据
                MonoSingleton<ErDouManager>.Instance.multi = baseMulti * bcmulti;

                ChangeMultiNum(MonoSingleton<ErDouManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>())
            {
                // 刷新倍数数据
                MonoSingleton<MatchTableManager>.Instance.multi = baseMulti * bcmulti;
                
                ChangeMultiNum(MonoSingleton<MatchTableManager>.Instance.multi);
            }
        }

        /// <summary>
        /// Combines publicMulti, baseMulti and seatAllMulti for the active window, using the same
        /// first-match order as RefreshMultiWithStat. UITableSuperGuanEgg is handled here and not
        /// by the other refresh methods.
        /// </summary>
        public void RefreshMultiWin(long publicMulti, int baseMulti, long seatAllMulti)
        {
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>())
            {
                // 刷新倍数数据
                MonoSingleton<JingdianManager>.Instance.multi = (int) publicMulti * baseMulti * (int) seatAllMulti;

                ChangeMultiNum(MonoSingleton<JingdianManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableLongWangDou>())
            {
                // 刷新倍数数据
                MonoSingleton<LWDManager>.Instance.multi = (int) publicMulti * baseMulti * (int) seatAllMulti;
                
                ChangeMultiAni(MonoSingleton<LWDManager>.Instance.multi);
                // LongWangDou again passes the same product to both the effect check and the
                // label.
                ChangeMultiNum(MonoSingleton<LWDManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableWuWangZha>())
            {
                // 刷新倍数数据
                MonoSingleton<WuWangZhaManager>.Instance.multi = (int) publicMulti * baseMulti * (int) seatAllMulti;
                
                ChangeMultiNum(MonoSingleton<WuWangZhaManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_DoubleLandlord>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableJD_DL>())
            {
                // 刷新倍数数据
                MonoSingleton<DLJingdianManager>.Instance.multi = (int) seatAllMulti;

                // The DoubleLandlord table and its guide table take seatAllMulti alone, ignoring
                // publicMulti and baseMulti.
                ChangeMultiNum(MonoSingleton<DLJingdianManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIFriendTableJD>())
            {
                // 刷新倍数数据
                MonoSingleton<FriendJingdianManager>.Instance.multi = (int) publicMulti * baseMulti * (int) seatAllMulti;

                ChangeMultiNum(MonoSingleton<FriendJingdianManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>())
            {
                // 刷新倍数数据
                MonoSingleton<TiandilaiziManager>.Instance.multi = publicMulti * baseMulti * seatAllMulti;

                // TDLZ multiplies the three values without int casts, so the product is computed
                // as a long; Normal4 and BigBang below do the same.
                ChangeMultiNum(MonoSingleton<TiandilaiziManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
            {
                // 刷新倍数数据
                MonoSingleton<ErDouManager>.Instance.multi = (int) publicMulti * baseMulti * (int) seatAllMulti;

                ChangeMultiNum(MonoSingleton<ErDouManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
            {
                // 刷新倍数数据
                MonoSingleton<Normal4Manager>.Instance.multi = publicMulti * baseMulti * seatAllMulti;

                ChangeMultiNum(MonoSingleton<Normal4Manager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>())
            {
                // 刷新倍数数据
                MonoSingleton<DDZBigBangManager>.Instance.multi = publicMulti * baseMulti * seatAllMulti;

                ChangeMultiNum(MonoSingleton<DDZBigBangManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY>())
            {
                // 刷新倍数数据
                MonoSingleton<GDYManager>.Instance.multi = publicMulti;

                // GDY takes publicMulti alone, as do TALVARIO, GDY_XL, GuanEgg and SuperGuanEgg in
                // the branches below; the other two arguments are ignored.
                ChangeMultiNum(MonoSingleton<GDYManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTALVARIO>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableTALVARIO>())
            {
                // 刷新倍数数据
                MonoSingleton<TALVARIOManager>.Instance.multi = publicMulti;

                ChangeMultiNum(MonoSingleton<TALVARIOManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGDY_XL>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableGDY_XL>())
            {
                // 刷新倍数数据
                MonoSingleton<GDYManager_XL>.Instance.multi = publicMulti;

                ChangeMultiNum(MonoSingleton<GDYManager_XL>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>())
            {
                // 刷新倍数数据
                MonoSingleton<MatchTableManager>.Instance.multi = (int) publicMulti * baseMulti * (int) seatAllMulti;

                // MatchJD uses the int-cast product of all three values, like UITableJD.
                ChangeMultiNum(MonoSingleton<MatchTableManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableGuanEgg>())
            {
                // 刷新倍数数据
                MonoSingleton<DDZGuanEggManager>.Instance.multi = publicMulti;

                ChangeMultiNum(MonoSingleton<DDZGuanEggManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableSuperGuanEgg>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableSuperGuanEgg>())
            {
                // 刷新倍数数据
                MonoSingleton<DDZSuperGuanEggManager>.Instance.multi = publicMulti;

                // SuperGuanEgg and its guide table store publicMulti alone.
                ChangeMultiNum(MonoSingleton<DDZSuperGuanEggManager>.Instance.multi);
            }

            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch>())
            {
                // 刷新倍数数据
                MonoSingleton<FansMatchJDManager>.Instance.multi = (int)publicMulti * baseMulti * (int)seatAllMulti;
                
                ChangeMultiNum(MonoSingleton<FansMatchJDManager>.Instance.multi);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                // 刷新倍数数据
                MonoSingleton<FansMatchJDManager310>.Instance.multi = (int)publicMulti * baseMulti * (int)seatAllMulti;
                
                // Both FansMatch windows use the int-cast three-way product.
                ChangeMultiNum(MonoSingleton<FansMatchJDManager310>.Instance.multi);
            }
        }

        #endregion
        
        #region 加倍相关

        // 记录桌上所有人加倍情况
        public void ReconnectRefreshMultiJiabei(System.Collections.Generic.Dictionary<int,TableSeat> seatsInfoDic)
        {
            // 经典斗地主加倍判断
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>())
            {
                // Rebuilds jiabeiMulti from each seat's @double in seatsInfoDic. Seat ids from the
                // manager are used as keys, so every id read must be present or the indexer throws
                // KeyNotFoundException. The body never reads i, so each pass writes the same
                // value; an empty dictionary skips the body and leaves jiabeiMulti unchanged.
                // Nothing is displayed here.
                for (int i = 0; i < seatsInfoDic.Count; i++)
                {
                    // When mySeatId equals dizhuSeatId, the own factor multiplies the sum of both
                    // other seats' factors. Otherwise only the own factor and the dizhuSeatId
                    // seat's factor are multiplied together.
                    if (MonoSingleton<JingdianManager>.Instance.mySeatId == MonoSingleton<JingdianManager>.Instance.dizhuSeatId)
                    {
                        // A @double of 0 is read as 1, so a seat with no choice leaves the product
                        // unchanged. Example: own 2, left 2, right 0 (read as 1) gives 2 * (2 + 1)
                        // = 6.
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<JingdianManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<JingdianManager>.Instance. mySeatId].@double);
                        int leftMul   =  (seatsInfoDic[MonoSingleton<JingdianManager>.Instance. leftSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<JingdianManager>.Instance. leftSeatId].@double);
                        int rightMul  =  (seatsInfoDic[MonoSingleton<JingdianManager>.Instance. rightSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<JingdianManager>.Instance. rightSeatId].@double);
                        MonoSingleton<JingdianManager>.Instance.jiabeiMulti = mySeatMul  * (leftMul + rightMul);
                    }
                    else
                    {
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<JingdianManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<JingdianManager>.Instance. mySeatId].@double);
                        int dizhuMul   =  (seatsInfoDic[MonoSingleton<JingdianManager>.Instance. dizhuSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<JingdianManager>.Instance. dizhuSeatId].@double);
                        // Example: own 2 with the dizhuSeatId seat at 4 gives 8; a 0 on either
                        // side would count as 1.
                        MonoSingleton<JingdianManager>.Instance.jiabeiMulti = mySeatMul  * dizhuMul;
                    }
                }
            }
            // 龙王斗加倍判断
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableLongWangDou>())
            {
                // Same seat rule as the UITableJD block, written to LWDManager.
                for (int i = 0; i < seatsInfoDic.Count; i++)
                {
                    if (MonoSingleton<LWDManager>.Instance.mySeatId == MonoSingleton<LWDManager>.Instance.dizhuSeatId)
                    {
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<LWDManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<LWDManager>.Instance. mySeatId].@double);
                        int leftMul   =  (seatsInfoDic[MonoSingleton<LWDManager>.Instance. leftSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<LWDManager>.Instance. leftSeatId].@double);
                        int rightMul  =  (seatsInfoDic[MonoSingleton<LWDManager>.Instance. rightSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<LWDManager>.Instance. rightSeatId].@double);
                        MonoSingleton<LWDManager>.Instance.jiabeiMulti = mySeatMul  * (leftMul + rightMul);
                    }
                    else
                    {
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<LWDManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<LWDManager>.Instance. mySeatId].@double);
                        int dizhuMul   =  (seatsInfoDic[MonoSingleton<LWDManager>.Instance. dizhuSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<LWDManager>.Instance. dizhuSeatId].@double);
                        MonoSingleton<LWDManager>.Instance.jiabeiMulti = mySeatMul  * dizhuMul;
                    }
                }
            }
            // 无王炸加倍判断
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableWuWangZha>())
            {
                // Same seat rule again, written to WuWangZhaManager for both the normal and guide
                // windows.
                for (int i = 0; i < seatsInfoDic.Count; i++)
                {
                    if (MonoSingleton<WuWangZhaManager>.Instance.mySeatId == MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId)
                    {
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<WuWangZhaManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<WuWangZhaManager>.Instance. mySeatId].@double);
                        int leftMul   =  (seatsInfoDic[MonoSingleton<WuWangZhaManager>.Instance. leftSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<WuWangZhaManager>.Instance. leftSeatId].@double);
                        int rightMul  =  (seatsInfoDic[MonoSingleton<WuWangZhaManager>.Instance. rightSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<WuWangZhaManager>.Instance. rightSeatId].@double);
                        MonoSingleton<WuWangZhaManager>.Instance.jiabeiMulti = mySeatMul  * (leftMul + rightMul);
                    }
                    else
                    {
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<WuWangZhaManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<WuWangZhaManager>.Instance. mySeatId].@double);
                        int dizhuMul   =  (seatsInfoDic[MonoSingleton<WuWangZhaManager>.Instance. dizhuSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<WuWangZhaManager>.Instance. dizhuSeatId].@double);
                        MonoSingleton<WuWangZhaManager>.Instance.jiabeiMulti = mySeatMul  * dizhuMul;
                    }
                }
            }
            // 经典斗地主(二人玩法)加倍判断
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_DoubleLandlord>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableJD_DL>())
            {
                // When isDoubleDizhu is 1, only the own seat counts: own @double 2 gives
                // jiabeiMulti 2, and the loop and the other seats are not read.
                if (MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1)
                {
                    int mySeatMul =  (seatsInfoDic[MonoSingleton<DLJingdianManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<DLJingdianManager>.Instance. mySeatId].@double);
                    MonoSingleton<DLJingdianManager>.Instance.jiabeiMulti = mySeatMul;
                }
                else
                {
                    // Otherwise the three-seat rule applies exactly as for UITableJD.
                    for (int i = 0; i < seatsInfoDic.Count; i++)
                    {
                        if (MonoSingleton<DLJingdianManager>.Instance.mySeatId == MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId)
                        {
                            int mySeatMul =  (seatsInfoDic[MonoSingleton<DLJingdianManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<DLJingdianManager>.Instance. mySeatId].@double);
                            int leftMul   =  (seatsInfoDic[MonoSingleton<DLJingdianManager>.Instance. leftSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<DLJingdianManager>.Instance. leftSeatId].@double);
                            int rightMul  =  (seatsInfoDic[MonoSingleton<DLJingdianManager>.Instance. rightSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<DLJingdianManager>.Instance. rightSeatId].@double);
                            MonoSingleton<DLJingdianManager>.Instance.jiabeiMulti = mySeatMul  * (leftMul + rightMul);
                        }
                        else
                        {
                            int mySeatMul =  (seatsInfoDic[MonoSingleton<DLJingdianManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<DLJingdianManager>.Instance. mySeatId].@double);
                            int dizhuMul   =  (seatsInfoDic[MonoSingleton<DLJingdianManager>.Instance. dizhuSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<DLJingdianManager>.Instance. dizhuSeatId].@double);
                            MonoSingleton<DLJingdianManager>.Instance.jiabeiMulti = mySeatMul  * dizhuMul;
                        }
                    }
                }
            }
            // 好友房斗地主加倍判断
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIFriendTableJD>())
            {
                // The friend table uses the same three-seat rule.
                for (int i = 0; i < seatsInfoDic.Count; i++)
                {
                    if (MonoSingleton<FriendJingdianManager>.Instance.mySeatId == MonoSingleton<FriendJingdianManager>.Instance.dizhuSeatId)
                    {
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<FriendJingdianManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<FriendJingdianManager>.Instance. mySeatId].@double);
                        int leftMul   =  (seatsInfoDic[MonoSingleton<FriendJingdianManager>.Instance. leftSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<FriendJingdianManager>.Instance. leftSeatId].@double);
                        int rightMul  =  (seatsInfoDic[MonoSingleton<FriendJingdianManager>.Instance. rightSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<FriendJingdianManager>.Instance. rightSeatId].@double);
                        MonoSingleton<FriendJingdianManager>.Instance.jiabeiMulti = mySeatMul  * (leftMul + rightMul);
                    }
                    else
                    {
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<FriendJingdianManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<FriendJingdianManager>.Instance. mySeatId].@double);
                        int dizhuMul   =  (seatsInfoDic[MonoSingleton<FriendJingdianManager>.Instance. dizhuSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<FriendJingdianManager>.Instance. dizhuSeatId].@double);
                        MonoSingleton<FriendJingdianManager>.Instance.jiabeiMulti = mySeatMul  * dizhuMul;
                    }
                }
            }
            // 天地癞子加倍判断
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>())
            {
                // TDLZ uses the same three-seat rule.
                for (int i = 0; i < seatsInfoDic.Count; i++)
                {
                    if (MonoSingleton<TiandilaiziManager>.Instance.mySeatId == MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId)
                    {
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<TiandilaiziManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<TiandilaiziManager>.Instance. mySeatId].@double);
                        int leftMul   =  (seatsInfoDic[MonoSingleton<TiandilaiziManager>.Instance. leftSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<TiandilaiziManager>.Instance. leftSeatId].@double);
                        int rightMul  =  (seatsInfoDic[MonoSingleton<TiandilaiziManager>.Instance. rightSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<TiandilaiziManager>.Instance. rightSeatId].@double);
                        MonoSingleton<TiandilaiziManager>.Instance.jiabeiMulti = mySeatMul  * (leftMul + rightMul);
                    }
                    else
                    {
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<TiandilaiziManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<TiandilaiziManager>.Instance. mySeatId].@double);
                        int dizhuMul   =  (seatsInfoDic[MonoSingleton<TiandilaiziManager>.Instance. dizhuSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<TiandilaiziManager>.Instance. dizhuSeatId].@double);
                        MonoSingleton<TiandilaiziManager>.Instance.jiabeiMulti = mySeatMul  * dizhuMul;
                    }
                }
            }
            // 癞子二斗加倍判断
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
            {
                for (int i = 0; i < seatsInfoDic.Count; i++)
                {
                    // ErDou has no rightSeatId term. When mySeatId equals dizhuSeatId the result
                    // is own * left, for example 2 * 2 = 4; otherwise it is own * dizhuSeatId
                    // seat.
                    if (MonoSingleton<ErDouManager>.Instance.mySeatId == MonoSingleton<ErDouManager>.Instance.dizhuSeatId)
                    {
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<ErDouManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<ErDouManager>.Instance. mySeatId].@double);
                        int leftMul   =  (seatsInfoDic[MonoSingleton<ErDouManager>.Instance. leftSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<ErDouManager>.Instance. leftSeatId].@double);
                        MonoSingleton<ErDouManager>.Instance.jiabeiMulti = mySeatMul  * leftMul;
                    }
                    else
                    {
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<ErDouManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<ErDouManager>.Instance. mySeatId].@double);
                        int dizhuMul   =  (seatsInfoDic[MonoSingleton<ErDouManager>.Instance. dizhuSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<ErDouManager>.Instance. dizhuSeatId].@double);
                        MonoSingleton<ErDouManager>.Instance.jiabeiMulti = mySeatMul  * dizhuMul;
                    }
                }
            }
            // 四人斗地主加倍判断
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
            {
                for (int i = 0; i < seatsInfoDic.Count; i++)
                {
                    if (MonoSingleton<Normal4Manager>.Instance.mySeatId == MonoSingleton<Normal4Manager>.Instance.dizhuSeatId)
                    {
                        // Normal4 adds oppositeSeatId to the sum. Own 2 with left 1, right 2 and
                        // opposite 0 (read as 1) gives 2 * (1 + 2 + 1) = 8.
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<Normal4Manager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<Normal4Manager>.Instance. mySeatId].@double);
                        int leftMul   =  (seatsInfoDic[MonoSingleton<Normal4Manager>.Instance. leftSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<Normal4Manager>.Instance. leftSeatId].@double);
                        int rightMul  =  (seatsInfoDic[MonoSingleton<Normal4Manager>.Instance. rightSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<Normal4Manager>.Instance. rightSeatId].@double);
                        int oppositeMul  =  (seatsInfoDic[MonoSingleton<Normal4Manager>.Instance. oppositeSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<Normal4Manager>.Instance. oppositeSeatId].@double);
                        MonoSingleton<Normal4Manager>.Instance.jiabeiMulti = mySeatMul  * (leftMul + rightMul + oppositeMul);
                    }
                    else
                    {
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<Normal4Manager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<Normal4Manager>.Instance. mySeatId].@double);
                        int dizhuMul   =  (seatsInfoDic[MonoSingleton<Normal4Manager>.Instance. dizhuSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<Normal4Manager>.Instance. dizhuSeatId].@double);
                        MonoSingleton<Normal4Manager>.Instance.jiabeiMulti = mySeatMul  * dizhuMul;
                    }
                }
            }
            // 大爆炸斗地主加倍判断
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>())
            {
                for (int i = 0; i < seatsInfoDic.Count; i++)
                {
                    // BigBang uses the same four-seat rule as Normal4, including oppositeSeatId.
                    if (MonoSingleton<DDZBigBangManager>.Instance.mySeatId == MonoSingleton<DDZBigBangManager>.Instance.dizhuSeatId)
                    {
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<DDZBigBangManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<DDZBigBangManager>.Instance. mySeatId].@double);
                        int leftMul   =  (seatsInfoDic[MonoSingleton<DDZBigBangManager>.Instance. leftSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<DDZBigBangManager>.Instance. leftSeatId].@double);
                        int rightMul  =  (seatsInfoDic[MonoSingleton<DDZBigBangManager>.Instance. rightSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<DDZBigBangManager>.Instance. rightSeatId].@double);
                        int oppositeMul  =  (seatsInfoDic[MonoSingleton<DDZBigBangManager>.Instance. oppositeSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<DDZBigBangManager>.Instance. oppositeSeatId].@double);
                        MonoSingleton<DDZBigBangManager>.Instance.jiabeiMulti = mySeatMul  * (leftMul + rightMul + oppositeMul);
                    }
                    else
                    {
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<DDZBigBangManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<DDZBigBangManager>.Instance. mySeatId].@double);
                        int dizhuMul   =  (seatsInfoDic[MonoSingleton<DDZBigBangManager>.Instance. dizhuSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<DDZBigBangManager>.Instance. dizhuSeatId].@double);
                        MonoSingleton<DDZBigBangManager>.Instance.jiabeiMulti = mySeatMul  * dizhuMul;
                    }
                }
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>())
            {
                // MatchJD uses the three-seat rule.
                for (int i = 0; i < seatsInfoDic.Count; i++)
                {
                    if (MonoSingleton<MatchTableManager>.Instance.mySeatId == MonoSingleton<MatchTableManager>.Instance.dizhuSeatId)
                    {
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<MatchTableManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<MatchTableManager>.Instance. mySeatId].@double);
                        int leftMul   =  (seatsInfoDic[MonoSingleton<MatchTableManager>.Instance. leftSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<MatchTableManager>.Instance. leftSeatId].@double);
                        int rightMul  =  (seatsInfoDic[MonoSingleton<MatchTableManager>.Instance. rightSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<MatchTableManager>.Instance. rightSeatId].@double);
                        MonoSingleton<MatchTableManager>.Instance.jiabeiMulti = mySeatMul  * (leftMul + rightMul);
                    }
                    else
                    {
                        int mySeatMul =  (seatsInfoDic[MonoSingleton<MatchTableManager>.Instance. mySeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<MatchTableManager>.Instance. mySeatId].@double);
                        int dizhuMul   =  (seatsInfoDic[MonoSingleton<MatchTableManager>.Instance. dizhuSeatId].@double == 0? 1 : seatsInfoDic[MonoSingleton<MatchTableManager>.Instance. dizhuSeatId].@double);
                        MonoSingleton<MatchTableManager>.Instance.jiabeiMulti = mySeatMul  * dizhuMul;
                    }
                }
            }
        }
        
        // 实时刷新加倍情况
        public void RefreshMultiJiabei()
        {
            // Recomputes jiabeiMulti from the manager's per-seat Jiabei fields rather than a seat
            // dictionary, and uses them as they are, with no 0-to-1 mapping. The shown number is
            // multi * jiabeiMulti, and multi itself is not changed here.
            if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>())
            {
                // Three cases: mySeatId is dizhuSeatId, leftSeatId is, or else rightSeatId is
                // taken. Example for the first case: own 2, left 1, right 2 gives 2 * (1 + 2) = 6.
                if (MonoSingleton<JingdianManager>.Instance.dizhuSeatId == MonoSingleton<JingdianManager>.Instance.mySeatId)
                {
                    MonoSingleton<JingdianManager>.Instance.jiabeiMulti = MonoSingleton<JingdianManager>.Instance.mySeatJiabei * (MonoSingleton<JingdianManager>.Instance.leftSeatJiabei + MonoSingleton<JingdianManager>.Instance.rightSeatJiabei);
                }
                else if (MonoSingleton<JingdianManager>.Instance.dizhuSeatId == MonoSingleton<JingdianManager>.Instance.leftSeatId)
                {
                    // Own factor times leftSeatJiabei, for example 2 * 2 = 4.
                    MonoSingleton<JingdianManager>.Instance.jiabeiMulti = MonoSingleton<JingdianManager>.Instance.mySeatJiabei * MonoSingleton<JingdianManager>.Instance.leftSeatJiabei;
                }
                else
                {
                    MonoSingleton<JingdianManager>.Instance.jiabeiMulti = MonoSingleton<JingdianManager>.Instance.mySeatJiabei * MonoSingleton<JingdianManager>.Instance.rightSeatJiabei;
                }
                
                // With multi 24 and jiabeiMulti 6, the label shows 144.
                ChangeMultiNum(MonoSingleton<JingdianManager>.Instance.multi * MonoSingleton<JingdianManager>.Instance.jiabeiMulti);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableLongWangDou>())
            {
                if (MonoSingleton<LWDManager>.Instance.dizhuSeatId == MonoSingleton<LWDManager>.Instance.mySeatId)
                {
                    MonoSingleton<LWDManager>.Instance.jiabeiMulti =  MonoSingleton<LWDManager>.Instance.mySeatJiabei * (MonoSingleton<LWDManager>.Instance.leftSeatJiabei + MonoSingleton<LWDManager>.Instance.rightSeatJiabei);
                }
                else if (MonoSingleton<LWDManager>.Instance.dizhuSeatId == MonoSingleton<LWDManager>.Instance.leftSeatId)
                {
                    MonoSingleton<LWDManager>.Instance.jiabeiMulti =  MonoSingleton<LWDManager>.Instance.mySeatJiabei * MonoSingleton<LWDManager>.Instance.leftSeatJiabei;
                }
                else
                {
                    MonoSingleton<LWDManager>.Instance.jiabeiMulti =  MonoSingleton<LWDManager>.Instance.mySeatJiabei * MonoSingleton<LWDManager>.Instance.rightSeatJiabei;
                }
                
                // ChangeMultiAni compares the same product against texiaoRates, so a change in
                // jiabei alone can switch the fire level.
                ChangeMultiAni(MonoSingleton<LWDManager>.Instance.multi * MonoSingleton<LWDManager>.Instance.jiabeiMulti);
                ChangeMultiNum(MonoSingleton<LWDManager>.Instance.multi * MonoSingleton<LWDManager>.Instance.jiabeiMulti);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableWuWangZha>())
            {
                if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.mySeatId)
                {
                    MonoSingleton<WuWangZhaManager>.Instance.jiabeiMulti =  MonoSingleton<WuWangZhaManager>.Instance.mySeatJiabei * (MonoSingleton<WuWangZhaManager>.Instance.leftSeatJiabei + MonoSingleton<WuWangZhaManager>.Instance.rightSeatJiabei);
                }
                else if (MonoSingleton<WuWangZhaManager>.Instance.dizhuSeatId == MonoSingleton<WuWangZhaManager>.Instance.leftSeatId)
                {
                    MonoSingleton<WuWangZhaManager>.Instance.jiabeiMulti =  MonoSingleton<WuWangZhaManager>.Instance.mySeatJiabei * MonoSingleton<WuWangZhaManager>.Instance.leftSeatJiabei;
                }
                else
                {
                    MonoSingleton<WuWangZhaManager>.Instance.jiabeiMulti =  MonoSingleton<WuWangZhaManager>.Instance.mySeatJiabei * MonoSingleton<WuWangZhaManager>.Instance.rightSeatJiabei;
                }
                
                ChangeMultiNum(MonoSingleton<WuWangZhaManager>.Instance.multi * MonoSingleton<WuWangZhaManager>.Instance.jiabeiMulti);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_DoubleLandlord>() || MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableJD_DL>())
            {
                // When isDoubleDizhu is 1, all three branches assign mySeatJiabei alone, so the
                // dizhuSeatId comparison does not change the result.
                if (MonoSingleton<DLJingdianManager>.Instance.isDoubleDizhu == 1)
                {
                    if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                    {
                        MonoSingleton<DLJingdianManager>.Instance.jiabeiMulti = MonoSingleton<DLJingdianManager>.Instance.mySeatJiabei;
                    }
                    else if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                    {
                        MonoSingleton<DLJingdianManager>.Instance.jiabeiMulti = MonoSingleton<DLJingdianManager>.Instance.mySeatJiabei;
                    }
                    else
                    {
                        MonoSingleton<DLJingdianManager>.Instance.jiabeiMulti = MonoSingleton<DLJingdianManager>.Instance.mySeatJiabei;
                    }
                }
                else
                {
                    // Otherwise the three-case rule applies as for UITableJD.
                    if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.mySeatId)
                    {
                        MonoSingleton<DLJingdianManager>.Instance.jiabeiMulti =  MonoSingleton<DLJingdianManager>.Instance.mySeatJiabei * (MonoSingleton<DLJingdianManager>.Instance.leftSeatJiabei + MonoSingleton<DLJingdianManager>.Instance.rightSeatJiabei);
                    }
                    else if (MonoSingleton<DLJingdianManager>.Instance.dizhuSeatId == MonoSingleton<DLJingdianManager>.Instance.leftSeatId)
                    {
                        MonoSingleton<DLJingdianManager>.Instance.jiabeiMulti =  MonoSingleton<DLJingdianManager>.Instance.mySeatJiabei * MonoSingleton<DLJingdianManager>.Instance.leftSeatJiabei;
                    }
                    else
                    {
                        MonoSingleton<DLJingdianManager>.Instance.jiabeiMulti =  MonoSingleton<DLJingdianManager>.Instance.mySeatJiabei * MonoSingleton<DLJingdianManager>.Instance.rightSeatJiabei;
                    }
                }
                
                ChangeMultiNum(MonoSingleton<DLJingdianManager>.Instance.multi * MonoSingleton<DLJingdianManager>.Instance.jiabeiMulti);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIFriendTableJD>())
            {
                if (MonoSingleton<FriendJingdianManager>.Instance.dizhuSeatId == MonoSingleton<FriendJingdianManager>.Instance.mySeatId)
                {
                    MonoSingleton<FriendJingdianManager>.Instance.jiabeiMulti =  MonoSingleton<FriendJingdianManager>.Instance.mySeatJiabei * (MonoSingleton<FriendJingdianManager>.Instance.leftSeatJiabei + MonoSingleton<FriendJingdianManager>.Instance.rightSeatJiabei);
                }
                else if (MonoSingleton<FriendJingdianManager>.Instance.dizhuSeatId == MonoSingleton<FriendJingdianManager>.Instance.leftSeatId)
                {
                    MonoSingleton<FriendJingdianManager>.Instance.jiabeiMulti =  MonoSingleton<FriendJingdianManager>.Instance.mySeatJiabei * MonoSingleton<FriendJingdianManager>.Instance.leftSeatJiabei;
                }
                else
                {
                    MonoSingleton<FriendJingdianManager>.Instance.jiabeiMulti =  MonoSingleton<FriendJingdianManager>.Instance.mySeatJiabei * MonoSingleton<FriendJingdianManager>.Instance.rightSeatJiabei;
                }
                
                ChangeMultiNum(MonoSingleton<FriendJingdianManager>.Instance.multi * MonoSingleton<FriendJingdianManager>.Instance.jiabeiMulti);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>())
            {
                if (MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId == MonoSingleton<TiandilaiziManager>.Instance.mySeatId)
                {
                    MonoSingleton<TiandilaiziManager>.Instance.jiabeiMulti =  MonoSingleton<TiandilaiziManager>.Instance.mySeatJiabei * (MonoSingleton<TiandilaiziManager>.Instance.leftSeatJiabei + MonoSingleton<TiandilaiziManager>.Instance.rightSeatJiabei);
                }
                else if (MonoSingleton<TiandilaiziManager>.Instance.dizhuSeatId == MonoSingleton<TiandilaiziManager>.Instance.leftSeatId)
                {
                    MonoSingleton<TiandilaiziManager>.Instance.jiabeiMulti =  MonoSingleton<TiandilaiziManager>.Instance.mySeatJiabei * MonoSingleton<TiandilaiziManager>.Instance.leftSeatJiabei;
                }
                else
                {
                    MonoSingleton<TiandilaiziManager>.Instance.jiabeiMulti =  MonoSingleton<TiandilaiziManager>.Instance.mySeatJiabei * MonoSingleton<TiandilaiziManager>.Instance.rightSeatJiabei;
                }
                
                ChangeMultiNum(MonoSingleton<TiandilaiziManager>.Instance.multi * MonoSingleton<TiandilaiziManager>.Instance.jiabeiMulti);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
            {
                // ErDou covers two cases only. If dizhuSeatId matches neither mySeatId nor
                // leftSeatId, jiabeiMulti keeps its previous value and that value is shown.
                if (MonoSingleton<ErDouManager>.Instance.dizhuSeatId == MonoSingleton<ErDouManager>.Instance.mySeatId)
                {
                    MonoSingleton<ErDouManager>.Instance.jiabeiMulti = MonoSingleton<ErDouManager>.Instance.mySeatJiabei * MonoSingleton<ErDouManager>.Instance.leftSeatJiabei;
                }
                else if (MonoSingleton<ErDouManager>.Instance.dizhuSeatId == MonoSingleton<ErDouManager>.Instance.leftSeatId)
                {
                    MonoSingleton<ErDouManager>.Instance.jiabeiMulti = MonoSingleton<ErDouManager>.Instance.mySeatJiabei * MonoSingleton<ErDouManager>.Instance.leftSeatJiabei;
                }

                ChangeMultiNum(MonoSingleton<ErDouManager>.Instance.multi * MonoSingleton<ErDouManager>.Instance.jiabeiMulti);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
            {
                // Normal4 adds oppositeSeatJiabei to the sum when the own seat holds dizhuSeatId,
                // and has a separate case for each of the three other seats.
                if (MonoSingleton<Normal4Manager>.Instance.dizhuSeatId == MonoSingleton<Normal4Manager>.Instance.mySeatId)
                {
                    MonoSingleton<Normal4Manager>.Instance.jiabeiMulti =  MonoSingleton<Normal4Manager>.Instance.mySeatJiabei * (MonoSingleton<Normal4Manager>.Instance.leftSeatJiabei + MonoSingleton<Normal4Manager>.Instance.rightSeatJiabei + MonoSingleton<Normal4Manager>.Instance.oppositeSeatJiabei);
                }
                else if (MonoSingleton<Normal4Manager>.Instance.dizhuSeatId == MonoSingleton<Normal4Manager>.Instance.leftSeatId)
                {
                    MonoSingleton<Normal4Manager>.Instance.jiabeiMulti =  MonoSingleton<Normal4Manager>.Instance.mySeatJiabei * MonoSingleton<Normal4Manager>.Instance.leftSeatJiabei;
                }
                else if (MonoSingleton<Normal4Manager>.Instance.dizhuSeatId == MonoSingleton<Normal4Manager>.Instance.rightSeatId)
                {
                    MonoSingleton<Normal4Manager>.Instance.jiabeiMulti =  MonoSingleton<Normal4Manager>.Instance.mySeatJiabei * MonoSingleton<Normal4Manager>.Instance.rightSeatJiabei;
                }
                else
                {
                    // Reached when dizhuSeatId is none of mySeatId, leftSeatId or rightSeatId, so
                    // the opposite seat is taken.
                    MonoSingleton<Normal4Manager>.Instance.jiabeiMulti =  MonoSingleton<Normal4Manager>.Instance.mySeatJiabei * MonoSingleton<Normal4Manager>.Instance.oppositeSeatJiabei;
                }
                
                ChangeMultiNum(MonoSingleton<Normal4Manager>.Instance.multi * MonoSingleton<Normal4Manager>.Instance.jiabeiMulti);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableMatchJD>())
            {
                // MatchJD uses the three-case rule.
                if (MonoSingleton<MatchTableManager>.Instance.dizhuSeatId == MonoSingleton<MatchTableManager>.Instance.mySeatId)
                {
                    MonoSingleton<MatchTableManager>.Instance.jiabeiMulti =  MonoSingleton<MatchTableManager>.Instance.mySeatJiabei * (MonoSingleton<MatchTableManager>.Instance.leftSeatJiabei + MonoSingleton<MatchTableManager>.Instance.rightSeatJiabei);
                }
                else if (MonoSingleton<MatchTableManager>.Instance.dizhuSeatId == MonoSingleton<MatchTableManager>.Instance.leftSeatId)
                {
                    MonoSingleton<MatchTableManager>.Instance.jiabeiMulti =  MonoSingleton<MatchTableManager>.Instance.mySeatJiabei * MonoSingleton<MatchTableManager>.Instance.leftSeatJiabei;
                }
                else
                {
                    MonoSingleton<MatchTableManager>.Instance.jiabeiMulti =  MonoSingleton<MatchTableManager>.Instance.mySeatJiabei * MonoSingleton<MatchTableManager>.Instance.rightSeatJiabei;
                }
                
                ChangeMultiNum(MonoSingleton<MatchTableManager>.Instance.multi * MonoSingleton<MatchTableManager>.Instance.jiabeiMulti);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch>())
            {
                // The FansMatch windows use the three-case rule, each on its own manager.
                if (MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager>.Instance.mySeatId)
                {
                    MonoSingleton<FansMatchJDManager>.Instance.jiabeiMulti =  MonoSingleton<FansMatchJDManager>.Instance.mySeatJiabei * (MonoSingleton<FansMatchJDManager>.Instance.leftSeatJiabei + MonoSingleton<FansMatchJDManager>.Instance.rightSeatJiabei);
                }
                else if (MonoSingleton<FansMatchJDManager>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager>.Instance.leftSeatId)
                {
                    MonoSingleton<FansMatchJDManager>.Instance.jiabeiMulti =  MonoSingleton<FansMatchJDManager>.Instance.mySeatJiabei * MonoSingleton<FansMatchJDManager>.Instance.leftSeatJiabei;
                }
                else
                {
                    MonoSingleton<FansMatchJDManager>.Instance.jiabeiMulti =  MonoSingleton<FansMatchJDManager>.Instance.mySeatJiabei * MonoSingleton<FansMatchJDManager>.Instance.rightSeatJiabei;
                }
                
                ChangeMultiNum(MonoSingleton<FansMatchJDManager>.Instance.multi * MonoSingleton<FansMatchJDManager>.Instance.jiabeiMulti);
            }
            else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD_FansMatch310>())
            {
                if (MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager310>.Instance.mySeatId)
                {
                    MonoSingleton<FansMatchJDManager310>.Instance.jiabeiMulti =  MonoSingleton<FansMatchJDManager310>.Instance.mySeatJiabei * (MonoSingleton<FansMatchJDManager310>.Instance.leftSeatJiabei + MonoSingleton<FansMatchJDManager310>.Instance.rightSeatJiabei);
                }
                else if (MonoSingleton<FansMatchJDManager310>.Instance.dizhuSeatId == MonoSingleton<FansMatchJDManager310>.Instance.leftSeatId)
                {
                    MonoSingleton<FansMatchJDManager310>.Instance.jiabeiMulti =  MonoSingleton<FansMatchJDManager310>.Instance.mySeatJiabei * MonoSingleton<FansMatchJDManager310>.Instance.leftSeatJiabei;
                }
                else
                {
                    MonoSingleton<FansMatchJDManager310>.Instance.jiabeiMulti =  MonoSingleton<FansMatchJDManager310>.Instance.mySeatJiabei * MonoSingleton<FansMatchJDManager310>.Instance.rightSeatJiabei;
                }
                
                ChangeMultiNum(MonoSingleton<FansMatchJDManager310>.Instance.multi * MonoSingleton<FansMatchJDManager310>.Instance.jiabeiMulti);
            }
        }
        #endregion

        #region 改变倍数数值方法

        /// <summary>
        /// Runs the same display steps as ChangeMultiNum but without the log call.
        /// </summary>
        public void MatchChangeMultiNum(long multi)
        {
            // Zero or below hides the whole component GameObject, including Bg. The text is still
            // written, so the label is already current when a later positive value shows it again.
            gameObject.SetActive(multi > 0);
            multiTxt.text = multi.ToString();
            // 重置背景大小
            ResizeBg();
        }
        /// <summary>
        /// The display path used by every refresh method: it toggles visibility, writes the digits
        /// with long.ToString and resizes Bg. It does not play ChangeMultiNumAni; that effect needs
        /// a separate call.
        /// </summary>
        public void ChangeMultiNum(long multi)
        {
            gameObject.SetActive(multi > 0);
            UnityEngine.Debug.LogError("==ChangeMultiNum==222============>>"+multi.ToString());
            multiTxt.text = multi.ToString();
            // 重置背景大小
            ResizeBg();
        }

        /// <summary>
        /// Picks one of two fire effects by comparing multi with LWDManager.tableInfo.texiaoRates,
        /// reading LWDManager whichever window is active.
        /// </summary>
        public void ChangeMultiAni(long multi)
        {
            // If either transform is missing, the method returns without touching either effect.
            if (BeiShu1GObj == null || BeiShu2GObj == null) return;
            
            // 服务器没发来龙王动画数据
            if (MonoSingleton<LWDManager>.Instance.tableInfo == null || MonoSingleton<LWDManager>.Instance.tableInfo.texiaoRates.Count < 2)
            {
                // With no tableInfo, or fewer than two rates, both effects are turned off rather
                // than left at an older level.
                BeiShu1GObj.gameObject.SetActiveEx(false);
                BeiShu2GObj.gameObject.SetActiveEx(false);
                return;
            }
            
            // The higher threshold is checked first so only one effect is on at a time. With rates
            // 10 and 50, multi 60 shows level 2, 20 shows level 1, and 5 shows none; a value equal
            // to a threshold counts as reaching it.
            if (multi >= MonoSingleton<LWDManager>.Instance.tableInfo.texiaoRates[1])
            {
                BeiShu2GObj.gameObject.SetActiveEx(true);
                BeiShu1GObj.gameObject.SetActiveEx(false);
            }
            else if (multi >= MonoSingleton<LWDManager>.Instance.tableInfo.texiaoRates[0])
            {
                BeiShu1GObj.gameObject.SetActiveEx(true);
                BeiShu2GObj.gameObject.SetActiveEx(false);
            }
            else
            {
                BeiShu1GObj.gameObject.SetActiveEx(false);
                BeiShu2GObj.gameObject.SetActiveEx(false);
            }
        }

        // 倍数变化动画特效
        public void ChangeMultiNumAni()
        {
            // Instantiate happens at most once, and only after LoadRes has set _aniPrefab; calls
            // before that find nothing to play.
            if (aniGO == null && _aniPrefab != null)
            {
                // Parented under Bg so it moves with the panel.
                aniGO = Instantiate(_aniPrefab, bgRectTrans);
                aniGO.transform.LocalNormalize();
                // Copying multiTxt's localPosition lines up because MultiNum is a direct child of
                // Bg, matching the Find path in Awake.
                aniGO.transform.localPosition = multiTxt.transform.localPosition;
                // Starts hidden, so creating the instance does not play it.
                aniGO.SetActive(false);
            }
            if (aniGO != null)
            {
                // Turning it off before on makes Unity run OnDisable and OnEnable again, so the
                // effect restarts even if an earlier play is still visible.
                aniGO.SetActive(false);
                aniGO.SetActive(true);
                // Hides the instance again after a 0.5 delay through GameCommon.DelayExecute.
                GameCommon.DelayExecute(0.5f, (obj) =>
                {
                    aniGO.SetActive(false);
                }, null);
            }
        }
        #endregion
        

        // 根据文字情况，动态改变背景尺寸
        private void ResizeBg()
        {
            // The width only changes once the label needs more than 180 units; at 180 or less, Bg
            // keeps whatever size it already has.
            if (multiTxt.preferredWidth > 180)
            {
                // Half the preferred width plus 70: preferredWidth 200 gives 170 and 300 gives
                // 220, while the height stays at bgSize.y.
                bgRectTrans.sizeDelta = new Vector2(multiTxt.preferredWidth / 2 + 70, bgSize.y);
            }
        }
    }
}
