/*
 * Drives the medal and title part of a settlement screen once a match result is known. Init caches
 * the UI children, and XunZhangeChange then starts the sequence. XunZhangShow compares the title
 * data stored in UserData with the result in GDYManager's gameWinData, copies the new values into
 * UserData, and branches into the win or loss animations. Medal totals of 7 or fewer are drawn as
 * a row of icons, one per medal, and larger totals as a "medals/total" counter. The steps are
 * chained through coroutines, timer events on EventCenter and asynchronously loaded effect
 * prefabs, whose instances are given fixed names so that later cleanup can find them. When the
 * sequence ends, AfterXunZhangShow opens a reward popup or the protect view, or sends the event
 * that reveals the settlement buttons.
 */
using QFramework;
using System.Collections.Generic;
using System;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;
using System.Collections;
using UnityEngine.Events;
using DDZ.Table;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// Implements JiesuanUserFourTitle. Init must run before any other member, because every method
    /// reads the references it caches. TitleStatusClear hides everything again between results.
    /// </summary>
    public class GDYJiesuanUserTitle : MonoBehaviour, JiesuanUserFourTitle
    {
        private Image userTitleBg;
        private Image userTitleName;
        private GameObject userTitleUpVfx;
        private Image userTitleUpBg;
        private Image userTitleUpName;
        private Image newUserTitleUpBg;
        private Image newUserTitleUpName;
        private Image newUserTitleMask;

        private GameObject userTitleDownVfx;
        private Image userTitleDownBg;
        private Image userTitleDownName;
        private Image newUserTitleDownBg;
        private Image newUserTitleDownName;
        private GameObject userTitleBaohu;
        private GameObject userTitleLiansheng;
        private Text userTitleLianshengNum;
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

        private Transform huizhangParent;
        private Transform huizhangParent2;
        private Text huizhang2Num;
        private GameObject icon_up;
        private GameObject icon_down;

        /// <summary>
        /// Children of huizhangParent in sibling order, so list index i is medal slot i. Each slot
        /// is expected to hold a "huizhang" child (the filled icon), and effect instances are
        /// parented under the slot.
        /// </summary>
        private List<GameObject> huizhang;

        /// <summary>
        /// Effect prefab path loaded by both the row animation and the counter animation for a
        /// gained medal; the reduce path below plays the same role for a lost one.
        /// </summary>
        private readonly string LOAD_ADD_HUIZHANG_VFX = "EffPref/jiesuanEff/J_Xunzhang_Up.prefab";
        private readonly string LOAD_REDUCE_HUIZHANG_VFX = "EffPref/jiesuanEff/J_XunZhang_Down.prefab";

        private Transform contentRoot;

        /// <summary>
        /// Resolves every reference by a fixed hierarchy path under this transform. Transform.Find
        /// returns null for a missing path, so a renamed or moved child makes the following
        /// GetComponent or gameObject access throw here rather than later.
        /// </summary>
        public void Init()
        {
            contentRoot = transform;
            Transform combineShowRoot = transform.Find("combineShow/User");
            userTitleBg = combineShowRoot.transform.Find("title").GetComponent<Image>();
            userTitleName = combineShowRoot.transform.Find("title/name").GetComponent<Image>();

            userTitleUpVfx = combineShowRoot.transform.Find("titleUpVfx").gameObject;
            userTitleUpBg = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01").GetComponent<Image>();
            userTitleUpName = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
            newUserTitleUpBg = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02").GetComponent<Image>();
            newUserTitleUpName = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();
            newUserTitleMask = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_Mask").GetComponent<Image>();
            userTitleDownVfx = combineShowRoot.transform.Find("titleDownVfx").gameObject;
            userTitleDownBg = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01").GetComponent<Image>();
            userTitleDownName = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
            newUserTitleDownBg = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02").GetComponent<Image>();
            newUserTitleDownName = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();

            userTitleBaohu = combineShowRoot.transform.Find("title_baohu").gameObject;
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

            huizhangParent = combineShowRoot.transform.Find("number");
            huizhangParent2 = combineShowRoot.transform.Find("number2");
            huizhang2Num = huizhangParent2.Find("huizhangnum").GetComponent<Text>();

            icon_up = huizhangParent2.Find("icon/up").gameObject;
            icon_down = huizhangParent2.Find("icon/down").gameObject;
            // The slot list is rebuilt from whatever children huizhangParent has, so the row's
            // capacity is set by the prefab, not by code.
            huizhang = new List<GameObject>();
            for (int i = 0; i < huizhangParent.childCount; i++)
            {
                huizhang.Add(huizhangParent.GetChild(i).gameObject);
            }

            // Handlers are registered once here; calling Init again would register them a second
            // time.
            GameCommon.RegisterButtonClickEvent(userTitleProtectDesBtn, OnClickBtnDesInfo);
            GameCommon.RegisterButtonClickEvent(userTitleProtectTipBtn, OnClickBtnProtect);
        }

        /// <summary>
        /// Toggles the detail panel rather than only opening it, so a second click on the same
        /// button hides it again.
        /// </summary>
        private void OnClickBtnDesInfo(Button btn)
        {
            userTitleProtectDesInfo.gameObject.SetActive(!userTitleProtectDesInfo.gameObject.activeSelf);
        }

        public void KeepWinStreakShow()
        {
        }

        /// <summary>
        /// Pays to keep a win streak. When the diamond balance covers keepWinStreakInfo.cost.count,
        /// keepWinPay is cleared again and the request is sent through UserTitleMgr.
        /// </summary>
        private void OnClickBtnProtect(Button btn)
        {
            // Set before the balance check and only reset on the success path, so keepWinPay stays
            // true after either shortage branch returns.
            GDYJiesuanMgr.Instance.keepWinPay = true;
            // An equal balance counts as enough: with 50 diamonds and a cost of 50 the request is
            // sent.
            if (UserData.Instance.diamond >= GDYManager.Instance.gameWinData.keepWinStreakInfo.cost.count)
            {
                GDYJiesuanMgr.Instance.keepWinPay = false;
                Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
                return;
            }
            GameCommon.ShowTips("您的钻石不足");
            // When a product is attached to the streak info, the shortage offers to buy it;
            // otherwise only a one-button notice is shown.
            if (GDYManager.Instance.gameWinData.keepWinStreakInfo.product != null)
            {
                KeepWinStreakProduct product = GDYManager.Instance.gameWinData.keepWinStreakInfo.product;
                string tip = "钻石不足，是否使用【¥" + product.price + "】购买【" + product.name + "】？充值成功后将为您自动使用【" + GDYManager.Instance.gameWinData.keepWinStreakInfo.cost.count.ToString() + "钻石】";
                UINoticeTip.Instance.ShowTwoButtonTip("提 示", tip, "取消", "确定", delegate
                {

                }, delegate
                {
                    // Only the confirm callback acts; the cancel and close callbacks are empty.
                    // The purchase is forwarded to StoreMgr with the product's buy type, id, price
                    // and name.
                    StoreMgr.Instance.BuyProduct(product.buy_type, product.id, product.price, product.name, "1");
                }, delegate
                {

                });
                return;
            }
            UINoticeTip.Instance.ShowOneButtonTip("提 示", "钻石不足, 请充值", "确定", null, null);
        }

        private void LianShengBannerJudgeShow()
        {
        }

        private void AutoProtectBannerJudgeShow()
        {

        }

        private void ProtectLianShengOptionJudgeShow()
        {
            if (GDYManager.Instance.gameWinData.keepWinStreakInfo != null && GDYManager.Instance.gameWinData.winStreakBeforeLose > 0)
            {
                _ = GDYManager.Instance.gameWinData.keepWinStreakInfo.cost;
            }
        }

        /// <summary>
        /// On a win the streak check only runs when the win is not a kept streak. On a loss both
        /// the auto-protect check and the protect-option check run, in that order.
        /// </summary>
        public void BeforeXunZhangShow()
        {
            if (GDYJiesuanMgr.Instance.isWin)
            {
                if (!GDYJiesuanMgr.Instance.isKeepWin)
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
        /// Entry coroutine for the medal change. A loss shows the change at once, and so does a win
        /// with no streak bonus medals and a chuntian stat of at least 1. Every other win first
        /// waits for the streak banner's Animation clip to nearly finish (clip length minus 0.15
        /// s), so the medals animate after the banner.
        /// </summary>
        public IEnumerator XunZhangeChange()
        {
            if ((!GDYManager.Instance.gameWinData.userTitleInfo.winStreakExtraMedals && GDYManager.Instance.gameWinData.stat.chuntian >= 1) || !GDYJiesuanMgr.Instance.isWin)
            {
                XunZhangShow();
            }
            else
            {
                // Assumes userTitleLiansheng carries an Animation component with a clip assigned;
                // if either is missing, this line throws.
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(userTitleLiansheng.GetComponent<Animation>().clip.length - 0.15f);
                XunZhangShow();
            }
        }

        /// <summary>
        /// Written by XunZhangShow and read later by AfterXunZhangShow to choose how long to wait
        /// before the follow-up step.
        /// </summary>
        private bool titleChanged;

        private void XunZhangShow()
        {
            // The title change is recorded before XunZhangChangeShow writes the new title into
            // UserData.
            titleChanged = UserData.Instance.userTitleInfo.titleNameNum != GDYManager.Instance.gameWinData.userTitleInfo.title - 1;
            XunZhangChangeShow();
            // Started after XunZhangChangeShow has scheduled the animations, so its delay is
            // measured from the start of those animations.
            StartCoroutine(AfterXunZhangShow());
        }

        /// <summary>
        /// Waits for the medal animation to finish, then runs exactly one follow-up. Pending
        /// first-reach rewards take priority, then the protect-level view, and otherwise the
        /// buttons event is sent. The wait is 3.5 s when the title changed and 1.5 s when it did
        /// not; passing toEnd = true uses 0.5 s regardless.
        /// </summary>
        private IEnumerator AfterXunZhangShow(bool toEnd = false)
        {
            float time = 0.5f;
            if (!toEnd)
            {
                if (titleChanged)
                {
                    time = 3.5f;
                }
                else
                {
                    time = 1.5f;
                }
            }
            if (Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo != null)
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(time);
                // The buttons event is sent 0.1 s after the reward popup opens, so the buttons
                // arrive behind the popup.
                ShowUserFirstReachRewardInfo();
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS);
            }
            else if (Singleton<UserTitleMgr>.Instance.protectLevelVideoShow)
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(time);
                DDZUIMgr.Instance.OpenWindow<UITitleProtectLevelView>();
                // The flag is cleared once the view opens, so a later call of this coroutine will
                // not open it a second time.
                Singleton<UserTitleMgr>.Instance.protectLevelVideoShow = false;
            }
            else
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(time);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS);
            }
        }

        /// <summary>
        /// Snapshots the old title state from UserData, reads the new state from gameWinData, and
        /// writes the new values into UserData before animating. The write has to come first:
        /// HuiZhangShowType's counter branch and ChangeTitleReduceLose's same-title check read
        /// UserData rather than their arguments. Title indices here are gameWinData's title minus
        /// 1, which is the scale stored in titleNameNum.
        /// </summary>
        private void XunZhangChangeShow()
        {
            int lastNameNum = UserData.Instance.userTitleInfo.titleNameNum;
            int lastTotalMedals = UserData.Instance.userTitleInfo.totalMedals;
            int lastMedals = UserData.Instance.userTitleInfo.medals;

            int nowNameNum = GDYManager.Instance.gameWinData.userTitleInfo.title - 1;
            int nowTotalMedals = GDYManager.Instance.gameWinData.userTitleInfo.totalMedals;
            int nowMedals = GDYManager.Instance.gameWinData.userTitleInfo.medals;
            UserData.Instance.userTitleInfo.medals = GDYManager.Instance.gameWinData.userTitleInfo.medals;
            UserData.Instance.userTitleInfo.totalMedals = GDYManager.Instance.gameWinData.userTitleInfo.totalMedals;

            int newTitleText = GDYManager.Instance.gameWinData.userTitleInfo.title - 1;
            int newTitleBG = Singleton<UserTitleMgr>.Instance.CountTitleBg(newTitleText);
            UserData.Instance.userTitleInfo.titleBgNum = newTitleBG;
            UserData.Instance.userTitleInfo.titleNameNum = newTitleText;
            // The win or loss flag alone picks the animation and sound, even when the medal count
            // did not move in that direction.
            if (GDYJiesuanMgr.Instance.isWin)
            {
                SoundMgr.Instance.PlayVoice("effect_medal_upgrade");
                ChangeTitleAddWin(lastNameNum, lastTotalMedals, lastMedals, nowNameNum, nowTotalMedals, nowMedals);
            }
            else
            {
                SoundMgr.Instance.PlayVoice("effect_medal_degrade");
                ChangeTitleReduceLose(lastNameNum, lastTotalMedals, lastMedals, nowNameNum, nowTotalMedals, nowMedals);
            }

            // Writes the same new values once more after the animation methods return, so UserData
            // ends on the result even if those methods changed it.
            UserData.Instance.userTitleInfo.titleBgNum = Singleton<UserTitleMgr>.Instance.CountTitleBg(nowNameNum);
            UserData.Instance.userTitleInfo.titleNameNum = nowNameNum;
            UserData.Instance.userTitleInfo.totalMedals = nowTotalMedals;
            UserData.Instance.userTitleInfo.medals = nowMedals;
        }

        /// <summary>
        /// Chooses between the icon row (totalMedals of 7 or fewer) and the counter (more than 7).
        /// For the row, isResult picks how many slots are shown: nowTotalMedals for a result,
        /// lastTotalMedals otherwise. isTitleChange is passed through to HuizhangShowBase. The
        /// method returns silently when the cached parents are missing.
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
                // The counter text comes from UserData, not from the arguments, so UserData must
                // already hold the new values. Several callers overwrite this text afterwards with
                // their own colored version.
                huizhang2Num.text = string.Format("{0}/{1}", UserData.Instance.userTitleInfo.medals, UserData.Instance.userTitleInfo.totalMedals);
                icon_up.SetActive(GDYJiesuanMgr.Instance.isWin ? true : false);
                icon_down.SetActive(GDYJiesuanMgr.Instance.isWin ? false : true);
            }
        }

        /// <summary>
        /// Lays out the icon row. Slots from index totalMedals onward are hidden. For a title
        /// change, a win shows every slot empty, ready for medals to be animated in, and a loss
        /// shows every slot filled, ready for medals to be removed; both clear a leftover
        /// "huizhangvfx". Otherwise lastMedals is ignored only in the title-change case: with
        /// totalMedals 5 and lastMedals 2, slots 0–1 are filled, 2–4 are empty and the rest are
        /// hidden.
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
                        if (GDYJiesuanMgr.Instance.isWin)
                        {
                            huizhang[i].gameObject.SetActive(true);
                            huizhang[i].transform.Find("huizhang").gameObject.SetActive(false);
                            if (huizhang[i].transform.Find("huizhangvfx") != null)
                            {
                                UnityEngine.Object.Destroy(huizhang[i].transform.Find("huizhangvfx").gameObject);
                            }
                        }
                        else
                        {
                            huizhang[i].gameObject.SetActive(true);
                            huizhang[i].transform.Find("huizhang").gameObject.SetActive(true);
                            if (huizhang[i].transform.Find("huizhangvfx") != null)
                            {
                                UnityEngine.Object.Destroy(huizhang[i].transform.Find("huizhangvfx").gameObject);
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
        /// Same row layout as HuizhangShowBase without a title-change mode. It also removes any
        /// "huizhangvfx" effect from every slot first, including slots that are about to be hidden.
        /// </summary>
        private void HuizhangBase(int totalMedals, int medals)
        {
            for (int i = 0; i < huizhang.Count; i++)
            {
                // Transform.Find returns only the first child with this name, so if one slot holds
                // two gain effects, only one is destroyed per call.
                if (huizhang[i].transform.Find("huizhangvfx") != null)
                {
                    UnityEngine.Object.Destroy(huizhang[i].transform.Find("huizhangvfx").gameObject);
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
        /// Plays the gain effect on slot addPosIndex once the prefab has loaded. The index is read
        /// inside the callback, so the slot list must still contain that index when the load
        /// completes.
        /// </summary>
        private void HuiZhangAddAni(int addPosIndex)
        {
            ResourceMgr.Instance.LoadAsync(LOAD_ADD_HUIZHANG_VFX, typeof(GameObject), delegate (UnityEngine.Object loadPrefab)
            {
                // The sound plays before the null check, so it is heard even when the prefab fails
                // to load.
                SoundMgr.Instance.PlayVoice("medal_win");
                if (loadPrefab == null)
                {
                    return;
                }
                GameObject gameObject = loadPrefab as GameObject;
                if (gameObject != null && huizhang[addPosIndex] != null)
                {
                    GameObject gameObject2 = GameObject.Instantiate(gameObject, huizhang[addPosIndex].transform);
                    // The fixed name is what HuizhangShowBase, HuizhangBase and HuiZhangClear
                    // search for when removing the effect.
                    gameObject2.name = "huizhangvfx";
                }
            }, false, false);
        }

        /// <summary>
        /// Counter variant of the gain effect: the instance is parented under the "huizhang" child
        /// of huizhangParent2. Unlike the row variant, no sound plays when the load or the target
        /// is missing.
        /// </summary>
        private void HuiZhangAddAniOnce()
        {
            ResourceMgr.Instance.LoadAsync(LOAD_ADD_HUIZHANG_VFX, typeof(GameObject), delegate (UnityEngine.Object loadPrefab)
            {
                if (loadPrefab == null || huizhangParent2 == null || huizhangParent2.Find("huizhang") == null)
                {
                    return;
                }
                SoundMgr.Instance.PlayVoice("medal_win");
                GameObject gameObject = loadPrefab as GameObject;
                if (gameObject != null)
                {
                    GameObject gameObject2 = GameObject.Instantiate(gameObject, huizhangParent2.Find("huizhang"));
                    gameObject2.name = "huizhangvfx";
                }
            }, false, false);
        }

        /// <summary>
        /// Plays the loss effect on slot addPosIndex, then hides that slot's filled icon, so the
        /// medal visibly empties only once the effect exists.
        /// </summary>
        private void HuiZhangReduceAni(int addPosIndex)
        {
            ResourceMgr.Instance.LoadAsync(LOAD_REDUCE_HUIZHANG_VFX, typeof(GameObject), delegate (UnityEngine.Object loadPrefab)
            {
                SoundMgr.Instance.PlayVoice("medal_lose");
                if (loadPrefab == null || huizhang[addPosIndex].transform == null)
                {
                    return;
                }
                // Named "huizhangvfxDown" rather than "huizhangvfx", so only HuiZhangClear removes
                // it; the row layout methods leave it in place.
                GameObject.Instantiate(loadPrefab as GameObject, huizhang[addPosIndex].transform).name = "huizhangvfxDown";
                if (huizhang[addPosIndex].transform.Find("huizhang") != null)
                {
                    huizhang[addPosIndex].transform.Find("huizhang").gameObject.SetActive(false);
                }
            }, false, false);
        }

        /// <summary>
        /// Counter variant of the loss effect. It does not touch the counter text; callers update
        /// that themselves.
        /// </summary>
        private void HuiZhangReduceAniOnce()
        {
            ResourceMgr.Instance.LoadAsync(LOAD_REDUCE_HUIZHANG_VFX, typeof(GameObject), delegate (UnityEngine.Object loadPrefab)
            {
                if (loadPrefab == null || huizhangParent2 == null || huizhangParent2.Find("huizhang") == null)
                {
                    return;
                }
                SoundMgr.Instance.PlayVoice("medal_lose");
                GameObject.Instantiate(loadPrefab as GameObject, huizhangParent2.Find("huizhang")).name = "huizhangvfxDown";
            }, false, false);
        }

        /// <summary>
        /// Destroys every gain and loss effect in both the row and the counter. Like the other
        /// lookups, it removes at most one instance of each name per slot per call.
        /// </summary>
        private void HuiZhangClear()
        {
            for (int i = 0; i < huizhang.Count; i++)
            {
                if (huizhang[i].transform.Find("huizhangvfx") != null)
                {
                    UnityEngine.Object.Destroy(huizhang[i].transform.Find("huizhangvfx").gameObject);
                }
                if (huizhang[i].transform.Find("huizhangvfxDown") != null)
                {
                    UnityEngine.Object.Destroy(huizhang[i].transform.Find("huizhangvfxDown").gameObject);
                }
            }
            if (huizhangParent2.Find("huizhang/huizhangvfxDown") != null)
            {
                UnityEngine.Object.Destroy(huizhangParent2.Find("huizhang/huizhangvfxDown").gameObject);
            }
            if (huizhangParent2.Find("huizhang/huizhangvfx") != null)
            {
                UnityEngine.Object.Destroy(huizhangParent2.Find("huizhang/huizhangvfx").gameObject);
            }
        }

        /// <summary>
        /// Loads a sprite asynchronously into the given Image and resizes the Image to the sprite's
        /// native size once the load completes. A failed load assigns a null sprite, since the cast
        /// of a null object gives null.
        /// </summary>
        private void SetTitleImageLoad(string path, Image image)
        {
            ResourceMgr.Instance.LoadAsync(path, typeof(Sprite), delegate (UnityEngine.Object obj)
            {
                image.sprite = (obj as Sprite);
                image.SetNativeSize();
            }, true, false);
        }

        /// <summary>
        /// Returns the view to its hidden starting state: clears the Animator's "win" bool, hides
        /// the banners, effects, title background and protect panels, removes medal effects, and
        /// restores white tints on the title images.
        /// </summary>
        public void TitleStatusClear()
        {
            // Requires an Animator on this object's root transform.
            contentRoot.GetComponent<Animator>().SetBool("win", false);

            userTitleBaohu.gameObject.SetActive(false);
            userTitleLiansheng.gameObject.SetActive(false);
            HuiZhangClear();
            userTitleUpVfx.gameObject.SetActive(false);
            userTitleDownVfx.gameObject.SetActive(false);

            userTitleBg.color = UnityEngine.Color.white;
            userTitleName.color = UnityEngine.Color.white;
            userTitleBg.gameObject.SetActive(false);
            userTitleProtectTrans.gameObject.SetActive(false);
            userTitleProtectDes.SetActive(false);
            userTitleProtectTip.SetActive(false);
        }

        /// <summary>
        /// Replays the title change when lost medals are returned. The "last" state is the
        /// settlement result in gameWinData, and the "now" state is userTitleGetLoseMedals from
        /// UserTitleMgr. Unlike XunZhangChangeShow, it writes nothing into UserData.
        /// </summary>
        public void ReturnLostMedalsProtectTitle()
        {
            int lastNameNum = GDYManager.Instance.gameWinData.userTitleInfo.title - 1;
            int lastTotalMedals = GDYManager.Instance.gameWinData.userTitleInfo.totalMedals;
            int lastMedals = GDYManager.Instance.gameWinData.userTitleInfo.medals;

            int nowNameNum = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.title - 1;
            int nowTotalMedals = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.totalMedals;
            int nowMedals = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.medals;
            // Only the row is reset to the pre-return state; for totals above 7 the counter is
            // left as it is.
            if (lastTotalMedals <= 7)
            {
                HuizhangBase(lastTotalMedals, lastMedals);
            }

            int lastTitleText = GDYManager.Instance.gameWinData.userTitleInfo.title - 1;
            int lastTitleBG = Singleton<UserTitleMgr>.Instance.CountTitleBg(lastTitleText);
            // Background sprites are chosen through CountTitleBg, which maps the title index to an
            // entry of titleBg, while name sprites index titleName directly. Both indices must be
            // in range for those tables.
            string lastPathBG = "UI/Atlas/commenttitle/titlebg" + Singleton<UserTitleMgr>.Instance.titleBg[lastTitleBG] + ".png";
            string lastPathText = "UI/Atlas/commenttitle/" + Singleton<UserTitleMgr>.Instance.titleName[lastTitleText] + ".png";

            int newTitleText = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.title - 1;
            int newTitleBG = Singleton<UserTitleMgr>.Instance.CountTitleBg(newTitleText);
            string newPathBG = "UI/Atlas/commenttitle/titlebg" + Singleton<UserTitleMgr>.Instance.titleBg[newTitleBG] + ".png";
            string newPathText = "UI/Atlas/commenttitle/" + Singleton<UserTitleMgr>.Instance.titleName[newTitleText] + ".png";

            SetTitleImageLoad(lastPathBG, userTitleUpBg);
            SetTitleImageLoad(lastPathText, userTitleUpName);
            SetTitleImageLoad(newPathBG, newUserTitleUpBg);
            SetTitleImageLoad(newPathText, newUserTitleUpName);
            // The mask under the new title is given the new background sprite.
            SetTitleImageLoad(newPathBG, newUserTitleMask);
            // Always animated with the gain path, whether or not the returned state moves the
            // title up.
            ChangeTitleAddWin(lastTitleText, lastTotalMedals, lastMedals, newTitleText, nowTotalMedals, nowMedals);
            StartCoroutine(WaitForShowJiesuanBtn());
        }

        /// <summary>
        /// Sends the event that reveals the settlement buttons after a fixed 0.1 s, without waiting
        /// for the medal animation.
        /// </summary>
        private IEnumerator WaitForShowJiesuanBtn()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS);
        }

        #region Title动画 增加需求

        //胜利播放
        private void ChangeTitleAddWin(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals)
        {
            if (lastNameNum < nowNameNum)
            {
                if (lastTotalMedals <= 7)
                {
                    if (lastMedals != lastTotalMedals)
                    {
                        // Example: with lastMedals 3 of lastTotalMedals 5, addNum is 2 and baseNum
                        // starts at 3.
                        int addNum = lastTotalMedals - lastMedals;
                        int baseNum = lastMedals;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate
                        {
                            // Each run fills slot baseNum and advances it. In the example, the
                            // second run fills slot 4; baseNum is then 5, equal to
                            // lastTotalMedals, which starts AddLess7 for the new title.
                            HuiZhangAddAni(baseNum);
                            baseNum++;
                            addNum--;
                            if (baseNum == lastTotalMedals)
                            {
                                StartCoroutine(AddLess7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                            }
                        }, 0.2f, addNum);
                    }
                    else
                    {
                        // The old row was already full, so there is nothing left to fill; the new
                        // title is shown straight away.
                        if (nowTotalMedals <= 7)
                        {
                            userTitleBg.gameObject.SetActive(false);
                            StartCoroutine(AddLess7Up(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                        }
                        else
                        {
                            userTitleBg.gameObject.SetActive(false);
                            // The new total is above 7, so this call switches to the counter;
                            // AddLess7UpChangeLevel then rewrites the counter text.
                            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                            StartCoroutine(AddLess7UpChangeLevel(lastMedals, nowTotalMedals, nowMedals));
                        }
                    }
                }
                else
                {
                    HuiZhangAddAniOnce();
                    StartCoroutine(AddMore7(nowTotalMedals, nowMedals));
                }
            }
            else
            {
                if (lastTotalMedals <= 7)
                {
                    // Lays the row out with lastMedals filled before the new medals are animated
                    // in.
                    HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true);
                    if (lastMedals < nowMedals)
                    {
                        // Example: going from 2 to 4 medals gives addNum 2, so slots 2 and then 3
                        // are animated.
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
        /// Runs after the old row has been filled. It hides the title background after 0.5 s, then
        /// after 1.5 s more shows the new title's medals filled up from zero.
        /// </summary>
        private IEnumerator AddLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            userTitleBg.gameObject.SetActive(false);

            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
            // Forces every slot of the new row to empty, so the animation below fills them from
            // index 0.
            HuizhangShowBase(nowTotalMedals, 0);

            if (nowTotalMedals <= 7)
            {
                int addNewNum = nowMedals;
                int baseNewNum = 0;
                // Skipped when nowMedals is 0, leaving the row empty. With nowMedals 2, slots 0
                // and 1 are animated in turn.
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
                // The counter first shows 0 filled, then 0.5 s later the real count; the first
                // number is colored.
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", 0, nowTotalMedals);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
            }
        }

        /// <summary>
        /// Shows the new title's row at once and, when nowMedals is above 0, waits 1.5 s before
        /// filling slots 0 through nowMedals − 1.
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
                EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate
                {
                    HuiZhangAddAni(baseNewNum);
                    baseNewNum++;
                    addNewNum--;
                }, 0.2f, addNewNum);
            }
        }

        /// <summary>
        /// Counter version of the title-up path: the effect plays after 0.3 s, the text shows
        /// 0/total, then nowMedals/total 0.5 s later.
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
        /// The title background is hidden together with the second text update, 0.8 s after the
        /// start.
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
        /// Same title with a total above 7: only the count changes, written once after 0.3 s.
        /// </summary>
        private IEnumerator AddMore7ChangeLevel(int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
        }

        /// <summary>
        /// Loss animation, the mirror of ChangeTitleAddWin. Medals are emptied from the highest
        /// filled slot downward. When the title dropped, the new title's row is then shown full and
        /// its surplus slots are emptied from the top.
        /// </summary>
        private void ChangeTitleReduceLose(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals)
        {
            if (lastNameNum > nowNameNum)
            {
                if (lastTotalMedals <= 7)
                {
                    if (lastMedals != 0)
                    {
                        // Example: lastMedals 3 gives baseNum 2, so runs empty slot 2 and then
                        // slot 1.
                        int reduceNum = lastMedals;
                        int baseNum = lastMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate
                        {
                            HuiZhangReduceAni(baseNum);
                            baseNum--;
                            reduceNum--;
                            // After the run on slot 1, baseNum reaches 0 and ReduceLess7 starts.
                            // The lastMedals == 1 test covers the single-medal case, where baseNum
                            // starts at 0 and is already −1 after the first run.
                            if (baseNum == 0 || lastMedals == 1)
                            {
                                StartCoroutine(ReduceLess7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                            }
                        }, 0.2f, reduceNum);
                    }
                    else
                    {
                        // No medals to remove from the old row, so the new title is shown full at
                        // once and then emptied down to nowMedals.
                        userTitleBg.gameObject.SetActive(false);
                        HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);

                        // Example: new total 5 with 3 medals gives reduceNewNum 2 and baseNewNum
                        // 4, so slots 4 and then 3 are emptied, leaving 0–2 filled.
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
                    StartCoroutine(ReduceMore7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                }
            }
            else
            {
                // Reads UserData, which XunZhangChangeShow has already set to the new total, so
                // this layout choice follows nowTotalMedals rather than lastTotalMedals.
                if (UserData.Instance.userTitleInfo.totalMedals <= 7)
                {
                    HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true);
                    if (lastMedals > nowMedals)
                    {
                        // Example: from 4 medals to 2, reduceNum is 2 and baseNum starts at 3, so
                        // slots 3 and then 2 are emptied.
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
        /// After a 1 s pause, hides the old title background, shows the new title's row with every
        /// slot filled (loss with isTitleChange), then empties the slots above nowMedals from the
        /// top.
        /// </summary>
        private IEnumerator ReduceLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            userTitleBg.gameObject.SetActive(false);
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
        /// Title dropped from a total above 7. After 1 s, a new total of 7 or fewer goes through
        /// the row emptying shown above; a larger total shows a full counter (total/total) and
        /// drops to nowMedals/total 0.3 s later.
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
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowTotalMedals, nowTotalMedals);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
            }
        }

        /// <summary>
        /// Same title with a total above 7: the counter text is written once after 0.5 s, and the
        /// effect was already started by the caller.
        /// </summary>
        private IEnumerator ReduceChangeLevelMore7(int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
        }

        #endregion

        /// <summary>
        /// Fills UserTitleMgr's shared popupsInfo with the text and sprite paths for the
        /// first-reach title, converts each reward entry into a RewardItem, and opens the
        /// achievement popup. CloseRewardWindow is passed as the close callback.
        /// </summary>
        protected void ShowUserFirstReachRewardInfo()
        {
            // The first-reach title uses the same minus-1 index as the other title lookups.
            int titleBg = Singleton<UserTitleMgr>.Instance.CountTitleBg(Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo.title - 1);
            int title = Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo.title - 1;
            Singleton<UserTitleMgr>.Instance.popupsInfo.rewardTip = string.Format("恭喜您达成 {0} 头衔成就：", Singleton<UserTitleMgr>.Instance.titleNameWord[title]);
            Singleton<UserTitleMgr>.Instance.popupsInfo.titleBgPath = "UI/Atlas/commenttitle/titlebg" + Singleton<UserTitleMgr>.Instance.titleBg[titleBg] + ".png";
            Singleton<UserTitleMgr>.Instance.popupsInfo.titleTextPath = "UI/Atlas/commenttitle/" + Singleton<UserTitleMgr>.Instance.titleName[title] + ".png";
            Singleton<UserTitleMgr>.Instance.popupsInfo.rewardDesc = "成就奖励";
            List<RewardItem> list = new List<RewardItem>();
            for (int i = 0; i < Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo.rewards.Count; i++)
            {
                // Only item id, picture and count are carried over; the name is passed as "" and
                // the last argument as 0.
                list.Add(new RewardItem(Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo.rewards[i].itemId, Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo.rewards[i].pic, "", Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo.rewards[i].count, 0));
            }
            UIRewardPopupsMgr.Instance.OpenWindowAchievement(list, Singleton<UserTitleMgr>.Instance.popupsInfo, CloseRewardWindow);
        }


        /// <summary>
        /// Shows the keep-streak offer only when streak info is present, a streak existed before
        /// the loss, and a cost is set. The success panel is hidden at the same time. Nothing
        /// changes when any of these is missing.
        /// </summary>
        public void SetProtectLianSheng()
        {
            if (GDYManager.Instance.gameWinData.keepWinStreakInfo != null && GDYManager.Instance.gameWinData.winStreakBeforeLose > 0 && GDYManager.Instance.gameWinData.keepWinStreakInfo.cost != null)
            {
                userTitleProtectTip.SetActive(true);
                userTitleProtectDes.SetActive(false);
                userTitleProtectTipTitle.text = string.Format("{0}连胜以上可得额外勋章", GDYManager.Instance.gameWinData.keepWinStreakInfo.winStreakForMoreReward);
                userTitleProtectTipBtnTitle.text = string.Format("保持{0}连胜", GDYManager.Instance.gameWinData.winStreakBeforeLose);
                userTitleProtectCost.text = string.Format("x{0}", GDYManager.Instance.gameWinData.keepWinStreakInfo.cost.count);
            }
        }
        public void SetMyTitleInfo()
        {
        }
        /// <summary>
        /// Prepares the title area before the animation. The old title background is hidden when
        /// the stored title index is above the result's index, meaning the title dropped. The
        /// chuntian marker inside the streak banner is shown only for a win with streak bonus
        /// medals and a chuntian count above 1.
        /// </summary>
        public void JiesuanInitTitle()
        {
            if (UserData.Instance.userTitleInfo != null && GDYManager.Instance.gameWinData.userTitleInfo != null)
            {
                if (UserData.Instance.userTitleInfo.titleNameNum > GDYManager.Instance.gameWinData.userTitleInfo.title - 1)
                {
                    userTitleBg.gameObject.SetActive(false);
                }
                if (GDYJiesuanMgr.Instance.isWin && GDYManager.Instance.gameWinData.userTitleInfo.winStreakExtraMedals)
                {
                    if (GDYManager.Instance.gameWinData.stat.chuntian > 1)
                    {
                        userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/chuntian").gameObject.SetActive(true);
                    }
                    else
                    {
                        userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/chuntian").gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Clearing the first-reach info here stops AfterXunZhangShow from choosing the reward
        /// popup branch again on a later result.
        /// </summary>
        protected void CloseRewardWindow()
        {
            Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo = null;
            UIRewardPopupsMgr.Instance.CloseWindow2();
        }
    }
}
