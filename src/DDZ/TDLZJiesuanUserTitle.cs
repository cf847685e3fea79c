/*
 * Drives the title-and-medal part of the end-of-game settlement popup. It shows the player's old
 * title, animates medal slots or a medal counter, plays an up or down title effect when the rank
 * changes, and finally raises the event that shows the popup's buttons. Init must run first,
 * because it looks up every child object the other methods use. Old values come from
 * UserData.Instance.userTitleInfo and new ones from TiandilaiziManager's gameWinData;
 * XunZhangChangeShow copies the new values into UserData once the animation path is chosen. Titles
 * with at most 7 medals use one slot per medal, and larger totals use a "medals/total" counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DDZ.UI;
using UnityEngine.Events;

namespace DDZ
{
    /// <summary>
    /// Init fills every field below from fixed child paths, so calling any other public method
    /// before Init meets null references.
    /// </summary>
    public class TDLZJiesuanUserTitle : MonoBehaviour, IJiesuanUserTitle
    {
        //结算弹窗基础信息
        private Image userTitleBg;
        /// <summary>
        /// The resting title. Every change path hides userTitleBg and turns on the up or down
        /// effect object instead.
        /// </summary>
        private Image userTitleName;
        /// <summary>
        /// The up effect holds the old title under UI_TouXian_01 and the new one under
        /// UI_TouXian_02. SetMyTitleInfo loads both sprites before the effect is turned on.
        /// </summary>
        private GameObject userTitleUpVfx;
        private Image userTitleUpBg;
        private Image userTitleUpName;
        private Image newUserTitleUpBg;
        private Image newUserTitleUpName;
        private Image newUserTitleMask;
        /// <summary>
        /// The down effect has the same layout as the up effect. It is used only when the new title
        /// index is below the old one.
        /// </summary>
        private GameObject userTitleDownVfx;
        private Image userTitleDownBg;
        private Image userTitleDownName;
        private Image newUserTitleDownBg;
        private Image newUserTitleDownName;
        /// <summary>
        /// Banner that AutoProtectBannerJudgeShow turns on after a protected loss where the medal
        /// row was empty both before and after.
        /// </summary>
        private GameObject userTitleBaohu;
        /// <summary>
        /// Win-streak banner. The length of its Animation clip also sets the delay in
        /// XunZhangeChange.
        /// </summary>
        private GameObject userTitleLiansheng;
        private Text userTitleLianshengNum;
        /// <summary>
        /// Root of the streak-keeping section. It holds protect_bg, the offer with its button and
        /// diamond cost, and protect_success, shown by KeepWinStreakShow. The code keeps only one
        /// of the two active at a time.
        /// </summary>
        private Transform userTitleProtectTrans;
        private GameObject userTitleProtectTip;
        private Text userTitleProtectTipTitle;
        private Button userTitleProtectTipBtn;
        private Text userTitleProtectTipBtnTitle;
        private GameObject userTitleProtectDes;
        private Text userTitleProtectTimes;
        /// <summary>
        /// Detail text under protect_success that the info button toggles.
        /// </summary>
        private GameObject userTitleProtectDesInfo;
        private Text userTitleProtectCost;
        private Button userTitleProtectDesBtn;

        /// <summary>
        /// huizhangParent holds one child per medal slot. huizhangParent2 holds the numeric counter
        /// used when a title needs more than 7 medals.
        /// </summary>
        private Transform huizhangParent;
        private Transform huizhangParent2;
        private Text huizhang2Num;
        /// <summary>
        /// Arrows beside the counter. HuiZhangShowType shows the up arrow on a win and the down
        /// arrow on a loss.
        /// </summary>
        private GameObject icon_up;
        private GameObject icon_down;
        /// <summary>
        /// Children of huizhangParent in sibling order, so index i is slot i. Each slot has a
        /// "huizhang" child for the filled medal, and effects are attached under the slot named
        /// "huizhangvfx" or "huizhangvfxDown".
        /// </summary>
        private List<GameObject> huizhang;
        /// <summary>
        /// Effect prefab attached to a slot or to the counter when a medal is gained. The path
        /// below is the matching effect for a lost medal.
        /// </summary>
        private readonly string LOAD_ADD_HUIZHANG_VFX = "EffPref/jiesuanEff/J_Xunzhang_Up.prefab";

        private readonly string LOAD_REDUCE_HUIZHANG_VFX = "EffPref/jiesuanEff/J_XunZhang_Down.prefab";

        /// <summary>
        /// This object's transform. TitleStatusClear expects an Animator on it.
        /// </summary>
        private Transform contentRoot;

        public void Init()
        {
            // All paths below are fixed strings. A missing child makes Find return null, and the
            // GetComponent or gameObject call after it then throws, so the prefab hierarchy and
            // these strings must change together.
            contentRoot = transform;
            Transform userTitle = transform.Find("combineShow/User");
            //初始化勋章框
            this.userTitleBg = userTitle.transform.Find("title").GetComponent<Image>();
            this.userTitleName = userTitle.transform.Find("title/name").GetComponent<Image>();
            userTitleUpVfx = userTitle.transform.Find("titleUpVfx").gameObject;
            userTitleUpBg = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01").GetComponent<Image>();
            userTitleUpName = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
            newUserTitleUpBg = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02").GetComponent<Image>();
            newUserTitleUpName = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();
            newUserTitleMask = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_Mask").GetComponent<Image>();
            userTitleDownVfx = userTitle.transform.Find("titleDownVfx").gameObject;
            userTitleDownBg = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01").GetComponent<Image>();
            userTitleDownName = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
            newUserTitleDownBg = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02").GetComponent<Image>();
            newUserTitleDownName = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();
            userTitleBaohu = userTitle.transform.Find("title_baohu").gameObject;
            // The streak banner and the protect section are found from the root transform, not
            // under combineShow/User.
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
            // The cost text sits under protect_bg, the offer, not under protect_success.
            userTitleProtectCost = userTitleProtectTip.transform.Find("diamond/cost").GetComponent<Text>();
            userTitleProtectDesBtn = userTitleProtectDes.transform.Find("des_btn").GetComponent<Button>();

            huizhangParent = userTitle.transform.Find("number");
            huizhangParent2 = userTitle.transform.Find("number2");
            huizhang2Num = huizhangParent2.Find("huizhangnum").GetComponent<Text>();
            icon_up = huizhangParent2.Find("icon/up").gameObject;
            icon_down = huizhangParent2.Find("icon/down").gameObject;
            // The list is rebuilt on every Init, so the number of slots follows the prefab's child
            // count.
            huizhang = new List<GameObject>();
            for (int i = 0; i < huizhangParent.childCount; i++)
            {
                huizhang.Add(huizhangParent.GetChild(i).gameObject);
            }

            // Both handlers receive the clicked Button and do not use it.
            GameCommon.RegisterButtonClickEvent(userTitleProtectDesBtn, OnClickBtnDesInfo);
            GameCommon.RegisterButtonClickEvent(userTitleProtectTipBtn, OnClickBtnProtect);
        }

        private void OnClickBtnDesInfo(Button btn)
        {
            // Each click flips the detail text, starting from whatever state the prefab or an
            // earlier click left it in.
            userTitleProtectDesInfo.gameObject.SetActive(!userTitleProtectDesInfo.gameObject.activeSelf);
        }

        /// <summary>
        /// Switches the protect section from the offer to the success state and fills the
        /// remaining-uses text from UserTitleMgr's keepResult. keepResult must already be set,
        /// because leftTimes is read through it.
        /// </summary>
        public void KeepWinStreakShow()
        {
            userTitleProtectTimes.text = $"还可保连胜{Singleton<UserTitleMgr>.Instance.userTitleKeepWinStreakInfo.keepResult.leftTimes}次";
            userTitleProtectTip.SetActive(false);
            userTitleProtectDes.SetActive(true);
            //埋点
            MonoSingleton<GAHelper>.Instance.TrackPayShow("windia");
            MonoSingleton<GAHelper>.Instance.TrackExchangeShow("windia");
        }

        /// <summary>
        /// Compares the local diamond balance with the streak-keeping cost from the game result.
        /// For example, with 50 diamonds and a cost of 30 it calls SendKeepWinStreak. With 20
        /// diamonds it shows a tip, then either a purchase prompt for the offered product or a
        /// plain top-up notice.
        /// </summary>
        private void OnClickBtnProtect(Button btn)
        {
            // Set before the balance check, so it stays true on the not-enough-diamonds path,
            // where a purchase may follow.
            MonoSingleton<TDLZJiesuanMgr>.Instance.keepWinPay = true;
            if (UserData.Instance.diamond >= MonoSingleton<TiandilaiziManager>.Instance.gameWinData.keepWinStreakInfo.cost.count)
            {
                //感觉多余的一步 只是为了视觉效果
                MonoSingleton<TDLZJiesuanMgr>.Instance.keepWinPay = false;
                Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
            }
            else
            {
                GameCommon.ShowTips("您的钻石不足");
                // product may be null. In that case only a one-button notice is shown and no
                // purchase is offered.
                if (MonoSingleton<TiandilaiziManager>.Instance.gameWinData.keepWinStreakInfo.product != null)
                {
                    var product = MonoSingleton<TiandilaiziManager>.Instance.gameWinData.keepWinStreakInfo.product;
                    var str = $"钻石不足，是否使用【¥{product.price}】购买【{product.name}】？充值成功后将为您自动使用【{MonoSingleton<TiandilaiziManager>.Instance.gameWinData.keepWinStreakInfo.cost.count}钻石】";
                    // Of the three callbacks, only the second one, the confirm button, does any
                    // work. It starts the store purchase with the product's own buy type, id,
                    // price and name.
                    MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", str, "取消", "确定", () =>
                    {
                    }, () =>
                    {
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(product.buy_type, product.id, product.price, product.name, "1");
                    },
                        () =>
                     {
                     });
                }
                else
                {
                    MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提 示", "钻石不足, 请充值", "确定");
                }
            }
        }

        #region 结算弹窗显示判断相关

        /// <summary>
        /// 先显示才变化
        /// </summary>
        private void LianShengBannerJudgeShow()
        {
            // XunZhangeChange uses this same test to decide whether to wait for the banner, so the
            // two must change together. The text always shows winStreak, even when only chuntian
            // triggered the banner.
            if (MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals || MonoSingleton<TiandilaiziManager>.Instance.gameWinData.stat.chuntian > 1)
            {
                userTitleLianshengNum.text = $"连胜{MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.winStreak}局";
                userTitleLiansheng.gameObject.SetActive(true);
            }
        }

        private void AutoProtectBannerJudgeShow()
        {
            // All three conditions must hold: the result marks the title protected, and both the
            // stored medals and the result's medals are zero.
            if (MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.@protected && UserData.Instance.userTitleInfo.medals == 0 && MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.medals == 0)
            {
                userTitleBaohu.gameObject.SetActive(true);
            }
        }

        private void ProtectLianShengOptionJudgeShow()
        {
            // The offer appears only if the result carries streak-keeping info with a cost and the
            // player had a streak before this loss. With winStreakBeforeLose 0 it stays hidden.
            // SetProtectLianSheng uses the same gate to fill the offer texts.
            if (MonoSingleton<TiandilaiziManager>.Instance.gameWinData.keepWinStreakInfo != null && MonoSingleton<TiandilaiziManager>.Instance.gameWinData.winStreakBeforeLose > 0 && MonoSingleton<TiandilaiziManager>.Instance.gameWinData.keepWinStreakInfo.cost != null)
            {
                userTitleProtectTrans.gameObject.SetActive(true);
                userTitleProtectTip.SetActive(true);
                userTitleProtectDes.SetActive(false);
            }
        }

        public void BeforeXunZhangShow()
        {
            // On a win, the streak banner is considered only when isKeepWin is false. On a loss,
            // the protection banner and the streak-keeping offer are each checked on their own.
            if (MonoSingleton<TDLZJiesuanMgr>.Instance.isWin)
            {
                if (!MonoSingleton<TDLZJiesuanMgr>.Instance.isKeepWin)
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

        /// <summary>
        /// 先变化才显示
        /// </summary>
        public IEnumerator XunZhangeChange()
        {
            // The banner delay is skipped on a loss, and on a win with no streak bonus and
            // chuntian at most 1. Otherwise the medal change waits for the streak banner to
            // finish.
            if ((!MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals && MonoSingleton<TiandilaiziManager>.Instance.gameWinData.stat.chuntian <= 1) || !MonoSingleton<TDLZJiesuanMgr>.Instance.isWin)
            {
                XunZhangShow();
            }
            else
            {
                // This starts 0.15 s before the streak banner clip ends, so the medal animation
                // overlaps its tail. It needs an Animation component with a clip on the
                // titleLianMelverix object.
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds((userTitleLiansheng.GetComponent<Animation>().clip.length - 0.15f));
                XunZhangShow();
            }
        }

        private int titleNameNumBeforeChange;

        private void XunZhangShow()
        {
            // Saved before XunZhangChangeShow overwrites UserData, so AfterXunZhangShow can still
            // compare the old title with the new one.
            titleNameNumBeforeChange = UserData.Instance.userTitleInfo.titleNameNum;
            XunZhangChangeShow();
            // The button-delay coroutine starts at once and runs alongside the timers and
            // coroutines that XunZhangChangeShow has just started.
            StartCoroutine(AfterXunZhangShow());
        }

        private IEnumerator AfterXunZhangShow(bool toEnd = false)
        {
            // 0.5 s is used only when toEnd is true. Otherwise the wait is 1.5 s when the title
            // stayed the same and 3.5 s when it changed, which leaves room for the longer
            // rank-change animations.
            float waitTime = 0.5f;
            if (!toEnd)
            {
                // The server title is 1-based and titleNameNum is 0-based, hence the -1. The title
                // index saved before XunZhangChangeShow is compared with the new title.
                if (titleNameNumBeforeChange == MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.title - 1)
                {
                    waitTime = 1.5f;
                }
                else
                {
                    waitTime = 3.5f;
                }
            }

            // When first-reach reward info is present, the buttons come 0.1 s later than usual.
            // When it is absent and protectLevelVideoShow is true, this coroutine sends no event
            // at all.
            if (Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo != null)
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(waitTime);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TDLZ_JIESUAN_SHOW_BTNS);
            }
            else if (!Singleton<UserTitleMgr>.Instance.protectLevelVideoShow)
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(waitTime);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TDLZ_JIESUAN_SHOW_BTNS);
            }
        }


        /// <summary>
        /// 旧称号的
        /// </summary>
        private void XunZhangChangeShow()
        {
            // Old values come from UserData and new ones from the game result. The result's title
            // is 1-based, so 1 is subtracted to match titleNameNum; for example, title 4 becomes
            // index 3.
            int oldNameIndexNum = UserData.Instance.userTitleInfo.titleNameNum;
            int oldTotalMedals = UserData.Instance.userTitleInfo.totalMedals;
            int oldMedals = UserData.Instance.userTitleInfo.medals;

            int now_nameNum = MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.title - 1;
            int now_total_medals = MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.totalMedals;
            int now_medals = MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.medals;

            // Both paths run before UserData is updated below. ChangeTitleReduceLose reads
            // UserData.totalMedals directly, and HuiZhangShowType reads UserData for the counter
            // text, so this order matters.
            if (MonoSingleton<TDLZJiesuanMgr>.Instance.isWin)
            {
                ChangeTitleAddWin(oldNameIndexNum, oldTotalMedals, oldMedals, now_nameNum, now_total_medals, now_medals);
            }
            else
            {
                ChangeTitleReduceLose(oldNameIndexNum, oldTotalMedals, oldMedals, now_nameNum, now_total_medals, now_medals);
            }

            //虽然setMyTitle会设置 但结算没退出的情况下不退出弹窗
            UserData.Instance.userTitleInfo.titleBgNum = Singleton<UserTitleMgr>.Instance.CountTitleBg(now_nameNum);
            UserData.Instance.userTitleInfo.titleNameNum = now_nameNum;
            UserData.Instance.userTitleInfo.totalMedals = now_total_medals;
            UserData.Instance.userTitleInfo.medals = now_medals;
        }


        /// <summary>
        /// 最后一个数字是勋章是否提升勋章的外型 然后后面还有一个是否称号改变需要特殊处理
        /// </summary>
        /// <param name="isResult">有结算光印</param>
        /// <param name="isTitleChange">是否称号改变需要特殊处理</param>
        public void HuiZhangShowType(int totalMedals, int nowTotalMedals, int lastTotalMedals, int lastMedals, bool isResult, bool isTitleChange = false)
        {
            // Returns without drawing if Init has not found the slot row or the counter.
            if (huizhangParent == null || huizhangParent2 == null || huizhang2Num == null)
            {
                return;
            }
            // The first argument picks the layout: 7 or fewer uses slots, more uses the counter.
            // With isResult the row is sized by nowTotalMedals, otherwise by lastTotalMedals; the
            // fill count is lastMedals either way. For example, totalMedals 5, isResult false,
            // lastTotalMedals 5 and lastMedals 2 shows five slots with the first two filled.
            if (totalMedals <= 7)
            {
                huizhangParent.gameObject.SetActive(true);
                huizhangParent2.gameObject.SetActive(false);
                if (isResult)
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
                // The counter text is read from UserData, not from the arguments, so it shows
                // whatever UserData holds at the time of the call.
                huizhang2Num.text = string.Format("{0}/{1}", UserData.Instance.userTitleInfo.medals, UserData.Instance.userTitleInfo.totalMedals);
                icon_up.SetActive(MonoSingleton<TDLZJiesuanMgr>.Instance.isWin);
                icon_down.SetActive(!MonoSingleton<TDLZJiesuanMgr>.Instance.isWin);
            }
        }

        private void HuizhangShowBase(int totalMedals, int lastMedals, bool isTitleChange = false)
        {
            // Slots at or past totalMedals are hidden. With isTitleChange, every shown slot is
            // drawn empty on a win and full on a loss, ready to be filled from slot 0 or emptied
            // from the top, and any leftover "huizhangvfx" effect is destroyed. Otherwise slots
            // below lastMedals are filled. For example, totalMedals 4 and lastMedals 1 shows four
            // slots with only slot 0 filled.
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
                        if (MonoSingleton<TDLZJiesuanMgr>.Instance.isWin)
                        {
                            huizhang[i].gameObject.SetActive(true);
                            huizhang[i].transform.Find("huizhang").gameObject.SetActive(false);
                            if (huizhang[i].transform.Find("huizhangvfx") != null)
                            {
                                GameObject.Destroy(huizhang[i].transform.Find("huizhangvfx").gameObject);
                            }
                        }
                        else
                        {
                            huizhang[i].gameObject.SetActive(true);
                            huizhang[i].transform.Find("huizhang").gameObject.SetActive(true);
                            if (huizhang[i].transform.Find("huizhangvfx") != null)
                            {
                                GameObject.Destroy(huizhang[i].transform.Find("huizhangvfx").gameObject);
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
        /// Works like the plain branch of HuizhangShowBase, but first destroys each slot's
        /// "huizhangvfx" effect whatever the slot's state. "huizhangvfxDown" effects are left in
        /// place.
        /// </summary>
        private void HuizhangBase(int totalMedals, int medals)
        {
            for (int i = 0; i < huizhang.Count; i++)
            {
                if (huizhang[i].transform.Find("huizhangvfx") != null)
                {
                    GameObject.Destroy(huizhang[i].transform.Find("huizhangvfx").gameObject);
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

        private void HuiZhangAddAni(int addPosIndex)
        {
            // Loading is asynchronous, so the effect appears after this method returns. The sound
            // plays even when the prefab fails to load.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_ADD_HUIZHANG_VFX, typeof(GameObject),
                (Object loadPrefab) =>
                {
                    SoundMgr.Instance.PlayVoice("medal_win", null);
                    if (loadPrefab == null)
                    {
                        return;
                    }
                    var newVfx = loadPrefab as GameObject;
                    if (newVfx != null && huizhang[addPosIndex] != null)
                    {
                        // HuizhangShowBase, HuizhangBase and HuiZhangClear search for this name
                        // when removing the effect.
                        var effect = GameObject.Instantiate(newVfx, huizhang[addPosIndex].transform);
                        effect.name = "huizhangvfx";
                    }
                });
        }

        private void HuiZhangAddAniOnce()
        {
            // Unlike HuiZhangAddAni, the sound plays only after both the prefab and the counter's
            // "huizhang" child are found.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_ADD_HUIZHANG_VFX, typeof(GameObject),
                (Object loadPrefab) =>
                {
                    if (loadPrefab == null || huizhangParent2 == null || huizhangParent2.Find("huizhang") == null)
                    {
                        return;
                    }
                    SoundMgr.Instance.PlayVoice("medal_win", null);
                    var newVfx = loadPrefab as GameObject;
                    if (newVfx != null)
                    {
                        var effect = GameObject.Instantiate(newVfx, huizhangParent2.Find("huizhang"));
                        effect.name = "huizhangvfx";
                    }
                });
        }

        private void HuiZhangReduceAni(int addPosIndex)
        {
            // Besides attaching "huizhangvfxDown", the callback hides the slot's filled medal, so
            // each slot empties at the moment its effect loads.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_REDUCE_HUIZHANG_VFX, typeof(GameObject),
                (Object loadPrefab) =>
                {
                    SoundMgr.Instance.PlayVoice("medal_lose", null);
                    if (loadPrefab == null || huizhang[addPosIndex].transform == null)
                    {
                        return;
                    }
                    var newVfx = loadPrefab as GameObject;
                    var effect = GameObject.Instantiate(newVfx, huizhang[addPosIndex].transform);
                    effect.name = "huizhangvfxDown";
                    if (huizhang[addPosIndex].transform.Find("huizhang") != null)
                    {
                        huizhang[addPosIndex].transform.Find("huizhang").gameObject.SetActive(false);
                    }
                });
        }

        private void HuiZhangReduceAniOnce()
        {
            // Counter version of the loss effect. The sound plays only after both the prefab and
            // the counter's child are found.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_REDUCE_HUIZHANG_VFX, typeof(GameObject),
                (Object loadPrefab) =>
                {
                    if (loadPrefab == null || huizhangParent2 == null || huizhangParent2.Find("huizhang") == null)
                    {
                        return;
                    }
                    SoundMgr.Instance.PlayVoice("medal_lose", null);
                    var newVfx = loadPrefab as GameObject;
                    var effect = GameObject.Instantiate(newVfx, huizhangParent2.Find("huizhang"));
                    effect.name = "huizhangvfxDown";
                });
        }


        private void HuiZhangClear()
        {
            // Removes both kinds of effect from every slot and from the counter's "huizhang"
            // child. The slots' fill state and visibility are left as they are.
            for (int i = 0; i < huizhang.Count; i++)
            {
                if (huizhang[i].transform.Find("huizhangvfx") != null)
                {
                    GameObject.Destroy(huizhang[i].transform.Find("huizhangvfx").gameObject);
                }
                if (huizhang[i].transform.Find("huizhangvfxDown") != null)
                {
                    GameObject.Destroy(huizhang[i].transform.Find("huizhangvfxDown").gameObject);
                }
            }
            if (huizhangParent2.Find("huizhang/huizhangvfxDown") != null)
            {
                GameObject.Destroy(huizhangParent2.Find("huizhang/huizhangvfxDown").gameObject);
            }
            if (huizhangParent2.Find("huizhang/huizhangvfx") != null)
            {
                GameObject.Destroy(huizhangParent2.Find("huizhang/huizhangvfx").gameObject);
            }

        }

        private void SetTitleImageLoad(string path, Image image)
        {
            // When the load completes, the sprite is replaced and the image is resized to the
            // sprite's native size.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (obj) =>
            {
                image.sprite = obj as Sprite;
                image.SetNativeSize();
            }, true);
        }

        /// <summary>
        /// 状态清空
        /// </summary>
        public void TitleStatusClear()
        {
            // Returns the section to its resting state between results. The animator's "win" flag
            // goes off, banners and change effects are hidden, effects are removed, the title
            // colours go back to white with the resting title shown, and the protect section is
            // closed.
            contentRoot.GetComponent<Animator>().SetBool("win", false);

            userTitleBaohu.gameObject.SetActive(false);
            userTitleLiansheng.gameObject.SetActive(false);
            HuiZhangClear();
            userTitleUpVfx.gameObject.SetActive(false);
            userTitleDownVfx.gameObject.SetActive(false);

            userTitleBg.color = Color.white;
            userTitleName.color = Color.white;
            userTitleBg.gameObject.SetActive(true);
            userTitleProtectTrans.gameObject.SetActive(false);
            userTitleProtectDes.SetActive(false);
            userTitleProtectTip.SetActive(false);
        }

        /// <summary>
        /// 头衔保持时触发
        /// </summary>
        public void ReturnLostMedalsProtectTitle()
        {
            // The result's values are passed as the start state and userTitleGetLoseMedals as the
            // target, so ChangeTitleAddWin animates from the post-loss state back up to the
            // restored one. For example, result 2 of 5 and restored 4 of 5 with the same title:
            // the slots are redrawn showing 2, then slots 2 and 3 get the add effect.
            int now_nameNum = MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.title - 1;
            int now_total_medals = MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.totalMedals;
            int now_medals = MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.medals;

            int lastNameIndexNum = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.title - 1;
            int lastTotalMedals = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.totalMedals;
            int lastMedals = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.medals;

            // HuizhangBase removes old effects and redraws the slots from the result before the
            // add animation starts. Counter titles, with more than 7 medals, skip this step.
            if (now_total_medals <= 7)
            {
                HuizhangBase(now_total_medals, now_medals);
            }
            ChangeTitleAddWin(now_nameNum, now_total_medals, now_medals, lastNameIndexNum, lastTotalMedals, lastMedals);

            // The buttons appear 0.1 s later, without waiting for the medal animation to finish.
            StartCoroutine(WaitForShowJiesuanBtn());
        }
        IEnumerator WaitForShowJiesuanBtn()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_TDLZ_JIESUAN_SHOW_BTNS);
        }

        /// <summary>
        /// total如果要脱离总到t
        /// </summary>
        private void ChangeTitleAddWin(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals)
        {
            // A higher title index means a rank-up; otherwise the medal count grows within the
            // same title. A rank-up from a slot title first fills the remaining slots, then swaps
            // titles. A rank-up from a counter title plays one effect and updates the counter.
            if (lastNameNum < nowNameNum)
            {
                if (lastTotalMedals <= 7)
                {
                    //!!!!!!!!!!!!step1 奖章由7变为1 或 保持连胜 增加奖章4-7 慢慢增加
                    if (lastMedals != lastTotalMedals)
                    {
                        int addNum = lastTotalMedals - lastMedals;
                        int baseNum = lastMedals;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
                        {
                            HuiZhangAddAni(baseNum);
                            baseNum += 1;
                            addNum -= 1;
                            if (baseNum == lastTotalMedals)
                            {
                                StartCoroutine(AddLess7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                            }
                        }, 0.2f, addNum);
                        // The title swap is then left entirely to AddLess7.
                        return;
                    }

                    // The old row is already full, so the code goes straight to the title swap.
                    if (nowTotalMedals <= 7)
                    {
                        //旧称号上去和下来的数字的位置不同
                        userTitleBg.gameObject.SetActive(false);
                        userTitleUpVfx.gameObject.SetActive(true);

                        //!!!!!!!!!!!!step1.5 称号上去和下来的节奏不一样 动画时间可能相差0.4顺
                        StartCoroutine(AddLess7Up(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                        return;
                    }

                    //!!!!!!!!!!!!step1.5 称号上去和下来的节奏不一样 动画时间可能相差0.4顺
                    userTitleBg.gameObject.SetActive(false);
                    userTitleUpVfx.gameObject.SetActive(true);
                    // The new title uses the counter, so HuiZhangShowType hides the slot row here
                    // and AddLess7UpChangeLevel animates the counter.
                    HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                    StartCoroutine(AddLess7UpChangeLevel(lastMedals, nowTotalMedals, nowMedals));
                    return;
                }

                //!!!!!!!!!!!!step1 奖章由7方1 全部增加奖章
                HuiZhangAddAniOnce();
                StartCoroutine(AddMore7(nowTotalMedals, nowMedals));
            }
            else
            {
                //!!!!!!!!!!!!step2
                if (lastTotalMedals <= 7)
                {
                    // Same title with slots: the row is redrawn with the old fill, then add
                    // effects play on slots lastMedals up to nowMedals - 1. For example, going
                    // from 2 to 4 puts effects on slots 2 and 3. If the count did not rise,
                    // nothing animates.
                    HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true);
                    if (lastMedals < nowMedals)
                    {
                        int addNum = nowMedals - lastMedals;
                        int baseNum = lastMedals;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
                        {
                            HuiZhangAddAni(baseNum);
                            baseNum += 1;
                            addNum -= 1;
                        }, 0.2f, addNum);
                    }
                }
                else
                {
                    // Same title with the counter: one effect plays, and the counter updates after
                    // 0.3 s.
                    HuiZhangAddAniOnce();
                    StartCoroutine(AddMore7ChangeLevel(nowTotalMedals, nowMedals));
                }
            }
        }

        /// <summary>
        /// total 上一个称号也要加 等到下一步加
        /// </summary>
        private IEnumerator AddLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            // 0.5 s after the last old slot fills, the up effect replaces the resting title. The
            // new title's medals are drawn 1.5 s later.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds((0.5f));
            userTitleBg.gameObject.SetActive(false);
            userTitleUpVfx.gameObject.SetActive(true);

            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
            // For a slot title, HuiZhangShowType with isTitleChange draws empty slots on a win.
            // The next call redraws the slots with none filled, whatever isWin holds.
            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
            HuizhangShowBase(nowTotalMedals, 0);
            if (nowTotalMedals <= 7)
            {
                // New medals fill from slot 0. With nowMedals 0, no timer is registered.
                int addNewNum = nowMedals;
                int baseNewNum = 0;
                if (addNewNum - baseNewNum != 0)
                {
                    EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                    EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
                    {
                        HuiZhangAddAni(baseNewNum);
                        baseNewNum += 1;
                        addNewNum -= 1;
                    }, 0.2f, addNewNum);
                }
            }
            else
            {
                // In the counter layout the text first reads 0 of the new total, then shows the
                // new count after 0.5 s, with the medal number coloured both times.
                if (nowMedals > 0)
                {
                    HuiZhangAddAniOnce();
                }
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{0}</color>/{nowTotalMedals}";
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds((0.5f));
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
            }
        }


        /// <summary>
        /// 称号提升<=7  旧称号以上等级出现
        /// </summary>
        private IEnumerator AddLess7Up(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            // The empty new slots are drawn at once. Only when nowMedals is above 0 does it wait
            // 1.5 s and then fill slots 0 to nowMedals - 1.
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
                    baseNewNum += 1;
                    addNewNum -= 1;
                }, 0.2f, addNewNum);
            }
        }

        /// <summary>
        /// 称号提升<=7 旧称号同等级出现
        /// </summary>
        private IEnumerator AddLess7UpChangeLevel(int lastMedals, int nowTotalMedals, int nowMedals)
        {
            // After 0.3 s, one counter effect plays and the counter shows 0 of the new total. The
            // new count appears 0.5 s later.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            HuiZhangAddAniOnce();
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{0}</color>/{nowTotalMedals}";
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds((0.5f));
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
        }

        /// <summary>
        /// 称号提升>7  集齐勋章后 勋章提升
        /// </summary>
        private IEnumerator AddMore7(int nowTotalMedals, int nowMedals)
        {
            // The counter resets to 0 of the new total after 0.3 s. 0.5 s later the up effect
            // replaces the resting title and the new count appears.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{0}</color>/{nowTotalMedals}";
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds((0.5f));
            //获得接着变化
            userTitleBg.gameObject.SetActive(false);
            userTitleUpVfx.gameObject.SetActive(true);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
        }

        /// <summary>
        /// 同等级时
        /// </summary>
        private IEnumerator AddMore7ChangeLevel(int nowTotalMedals, int nowMedals)
        {
            // Only updates the counter text after 0.3 s; the caller has already started the
            // effect.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
        }

        /// <summary>
        /// total 脱离总数标志
        /// </summary>
        private void ChangeTitleReduceLose(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals)
        {
            // A lower title index means a rank-down. From a slot title, the filled slots empty
            // from the top and then ReduceLess7 swaps titles; an empty row swaps at once. From a
            // counter title, ReduceMore7 handles the change.
            if (lastNameNum > nowNameNum)
            {
                if (lastTotalMedals <= 7)
                {
                    if (lastMedals != 0)
                    {
                        // For example, lastMedals 3 gives reduceNum 3. Slots 2, 1 and 0 are
                        // emptied, and ReduceLess7 starts on the tick that empties slot 0.
                        int reduceNum = lastMedals;
                        int baseNum = lastMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
                        {
                            HuiZhangReduceAni(baseNum);
                            baseNum -= 1;
                            reduceNum -= 1;
                            if (reduceNum == 0)
                            {
                                StartCoroutine(ReduceLess7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                            }
                        }, 0.2f, reduceNum);
                        return;

                    }
                    else
                    {
                        //!!!!!!!!!!!!step1.5 称号上去和下来的节奏不一样 动画时间可能相差0.4顺
                        userTitleBg.gameObject.SetActive(false);
                        userTitleDownVfx.gameObject.SetActive(true);
                        HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                        int reduceNewNum = nowTotalMedals - nowMedals;
                        int baseNewNum = nowTotalMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
                        {
                            HuiZhangReduceAni(baseNewNum);
                            baseNewNum -= 1;
                            reduceNewNum -= 1;
                        }, 0.2f, reduceNewNum);
                    }
                }
                else
                {
                    // Counter title: the down effect starts now, and ReduceMore7 redraws after 1
                    // s.
                    userTitleBg.gameObject.SetActive(false);
                    userTitleDownVfx.gameObject.SetActive(true);
                    StartCoroutine(ReduceMore7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                }
            }
            else
            {
                // This test reads UserData rather than lastTotalMedals. On the XunZhangChangeShow
                // path the two are equal, because UserData is updated only after this call
                // returns.
                if (UserData.Instance.userTitleInfo.totalMedals <= 7)
                {
                    HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true);
                    // Same title: the row is redrawn with the old fill, then slots empty from
                    // lastMedals - 1 down to nowMedals. For example, going from 4 to 2 empties
                    // slots 3 and 2. If no medals were lost, no effect plays.
                    if (lastMedals > nowMedals)
                    {
                        int reduceNum = lastMedals - nowMedals;
                        int baseNum = lastMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
                        {
                            HuiZhangReduceAni(baseNum);
                            baseNum -= 1;
                            reduceNum -= 1;
                        }, 0.2f, reduceNum);
                    }
                }
                else
                {
                    // Counter layout for the same title: one loss effect plays, and the counter
                    // updates after 0.5 s.
                    HuiZhangReduceAniOnce();
                    StartCoroutine(ReduceChangeLevelMore7(nowTotalMedals, nowMedals));
                }
            }
        }


        /// <summary>
        /// 称号缩减<=7 
        /// </summary>
        private IEnumerator ReduceLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            // Waits 1 s after the last slot empties, swaps to the down effect, and draws the new
            // title's row full before emptying it from the top.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            userTitleBg.gameObject.SetActive(false);
            userTitleDownVfx.gameObject.SetActive(true);
            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
            // For example, nowTotalMedals 7 and nowMedals 5 gives reduceNewNum 2, so slots 6 and 5
            // empty.
            int reduceNewNum = nowTotalMedals - nowMedals;
            int baseNewNum = nowTotalMedals - 1;
            EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
            EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
            {
                HuiZhangReduceAni(baseNewNum);
                baseNewNum -= 1;
                reduceNewNum -= 1;
            }, 0.2f, reduceNewNum);
        }

        /// <summary>
        /// 称号缩减>7 
        /// </summary>
        private IEnumerator ReduceMore7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            // After 1 s, a slot title is drawn full and then emptied down to nowMedals. A counter
            // title shows its full total, then shows nowMedals 0.3 s later.
            if (nowTotalMedals <= 7)
            {
                //先设置步直接设置为满的 到下一个称号之间会出闪光
                HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                int reduceNewNum = nowTotalMedals - nowMedals;
                int baseNewNum = nowTotalMedals - 1;
                EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, () =>
                {
                    HuiZhangReduceAni(baseNewNum);
                    baseNewNum -= 1;
                    reduceNewNum -= 1;
                }, 0.2f, reduceNewNum);
            }
            else
            {
                HuiZhangReduceAniOnce();
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowTotalMedals}</color>/{nowTotalMedals}";
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
            }
        }

        /// <summary>
        /// 称号转移后
        /// </summary>
        private IEnumerator ReduceChangeLevelMore7(int nowTotalMedals, int nowMedals)
        {
            // Only sets the counter text after 0.5 s; the caller has already played the effect.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
        }

        public void SetProtectLianSheng()
        {
            // Uses the same gate as ProtectLianShengOptionJudgeShow. When it passes, it fills the
            // offer texts: the streak needed for extra medals, the streak being kept and the
            // diamond cost. It does not activate userTitleProtectTrans itself.
            if (MonoSingleton<TiandilaiziManager>.Instance.gameWinData.keepWinStreakInfo != null
                 && MonoSingleton<TiandilaiziManager>.Instance.gameWinData.winStreakBeforeLose > 0
                 && MonoSingleton<TiandilaiziManager>.Instance.gameWinData.keepWinStreakInfo.cost != null)
            {
                userTitleProtectTip.SetActive(true);
                userTitleProtectDes.SetActive(false);
                userTitleProtectTipTitle.text = $"{MonoSingleton<TiandilaiziManager>.Instance.gameWinData.keepWinStreakInfo.winStreakForMoreReward}连胜以上可得额外勋章";
                userTitleProtectTipBtnTitle.text = $"保持{MonoSingleton<TiandilaiziManager>.Instance.gameWinData.winStreakBeforeLose}连胜";
                userTitleProtectCost.text = $"x{MonoSingleton<TiandilaiziManager>.Instance.gameWinData.keepWinStreakInfo.cost.count}";
            }
        }

        /// <summary>
        /// 加载头衔图片 设置之前的头衔状态
        /// 如果八局已满 玩家再次赢得时不会增加头衔数目但是会获得额外的奖励
        /// </summary>
        public void SetMyTitleInfo()
        {
            // Shows the stored title and medals as they were before this game, and preloads the
            // sprites for whichever change effect will play. Sprite paths join a fixed atlas
            // folder with names looked up in UserTitleMgr's titleBg and titleName arrays, so the
            // stored indices must be in range for those arrays.
            var oldTitleNameNum = UserData.Instance.userTitleInfo.titleNameNum;
            string titleBgName = Singleton<UserTitleMgr>.Instance.titleBg[UserData.Instance.userTitleInfo.titleBgNum];
            string titleNameName = Singleton<UserTitleMgr>.Instance.titleName[UserData.Instance.userTitleInfo.titleNameNum];
            string titleBgPath = "UI/Atlas/commenttitle/titlebg" + titleBgName + ".png";
            string titleTextPath = "UI/Atlas/commenttitle/" + titleNameName + ".png";
            //设置旧称号

            SetTitleImageLoad(titleBgPath, userTitleBg);
            SetTitleImageLoad(titleTextPath, userTitleName);
            // isResult is false, so the row or counter reflects the stored totals. The result's
            // total is passed but is used only when isResult is true.
            HuiZhangShowType(UserData.Instance.userTitleInfo.totalMedals, MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.totalMedals, UserData.Instance.userTitleInfo.totalMedals, UserData.Instance.userTitleInfo.medals, false);

            int new_nameNum = MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.title - 1;
            int new_bgNum = Singleton<UserTitleMgr>.Instance.CountTitleBg(new_nameNum);
            int new_titleNum = new_nameNum;
            string new_titleBgName = Singleton<UserTitleMgr>.Instance.titleBg[new_bgNum];
            string new_titleNameName = Singleton<UserTitleMgr>.Instance.titleName[new_titleNum];
            string new_titleBgPath = "UI/Atlas/commenttitle/titlebg" + new_titleBgName + ".png";
            string new_titleTextPath = "UI/Atlas/commenttitle/" + new_titleNameName + ".png";
            //设置新称号
            if (new_nameNum < oldTitleNameNum)
            {
                SetTitleImageLoad(titleBgPath, userTitleDownBg);
                SetTitleImageLoad(titleTextPath, userTitleDownName);
                SetTitleImageLoad(new_titleBgPath, newUserTitleDownBg);
                SetTitleImageLoad(new_titleTextPath, newUserTitleDownName);
            }
            else if (new_nameNum > oldTitleNameNum)
            {
                SetTitleImageLoad(titleBgPath, userTitleUpBg);
                SetTitleImageLoad(titleTextPath, userTitleUpName);
                SetTitleImageLoad(new_titleBgPath, newUserTitleUpBg);
                SetTitleImageLoad(new_titleTextPath, newUserTitleUpName);
            }
        }

        public void JiesuanInitTitle()
        {
            //进入界面
            if (UserData.Instance.userTitleInfo != null && MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo != null)
            {
                // On a rank-down, the down effect replaces the resting title here, before any
                // medal animation. Rank-ups are switched later by ChangeTitleAddWin or its
                // coroutines.
                if (UserData.Instance.userTitleInfo.titleNameNum > MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.title - 1)
                {
                    userTitleBg.gameObject.SetActive(false);
                    userTitleDownVfx.gameObject.SetActive(true);
                }

                if (MonoSingleton<TDLZJiesuanMgr>.Instance.isWin)
                {
                    // On a win, the banner's chuntian line shows only when extra streak medals
                    // were granted and chuntian is above 1. Without extra medals it keeps its
                    // previous state. The streak-count line follows winStreakExtraMedals alone.
                    if (MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals)
                    {
                        if (MonoSingleton<TiandilaiziManager>.Instance.gameWinData.stat.chuntian > 1)
                        {
                            userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/chuntian").gameObject.SetActive(true);
                        }
                        else
                        {
                            userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/chuntian").gameObject.SetActive(false);
                        }
                    }

                    if (MonoSingleton<TiandilaiziManager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals)
                    {
                        userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/lianshengNum").gameObject.SetActive(true);
                    }
                    else
                    {
                        userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/lianshengNum").gameObject.SetActive(false);
                    }
                }
            }
        }


        /// <summary>
        /// Clearing the first-reach reward info also changes the next run of AfterXunZhangShow,
        /// which then takes its non-reward branch.
        /// </summary>
        protected void CloseRewardWindow()
        {
            Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo = null;
            UIRewardPopupsMgr.Instance.CloseWindow2();
        }
        #endregion
    }
}
