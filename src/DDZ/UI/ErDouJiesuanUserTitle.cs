/*
 * Drives the player's title and medal display on the ErDou settlement screen. It compares the
 * title and medal counts stored in UserData with those in ErDouManager's gameWinData. It then
 * animates medals filling or emptying and swaps in the title-up or title-down effect, and
 * afterwards writes the new values back into UserData. A title whose total is 7 or fewer is drawn
 * as one slot per medal; a larger total is drawn as one icon with a medals/total counter. Init
 * must run first, because every other member uses the child references it caches. After the medal
 * sequence, UI_TABLE_ERDOU_JIESUAN_SHOW_BTNS may be sent through EventCenter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ErDouJiesuanUserTitle: MonoBehaviour
    {
        /// <summary>
        /// Normal title image. The up/down effect sequences hide it while their effect object
        /// plays, and TitleStatusClear shows it again.
        /// </summary>
        private Image userTitleBg;

        private Image userTitleName;
        private Text userNameText;

        /// <summary>
        /// Parent object of the title-up effect. Showing it, with userTitleBg hidden, is how every
        /// title-up path in ChangeTitleAddWin and its coroutines plays the upgrade.
        /// </summary>
        private GameObject userTitleUpVfx;

        private Image userTitleUpBg;

        private Image userTitleUpName;

        private Image newUserTitleUpBg;

        private Image newUserTitleUpName;

        private Image newUserTitleMask;

        /// <summary>
        /// Parent object of the title-down effect. ChangeTitleReduceLose, ReduceLess7 and
        /// JiesuanInitTitle show it in place of userTitleBg.
        /// </summary>
        private GameObject userTitleDownVfx;

        private Image userTitleDownBg;

        private Image userTitleDownName;

        private Image newUserTitleDownBg;

        private Image newUserTitleDownName;

        private GameObject userTitleBaohu;

        private GameObject userTitleLiansheng;
        private Text userTitleLianshengNum;

        /// <summary>
        /// Root of the keep-streak panel. It holds two mutually exclusive children: the offer
        /// (userTitleProtectTip) and the result (userTitleProtectDes).
        /// </summary>
        private Transform userTitleProtectTrans;
        private GameObject userTitleProtectTip;
        private Text userTitleProtectTipTitle;
        private Button userTitleProtectTipBtn;
        private Text userTitleProtectTipBtnTitle;

        private GameObject userTitleProtectDes;
        private Text userTitleProtectTimes;
        private GameObject userTitleProtectDesInfo;
        private Text userTitleProtectCost;
        private Button userTitleProtectDesBtn;

        //勋章
        private Transform huizhangParent;
        /// <summary>
        /// Counter layout, used when a title's total medals exceed 7. It holds the "huizhang" icon,
        /// which is the parent of the single add/reduce effect, and the huizhangnum text.
        /// </summary>
        private Transform huizhangParent2;
        private Text huizhang2Num;
        private GameObject icon_up;
        private GameObject icon_down;
        /// <summary>
        /// Medal slot objects, in the child order of the "number" transform, so index i is the
        /// (i+1)-th medal. Each slot is expected to have a "huizhang" child, the filled image. The
        /// effects attached to a slot are found again by the names "huizhangvfx" and
        /// "huizhangvfxDown".
        /// </summary>
        private List<GameObject> huizhang;

        /// <summary>
        /// Prefab paths loaded asynchronously for the medal gained and medal lost effects. Each
        /// instance is renamed after loading so it can be found and destroyed later.
        /// </summary>
        private readonly string LOAD_ADD_HUIZHANG_VFX = "EffPref/jiesuanEff/J_Xunzhang_Up.prefab";
        private readonly string LOAD_REDUCE_HUIZHANG_VFX = "EffPref/jiesuanEff/J_XunZhang_Down.prefab";

        /// <summary>
        /// Root transform; its Animator's "win" bool is reset in TitleStatusClear.
        /// </summary>
        private Transform contentRoot;

        /// <summary>
        /// Whether the zero-based title index differs between UserData and gameWinData for this
        /// round. It is set in XunZhangChangeShow and read by AfterXunZhangShow to choose a longer
        /// wait.
        /// </summary>
        private bool titleChangedThisRound;

        /// <summary>
        /// Caches every UI reference by fixed hierarchy path. Any renamed or missing child makes
        /// Find return null, and the chained GetComponent or .gameObject access then fails here.
        /// The slot list is rebuilt from huizhangParent's children on each call, so calling Init
        /// again does not duplicate slots.
        /// </summary>
        public void Init()
        {
            this.contentRoot = transform;
            Transform tf = transform.Find("combineShow/User");
            userTitleBg = tf.transform.Find("title").GetComponent<Image>();
            userTitleName = tf.transform.Find("title/name").GetComponent<Image>();
            userNameText = tf.transform.Find("txt_name").GetComponent<Text>();
            userTitleUpVfx = tf.transform.Find("titleUpVfx").gameObject;
            userTitleUpBg = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01").GetComponent<Image>();
            userTitleUpName = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
            newUserTitleUpBg = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02").GetComponent<Image>();
            newUserTitleUpName = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();
            newUserTitleMask = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_Mask").GetComponent<Image>();
            userTitleDownVfx = tf.transform.Find("titleDownVfx").gameObject;
            userTitleDownBg = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01").GetComponent<Image>();
            userTitleDownName = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
            newUserTitleDownBg = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02").GetComponent<Image>();
            newUserTitleDownName = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();
            userTitleBaohu = tf.transform.Find("title_baohu").gameObject;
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
            userTitleProtectCost = userTitleProtectTip.transform.Find("diamond/cost").GetComponent<Text>();
            userTitleProtectDesBtn = userTitleProtectDes.transform.Find("des_btn").GetComponent<Button>();

            huizhangParent = tf.transform.Find("number");
            huizhangParent2 = tf.transform.Find("number2");
            huizhang2Num = huizhangParent2.Find("huizhangnum").GetComponent<Text>();
            icon_up = huizhangParent2.Find("icon/up").gameObject;
            icon_down = huizhangParent2.Find("icon/down").gameObject;
            huizhang = new List<GameObject>();
            // One entry per child, so the number of slots available is whatever the prefab
            // provides. The 7-medal threshold used elsewhere assumes at least that many children.
            for (int i = 0; i < huizhangParent.childCount; i++)
            {
                huizhang.Add(huizhangParent.GetChild(i).gameObject);
            }
            // The description button toggles the detail text; the protect button runs the diamond
            // check and the keep-streak request.
            GameCommon.RegisterButtonClickEvent(userTitleProtectDesBtn, OnClickBtnDesInfo, true, true);
            GameCommon.RegisterButtonClickEvent(userTitleProtectTipBtn, OnClickBtnProtect, true, true);
        }

        void OnClickBtnDesInfo(Button btn)
        {
            // Flips the detail panel on each click, so it opens and closes alternately.
            userTitleProtectDesInfo.gameObject.SetActive(!userTitleProtectDesInfo.gameObject.activeSelf);
        }

        /// <summary>
        /// Switches the keep-streak panel from the offer to the result view. The remaining uses
        /// shown come from UserTitleMgr's stored keepResult, so it must be called only after that
        /// result exists.
        /// </summary>
        public void KeepWinStreakShow()
        {
            userTitleProtectTimes.text = $"还可保连胜{Singleton<UserTitleMgr>.Instance.userTitleKeepWinStreakInfo.keepResult.leftTimes}次";
            this.userTitleProtectTip.SetActive(false);
            this.userTitleProtectDes.SetActive(true);
        }

        /// <summary>
        /// keepWinPay is set first and cleared only on the enough-diamonds path. When diamonds are
        /// short it is left true, and a purchase is then offered. The cost compared here is the
        /// same count shown in SetProtectLianSheng.
        /// </summary>
        void OnClickBtnProtect(Button btn)
        {
            MonoSingleton<ErDouJiesuanMgr>.Instance.keepWinPay = true;
            // The diamond count must be at least the cost. Example: with 50 diamonds and a cost of
            // 50, the request is sent immediately; with 49, the purchase path runs.
            if (UserData.Instance.diamond >= MonoSingleton<ErDouManager>.Instance.gameWinData.keepWinStreakInfo.cost.count)
            {
                MonoSingleton<ErDouJiesuanMgr>.Instance.keepWinPay = false;
                Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
                return;
            }
            GameCommon.ShowTips("您的钻石不足");
            // A two-button dialog offering the configured product is shown only when
            // keepWinStreakInfo carries a product; otherwise a plain top-up notice is shown. The
            // confirm callback starts the store purchase, and the cancel and close callbacks do
            // nothing.
            if (MonoSingleton<ErDouManager>.Instance.gameWinData.keepWinStreakInfo.product != null)
            {
                KeepWinStreakProduct product = MonoSingleton<ErDouManager>.Instance.gameWinData.keepWinStreakInfo.product;
                string desp = $"钻石不足，是否使用【¥{product.price}】购买【{product.name}】？充值成功后将为您自动使用【{MonoSingleton<ErDouManager>.Instance.gameWinData.keepWinStreakInfo.cost.count.ToString()}钻石】";
                MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示", desp, "取消", "确定",
                    () =>
                    {
                    }, () =>
                    {
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(product.buy_type, product.id, product.price, product.name, "1", "", SKProductType.XYNormal);
                    }, () =>
                    {

                    }, true);
            }
            else
            {
                MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提 示", $"钻石不足, 请充值", "确定", null, null, true);
            }
        }

        /// <summary>
        /// Shows the streak banner with the current winStreak count. It shows only when extra
        /// streak medals were granted or stat.chuntian is above 1. XunZhangeChange waits on this
        /// banner's animation under the same condition.
        /// </summary>
        void LianShengBannerJudgeShow()
        {
            if (MonoSingleton<ErDouManager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals || MonoSingleton<ErDouManager>.Instance.gameWinData.stat.chuntian > 1)
            {
                userTitleLianshengNum.text = $"连胜{MonoSingleton<ErDouManager>.Instance.gameWinData.userTitleInfo.winStreak}局";
                userTitleLiansheng.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Shows the auto-protect banner only on a protected result where both the stored medals
        /// and the new medals are 0. UserData here still holds the pre-round values, because
        /// XunZhangChangeShow has not yet overwritten them.
        /// </summary>
        void AutoProtectBannerJudgeShow()
        {
            if (MonoSingleton<ErDouManager>.Instance.gameWinData.userTitleInfo.@protected && UserData.Instance.userTitleInfo.medals == 0 && MonoSingleton<ErDouManager>.Instance.gameWinData.userTitleInfo.medals == 0)
            {
                userTitleBaohu.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// The keep-streak offer needs three things: a keepWinStreakInfo with a cost, and a streak
        /// greater than zero before this loss. SetProtectLianSheng uses the same guard to fill in
        /// the texts.
        /// </summary>
        void ProtectLianShengOptionJudgeShow()
        {
            if (MonoSingleton<ErDouManager>.Instance.gameWinData.keepWinStreakInfo != null && MonoSingleton<ErDouManager>.Instance.gameWinData.winStreakBeforeLose > 0 && MonoSingleton<ErDouManager>.Instance.gameWinData.keepWinStreakInfo.cost != null)
            {
                this.userTitleProtectTrans.gameObject.SetActive(true);
                this.userTitleProtectTip.SetActive(true);
                this.userTitleProtectDes.SetActive(false);
            }
        }

        /// <summary>
        /// Chooses the banners by result. On a win, the streak banner is skipped when isKeepWin is
        /// set. On a loss, the auto-protect banner and the keep-streak offer are each checked.
        /// </summary>
        public void BeforeXunZhangShow()
        {
            if (MonoSingleton<ErDouJiesuanMgr>.Instance.isWin)
            {
                if (!MonoSingleton<ErDouJiesuanMgr>.Instance.isKeepWin)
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
        /// Entry point of the medal sequence, run as a coroutine. On a loss, or on a win without
        /// the banner condition, medals change at once. Otherwise the change starts 0.15s before
        /// the banner's animation clip ends, so the two overlap slightly. The banner must have an
        /// Animation with a clip for this wait.
        /// </summary>
        public IEnumerator XunZhangeChange()
        {
            if ((!MonoSingleton<ErDouManager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals && MonoSingleton<ErDouManager>.Instance.gameWinData.stat.chuntian <= 1) || !MonoSingleton<ErDouJiesuanMgr>.Instance.isWin)
            {
                XunZhangShow();
                yield break;
            }
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(userTitleLiansheng.GetComponent<Animation>().clip.length - 0.15f);
            XunZhangShow();
        }

        /// <summary>
        /// Starts the medal and title animation synchronously, then runs the delayed button reveal
        /// alongside it.
        /// </summary>
        void XunZhangShow()
        {
            XunZhangChangeShow();
            StartCoroutine(AfterXunZhangShow());
        }

        /// <summary>
        /// Delay before the settlement buttons appear. It is 3.5s when the title changed, 1.5s when
        /// it did not, and 0.5s when toEnd is passed. With first-reach reward info present, the
        /// buttons appear after the delay plus 0.1s. Otherwise they appear only when
        /// protectLevelVideoShow is false; when it is true, this coroutine sends nothing.
        /// </summary>
        IEnumerator AfterXunZhangShow(bool toEnd = false)
        {
            var seconds = 0.5f;
            if (!toEnd)
            {
                // This runs after XunZhangChangeShow has already stored nowNameNum in UserData, so the
                // title change is taken from the flag it set before that write.
                if (titleChangedThisRound)
                {
                    seconds = 3.5f;
                }
                else
                {
                    seconds = 1.5f;
                }
            }
            if (Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo != null)
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(seconds);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);

                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ERDOU_JIESUAN_SHOW_BTNS);
            }
            else
            {
                if (!Singleton<UserTitleMgr>.Instance.protectLevelVideoShow)
                {
                    yield return WaitForTimeMgr.Instance.GetWaitForSeconds(seconds);
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ERDOU_JIESUAN_SHOW_BTNS);
                }
            }

        }

        /// <summary>
        /// The order matters. The previous values are read from UserData, the animation is
        /// dispatched, and only then are the new values written back. The animation methods and
        /// HuiZhangShowType read UserData during their synchronous part, so moving the writes
        /// earlier would change what they show.
        /// </summary>
        void XunZhangChangeShow()
        {
            var lastNameNum = UserData.Instance.userTitleInfo.titleNameNum;
            var lastTotalMedals = UserData.Instance.userTitleInfo.totalMedals;
            var lastMedals = UserData.Instance.userTitleInfo.medals;
            // The server title is one-based, while titleNameNum is zero-based. Example: title 4
            // compares against titleNameNum 3.
            var nowNameNum = MonoSingleton<ErDouManager>.Instance.gameWinData.userTitleInfo.title - 1;
            var nowTotalMedals = MonoSingleton<ErDouManager>.Instance.gameWinData.userTitleInfo.totalMedals;
            var nowMedals = MonoSingleton<ErDouManager>.Instance.gameWinData.userTitleInfo.medals;
            titleChangedThisRound = lastNameNum != nowNameNum;
            if (MonoSingleton<ErDouJiesuanMgr>.Instance.isWin)
            {
                SoundMgr.Instance.PlayVoice("effect_medal_upgrade");
                ChangeTitleAddWin(lastNameNum, lastTotalMedals, lastMedals, nowNameNum, nowTotalMedals, nowMedals);
            }
            else
            {
                SoundMgr.Instance.PlayVoice("effect_medal_degrade");
                ChangeTitleReduceLose(lastNameNum, lastTotalMedals, lastMedals, nowNameNum, nowTotalMedals, nowMedals);
            }
            // Stores the background index derived from the new title index, then the other new
            // values. Coroutines started above that read UserData later will see these new values.
            UserData.Instance.userTitleInfo.titleBgNum = Singleton<UserTitleMgr>.Instance.CountTitleBg(nowNameNum);
            UserData.Instance.userTitleInfo.titleNameNum = nowNameNum;
            UserData.Instance.userTitleInfo.totalMedals = nowTotalMedals;
            UserData.Instance.userTitleInfo.medals = nowMedals;
        }

        /// <summary>
        /// 控制勋章显示
        /// </summary>
        public void HuiZhangShowType(int totalMedals, int nowTotalMedals, int lastTotalMedals, int lastMedals , bool isResult, bool isTitleChange = false)
        {
            // Returns quietly if Init has not set up the medal references.
            if (huizhangParent == null || huizhangParent2 == null || huizhang2Num == null)
            {
                return;
            }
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
                huizhang2Num.text = string.Format("{0}/{1}", UserData.Instance.userTitleInfo.medals, UserData.Instance.userTitleInfo.totalMedals);
                // Exactly one of the up and down arrows is shown, following isWin.
                icon_up.SetActive(MonoSingleton<ErDouJiesuanMgr>.Instance.isWin);
                icon_down.SetActive(!MonoSingleton<ErDouJiesuanMgr>.Instance.isWin);
            }
        }

        /// <summary>
        /// Hides slots at or beyond totalMedals. With isTitleChange, the row starts empty after a
        /// win (ready to fill) and full after a loss (ready to empty), and any gain effect is
        /// removed. Without it, the first lastMedals slots are filled. Example: totalMedals 5 and
        /// lastMedals 2 gives slots 0–1 filled, 2–4 empty, and 5 and up hidden.
        /// </summary>
        void HuizhangShowBase(int totalMedals, int lastMedals, bool isTitleChange = false)
        {
            for (int i = 0; i < huizhang.Count; i++)
            {
                if (i >= totalMedals)
                {
                    huizhang[i].gameObject.SetActive(false);
                    continue;
                }
                if (isTitleChange)
                {
                    if (MonoSingleton<ErDouJiesuanMgr>.Instance.isWin)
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

        /// <summary>
        /// Redraws the slot row from scratch. It first destroys every slot's gain effect, then
        /// shows totalMedals slots with the first medals filled. It does not touch
        /// "huizhangvfxDown" instances.
        /// </summary>
        void HuizhangBase(int totalMedals, int medals)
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
                    continue;
                }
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

        /// <summary>
        /// Loads the gain effect and parents it under the slot at addPosIndex as "huizhangvfx". The
        /// sound plays even when the load fails. addPosIndex must be within the slot list; callers
        /// pass sequential indexes captured from their timer counters.
        /// </summary>
        void HuiZhangAddAni(int addPosIndex)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_ADD_HUIZHANG_VFX, typeof(GameObject),
                delegate (UnityEngine.Object loadPrefab)
                {
                    SoundMgr.Instance.PlayVoice("medal_win");
                    if (loadPrefab == null)
                    {
                        return;
                    }
                    var item = loadPrefab as GameObject;
                    if (item != null && huizhang[addPosIndex] != null)
                    {
                        GameObject.Instantiate(item, huizhang[addPosIndex].transform).name = "huizhangvfx";
                    }
                });
        }

        /// <summary>
        /// Counter-layout variant: the gain effect goes under the single "huizhang" icon. It
        /// returns before the sound if the load or the icon is missing.
        /// </summary>
        void HuiZhangAddAniOnce()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_ADD_HUIZHANG_VFX, typeof(GameObject),
                delegate (UnityEngine.Object loadPrefab)
                {
                    if (loadPrefab == null || this.huizhangParent2 == null || huizhangParent2.Find("huizhang") == null)
                    {
                        return;
                    }
                    SoundMgr.Instance.PlayVoice("medal_win");
                    var item = loadPrefab as GameObject;
                    if (item != null)
                    {
                        GameObject.Instantiate(item, huizhangParent2.Find("huizhang")).name = "huizhangvfx";
                    }
                });
        }

        /// <summary>
        /// Loads the loss effect into the slot as "huizhangvfxDown" and hides that slot's filled
        /// image. This is how the reduce sequences visibly empty slots one at a time.
        /// </summary>
        void HuiZhangReduceAni(int addPosIndex)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_REDUCE_HUIZHANG_VFX, typeof(GameObject),
                delegate (UnityEngine.Object loadPrefab)
                {
                    SoundMgr.Instance.PlayVoice("medal_lose");
                    if (loadPrefab == null || huizhang[addPosIndex].transform == null)
                    {
                        return;
                    }
                    var item = loadPrefab as GameObject;
                    GameObject.Instantiate(item, huizhang[addPosIndex].transform).name = "huizhangvfxDown";
                    if (huizhang[addPosIndex].transform.Find("huizhang") != null)
                    {
                        huizhang[addPosIndex].transform.Find("huizhang").gameObject.SetActive(false);
                    }
                });
        }

        /// <summary>
        /// Counter-layout loss effect on the single icon. It returns before the sound if the load
        /// or the icon is missing.
        /// </summary>
        void HuiZhangReduceAniOnce()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_REDUCE_HUIZHANG_VFX, typeof(GameObject),
                delegate (UnityEngine.Object loadPrefab)
                {
                    if (loadPrefab == null || this.huizhangParent2 == null || huizhangParent2.Find("huizhang") == null)
                    {
                        return;
                    }
                    SoundMgr.Instance.PlayVoice("medal_lose");
                    var item = loadPrefab as GameObject;
                    GameObject.Instantiate(item, this.huizhangParent2.Find("huizhang")).name = "huizhangvfxDown";
                });
        }

        /// <summary>
        /// Destroys both named effects from every slot and from the counter icon. It is the only
        /// place "huizhangvfxDown" instances are removed, so TitleStatusClear depends on it between
        /// rounds.
        /// </summary>
        void HuiZhangClear()
        {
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

        /// <summary>
        /// Loads a sprite asynchronously, assigns it to the image and resizes the image to the
        /// sprite's native size once the load callback runs.
        /// </summary>
        void SetTitleImageLoad(string path, Image image)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite),
                delegate (UnityEngine.Object obj)
                {
                    image.sprite = obj as Sprite;
                    image.SetNativeSize();
                }, true, false);
        }

        /// <summary>
        /// Resets the view for a new settlement. It clears the "win" animator bool, hides both
        /// banners and both effect objects, removes medal effects, restores the white title colors
        /// and the normal title, and closes the keep-streak panel.
        /// </summary>
        public void TitleStatusClear()
        {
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
            this.userTitleProtectDes.SetActive(false);
            this.userTitleProtectTip.SetActive(false);
        }

        /// <summary>
        /// Replays a medal return after a loss. The post-loss gameWinData values act as the old
        /// state and UserTitleMgr's userTitleGetLoseMedals as the new state. The slot row is
        /// redrawn first so no earlier effects remain, then ChangeTitleAddWin animates the gain.
        /// The buttons are requested 0.1s later without waiting for that animation.
        /// </summary>
        public void ReturnLostMedalsProtectTitle()
        {
            int lastNameNum2 = MonoSingleton<ErDouManager>.Instance.gameWinData.userTitleInfo.title - 1;
            int lastTotalMedals2 = MonoSingleton<ErDouManager>.Instance.gameWinData.userTitleInfo.totalMedals;
            int lastMedals2 = MonoSingleton<ErDouManager>.Instance.gameWinData.userTitleInfo.medals;
            int nowNameNum = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.title - 1;
            int nowTotalMedals = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.totalMedals;
            int nowMedals = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.medals;

            if (lastTotalMedals2 <= 7)
            {
                HuizhangBase(lastTotalMedals2, lastMedals2);
            }
            ChangeTitleAddWin(lastNameNum2, lastTotalMedals2, lastMedals2, nowNameNum, nowTotalMedals, nowMedals);

            StartCoroutine(WaitForShowJiesuanBtn());
        }

        IEnumerator WaitForShowJiesuanBtn()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ERDOU_JIESUAN_SHOW_BTNS);
        }

        /// <summary>
        /// Gain animation, chosen by whether the title went up and whether the old total fits the
        /// slot layout. With a title up on slots, unfilled old slots are filled first. Example: 3
        /// of 5 gives addNum 2, ticks fill slots 3 and 4, and when baseNum reaches 5 AddLess7 runs.
        /// A row that was already full goes straight to the up effect.
        /// </summary>
        void ChangeTitleAddWin(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals)
        {
            if (lastNameNum < nowNameNum)
            {
                if (lastTotalMedals <= 7)
                {
                    if (lastMedals != lastTotalMedals)
                    {
                        int addNum = lastTotalMedals - lastMedals;
                        int baseNum = lastMedals;
                        // Each tick uses and then advances the baseNum and addNum captured here,
                        // so the ticks fill consecutive slots. addNum is also passed with the 0.2f
                        // spacing as the tick count.
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate
                        {
                            HuiZhangAddAni(baseNum);
                            baseNum++;
                            addNum--;
                            // Starts the title-up coroutine on the tick that fills the last old
                            // slot, only once, because baseNum passes lastTotalMedals only once.
                            if (baseNum == lastTotalMedals)
                            {
                                StartCoroutine(AddLess7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                            }
                        }, 0.2f, addNum);
                    }
                    else
                    {
                        //直接进入升级
                        if (nowTotalMedals <= 7)
                        {
                            userTitleBg.gameObject.SetActive(false);
                            userTitleUpVfx.gameObject.SetActive(true);
                            //勋章数目过程控制
                            StartCoroutine(AddLess7Up(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                        }
                        else
                        {
                            userTitleBg.gameObject.SetActive(false);
                            userTitleUpVfx.gameObject.SetActive(true);
                            // The old row was full and the new total needs the counter, so the
                            // layout switches to the counter before its text is animated.
                            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                            //勋章数目过程控制
                            StartCoroutine(AddLess7UpChangeLevel(lastMedals, nowTotalMedals, nowMedals));
                        }
                    }
                }
                else
                {
                    // Old total already uses the counter: the gain effect plays on the icon while
                    // AddMore7 updates the text and swaps in the up effect.
                    HuiZhangAddAniOnce();
                    StartCoroutine(AddMore7(nowTotalMedals, nowMedals));
                }
            }
            else
            {
                if (lastTotalMedals <= 7)
                {
                    // No title change with slots: the row is first drawn at the old fill level,
                    // then only the newly gained slots are animated. Example: 2 to 4 animates
                    // slots 2 and 3.
                    HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true);
                    if (lastMedals < nowMedals)
                    {
                        int addNum = nowMedals - lastMedals;
                        int baseNum = lastMedals;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate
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
        /// Title up after filling the old row. It waits 0.5s, shows the up effect, and waits 1.5s.
        /// It then switches to the new total, empties the row, and fills nowMedals slots from slot
        /// 0. A counter-sized new total instead shows 0 and then nowMedals after 0.5s.
        /// </summary>
        IEnumerator AddLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            userTitleBg.gameObject.SetActive(false);
            userTitleUpVfx.gameObject.SetActive(true);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);

            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
            // Forces every new slot empty, so the fill animation below starts from zero whatever
            // HuiZhangShowType drew.
            HuizhangShowBase(nowTotalMedals, 0);

            if (nowTotalMedals <= 7)
            {
                int addNewNum = nowMedals;
                int baseNewNum = 0;
                // Skipped when nowMedals is 0, so an empty new title just shows its empty row.
                if (addNewNum - baseNewNum != 0)
                {
                    EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                    EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate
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
                // The first value is wrapped in a rich-text color tag and shows 0, then changes to
                // the new count; the total is shown untagged.
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{0}</color>/{nowTotalMedals}";
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f); 
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
            }
        }

        /// <summary>
        /// Title up from a full old row into a new total of 7 or fewer: the new empty row is shown
        /// immediately. After 1.5s nowMedals slots fill from slot 0; with 0 medals there is no wait
        /// and no fill.
        /// </summary>
        IEnumerator AddLess7Up(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
            int addNewNum = nowMedals;
            int baseNewNum = 0;
            if (addNewNum - baseNewNum != 0)
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
                EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate
                {
                    HuiZhangAddAni(baseNewNum);
                    baseNewNum++;
                    addNewNum--;
                }, 0.2f, addNewNum);
            }
        }

        /// <summary>
        /// Title up into a counter-sized total: after 0.3s the icon effect plays, and the counter
        /// goes from 0 to nowMedals half a second later.
        /// </summary>
        IEnumerator AddLess7UpChangeLevel(int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            HuiZhangAddAniOnce();
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{0}</color>/{nowTotalMedals}";
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
        }

        /// <summary>
        /// Title up while already on the counter: 0 is shown first. After 0.5s the up effect
        /// replaces the title image and the new count appears.
        /// </summary>
        IEnumerator AddMore7(int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{0}</color>/{nowTotalMedals}";
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            userTitleBg.gameObject.SetActive(false);
            userTitleUpVfx.gameObject.SetActive(true);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
        }

        /// <summary>
        /// Counter layout without a title change: only the text is updated, 0.3s after the gain
        /// effect was started by the caller.
        /// </summary>
        IEnumerator AddMore7ChangeLevel(int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
        }

        /// <summary>
        /// Loss animation, the mirror of ChangeTitleAddWin. On a title down with slots, held medals
        /// are emptied from the top before ReduceLess7 shows the new title. With no medals held,
        /// the down effect and new row appear at once. Counter-sized old totals go to ReduceMore7.
        /// </summary>
        void ChangeTitleReduceLose(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals)
        {
            if (lastNameNum > nowNameNum)
            {
                if (lastTotalMedals <= 7)
                {
                    if (lastMedals != 0)
                    {
                        // Example: 3 filled before a title down. This starts at slot 2 and counts
                        // down. ReduceLess7 is started on the tick where baseNum reaches 0 (or on
                        // the only tick when one medal was held), and its own 1s wait follows.
                        int reduceNum = lastMedals;
                        int baseNum = lastMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate
                        {
                            HuiZhangReduceAni(baseNum);
                            baseNum--;
                            reduceNum--;
                            // With lastMedals 1, baseNum starts at 0 and becomes -1 after the
                            // single tick, so the first check alone would never match.
                            if (baseNum == 0 || (lastMedals == 1 && baseNum == -1))
                            {
                                StartCoroutine(ReduceLess7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                            }
                        }, 0.2f, reduceNum);
                    }
                    else
                    {
                        //直接进入降级
                        userTitleBg.gameObject.SetActive(false);
                        userTitleDownVfx.gameObject.SetActive(true);
                        // On a loss the new row is drawn full, then the top nowTotalMedals -
                        // nowMedals slots are emptied from the highest index. Example: 6 total
                        // with 4 held empties slots 5 and 4.
                        HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                        int reduceNewNum = nowTotalMedals - nowMedals;
                        int baseNewNum = nowTotalMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate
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
                    userTitleDownVfx.gameObject.SetActive(true);
                    StartCoroutine(ReduceMore7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                }
            }
            else
            {
                // The layout is chosen from UserData's totalMedals, which at this point still
                // equals lastTotalMedals because XunZhangChangeShow writes the new values only
                // after this call.
                if (UserData.Instance.userTitleInfo.totalMedals <= 7)
                {
                    HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true);
                    // Only slots actually lost are emptied, from index lastMedals-1 downward.
                    // Example: 5 to 3 empties slots 4 and 3.
                    if (lastMedals > nowMedals)
                    {
                        int reduceNum = lastMedals - nowMedals;
                        int baseNum = lastMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate
                        {
                            HuiZhangReduceAni(baseNum);
                            baseNum--;
                            reduceNum--;
                        }, 0.2f, reduceNum);
                    }
                }
                else
                {
                    HuiZhangReduceAniOnce();
                    StartCoroutine(ReduceChangeLevelMore7(nowTotalMedals, nowMedals));
                }
            }
        }

        /// <summary>
        /// Runs after the old medals have emptied. It waits 1s, shows the down effect, draws the
        /// new row full, and then empties the unheld top slots at 0.2f spacing.
        /// </summary>
        IEnumerator ReduceLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            userTitleBg.gameObject.SetActive(false);
            userTitleDownVfx.gameObject.SetActive(true);

            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
            int reduceNewNum = nowTotalMedals - nowMedals;
            int baseNewNum = nowTotalMedals - 1;
            EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
            EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate
            {
                HuiZhangReduceAni(baseNewNum);
                baseNewNum--;
                reduceNewNum--;
            }, 0.2f, reduceNewNum);
        }

        /// <summary>
        /// Title down from a counter-sized total. The caller has already shown the down effect.
        /// After 1s, a new total of 7 or fewer gets a full slot row emptied down to nowMedals.
        /// Otherwise the counter shows full and then drops to nowMedals after 0.3s.
        /// </summary>
        IEnumerator ReduceMore7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            if (nowTotalMedals <= 7)
            {
                HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                int reduceNewNum = nowTotalMedals - nowMedals;
                int baseNewNum = nowTotalMedals - 1;
                EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate
                {
                    HuiZhangReduceAni(baseNewNum);
                    baseNewNum--;
                    reduceNewNum--;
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
        /// Counter layout without a title change: the text shows the new count 0.5s after the
        /// caller starts the loss effect.
        /// </summary>
        IEnumerator ReduceChangeLevelMore7(int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
        }

        /// <summary>
        /// Fills the keep-streak offer texts: the streak needed for extra medals, the streak that
        /// would be kept, and the diamond cost. It switches the panel to the offer view under the
        /// same guard as ProtectLianShengOptionJudgeShow.
        /// </summary>
        public void SetProtectLianSheng()
        {
            if (MonoSingleton<ErDouManager>.Instance.gameWinData.keepWinStreakInfo != null && MonoSingleton<ErDouManager>.Instance.gameWinData.winStreakBeforeLose > 0 && MonoSingleton<ErDouManager>.Instance.gameWinData.keepWinStreakInfo.cost != null)
            {
                userTitleProtectTip.SetActive(true);
                userTitleProtectDes.SetActive(false);
                userTitleProtectTipTitle.text = $"{MonoSingleton<ErDouManager>.Instance.gameWinData.keepWinStreakInfo.winStreakForMoreReward}连胜以上可得额外勋章";
                userTitleProtectTipBtnTitle.text = $"保持{MonoSingleton<ErDouManager>.Instance.gameWinData.winStreakBeforeLose}连胜";
                userTitleProtectCost.text = $"x{MonoSingleton<ErDouManager>.Instance.gameWinData.keepWinStreakInfo.cost.count}";
            }
        }

        public void SetMyTitleInfo()
        {
       
        }

        /// <summary>
        /// Prepares the result view before the animation. A lower new title index shows the down
        /// effect at once. On a win, the "chuntian" line is set only when extra streak medals apply
        /// and is otherwise left as it was. The streak count line follows winStreakExtraMedals.
        /// </summary>
        public void JiesuanInitTitle()
        {
            if (UserData.Instance.userTitleInfo != null && MonoSingleton<ErDouManager>.Instance.gameWinData.userTitleInfo != null)
            {
                // Stored zero-based index against the server title minus one. Example: 3 stored
                // and title 3 (index 2) means a title down.
                if (UserData.Instance.userTitleInfo.titleNameNum > MonoSingleton<ErDouManager>.Instance.gameWinData.userTitleInfo.title - 1)
                {
                    userTitleBg.gameObject.SetActive(false);
                    userTitleDownVfx.gameObject.SetActive(true);
                }
                if (MonoSingleton<ErDouJiesuanMgr>.Instance.isWin)
                {
                    if (MonoSingleton<ErDouManager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals)
                    {
                        if (MonoSingleton<ErDouManager>.Instance.gameWinData.stat.chuntian > 1)
                        {
                            userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/chuntian").gameObject.SetActive(true);
                        }
                        else
                        {
                            userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/chuntian").gameObject.SetActive(false);
                        }
                    }

                    if (MonoSingleton<ErDouManager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals)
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
        /// Clearing userTitleFirstReachRewardInfo sends later AfterXunZhangShow runs down the
        /// protectLevelVideoShow branch instead of the reward branch.
        /// </summary>
        protected void CloseRewardWindow()
        {
            Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo = null;
            UIRewardPopupsMgr.Instance.CloseWindow2();
        }
    }
}
