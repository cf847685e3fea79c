/*
 * Drives the player's title and medal display on the settlement screen. Init looks up every UI
 * element under this transform and must run before anything else, since all fields stay null until
 * then. XunZhangeChange compares the stored title and medals in UserData with the values in the
 * game result, plays a gain or loss animation and writes the new values back into UserData. Rows
 * of up to 7 medals are drawn as individual slots, and larger totals switch to a "medals/total"
 * counter. Medal steps are paced by one shared timer event, and coroutines chain background
 * hiding, counter updates and the event that shows the settlement buttons.
 */
namespace DDZ.UI
{
    using DDZ.Table;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    public class JDJiesuanUserTitle : MonoBehaviour, IJiesuanUserTitle
    {
        /// <summary>
        /// Loaded by HuiZhangAddAni and HuiZhangAddAniOnce. Each instance is named "huizhangvfx",
        /// the name that HuizhangShowBase, HuizhangBase and HuiZhangClear search for when
        /// destroying effects.
        /// </summary>
        private readonly string LOAD_ADD_HUIZHANG_VFX = "EffPref/jiesuanEff/J_Xunzhang_Up.prefab";
        /// <summary>
        /// Loaded by the two reduce methods. Each instance is named "huizhangvfxDown", which only
        /// HuiZhangClear searches for and removes.
        /// </summary>
        private readonly string LOAD_REDUCE_HUIZHANG_VFX = "EffPref/jiesuanEff/J_XunZhang_Down.prefab";

        #region 称号背景
        /// <summary>
        /// Title background. The promotion and demotion paths deactivate its GameObject.
        /// TitleStatusClear only resets its colour and does not reactivate it.
        /// </summary>
        private Image userTitleBg;

        private Image userTitleName;

        // 新称号特效相关
        private GameObject userTitleUpVfx;
        /// <summary>
        /// Inside the promotion effect, the 01 images sit under the old-title node and the 02
        /// images under the new-title node.
        /// </summary>
        private Image userTitleUpBg;
        private Image userTitleUpName;
        private Image newUserTitleUpBg;

        private Image newUserTitleUpName;
        private Image newUserTitleMask;

        // 新称号特效相关
        private GameObject userTitleDownVfx;
        /// <summary>
        /// Same 01/02 layout as the promotion effect, but under the demotion effect's TouXianDown
        /// node.
        /// </summary>
        private Image userTitleDownBg;
        private Image userTitleDownName;
        private Image newUserTitleDownBg;
        private Image newUserTitleDownName;

        // 保护壳
        private GameObject userTitleBaohu;

        /// <summary>
        /// Win-streak banner. XunZhangeChange reads the length of its Animation clip to time the
        /// medal display.
        /// </summary>
        private GameObject userTitleLiansheng;

        // 连胜数
        private Text userTitleLianshengNum;

        // 保护连胜数Transform
        private Transform userTitleProtectTrans;

        // 保护连胜提示框
        private GameObject userTitleProtectTip;

        // 保护连胜提示框文字
        private Text userTitleProtectTipTitle;

        // 保护连胜提示按钮
        private Button userTitleProtectTipBtn;

        // 保护连胜提示按钮文字
        private Text userTitleProtectTipBtnTitle;

        // 保护连胜底板
        private GameObject userTitleProtectDes;

        // 保护连胜：还可保几次
        private Text userTitleProtectTimes;

        // 保护连胜介绍框
        private GameObject userTitleProtectDesInfo;

        // 保护连胜消耗
        private Text userTitleProtectCost;

        // 保护连胜介绍按钮
        private Button userTitleProtectDesBtn;
        #endregion

        #region 称号勋章
        /// <summary>
        /// Per-medal slot row used when a title has at most 7 medals. Each child is one slot, and
        /// each slot has a "huizhang" child that is active when the medal is lit.
        /// </summary>
        private Transform huizhangParent;
        /// <summary>
        /// Compact display used when a title has more than 7 medals. It holds the counter text, the
        /// up/down arrows and a single "huizhang" icon that hosts the effects.
        /// </summary>
        private Transform huizhangParent2;
        private Text huizhang2Num;
        private GameObject icon_up;
        private GameObject icon_down;
        /// <summary>
        /// Slots in child order, so index i is medal number i + 1. Every animation method indexes
        /// this list directly, so an index must be below its Count.
        /// </summary>
        private List<GameObject> huizhang;
        private Transform contentRoot;

        #endregion

        /// <summary>
        /// Every Find path is fixed. If a child is missing, Find returns null and the following
        /// GetComponent or gameObject access throws, so the prefab layout must match these paths.
        /// </summary>
        public void Init()
        {
            contentRoot = transform;
            var title = transform.Find("combineShow/User");
            userTitleBg = title.transform.Find("title").GetComponent<Image>();
            userTitleName = title.transform.Find("title/name").GetComponent<Image>();
            userTitleUpVfx = title.transform.Find("titleUpVfx").gameObject;
            userTitleUpBg = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01").GetComponent<Image>();
            userTitleUpName = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
            newUserTitleUpBg = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02").GetComponent<Image>();
            newUserTitleUpName = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();
            newUserTitleMask = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_Mask").GetComponent<Image>();
            userTitleDownVfx = title.transform.Find("titleDownVfx").gameObject;
            userTitleDownBg = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01").GetComponent<Image>();
            userTitleDownName = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
            newUserTitleDownBg = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02").GetComponent<Image>();
            newUserTitleDownName = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();
            userTitleBaohu = title.transform.Find("title_baohu").gameObject;

            // The streak banner and the protect panel are found from the root transform, not under
            // combineShow/User.
            userTitleLiansheng = transform.Find("titleLianMelverix").gameObject;
            userTitleLianshengNum = userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/lianshengNum").GetComponent<Text>();

            userTitleProtectTrans = transform.Find("baoLianMelverix");
            userTitleProtectTip = userTitleProtectTrans.Find("protect_bg").gameObject;
            userTitleProtectTipTitle = userTitleProtectTip.transform.Find("title").GetComponent<Text>();
            userTitleProtectTipBtn = userTitleProtectTip.transform.Find("protect_btn").GetComponent<Button>();
            userTitleProtectTipBtnTitle = userTitleProtectTip.transform.Find("protect_btn/Text").GetComponent<Text>();
            userTitleProtectDes = userTitleProtectTrans.Find("protect_success").gameObject;
            userTitleProtectDesInfo = userTitleProtectDes.transform.Find("des").gameObject;
            userTitleProtectTimes = userTitleProtectDes.transform.Find("times").GetComponent<Text>();
            // The cost text lives under the tip panel (protect_bg), not under the success panel,
            // even though it is assigned among the success-panel fields.
            userTitleProtectCost = userTitleProtectTip.transform.Find("diamond/cost").GetComponent<Text>();
            userTitleProtectDesBtn = userTitleProtectDes.transform.Find("des_btn").GetComponent<Button>();

            huizhangParent = title.transform.Find("number");
            huizhangParent2 = title.transform.Find("number2");
            huizhang2Num = huizhangParent2.Find("huizhangnum").GetComponent<Text>();
            icon_up = huizhangParent2.Find("icon/up").gameObject;
            icon_down = huizhangParent2.Find("icon/down").gameObject;
            // The list is rebuilt from the slot row's current children, so its length equals the
            // number of slots in the prefab.
            huizhang = new List<GameObject>();
            for (int i = 0; i < huizhangParent.childCount; i++)
            {
                huizhang.Add(huizhangParent.GetChild(i).gameObject);
            }

            GameCommon.RegisterButtonClickEvent(userTitleProtectDesBtn, OnClickBtnDesInfo);
            GameCommon.RegisterButtonClickEvent(userTitleProtectTipBtn, OnClickBtnProtect);
        }

        private void OnClickBtnDesInfo(Button btn)
        {
            // Each click toggles the protect-streak description on or off.
            userTitleProtectDesInfo.gameObject.SetActive(!userTitleProtectDesInfo.gameObject.activeSelf);
        }

        /// <summary>
        /// Called after a keep-streak request has produced a result. It writes the remaining keep
        /// count from UserTitleMgr's keepResult, then replaces the purchase tip with the success
        /// panel.
        /// </summary>
        public void KeepWinStreakShow()
        {
            userTitleProtectTimes.text = "还可保连胜" + Singleton<UserTitleMgr>.Instance.userTitleKeepWinStreakInfo.keepResult.leftTimes.ToString() + "次";
            userTitleProtectTip.SetActive(false);
            userTitleProtectDes.SetActive(true);
        }

        private void OnClickBtnProtect(Button btn)
        {
            // The flag is set before the check and cleared only when diamonds cover the cost. So
            // it stays true exactly when the purchase prompt is offered. Example: 30 diamonds
            // against a cost of 50 leaves it true and shows the "not enough diamonds" path.
            MonoSingleton<JDJiesuanMgr>.Instance.keepWinPay = true;
            if (UserData.Instance.diamond >= MonoSingleton<JingdianManager>.Instance.gameWinData.keepWinStreakInfo.cost.count)
            {
                MonoSingleton<JDJiesuanMgr>.Instance.keepWinPay = false;
                Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
            }
            else
            {
                GameCommon.ShowTips("您的钻石不足");
                // If the result carries a product, a two-button dialog quotes its price and name
                // and buys it on confirm. Otherwise a one-button notice is shown.
                if (MonoSingleton<JingdianManager>.Instance.gameWinData.keepWinStreakInfo.product != null)
                {
                    var product = MonoSingleton<JingdianManager>.Instance.gameWinData.keepWinStreakInfo.product;
                    var tipcontent = "钻石不足，是否使用【¥" + product.price + "】购买【" + product.name + "】？充值成功后将为您自动使用【" + MonoSingleton<JingdianManager>.Instance.gameWinData.keepWinStreakInfo.cost.count.ToString() + "钻石】";
                    MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", tipcontent, "取消", "确定", () => { }, () =>
                    {
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(product.buy_type, product.id, product.price, product.name, "1", "", SKProductType.XYNormal);
                    }, () => { }, true);
                }
                else
                {
                    MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提 示", "钻石不足, 请充值", "确定", null, null, true);
                }
            }
        }

        private void LianShengBannerJudgeShow()
        {
        }

        private void AutoProtectBannerJudgeShow()
        {
        }

        /// <summary>
        /// Shows the purchase tip only when keep-streak info and its cost are present and a
        /// positive streak was lost. Unlike SetProtectLianSheng it fills in no texts, and when the
        /// check fails it leaves both panels as they were.
        /// </summary>
        private void ProtectLianShengOptionJudgeShow()//触发可手动购买保护功能
        {
            if (MonoSingleton<JingdianManager>.Instance.gameWinData.keepWinStreakInfo != null && MonoSingleton<JingdianManager>.Instance.gameWinData.winStreakBeforeLose > 0 && MonoSingleton<JingdianManager>.Instance.gameWinData.keepWinStreakInfo.cost != null)
            {
                userTitleProtectTip.SetActive(true);
                userTitleProtectDes.SetActive(false);
            }
        }

        /// <summary>
        /// On a win that is not a kept streak, it goes to the streak-banner step. On a loss, it
        /// goes to the auto-protect and manual-protect steps.
        /// </summary>
        public void BeforeXunZhangShow()
        {
            if (MonoSingleton<JDJiesuanMgr>.Instance.isWin)
            {
                if (!MonoSingleton<JDJiesuanMgr>.Instance.isKeepWin)
                {
                    LianShengBannerJudgeShow();
                }
            }
            else
            {
                AutoProtectBannerJudgeShow();
                ProtectLianShengOptionJudgeShow();
            }
        }

        //  双方结算情况，触发连胜动画
        public IEnumerator XunZhangeChange()
        {
            // Medals show at once on a loss, or when no extra streak medals were granted and the
            // chuntian stat is at least 1. Otherwise they wait for the streak banner clip minus
            // 0.15 s; a 1.2 s clip gives 1.05 s. userTitleLiansheng must carry an Animation
            // component with a clip.
            if ((!MonoSingleton<JingdianManager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals && MonoSingleton<JingdianManager>.Instance.gameWinData.stat.chuntian >= 1) || !MonoSingleton<JDJiesuanMgr>.Instance.isWin)
            {
                XunZhangShow();
            }
            else
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(userTitleLiansheng.GetComponent<Animation>().clip.length - 0.15f);
                XunZhangShow();
            }
        }

        private bool titleChanged;

        /// <summary>
        /// The medal animation and the delayed button event start in the same frame.
        /// AfterXunZhangShow's wait is what keeps the buttons from appearing before the medals
        /// finish.
        /// </summary>
        private void XunZhangShow()
        {
            // The title change is recorded before XunZhangChangeShow writes the new title into
            // UserData.
            titleChanged = UserData.Instance.userTitleInfo.titleNameNum != MonoSingleton<JingdianManager>.Instance.gameWinData.userTitleInfo.title - 1;
            XunZhangChangeShow();
            StartCoroutine(AfterXunZhangShow());
        }

        /// <summary>
        /// With toEnd set, the delay is a flat 0.5 s instead of the 1.5 s or 3.5 s picked from
        /// titleChanged.
        /// </summary>
        private IEnumerator AfterXunZhangShow(bool toEnd = false)
        {
            float time = 0.5f;
            if (!toEnd)
            {
                // When the title did not change, the next step follows after 1.5 s. A promotion or
                // demotion runs longer animations, so it waits 3.5 s.
                time = titleChanged ? 3.5f : 1.5f;
            }
            // With a first-reach reward pending, the buttons event follows after an extra 0.1 s.
            // Without a reward, it is sent only when protectLevelVideoShow is false, so with no
            // reward and that flag true no event is sent here.
            if (Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo != null)
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(time);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_SHOW_BTNS);
            }
            else if (!Singleton<UserTitleMgr>.Instance.protectLevelVideoShow)
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(time);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_SHOW_BTNS);
            }
        }

        /// <summary>
        /// Snapshots the old values from UserData and the new ones from the game result, runs the
        /// win or loss animation, then overwrites UserData. The write-back must come last. The
        /// animation methods read UserData synchronously: the &gt;7 counter in HuiZhangShowType and
        /// the mode check in ChangeTitleReduceLose both still see the old values. Coroutines
        /// running later see the new ones.
        /// </summary>
        private void XunZhangChangeShow()
        {
            int lastNameNum = UserData.Instance.userTitleInfo.titleNameNum;
            int lastTotalMedals = UserData.Instance.userTitleInfo.totalMedals;
            int lastMedals = UserData.Instance.userTitleInfo.medals;
            int nowNameNum = MonoSingleton<JingdianManager>.Instance.gameWinData.userTitleInfo.title - 1;
            int nowTotalMedals = MonoSingleton<JingdianManager>.Instance.gameWinData.userTitleInfo.totalMedals;
            int nowMedals = MonoSingleton<JingdianManager>.Instance.gameWinData.userTitleInfo.medals;

            if (MonoSingleton<JDJiesuanMgr>.Instance.isWin)
            {
                SoundMgr.Instance.PlayVoice("effect_medal_upgrade", null);
                ChangeTitleAddWin(lastNameNum, lastTotalMedals, lastMedals, nowNameNum, nowTotalMedals, nowMedals);
            }
            else
            {
                SoundMgr.Instance.PlayVoice("effect_medal_degrade", null);
                ChangeTitleReduceLose(lastNameNum, lastTotalMedals, lastMedals, nowNameNum, nowTotalMedals, nowMedals);
            }
            // The background number is derived from the new title number through
            // UserTitleMgr.CountTitleBg, so it stays in step with titleNameNum.
            UserData.Instance.userTitleInfo.titleBgNum = Singleton<UserTitleMgr>.Instance.CountTitleBg(nowNameNum);
            UserData.Instance.userTitleInfo.titleNameNum = nowNameNum;
            UserData.Instance.userTitleInfo.totalMedals = nowTotalMedals;
            UserData.Instance.userTitleInfo.medals = nowMedals;
        }



        /// <summary>
        /// totalMedals picks the mode: 7 or fewer uses slots, more uses the counter. With isResult,
        /// the slot count is nowTotalMedals, otherwise lastTotalMedals. Lit slots follow lastMedals
        /// unless isTitleChange applies. Example: total 5, isResult true, lastMedals 3 gives 5
        /// visible slots with the first 3 lit. It returns early if Init has not run.
        /// </summary>
        public void HuiZhangShowType(int totalMedals, int nowTotalMedals, int lastTotalMedals, int lastMedals, bool isResult, bool isTitleChange = false)
        {
            if (huizhangParent == null || huizhangParent2 == null || huizhang2Num == null)
            {
                return;
            }
            if (totalMedals <= 7)
            {
                huizhangParent2.gameObject.SetActive(false);
                huizhangParent.gameObject.SetActive(true);
                if (isResult == true)
                {
                    HuizhangShowBase(nowTotalMedals, lastMedals, isTitleChange);
                }
                else
                {
                    HuizhangShowBase(lastTotalMedals, lastMedals);
                }
            }
            else
            {
                huizhangParent.gameObject.SetActive(false);
                huizhangParent2.gameObject.SetActive(true);
                // The counter text comes from UserData, not from the parameters. It therefore
                // shows old or new values depending on whether XunZhangChangeShow has written back
                // yet.
                huizhang2Num.text = $"{UserData.Instance.userTitleInfo.medals}/{UserData.Instance.userTitleInfo.totalMedals}";
                icon_up.SetActive(MonoSingleton<JDJiesuanMgr>.Instance.isWin);
                icon_down.SetActive(!MonoSingleton<JDJiesuanMgr>.Instance.isWin);
            }

        }

        /// <summary>
        /// Slots at or beyond totalMedals are hidden. With isTitleChange, a win shows all remaining
        /// slots empty and a loss shows them all lit, ready for the loss sequence to darken from
        /// the top. Otherwise the first lastMedals slots are lit; total 4 and lastMedals 2 lights
        /// slots 0 and 1 and leaves 2 and 3 empty. Only the title-change branch destroys leftover
        /// "huizhangvfx" effects.
        /// </summary>
        private void HuizhangShowBase(int totalMedals, int lastMedals, bool isTitleChange = false)
        {
            for (int i = 0; i < huizhang.Count; i++)
            {
                if (i >= totalMedals)
                {
                    huizhang[i].gameObject.SetActive(false);
                }
                else
                {
                    if (isTitleChange)
                    {
                        if (MonoSingleton<JDJiesuanMgr>.Instance.isWin)
                        {
                            huizhang[i].gameObject.SetActive(true);
                            huizhang[i].transform.Find("huizhang").gameObject.SetActive(false);
                            if (huizhang[i].transform.Find("huizhangvfx") != null)
                            {
                                Destroy(huizhang[i].transform.Find("huizhangvfx").gameObject);
                            }
                        }
                        else
                        {
                            huizhang[i].gameObject.SetActive(true);
                            huizhang[i].transform.Find("huizhang").gameObject.SetActive(true);
                            if (huizhang[i].transform.Find("huizhangvfx") != null)
                            {
                                Destroy(huizhang[i].transform.Find("huizhangvfx").gameObject);
                            }
                        }
                    }
                    else
                    {
                        huizhang[i].gameObject.SetActive(true);
                        if (i < lastMedals)
                        {
                            huizhang[i].transform.Find("huizhang").gameObject.SetActive(true);
                        }
                        else
                        {
                            huizhang[i].transform.Find("huizhang").gameObject.SetActive(false);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Unlike HuizhangShowBase, it always destroys each slot's "huizhangvfx" effect first, then
        /// lights exactly the first medals slots. It leaves "huizhangvfxDown" effects in place.
        /// </summary>
        private void HuizhangBase(int totalMedals, int medals)
        {
            for (int i = 0; i < huizhang.Count; i++)
            {
                if (huizhang[i].transform.Find("huizhangvfx") != null)
                {
                    Destroy(huizhang[i].transform.Find("huizhangvfx").gameObject);
                }
                if (i >= totalMedals)
                {
                    huizhang[i].gameObject.SetActive(false);
                }
                else
                {
                    huizhang[i].gameObject.SetActive(true);
                    if (i < medals)
                    {
                        huizhang[i].transform.Find("huizhang").gameObject.SetActive(true);
                    }
                    else
                    {
                        huizhang[i].transform.Find("huizhang").gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// The sound plays in the load callback before the null check, so it is heard even if
        /// loading fails. The effect is parented to the slot and named "huizhangvfx". This method
        /// does not change the slot's "huizhang" icon itself.
        /// </summary>
        private void HuiZhangAddAni(int addPosIndex)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_ADD_HUIZHANG_VFX, typeof(GameObject), (loadPrefab) =>
            {
                SoundMgr.Instance.PlayVoice("medal_win", null);
                if (loadPrefab == null)
                {
                    return;
                }
                GameObject attackVfxPrefab = loadPrefab as GameObject;
                if (attackVfxPrefab != null && huizhang[addPosIndex] != null)
                {
                    Instantiate(attackVfxPrefab, huizhang[addPosIndex].transform).name = "huizhangvfx";
                }
            });
        }

        /// <summary>
        /// Targets the counter's single icon. Unlike the per-slot version, the sound plays only
        /// when both the prefab and the icon are found.
        /// </summary>
        private void HuiZhangAddAniOnce()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_ADD_HUIZHANG_VFX, typeof(GameObject), (loadPrefab) =>
            {
                if (loadPrefab == null || huizhangParent2 == null || huizhangParent2.Find("huizhang") == null)
                {
                    return;
                }
                SoundMgr.Instance.PlayVoice("medal_win", null);
                GameObject attackVfxPrefab = loadPrefab as GameObject;
                if (attackVfxPrefab != null)
                {
                    Instantiate(attackVfxPrefab, huizhangParent2.Find("huizhang")).name = "huizhangvfx";
                }
            });
        }

        /// <summary>
        /// After adding the "huizhangvfxDown" effect, it turns off the slot's lit icon, so each
        /// tick of a loss sequence darkens one medal.
        /// </summary>
        private void HuiZhangReduceAni(int addPosIndex)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_REDUCE_HUIZHANG_VFX, typeof(GameObject), (loadPrefab) =>
            {
                SoundMgr.Instance.PlayVoice("medal_lose", null);
                if (loadPrefab == null || huizhang[addPosIndex].transform == null)
                {
                    return;
                }
                GameObject attackVfxPrefab = loadPrefab as GameObject;
                Instantiate(attackVfxPrefab, huizhang[addPosIndex].transform).name = "huizhangvfxDown";
                if (huizhang[addPosIndex].transform.Find("huizhang") != null)
                {
                    huizhang[addPosIndex].transform.Find("huizhang").gameObject.SetActive(false);
                }
            });
        }
        /// <summary>
        /// The counter-mode loss effect is added under the single icon. No slot state changes.
        /// </summary>
        private void HuiZhangReduceAniOnce()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_REDUCE_HUIZHANG_VFX, typeof(GameObject), (loadPrefab) =>
            {
                if (loadPrefab == null || huizhangParent2 == null || huizhangParent2.Find("huizhang") == null)
                {
                    return;
                }
                SoundMgr.Instance.PlayVoice("medal_lose", null);
                GameObject attackVfxPrefab = loadPrefab as GameObject;
                Instantiate(attackVfxPrefab, huizhangParent2.Find("huizhang")).name = "huizhangvfxDown";
            });
        }

        /// <summary>
        /// Removes both effect names from every slot and from the counter icon, so the next
        /// animation starts without leftover instances.
        /// </summary>
        private void HuiZhangClear()
        {
            foreach (var item in huizhang)
            {
                if (item.transform.Find("huizhangvfx") != null)
                {
                    Destroy(item.transform.Find("huizhangvfx").gameObject);
                }
                if (item.transform.Find("huizhangvfxDown") != null)
                {
                    Destroy(item.transform.Find("huizhangvfxDown").gameObject);
                }
            }
            if (huizhangParent2.Find("huizhang/huizhangvfxDown") != null)
            {
                Destroy(huizhangParent2.Find("huizhang/huizhangvfxDown").gameObject);
            }
            if (huizhangParent2.Find("huizhang/huizhangvfx") != null)
            {
                Destroy(huizhangParent2.Find("huizhang/huizhangvfx").gameObject);
            }
        }

        /// <summary>
        /// Loads a sprite asynchronously, assigns it to the image and resizes the image to the
        /// sprite's native size when the load completes.
        /// </summary>
        private void SetTitleImageLoad(string path, Image image)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
            {
                image.sprite = obj as Sprite;
                image.SetNativeSize();
            }, true);
        }

        /// <summary>
        /// Hides the shield, the streak banner, both title effects and the protect panels, and
        /// restores the title colours. It does not reactivate userTitleBg or reset the slot states.
        /// </summary>
        public void TitleStatusClear()
        {
            userTitleBaohu.gameObject.SetActive(false);
            userTitleLiansheng.gameObject.SetActive(false);
            HuiZhangClear();
            userTitleUpVfx.gameObject.SetActive(false);
            userTitleDownVfx.gameObject.SetActive(false);
            userTitleBg.color = Color.white;
            userTitleName.color = Color.white;
            userTitleProtectTrans.gameObject.SetActive(false);
            userTitleProtectDes.SetActive(false);
            userTitleProtectTip.SetActive(false);
        }

        /// <summary>
        /// "now" is the current result and "last" is the restored record from
        /// userTitleGetLoseMedals. They are passed to ChangeTitleAddWin in swapped order so the
        /// gain animation runs from the current values up to the restored ones. UserData is not
        /// updated here.
        /// </summary>
        public void ReturnLostMedalsProtectTitle() //恢复被勋章衰减的数值
        {
            int nowNameNum = MonoSingleton<JingdianManager>.Instance.gameWinData.userTitleInfo.title - 1;
            int nowTotalMedals = MonoSingleton<JingdianManager>.Instance.gameWinData.userTitleInfo.totalMedals;
            int nowMedals = MonoSingleton<JingdianManager>.Instance.gameWinData.userTitleInfo.medals;
            int lastNameNum = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.title - 1;
            int lastTotalMedals = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.totalMedals;
            int lastMedals = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.medals;
            if (nowTotalMedals <= 7)//显示类型
            {
                // In slot mode, slots are first reset to the current count, and leftover gain
                // effects removed, before the gain animation lights the recovered medals.
                HuizhangBase(nowTotalMedals, nowMedals);
            }
            ChangeTitleAddWin(nowNameNum, nowTotalMedals, nowMedals, lastNameNum, lastTotalMedals, lastMedals);
            // The buttons event is scheduled after only 0.1 s and does not wait for the medal
            // animation to finish.
            StartCoroutine(WaitForShowJiesuanBtn());
        }

        IEnumerator WaitForShowJiesuanBtn()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_SHOW_BTNS);
        }

        /// <summary>
        /// A promotion first fills the old row and then switches to the new title's display.
        /// Without a promotion, only the newly gained medals light. The old total picks between
        /// slot and counter handling.
        /// </summary>
        private void ChangeTitleAddWin(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals)
        {
            if (lastNameNum < nowNameNum)//称号增加,例如扫盲到一年级
            {
                if (lastTotalMedals <= 7)
                {
                    if (lastMedals != lastTotalMedals)
                    {
                        // Lights the old row's empty slots one per tick. With old total 5 and old
                        // medals 3, addNum is 2, so slots 3 and 4 light; after slot 4, baseNum
                        // equals 5 and AddLess7 starts.
                        int addNum = lastTotalMedals - lastMedals;
                        int baseNum = lastMedals;
                        // Every medal sequence in this class uses this one event id and removes it
                        // before registering, so a new sequence stops sharing the id with an
                        // earlier one.
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
                        {
                            HuiZhangAddAni(baseNum);
                            baseNum++;
                            addNum--;
                            if (baseNum == lastTotalMedals)
                            {
                                StartCoroutine(AddLess7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                            }
                        }, 0.2f, addNum);//先点亮剩余，最后一个需要结束后 启动下一个事件
                    }
                    else
                    {
                        // The old row is already full, so the switch to the new title starts at
                        // once: slot mode through AddLess7Up, or the counter through
                        // AddLess7UpChangeLevel.
                        if (nowTotalMedals <= 7)
                        {
                            userTitleBg.gameObject.SetActive(false);
                            StartCoroutine(AddLess7Up(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                        }
                        else
                        {
                            userTitleBg.gameObject.SetActive(false);//需要换背景
                            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                            StartCoroutine(AddLess7UpChangeLevel(lastMedals, nowTotalMedals, nowMedals));
                        }
                    }
                }
                else
                {
                    // The old title was in counter mode, so one effect plays on the counter icon
                    // and AddMore7 steps the text.
                    HuiZhangAddAniOnce();
                    StartCoroutine(AddMore7(nowTotalMedals, nowMedals));
                }
            }
            else//普通情况
            {
                if (lastTotalMedals <= 7) //先设置显示类型
                {
                    // The display mode follows the new total while the branch follows the old
                    // total. Slots show the old count before lighting starts.
                    HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true);
                    if (lastMedals < nowMedals)
                    {
                        // Lights slots lastMedals through nowMedals − 1. Old 2 and new 4 lights
                        // slots 2 and 3. If nowMedals is not above lastMedals, nothing animates.
                        int addNum = nowMedals - lastMedals;
                        int baseNum = lastMedals;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
                        {
                            HuiZhangAddAni(baseNum);
                            baseNum++;
                            addNum--;
                        }, 0.2f, addNum);
                    }
                }
                else
                {
                    HuiZhangAddAniOnce();
                    StartCoroutine(AddMore7ChangeLevel(nowTotalMedals, nowMedals));
                }
            }
        }

        /// <summary>
        /// Runs after the old row fills. It waits 0.5 s, hides the background, waits 1.5 s, then
        /// redraws for the new title with every slot empty. In slot mode it lights slots 0 through
        /// nowMedals − 1. In counter mode it shows 0, then nowMedals 0.5 s later, adding the icon
        /// effect only when nowMedals is positive.
        /// </summary>
        private IEnumerator AddLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            userTitleBg.gameObject.SetActive(false);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);

            HuizhangShowBase(nowTotalMedals, 0);
            if (nowTotalMedals <= 7)
            {
                int addNewNum = nowMedals;
                int baseNewNum = 0;
                if (addNewNum - baseNewNum != 0)
                {
                    EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                    EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
                    {
                        HuiZhangAddAni(baseNewNum);
                        baseNewNum++;
                        addNewNum--;
                    }, 0.2f, addNewNum);
                }
            }
            else
            {
                if (nowMedals > 0)
                {
                    HuiZhangAddAniOnce();
                }

                // Unity rich text colours the current count while the total stays plain.
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", 0, nowTotalMedals);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
            }
        }

        /// <summary>
        /// Used when the old row was already full. The new display appears at once. When nowMedals
        /// is positive, lighting starts from slot 0 after 1.5 s; with nowMedals 0 the row stays
        /// empty.
        /// </summary>
        private IEnumerator AddLess7Up(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
            int addNewNum = nowMedals;
            int baseNewNum = 0;
            if (addNewNum - baseNewNum != 0)
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
                EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
                {
                    HuiZhangAddAni(baseNewNum);
                    baseNewNum++;
                    addNewNum--;
                }, 0.2f, addNewNum);
            }
        }

        /// <summary>
        /// Promotion into counter mode from a full slot row. After 0.3 s the effect plays and the
        /// counter reads 0, then nowMedals 0.5 s later.
        /// </summary>
        private IEnumerator AddLess7UpChangeLevel(int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            HuiZhangAddAniOnce();
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", 0, nowTotalMedals);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
        }

        /// <summary>
        /// Promotion within counter mode. The counter drops to 0, and after 0.5 s the background is
        /// hidden and the new count is shown.
        /// </summary>
        private IEnumerator AddMore7(int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", 0, nowTotalMedals);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            userTitleBg.gameObject.SetActive(false);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
        }

        /// <summary>
        /// Ordinary win in counter mode. The caller has already played the icon effect, and this
        /// only writes the new count after 0.3 s.
        /// </summary>
        private IEnumerator AddMore7ChangeLevel(int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
        }

        /// <summary>
        /// Mirrors ChangeTitleAddWin for losses. A demotion empties the old row top-down and then
        /// redraws for the lower title. Otherwise only the lost medals are darkened.
        /// </summary>
        private void ChangeTitleReduceLose(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals)
        {
            if (lastNameNum > nowNameNum)//称号降低
            {
                if (lastTotalMedals <= 7)
                {
                    if (lastMedals != 0)
                    {
                        // Darkens slots from lastMedals − 1 down to 0. With 3 medals, slots 2, 1
                        // and 0 go dark, and when the count reaches 0 ReduceLess7 takes over.
                        int reduceNum = lastMedals;
                        int baseNum = lastMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
                        {
                            HuiZhangReduceAni(baseNum);
                            baseNum--;
                            reduceNum--;
                            if (reduceNum == 0)
                            {
                                StartCoroutine(ReduceLess7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                            }
                        }, 0.2f, reduceNum);
                    }
                    else
                    {
                        userTitleBg.gameObject.SetActive(false);
                        HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                        // The old row was already empty, so the lower title's row is drawn fully
                        // lit and its top slots are darkened. New total 6 with 4 medals darkens
                        // slots 5 and 4.
                        int reduceNewNum = nowTotalMedals - nowMedals;
                        int baseNewNum = nowTotalMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
                        {
                            HuiZhangReduceAni(baseNewNum);
                            baseNewNum--;
                            reduceNewNum--;
                        }, 0.2f, reduceNewNum);
                    }
                }
                else
                {
                    userTitleBg.gameObject.SetActive(false);
                    StartCoroutine(ReduceMore7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                }
            }
            else//普通情况
            {
                // This reads UserData, which still holds the old total because XunZhangChangeShow
                // writes back only after this call.
                if (UserData.Instance.userTitleInfo.totalMedals <= 7)//先设置显示类型
                {
                    HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true);
                    if (lastMedals > nowMedals)
                    {
                        // Darkens slots lastMedals − 1 down to nowMedals. Old 4 and new 2 darkens
                        // slots 3 and 2.
                        int reduceNum = lastMedals - nowMedals;
                        int baseNum = lastMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
                        {
                            HuiZhangReduceAni(baseNum);
                            baseNum--;
                            reduceNum--;
                        }, 0.2f, reduceNum);
                    }
                }
                else
                {
                    // Counter mode has no per-slot steps, so one effect plays on the icon and the
                    // text updates after 0.5 s.
                    HuiZhangReduceAniOnce();
                    StartCoroutine(ReduceChangeLevelMore7(nowTotalMedals, nowMedals));
                }
            }
        }

        /// <summary>
        /// Runs once the old row is empty. After 1 s it hides the background, draws the lower
        /// title's row fully lit and darkens its top nowTotalMedals − nowMedals slots.
        /// </summary>
        private IEnumerator ReduceLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            userTitleBg.gameObject.SetActive(false);
            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);

            int reduceNewNum = nowTotalMedals - nowMedals;
            int baseNewNum = nowTotalMedals - 1;
            EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
            EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
            {
                HuiZhangReduceAni(baseNewNum);
                baseNewNum--;
                reduceNewNum--;
            }, 0.2f, reduceNewNum);
        }

        /// <summary>
        /// Demotion from counter mode. After 1 s, a new total of 7 or fewer is drawn as a lit row
        /// with its top slots darkened. A larger total shows a full counter that drops to nowMedals
        /// 0.3 s later.
        /// </summary>
        private IEnumerator ReduceMore7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            if (nowTotalMedals <= 7)
            {
                HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);

                int reduceNewNum = nowTotalMedals - nowMedals;
                int baseNewNum = nowTotalMedals - 1;
                EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
                {
                    HuiZhangReduceAni(baseNewNum);
                    baseNewNum--;
                    reduceNewNum--;
                }, 0.2f, reduceNewNum);
            }
            else
            {
                HuiZhangReduceAniOnce();

                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowTotalMedals, nowTotalMedals);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
            }
        }

        private IEnumerator ReduceChangeLevelMore7(int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
        }

        /// <summary>
        /// Same conditions as ProtectLianShengOptionJudgeShow, but it also fills the texts. With a
        /// lost streak of 5 and a cost of 20, the button reads "保持5连胜" and the cost reads "x20".
        /// </summary>
        public void SetProtectLianSheng()
        {
            if (MonoSingleton<JingdianManager>.Instance.gameWinData.keepWinStreakInfo != null && MonoSingleton<JingdianManager>.Instance.gameWinData.winStreakBeforeLose > 0 && MonoSingleton<JingdianManager>.Instance.gameWinData.keepWinStreakInfo.cost != null)
            {
                userTitleProtectTip.SetActive(true);
                userTitleProtectDes.SetActive(false);
                userTitleProtectTipTitle.text = MonoSingleton<JingdianManager>.Instance.gameWinData.keepWinStreakInfo.winStreakForMoreReward.ToString() + "连胜以上可得额外勋章";
                userTitleProtectTipBtnTitle.text = "保持" + MonoSingleton<JingdianManager>.Instance.gameWinData.winStreakBeforeLose.ToString() + "连胜";
                userTitleProtectCost.text = "x" + MonoSingleton<JingdianManager>.Instance.gameWinData.keepWinStreakInfo.cost.count.ToString();
            }
        }

        public void SetMyTitleInfo()
        {
        }

        //  双方结算情况，初始化标题
        public void JiesuanInitTitle()
        {
            //  双方双方进度信息
            if (UserData.Instance.userTitleInfo != null && MonoSingleton<JingdianManager>.Instance.gameWinData.userTitleInfo != null)
            {
                if (UserData.Instance.userTitleInfo.titleNameNum > (MonoSingleton<JingdianManager>.Instance.gameWinData.userTitleInfo.title - 1))
                {
                    userTitleBg.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Clearing the reward info also changes AfterXunZhangShow's branch: with no reward, the
        /// buttons event depends on protectLevelVideoShow.
        /// </summary>
        protected void CloseRewardWindow()
        {
            Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo = null;
            UIRewardPopupsMgr.Instance.CloseWindow2();
        }
    }
}
