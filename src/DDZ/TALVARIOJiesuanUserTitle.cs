/*
 * Drives the title and medal part of the end-of-game result panel. Init caches the child objects
 * and TitleStatusClear resets them. XunZhangeChange compares the title and medal counts stored in
 * UserData with those in the GDYManager game result and animates the difference;
 * ReturnLostMedalsProtectTitle replays a gain towards the values in
 * UserTitleMgr.userTitleGetLoseMedals. A title with seven or fewer total medals is drawn as
 * individual slots under number, and a larger one as a text counter under number2;
 * ChangeTitleAddWin and ChangeTitleReduceLose choose among coroutines and repeating timer
 * callbacks that spawn medal effects 0.2 seconds apart. AfterXunZhangShow then waits and opens a
 * reward or protection window, or raises the event that shows the result buttons.
 */
namespace DDZ {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using DDZ.Table;
    using DDZ.UI;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Implements JiesuanUserFourTitle as a MonoBehaviour; every cached field below is null until
    /// Init has run.
    /// </summary>
    public class TALVARIOJiesuanUserTitle : MonoBehaviour, JiesuanUserFourTitle {
        /// <summary>
        /// Effect prefab spawned under a medal when one is gained; HuiZhangAddAni and
        /// HuiZhangAddAniOnce load it asynchronously and name each instance huizhangvfx.
        /// </summary>
        private readonly string LOAD_ADD_HUIZHANG_VFX = "EffPref/jiesuanEff/J_Xunzhang_Up.prefab";
        /// <summary>
        /// Effect prefab for a lost medal; its instances are named huizhangvfxDown, which of the
        /// redraw and clear methods only HuiZhangClear searches for.
        /// </summary>
        private readonly string LOAD_REDUCE_HUIZHANG_VFX = "EffPref/jiesuanEff/J_XunZhang_Down.prefab";
        // 用户称号
        private Image userTitleBg;

        private Image userTitleName;

        // 用户称号提升
        private GameObject userTitleUpVfx;

        /// <summary>
        /// ReturnLostMedalsProtectTitle loads the result title into the _01 images and the restored
        /// title into the _02 images and the mask.
        /// </summary>
        private Image userTitleUpBg;

        private Image userTitleUpName;

        private Image newUserTitleUpBg;

        private Image newUserTitleUpName;

        private Image newUserTitleMask;

        // 用户称号降低
        private GameObject userTitleDownVfx;

        private Image userTitleDownBg;

        private Image userTitleDownName;

        private Image newUserTitleDownBg;

        private Image newUserTitleDownName;

        // 保护不掉勋章
        private GameObject userTitleBaohu;

        // 连胜
        private GameObject userTitleLiansheng;

        private Text userTitleLianshengNum;

        // 保连胜入口
        private Transform userTitleProtectTrans;

        /// <summary>
        /// protect_bg holds the offer with its button and diamond cost, and protect_success holds
        /// the confirmation with its times text and an info panel that its des_btn toggles.
        /// </summary>
        private GameObject userTitleProtectTip;

        private Text userTitleProtectTipTitle;

        private Button userTitleProtectTipBtn;

        private Text userTitleProtectTipBtnTitle;

        private GameObject userTitleProtectDes;

        private Text userTitleProtectTimes;

        private GameObject userTitleProtectDesInfo;

        private Text userTitleProtectCost;

        private Button userTitleProtectDesBtn;

        // 勋章显示：1-7勋章
        private Transform huizhangParent;

        // 勋章显示：8+勋章
        private Transform huizhangParent2;

        /// <summary>
        /// Counter text under number2 for totals above seven; the coroutines below reach the same
        /// object again through Find("huizhangnum") and write a coloured medal count into it.
        /// </summary>
        private Text huizhang2Num;

        private GameObject icon_up;

        private GameObject icon_down;

        /// <summary>
        /// Slot objects under number in child order, so index i is the i-th medal position; the
        /// huizhang child of each slot is toggled to show it filled or empty, and effect instances
        /// are parented to the slot.
        /// </summary>
        private List <GameObject> huizhang;

        // 根节点
        private Transform contentRoot;
        /// <summary>
        /// Must run before any other member, since every field is resolved here from fixed child
        /// paths under this transform. The slot list is rebuilt from the children of number, so its
        /// child count is the number of slots that HuizhangShowBase, HuizhangBase and the timer
        /// callbacks can index. Both protection buttons get their click handlers here.
        /// </summary>
        public void Init() {
            this.contentRoot = this.transform;
            Transform userTitleParent = this.transform.Find("combineShow/User");

            // 用户称号
            this.userTitleBg = userTitleParent.transform.Find("title").GetComponent<Image>();
            this.userTitleName = userTitleParent.transform.Find("title/name").GetComponent<Image>();

            // 用户称号提升
            this.userTitleUpVfx = userTitleParent.transform.Find("titleUpVfx").gameObject;
            this.userTitleUpBg = this.userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01").GetComponent<Image>();
            this.userTitleUpName = this.userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
            this.newUserTitleUpBg = this.userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02").GetComponent<Image>();
            this.newUserTitleUpName = this.userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();
            this.newUserTitleMask = this.userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_Mask").GetComponent<Image>();

            // 用户称号降低
            this.userTitleDownVfx = userTitleParent.transform.Find("titleDownVfx").gameObject;
            this.userTitleDownBg = this.userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01").GetComponent<Image>();
            this.userTitleDownName = this.userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
            this.newUserTitleDownBg = this.userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02").GetComponent<Image>();
            this.newUserTitleDownName = this.userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();

            // 保护不掉勋章
            this.userTitleBaohu = userTitleParent.transform.Find("title_baohu").gameObject;

            // 连胜
            this.userTitleLiansheng = this.transform.Find("titleLianMelverix").gameObject;
            this.userTitleLianshengNum = this.userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/lianshengNum").GetComponent<Text>();

            // 保连胜入口
            this.userTitleProtectTrans = this.transform.Find("baoLianMelverix");
            this.userTitleProtectTip = this.userTitleProtectTrans.Find("protect_bg").gameObject;
            this.userTitleProtectTipTitle = this.userTitleProtectTip.transform.Find("title").GetComponent<Text>();
            this.userTitleProtectTipBtn = this.userTitleProtectTip.transform.Find("protect_btn").GetComponent<Button>();
            this.userTitleProtectTipBtnTitle = this.userTitleProtectTip.transform.Find("protect_btn/Text").GetComponent<Text>();
            this.userTitleProtectDes = this.userTitleProtectTrans.Find("protect_success").gameObject;
            this.userTitleProtectDesInfo = this.userTitleProtectDes.transform.Find("des").gameObject;
            this.userTitleProtectTimes = this.userTitleProtectDes.transform.Find("times").GetComponent<Text>();
            this.userTitleProtectCost = this.userTitleProtectTip.transform.Find("diamond/cost").GetComponent<Text>();
            this.userTitleProtectDesBtn = this.userTitleProtectDes.transform.Find("des_btn").GetComponent<Button>();

            // 勋章显示：1-7勋章
            this.huizhangParent = userTitleParent.transform.Find("number");

            // 勋章显示：8+勋章
            this.huizhangParent2 = userTitleParent.transform.Find("number2");
            this.huizhang2Num = this.huizhangParent2.Find("huizhangnum").GetComponent<Text>();
            this.icon_up = this.huizhangParent2.Find("icon/up").gameObject;
            this.icon_down = this.huizhangParent2.Find("icon/down").gameObject;

            this.huizhang = new List<GameObject>();
            for (int i = 0; i < this.huizhangParent.childCount; i++) {
                this.huizhang.Add(this.huizhangParent.GetChild(i).gameObject);
            }

            GameCommon.RegisterButtonClickEvent(this.userTitleProtectDesBtn, this.OnClickBtnDesInfo, true, true);
            GameCommon.RegisterButtonClickEvent(this.userTitleProtectTipBtn, this.OnClickBtnProtect, true, true);
        }

        /// <summary>
        /// Each click flips the info panel under protect_success between shown and hidden.
        /// </summary>
        private void OnClickBtnDesInfo(Button btn) {
            this.userTitleProtectDesInfo.gameObject.SetActive(!this.userTitleProtectDesInfo.gameObject.activeSelf);
        }

        // 勋章相关++++++++++++++++++++++++++++++++++++++++++++++++++++++
        //保连胜商品
        public void KeepWinStreakShow() {
            
        }

        /// <summary>
        /// When the diamond balance covers keepWinStreakInfo.cost.count, the request goes to
        /// UserTitleMgr and keepWinPay ends false. Otherwise keepWinPay stays true and the player
        /// sees a short-of-diamonds tip. Example: a balance of 30 against a cost of 50 takes the
        /// else path.
        /// </summary>
        private void OnClickBtnProtect(Button btn) {
            GDYJiesuanMgr.Instance.keepWinPay = true;
            if (UserData.Instance.diamond >= MonoSingleton<GDYManager>.Instance.gameWinData.keepWinStreakInfo.cost.count) {
                GDYJiesuanMgr.Instance.keepWinPay = false;
                Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
            } else {
                GameCommon.ShowTips("您的钻石不足");

                // With a store product configured, a two-button prompt quotes its price, its name
                // and the diamond cost, and confirming calls StoreMgr.BuyProduct with the
                // product's type, id, price and name. Without a product, a single-button top-up
                // notice is shown.
                if (MonoSingleton<GDYManager>.Instance.gameWinData.keepWinStreakInfo.product != null) {
                    var product = MonoSingleton<GDYManager>.Instance.gameWinData.keepWinStreakInfo.product;
                    string strTip = "钻石不足，是否使用【¥" + product.price + "】购买【" + product.name + "】？充值成功后将为您自动使用【" + MonoSingleton<GDYManager>.Instance.gameWinData.keepWinStreakInfo.cost.count + "钻石】";
                    MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", strTip, "取消", "确定", () => { }, () => {
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(product.buy_type, product.id, product.price, product.name, "1", "", SKProductType.XYNormal);
                    }, () => { }, true);
                } else {
                    MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提 示", "钻石不足, 请充值", "确定", null, null, true);
                }
            }
        }

        // 连胜横幅
        private void LianShengBannerJudgeShow() {
            
        }
        
        private void AutoProtectBannerJudgeShow() {
            
        }

        private void ProtectLianShengOptionJudgeShow() {
            if (MonoSingleton<GDYManager>.Instance.gameWinData.keepWinStreakInfo != null && MonoSingleton<GDYManager>.Instance.gameWinData.winStreakBeforeLose > 0) {
                var bet = MonoSingleton<GDYManager>.Instance.gameWinData.keepWinStreakInfo.cost;
            }
        }

        /// <summary>
        /// Runs before the medal animation. After a win that is not flagged isKeepWin it runs the
        /// streak banner check; after a loss it runs the auto-protection banner check and the
        /// protection-option check.
        /// </summary>
        public void BeforeXunZhangShow() {
            if (GDYJiesuanMgr.Instance.isWin) {
                if (GDYJiesuanMgr.Instance.isKeepWin == false) {
                    this.LianShengBannerJudgeShow();
                }
            } else {
                this.AutoProtectBannerJudgeShow();
                this.ProtectLianShengOptionJudgeShow();
            }
        }

        /// <summary>
        /// Starts the medal animation either at once or after the win-streak banner's animation
        /// clip length minus 0.15 seconds. Because &amp;&amp; binds tighter than ||, the immediate
        /// path is taken on any loss, or on a win with no extra streak medals and a chuntian of at
        /// least 1. A win with winStreakExtraMedals set, or with chuntian 0, waits for the banner.
        /// </summary>
        public IEnumerator XunZhangeChange() {
            if (!MonoSingleton<GDYManager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals && MonoSingleton<GDYManager>.Instance.gameWinData.stat.chuntian >= 1 || !GDYJiesuanMgr.Instance.isWin) {
                this.XunZhangShow();
            } else {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(this.userTitleLiansheng.GetComponent<Animation>().clip.length - 0.15f);
                this.XunZhangShow();
            }
        }

        /// <summary>
        /// Set by XunZhangShow and read by AfterXunZhangShow, which waits longer when the title
        /// index moved.
        /// </summary>
        private bool titleChanged;

        /// <summary>
        /// The result carries title, while UserData stores title minus one, which is also the index
        /// into the titleName table of UserTitleMgr; comparing the two tells whether this game
        /// moved the player to another title.
        /// </summary>
        private void XunZhangShow() {
            // The title change is recorded before XunZhangChangeShow writes the new title into
            // UserData.
            this.titleChanged = UserData.Instance.userTitleInfo.titleNameNum != MonoSingleton<GDYManager>.Instance.gameWinData.userTitleInfo.title - 1;
            this.XunZhangChangeShow();
            this.StartCoroutine(this.AfterXunZhangShow());
        }

        private IEnumerator AfterXunZhangShow(bool toEnd = false) {
            // Delay before the follow-up step: 0.5 seconds with toEnd set, otherwise 3.5 seconds
            // after a title change and 1.5 seconds without one. A pending first-reach reward opens
            // its popup and then shows the result buttons. Failing that, a set
            // protectLevelVideoShow flag opens the protection window and clears the flag, without
            // sending the buttons event. In every other case only the buttons event is sent.
            float b = 0.5f;
            if (!toEnd)
                b = this.titleChanged ? 3.5f : 1.5f;
            if (Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo != null) {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(b);
                this.ShowUserFirstReachRewardInfo();
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS);
            } else if (Singleton<UserTitleMgr>.Instance.protectLevelVideoShow == true) {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(b);
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITitleProtectLevelView>();
                Singleton<UserTitleMgr>.Instance.protectLevelVideoShow = false;
            } else {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(b);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS);
            }
        }

        /// <summary>
        /// Captures the previous title and medal counts from UserData before overwriting them with
        /// the result's values, then plays the gain or loss sequence. UserData already holds the
        /// new values while ChangeTitleAddWin or ChangeTitleReduceLose runs, so the counter text in
        /// HuiZhangShowType and the totalMedals test in the reduce path read the result. Example:
        /// stored index 2 with 3 of 5 medals, and a result title of 4 with 1 of 6 medals, gives
        /// last (2, 5, 3) and now (3, 6, 1).
        /// </summary>
        private void XunZhangChangeShow() {
            // 上局称号
            int lastNameNum = UserData.Instance.userTitleInfo.titleNameNum;

            // 上局总勋章
            int lastTotalMedals = UserData.Instance.userTitleInfo.totalMedals;

            // 上局勋章
            int lastMedals = UserData.Instance.userTitleInfo.medals;

            // 本局称号
            int nowNameNum = MonoSingleton<GDYManager>.Instance.gameWinData.userTitleInfo.title - 1;

            // 本局总勋章
            int nowTotalMedals = MonoSingleton<GDYManager>.Instance.gameWinData.userTitleInfo.totalMedals;

            // 本局勋章
            int nowMedals = MonoSingleton<GDYManager>.Instance.gameWinData.userTitleInfo.medals;

            UserData.Instance.userTitleInfo.medals = MonoSingleton<GDYManager>.Instance.gameWinData.userTitleInfo.medals;
            UserData.Instance.userTitleInfo.totalMedals = MonoSingleton<GDYManager>.Instance.gameWinData.userTitleInfo.totalMedals;
            int count = MonoSingleton<GDYManager>.Instance.gameWinData.userTitleInfo.title - 1;
            // CountTitleBg maps the title index to a background index, which is stored next to the
            // name index.
            int titleBgNum = Singleton<UserTitleMgr>.Instance.CountTitleBg(count);
            UserData.Instance.userTitleInfo.titleBgNum = titleBgNum;
            UserData.Instance.userTitleInfo.titleNameNum = count;

            // The win flag, not a comparison of the counts, chooses the sound and the direction of
            // the animation.
            if (GDYJiesuanMgr.Instance.isWin) {
                SoundMgr.Instance.PlayVoice("effect_medal_upgrade");
                this.ChangeTitleAddWin(lastNameNum, lastTotalMedals, lastMedals, nowNameNum, nowTotalMedals, nowMedals);
            } else {
                SoundMgr.Instance.PlayVoice("effect_medal_degrade");
                this.ChangeTitleReduceLose(lastNameNum, lastTotalMedals, lastMedals, nowNameNum, nowTotalMedals, nowMedals);
            }

            // Writes the same values again after the sequences have been started; those sequences
            // run later through timers and coroutines.
            UserData.Instance.userTitleInfo.titleBgNum = Singleton<UserTitleMgr>.Instance.CountTitleBg(nowNameNum);
            UserData.Instance.userTitleInfo.titleNameNum = nowNameNum;
            UserData.Instance.userTitleInfo.totalMedals = nowTotalMedals;
            UserData.Instance.userTitleInfo.medals = nowMedals;
        }

        // totalMedals 总勋章, nowTotalMedals 本局总勋章, lastTotalMedals 上局总勋章, lastMedals 上局勋章
        public void HuiZhangShowType(int totalMedals, int nowTotalMedals, int lastTotalMedals, int lastMedals, bool isResult, bool isTitleChange = false) {
            // Returns without effect before Init has set the fields. With seven or fewer total
            // medals, isResult chooses nowTotalMedals or lastTotalMedals as the number of visible
            // slots; they are filled up to lastMedals unless isTitleChange is set. Above seven,
            // the counter and an up or down arrow are shown instead. Example: isResult false with
            // last 5 and 3 shows five slots, the first three filled.
            if (this.huizhangParent == null || this.huizhangParent2 == null || this.huizhang2Num == null)
                return;
            if (totalMedals <= 7) {
                this.huizhangParent2.gameObject.SetActive(false);
                this.huizhangParent.gameObject.SetActive(true);
                if (isResult) {
                    this.HuizhangShowBase(nowTotalMedals, lastMedals, isTitleChange);
                } else {
                    this.HuizhangShowBase(lastTotalMedals, lastMedals);
                }
            } else {
                this.huizhangParent.gameObject.SetActive(false);
                this.huizhangParent2.gameObject.SetActive(true);
                // Reads UserData rather than the arguments; when called from the
                // XunZhangChangeShow path UserData already holds the result, so 4/9 here means the
                // new state.
                this.huizhang2Num.text = string.Format("{0}/{1}", UserData.Instance.userTitleInfo.medals, UserData.Instance.userTitleInfo.totalMedals);
                // The arrows follow the win flag rather than a comparison of the counts.
                this.icon_up.SetActive(GDYJiesuanMgr.Instance.isWin);
                this.icon_down.SetActive(!GDYJiesuanMgr.Instance.isWin);
            }
        }

        /// <summary>
        /// Shows slots 0 to totalMedals-1 and hides the rest. With isTitleChange, every visible
        /// slot is filled after a loss and emptied after a win, and any huizhangvfx child is
        /// destroyed. The new title therefore starts full for the top-down removal or empty for the
        /// fill from slot 0. Otherwise the slots below lastMedals are filled. Example: totalMedals
        /// 5 and lastMedals 2 without a title change shows five slots with the first two filled.
        /// </summary>
        private void HuizhangShowBase(int totalMedals, int lastMedals, bool isTitleChange = false) {
            for (int i = 0; i < this.huizhang.Count; i++) {
                if (i >= totalMedals) {
                    this.huizhang[i].gameObject.SetActive(false);
                } else {
                    if (isTitleChange == true) {
                        if (GDYJiesuanMgr.Instance.isWin) {
                            this.huizhang[i].gameObject.SetActive(true);
                            this.huizhang[i].transform.Find("huizhang").gameObject.SetActive(false);
                            if (this.huizhang[i].transform.Find("huizhangvfx") != null) {
                                UnityEngine.Object.Destroy(this.huizhang[i].transform.Find("huizhangvfx").gameObject);
                            }
                        } else {
                            this.huizhang[i].gameObject.SetActive(true);
                            this.huizhang[i].transform.Find("huizhang").gameObject.SetActive(true);
                            if (this.huizhang[i].transform.Find("huizhangvfx") != null) {
                                UnityEngine.Object.Destroy(this.huizhang[i].transform.Find("huizhangvfx").gameObject);
                            }
                        }
                    } else {
                        this.huizhang[i].gameObject.SetActive(true);
                        if (i < lastMedals) {
                            this.huizhang[i].transform.Find("huizhang").gameObject.SetActive(true);
                        } else {
                            this.huizhang[i].transform.Find("huizhang").gameObject.SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Redraws the slots from scratch: any huizhangvfx child is destroyed, the first
        /// totalMedals slots are shown, and those below medals are filled.
        /// ReturnLostMedalsProtectTitle calls it.
        /// </summary>
        private void HuizhangBase(int totalMedals, int medals) {
            for (int i = 0; i < this.huizhang.Count; i++) {
                if (this.huizhang[i].transform.Find("huizhangvfx") != null) {
                    UnityEngine.Object.Destroy(this.huizhang[i].transform.Find("huizhangvfx").gameObject);
                }
                if (i >= totalMedals) {
                    this.huizhang[i].gameObject.SetActive(false);
                } else {
                    this.huizhang[i].gameObject.SetActive(true);
                    if (i < medals) {
                        this.huizhang[i].transform.Find("huizhang").gameObject.SetActive(true);
                    } else {
                        this.huizhang[i].transform.Find("huizhang").gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the gain effect asynchronously and parents it to slot addPosIndex, naming it
        /// huizhangvfx so that later redraws can find and destroy it. The medal_win sound plays as
        /// soon as the load returns, even when the prefab is null. Callers pass their counter's
        /// value at call time, so each timer tick targets its own slot.
        /// </summary>
        private void HuiZhangAddAni(int addPosIndex) {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(this.LOAD_ADD_HUIZHANG_VFX, typeof(GameObject), delegate(UnityEngine.Object loadPrefab) {
                SoundMgr.Instance.PlayVoice("medal_win");
                if (loadPrefab == null) {
                    return;
                }
                GameObject loadGo = loadPrefab as GameObject;
                if (loadGo != null && this.huizhang[addPosIndex] != null) {
                    GameObject go = UnityEngine.Object.Instantiate<GameObject>(loadGo, this.huizhang[addPosIndex].transform);
                    go.name = "huizhangvfx";
                }
            }, false, false);
        }

        /// <summary>
        /// Same gain effect for the counter layout, parented to the huizhang child of number2. The
        /// sound and the spawn are both skipped when the prefab or that child is missing.
        /// </summary>
        private void HuiZhangAddAniOnce() {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(this.LOAD_ADD_HUIZHANG_VFX, typeof(GameObject), delegate(UnityEngine.Object loadPrefab) {
                if (loadPrefab == null || this.huizhangParent2 == null || this.huizhangParent2.Find("huizhang") == null) {
                    return;
                }
                SoundMgr.Instance.PlayVoice("medal_win");
                GameObject loadGo = loadPrefab as GameObject;
                if (loadGo != null) {
                    UnityEngine.Object.Instantiate<GameObject>(loadGo, this.huizhangParent2.Find("huizhang")).name = "huizhangvfx";
                }
            }, false, false);
        }

        /// <summary>
        /// Loss effect for one slot. It is spawned as huizhangvfxDown under the slot, and then the
        /// slot's huizhang icon is hidden so the slot shows empty. The medal_lose sound plays
        /// before the null check.
        /// </summary>
        private void HuiZhangReduceAni(int addPosIndex) {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(this.LOAD_REDUCE_HUIZHANG_VFX, typeof(GameObject), delegate(UnityEngine.Object loadPrefab) {
                SoundMgr.Instance.PlayVoice("medal_lose");
                if (loadPrefab == null || this.huizhang[addPosIndex].transform == null) {
                    return;
                }
                GameObject loadGo = loadPrefab as GameObject;
                GameObject go = UnityEngine.Object.Instantiate<GameObject>(loadGo, this.huizhang[addPosIndex].transform);
                go.name = "huizhangvfxDown";
                if (this.huizhang[addPosIndex].transform.Find("huizhang") != null)
                    this.huizhang[addPosIndex].transform.Find("huizhang").gameObject.SetActive(false);
            }, false, false);
        }

        /// <summary>
        /// Counter-layout loss effect under number2/huizhang; the sound plays only after the prefab
        /// and the target have been found.
        /// </summary>
        private void HuiZhangReduceAniOnce() {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(this.LOAD_REDUCE_HUIZHANG_VFX, typeof(GameObject), delegate(UnityEngine.Object loadPrefab) {
                if (loadPrefab == null || this.huizhangParent2 == null || this.huizhangParent2.Find("huizhang") == null) {
                    return;
                }
                SoundMgr.Instance.PlayVoice("medal_lose");
                GameObject loadGo = loadPrefab as GameObject;
                UnityEngine.Object.Instantiate<GameObject>(loadGo, this.huizhangParent2.Find("huizhang")).name = "huizhangvfxDown";
            }, false, false);
        }

        /// <summary>
        /// Destroys both kinds of effect under every slot and under number2/huizhang;
        /// TitleStatusClear calls it.
        /// </summary>
        private void HuiZhangClear() {
            for (int i = 0; i < this.huizhang.Count; i++) {
                if (this.huizhang[i].transform.Find("huizhangvfx") != null) {
                    UnityEngine.Object.Destroy(this.huizhang[i].transform.Find("huizhangvfx").gameObject);
                }
                if (this.huizhang[i].transform.Find("huizhangvfxDown") != null) {
                    UnityEngine.Object.Destroy(this.huizhang[i].transform.Find("huizhangvfxDown").gameObject);
                }
            }
            if (this.huizhangParent2.Find("huizhang/huizhangvfxDown") != null) {
                UnityEngine.Object.Destroy(this.huizhangParent2.Find("huizhang/huizhangvfxDown").gameObject);
            }
            if (this.huizhangParent2.Find("huizhang/huizhangvfx") != null) {
                UnityEngine.Object.Destroy(this.huizhangParent2.Find("huizhang/huizhangvfx").gameObject);
            }
        }

        // 称号相关++++++++++++++++++++++++++++++++++++++++++++++++++++++
        private void SetTitleImageLoad(string path, Image image) {
            // The image keeps its current sprite until this callback runs. A result that is not a
            // Sprite sets the sprite to null, and SetNativeSize then resizes the image to the
            // loaded sprite.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), delegate(UnityEngine.Object obj) {
                image.sprite = obj as Sprite;
                image.SetNativeSize();
            }, true, false);
        }

        /// <summary>
        /// Resets the panel for a new result. It clears the win flag on the Animator, hides the
        /// streak, title-change, title_baohu and protection objects, removes the medal effects, and
        /// returns the title images to white while hiding the title.
        /// </summary>
        public void TitleStatusClear() {
            this.contentRoot.GetComponent<Animator>().SetBool("win", false);
            this.userTitleBaohu.gameObject.SetActive(false);
            this.userTitleLiansheng.gameObject.SetActive(false);
            this.HuiZhangClear();
            this.userTitleUpVfx.gameObject.SetActive(false);
            this.userTitleDownVfx.gameObject.SetActive(false);
            this.userTitleBg.color = Color.white;
            this.userTitleName.color = Color.white;
            this.userTitleBg.gameObject.SetActive(false);
            this.userTitleProtectTrans.gameObject.SetActive(false);
            this.userTitleProtectDes.SetActive(false);
            this.userTitleProtectTip.SetActive(false);
        }

        // 保护后返还丢失的勋章
        public void ReturnLostMedalsProtectTitle() {
            // The result in gameWinData is passed to ChangeTitleAddWin as the previous state, and
            // userTitleGetLoseMedals as the new one. The slots are redrawn first only when the
            // result total is seven or fewer. This method does not write UserData, so the counter
            // text in HuiZhangShowType still shows whatever UserData holds.
            int initTitleNum = MonoSingleton<GDYManager>.Instance.gameWinData.userTitleInfo.title - 1;
            int initTotalMedals = MonoSingleton<GDYManager>.Instance.gameWinData.userTitleInfo.totalMedals;
            int initMedals = MonoSingleton<GDYManager>.Instance.gameWinData.userTitleInfo.medals;

            int initLastTitleNum = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.title - 1;
            int initLastTotalMedals = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.totalMedals;
            int initLastMedals = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.medals;
            if (initTotalMedals <= 7) {
                this.HuizhangBase(initTotalMedals, initMedals);
            }

            int nowTitleBgNum = Singleton<UserTitleMgr>.Instance.CountTitleBg(initTitleNum);
            // Title sprites are looked up by name: titleBg is indexed by CountTitleBg of the title
            // index, and titleName by the index itself.
            string nowTitleBgPath = "UI/Atlas/commenttitle/titlebg" + Singleton<UserTitleMgr>.Instance.titleBg[nowTitleBgNum] + ".png";
            string nowTitleTextPath = "UI/Atlas/commenttitle/" + Singleton<UserTitleMgr>.Instance.titleName[initTitleNum] + ".png";

            int lastTitleBgNum = Singleton<UserTitleMgr>.Instance.CountTitleBg(initLastTitleNum);
            string lastTitleBgPath = "UI/Atlas/commenttitle/titlebg" + Singleton<UserTitleMgr>.Instance.titleBg[lastTitleBgNum] + ".png";
            string lastTitleTextPath = "UI/Atlas/commenttitle/" + Singleton<UserTitleMgr>.Instance.titleName[initLastTitleNum] + ".png";

            this.SetTitleImageLoad(nowTitleBgPath, this.userTitleUpBg);
            this.SetTitleImageLoad(nowTitleTextPath, this.userTitleUpName);
            this.SetTitleImageLoad(lastTitleBgPath, this.newUserTitleUpBg);
            this.SetTitleImageLoad(lastTitleTextPath, this.newUserTitleUpName);
            this.SetTitleImageLoad(lastTitleBgPath, this.newUserTitleMask);

            this.ChangeTitleAddWin(initTitleNum, initTotalMedals, initMedals, initLastTitleNum, initLastTotalMedals, initLastMedals);
            this.StartCoroutine(this.WaitForShowJiesuanBtn());
        }

        /// <summary>
        /// Sends the show-buttons event 0.1 seconds later, the same wait as in the reward branch of
        /// AfterXunZhangShow.
        /// </summary>
        private IEnumerator WaitForShowJiesuanBtn() {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS);
        }

        // 判断称号变化增加，称号变化入口
        private void ChangeTitleAddWin(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals) {
            // Plays a gain. With a higher title index and at most seven previous slots, the empty
            // slots of the old title are filled first and AddLess7 then draws the new title. If
            // the old title was already full, AddLess7Up draws the new title directly, or
            // AddLess7UpChangeLevel when its total passes seven. Above seven previous slots the
            // counter path runs. Example: last 3 of 5 gives addNum 2 and effects on slots 3 and 4;
            // the second tick sets baseNum to 5 and starts AddLess7.
            if (lastNameNum < nowNameNum) {
                if (lastTotalMedals <= 7) {
                    if (lastMedals != lastTotalMedals) {
                        int addNum = lastTotalMedals - lastMedals;
                        int baseNum = lastMedals;
                        // Any earlier timer under the same event id is removed before this one is
                        // registered with 0.2 seconds and addNum; the callback moves baseNum
                        // forward one slot per call.
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate {
                            this.HuiZhangAddAni(baseNum);
                            baseNum++;
                            addNum--;
                            if (baseNum == lastTotalMedals) {
                                this.StartCoroutine(this.AddLess7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                            }
                        }, 0.2f, addNum);
                    } else {
                        if (nowTotalMedals <= 7) {
                            this.userTitleBg.gameObject.SetActive(false);
                            this.StartCoroutine(this.AddLess7Up(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                        } else {
                            this.userTitleBg.gameObject.SetActive(false);
                            this.HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                            this.StartCoroutine(this.AddLess7UpChangeLevel(lastMedals, nowTotalMedals, nowMedals));
                        }
                    }
                } else {
                    this.HuiZhangAddAniOnce();
                    this.StartCoroutine(this.AddMore7(nowTotalMedals, nowMedals));
                }
            } else {
                // Same title: the slots are drawn for the new total with the previous medals
                // filled, and only the newly won medals get effects. Example: 2 to 4 medals gives
                // addNum 2 and effects on slots 2 and 3. Above seven previous slots the counter
                // goes straight to the new value.
                if (lastTotalMedals <= 7) {
                    this.HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true);
                    if (lastMedals < nowMedals) {
                        int addNum = nowMedals - lastMedals;
                        int baseNum = lastMedals;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate {
                            this.HuiZhangAddAni(baseNum);
                            baseNum++;
                            addNum--;
                        }, 0.2f, addNum);
                    }
                } else {
                    this.HuiZhangAddAniOnce();
                    this.StartCoroutine(this.AddMore7ChangeLevel(nowTotalMedals, nowMedals));
                }
            }
        }

        /// <summary>
        /// Runs once the old title's slots are full. The title image is hidden at 0.5 seconds. At 2
        /// seconds the new title's slots are drawn empty and nowMedals of them are filled from slot
        /// 0. When the new total passes seven, the counter shows 0 and then nowMedals half a second
        /// later instead. Example: a new title with 1 of 6 medals gives one effect on slot 0.
        /// </summary>
        private IEnumerator AddLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals) {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            this.userTitleBg.gameObject.SetActive(false);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
            this.HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
            this.HuizhangShowBase(nowTotalMedals, 0);
            if (nowTotalMedals <= 7) {
                int addNewNum = nowMedals;
                int baseNewNum = 0;
                if (addNewNum - baseNewNum != 0) {
                    EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                    EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate {
                        this.HuiZhangAddAni(baseNewNum);
                        baseNewNum++;
                        addNewNum--;
                    }, 0.2f, addNewNum);
                }
            } else {
                if (nowMedals > 0) {
                    this.HuiZhangAddAniOnce();
                }
                // The hex colour tag is Unity rich text, so the medal count is coloured while the
                // total stays plain.
                this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", 0, nowTotalMedals);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
                this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
            }
        }

        /// <summary>
        /// Old title was full and the new total is seven or fewer: the new slots are shown empty at
        /// once. When nowMedals is above zero they are filled from slot 0 after 1.5 seconds; with
        /// nowMedals 0 nothing else happens.
        /// </summary>
        private IEnumerator AddLess7Up(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals) {
            this.HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
            int addNewNum = nowMedals;
            int baseNewNum = 0;
            if (addNewNum - baseNewNum != 0) {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
                EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate {
                    this.HuiZhangAddAni(baseNewNum);
                    baseNewNum++;
                    addNewNum--;
                }, 0.2f, addNewNum);
            }
        }

        /// <summary>
        /// Old title was full and the new total passes seven. At 0.3 seconds the counter effect
        /// plays and the text shows 0 of the new total, then nowMedals half a second later.
        /// </summary>
        private IEnumerator AddLess7UpChangeLevel(int lastMedals, int nowTotalMedals, int nowMedals) {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            this.HuiZhangAddAniOnce();
            this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", 0, nowTotalMedals);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
        }

        /// <summary>
        /// Counter layout with a title change: the text shows 0 of the new total at 0.3 seconds,
        /// then 0.5 seconds later the title image is hidden and nowMedals is shown.
        /// </summary>
        private IEnumerator AddMore7(int nowTotalMedals, int nowMedals) {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", 0, nowTotalMedals);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            this.userTitleBg.gameObject.SetActive(false);
            this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
        }

        /// <summary>
        /// Counter layout without a title change: the new count replaces the text after 0.3
        /// seconds.
        /// </summary>
        private IEnumerator AddMore7ChangeLevel(int nowTotalMedals, int nowMedals) {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
        }

        /// <summary>
        /// Plays a loss, working from the top slot down. With a lower title index and at most seven
        /// previous slots, the remaining medals are removed from slot lastMedals-1 downwards.
        /// ReduceLess7 starts once baseNum reaches 0, or after the first tick when only one medal
        /// was left. Example: 3 medals gives ticks on slots 2, 1 and 0, and the second tick starts
        /// ReduceLess7. With no medals left, the new title is drawn full at once and trimmed to
        /// nowMedals from the top.
        /// </summary>
        private void ChangeTitleReduceLose(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals) {
            if (lastNameNum > nowNameNum) {
                if (lastTotalMedals <= 7) {
                    if (lastMedals != 0) {
                        int reduceNum = lastMedals;
                        int baseNum = lastMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate {
                            this.HuiZhangReduceAni(baseNum);
                            baseNum--;
                            reduceNum--;
                            if (baseNum == 0 || lastMedals == 1) {
                                this.StartCoroutine(this.ReduceLess7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                            }
                        }, 0.2f, reduceNum);
                    } else {
                        {
                            this.userTitleBg.gameObject.SetActive(false);
                            this.HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                            // Example: a new title with 2 of 5 medals gives reduceNewNum 3 and
                            // effects on slots 4, 3 and 2.
                            int reduceNewNum = nowTotalMedals - nowMedals;
                            int baseNewNum = nowTotalMedals - 1;
                            EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                            EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate {
                                this.HuiZhangReduceAni(baseNewNum);
                                baseNewNum--;
                                reduceNewNum--;
                            }, 0.2f, reduceNewNum);
                        }
                    }
                } else {
                    this.userTitleBg.gameObject.SetActive(false);
                    this.StartCoroutine(this.ReduceMore7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                }
            } else {
                // XunZhangChangeShow has already set the total in UserData to the result's total,
                // so this tests the new total, while the title-change branch tests
                // lastTotalMedals. Example: 4 to 1 medals gives reduceNum 3 and effects on slots
                // 3, 2 and 1.
                if (UserData.Instance.userTitleInfo.totalMedals <= 7) {
                    this.HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true);
                    if (lastMedals > nowMedals) {
                        int reduceNum = lastMedals - nowMedals;
                        int baseNum = lastMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate {
                            this.HuiZhangReduceAni(baseNum);
                            baseNum--;
                            reduceNum--;
                        }, 0.2f, reduceNum);
                    }
                } else {
                    this.HuiZhangReduceAniOnce();
                    this.StartCoroutine(this.ReduceChangeLevelMore7(nowTotalMedals, nowMedals));
                }
            }
        }

        /// <summary>
        /// One second after it is started, the title image is hidden and the new title's slots are
        /// drawn full. The top nowTotalMedals minus nowMedals slots are then removed, starting from
        /// the highest. Example: 4 of 7 gives effects on slots 6, 5 and 4.
        /// </summary>
        private IEnumerator ReduceLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals) {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            this.userTitleBg.gameObject.SetActive(false);
            this.HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
            int reduceNewNum = nowTotalMedals - nowMedals;
            int baseNewNum = nowTotalMedals - 1;
            EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
            EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate {
                this.HuiZhangReduceAni(baseNewNum);
                baseNewNum--;
                reduceNewNum--;
            }, 0.2f, reduceNewNum);
        }

        /// <summary>
        /// Old total above seven. After one second, a new total of seven or fewer is drawn full and
        /// trimmed from the top as in ReduceLess7. Otherwise the counter plays its loss effect,
        /// shows the full total, and drops to nowMedals 0.3 seconds later.
        /// </summary>
        private IEnumerator ReduceMore7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals) {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            if (nowTotalMedals <= 7) {
                this.HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                int reduceNewNum = nowTotalMedals - nowMedals;
                int baseNewNum = nowTotalMedals - 1;
                EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate {
                    this.HuiZhangReduceAni(baseNewNum);
                    baseNewNum--;
                    reduceNewNum--;
                }, 0.2f, reduceNewNum);
            } else {
                this.HuiZhangReduceAniOnce();
                this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowTotalMedals, nowTotalMedals);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
                this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
            }
        }

        /// <summary>
        /// Counter layout without a title change: the loss effect has already been started, and the
        /// text switches to the new count after 0.5 seconds.
        /// </summary>
        private IEnumerator ReduceChangeLevelMore7(int nowTotalMedals, int nowMedals) {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
        }

        /// <summary>
        /// Fills the shared popupsInfo with the reached title's text and with its background and
        /// name sprite paths, and copies each reward's item id, picture and count into a
        /// RewardItem. It then passes the list and CloseRewardWindow to OpenWindowAchievement.
        /// Title minus one indexes titleNameWord and titleName, and CountTitleBg of that value
        /// indexes titleBg.
        /// </summary>
        protected void ShowUserFirstReachRewardInfo() {
            // 称号背景
            var path = Singleton<UserTitleMgr>.Instance.CountTitleBg(Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo.title - 1);
            var titlename = Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo.title - 1;
            Singleton<UserTitleMgr>.Instance.popupsInfo.rewardTip = string.Format("恭喜您达成 {0} 头衔成就：", Singleton<UserTitleMgr>.Instance.titleNameWord[titlename]);
            Singleton<UserTitleMgr>.Instance.popupsInfo.titleBgPath = "UI/Atlas/commenttitle/titlebg" + Singleton<UserTitleMgr>.Instance.titleBg[path] + ".png";
            Singleton<UserTitleMgr>.Instance.popupsInfo.titleTextPath = "UI/Atlas/commenttitle/" + Singleton<UserTitleMgr>.Instance.titleName[titlename] + ".png";
            Singleton<UserTitleMgr>.Instance.popupsInfo.rewardDesc = "成就奖励";
            List<RewardItem> passPropList = new List<RewardItem>();
            for (int i = 0; i < Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo.rewards.Count; i++) {
                passPropList.Add(new RewardItem(Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo.rewards[i].itemId, Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo.rewards[i].pic, "", Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo.rewards[i].count, 0));
            }
            UIRewardPopupsMgr.Instance.OpenWindowAchievement(passPropList, Singleton<UserTitleMgr>.Instance.popupsInfo, this.CloseRewardWindow);
        }

        // 设置保护连胜信息
        public void SetProtectLianSheng() {
            // The offer is shown only when streak info with a cost exists and the streak before
            // the loss is above zero. The tip panel is shown and the success panel hidden, and the
            // texts take the reward threshold, the streak to keep and the diamond cost. When any
            // condition is unmet the panel is left as it was.
            if (MonoSingleton<GDYManager>.Instance.gameWinData.keepWinStreakInfo != null && MonoSingleton<GDYManager>.Instance.gameWinData.winStreakBeforeLose > 0 && MonoSingleton<GDYManager>.Instance.gameWinData.keepWinStreakInfo.cost != null) {
                this.userTitleProtectTip.SetActive(true);
                this.userTitleProtectDes.SetActive(false);
                this.userTitleProtectTipTitle.text = string.Format("{0}连胜以上可得额外勋章", MonoSingleton<GDYManager>.Instance.gameWinData.keepWinStreakInfo.winStreakForMoreReward);
                this.userTitleProtectTipBtnTitle.text = string.Format("保持{0}连胜", MonoSingleton<GDYManager>.Instance.gameWinData.winStreakBeforeLose);
                this.userTitleProtectCost.text = string.Format("x{0}", MonoSingleton<GDYManager>.Instance.gameWinData.keepWinStreakInfo.cost.count);
            }
        }

        // 设置称号
        public void SetMyTitleInfo() {
            
        }

        // 结算时显示的称号
        public void JiesuanInitTitle() {
            // Needs both title records. After a win with extra streak medals, the chuntian line in
            // the streak banner is shown only when chuntian is above 1, so a value of exactly 1
            // hides it.
            if (UserData.Instance.userTitleInfo != null && MonoSingleton<GDYManager>.Instance.gameWinData.userTitleInfo != null) {
                // 如果玩家在游戏结束时的称号 > 玩家在对局内第一局开始时包含的称号 不显示称号
                if (UserData.Instance.userTitleInfo.titleNameNum > MonoSingleton<GDYManager>.Instance.gameWinData.userTitleInfo.title - 1) {
                    this.userTitleBg.gameObject.SetActive(false);
                }
                if (GDYJiesuanMgr.Instance.isWin && MonoSingleton<GDYManager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals == true) {
                    if (MonoSingleton<GDYManager>.Instance.gameWinData.stat.chuntian > 1) {
                        this.userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/chuntian").gameObject.SetActive(true);
                    } else {
                        this.userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/chuntian").gameObject.SetActive(false);
                    }
                }
            }
        }

        // 关闭称号领取奖励弹窗
        protected void CloseRewardWindow() {
            // AfterXunZhangShow branches on this field being non-null, so clearing it stops the
            // popup from opening again on a later result.
            Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo = null;
            UIRewardPopupsMgr.Instance.CloseWindow2();
        }
    }
}
