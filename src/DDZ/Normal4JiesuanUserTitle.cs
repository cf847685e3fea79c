/*
 * Drives the player's title and medal panel on the game result screen. Init caches the child nodes
 * and must run first. TitleStatusClear resets the panel, and BeforeXunZhangShow and
 * JiesuanInitTitle choose which banners show. The XunZhangeChange coroutine then runs
 * XunZhangChangeShow, which compares the title stored in UserData with the one in Normal4Manager's
 * gameWinData, plays the win or loss animation, and writes the new values back into UserData.
 * Titles needing up to seven medals are drawn as slots that fill or empty one per 0.2 s timer
 * tick; larger totals show a medals/total counter. Afterwards a UI event tells the result screen
 * to show its buttons, and a streak-protection panel lets the player spend diamonds to keep a lost
 * streak.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using UnityEngine;
using Animation = UnityEngine.Animation;
using Random = UnityEngine.Random;
using UnityEngine.UI;
using UnityEngine.Events;
using DDZ.Table;
using QFramework;
using UnityEngine.Video;
using EventCenter = DDZ.EventCenter;
using Object = System.Object;

namespace DDZ
{
    // 公共部分
    public partial class Normal4JiesuanUserTitle : MonoBehaviour
    {
        /// <summary>
        /// Every field used elsewhere is set here by path lookup, so Init must run before any other
        /// method. If a node is renamed or missing, Find returns null and the GetComponent or
        /// gameObject access that follows throws.
        /// </summary>
        public void Init()
        {
            contentRoot = transform;
            // Title images, the name text and both the promotion and demotion effect nodes live
            // under combineShow/User, while the streak banner and the protect panel are looked up
            // from the root.
            Transform titleTrans = transform.Find("combineShow/User");
            userTitleBg = titleTrans.transform.Find("title").GetComponent<Image>();
            userTitleName = titleTrans.transform.Find("title/name").GetComponent<Image>();
            userNameText = titleTrans.transform.Find("txt_name").GetComponent<Text>();

            userTitleUpVfx = titleTrans.transform.Find("titleUpVfx").gameObject;
            userTitleUpBg = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01").GetComponent<Image>();
            userTitleUpName = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
            newUserTitleUpBg = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02").GetComponent<Image>();
            newUserTitleUpName = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();
            newUserTitleMask = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_Mask").GetComponent<Image>();

            userTitleDownVfx = titleTrans.transform.Find("titleDownVfx").gameObject;
            userTitleDownBg = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01").GetComponent<Image>();
            userTitleDownName = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
            newUserTitleDownBg = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02").GetComponent<Image>();
            newUserTitleDownName = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();

            userTitleBaohu = titleTrans.transform.Find("title_baohu").gameObject;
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
            huizhangParent = titleTrans.transform.Find("number");
            huizhangParent2 = titleTrans.transform.Find("number2");
            huizhang2Num = huizhangParent2.Find("huizhangnum").GetComponent<Text>();
            icon_up = huizhangParent2.Find("icon/up").gameObject;
            icon_down = huizhangParent2.Find("icon/down").gameObject;


            // The list is rebuilt on every Init call, so calling Init again replaces the earlier
            // slot references.
            huizhang = new List<GameObject>();
            for (int i = 0; i < huizhangParent.childCount; i++)
            {
                huizhang.Add(huizhangParent.GetChild(i).gameObject);
            }

            // Both handlers receive the clicked Button and ignore it.
            GameCommon.RegisterButtonClickEvent(userTitleProtectDesBtn, OnClickBtnDesInfo);
            // 展示保护连胜
            GameCommon.RegisterButtonClickEvent(userTitleProtectTipBtn, OnClickBtnProtect);
        }
        /// <summary>
        /// 背包保护连胜问号
        /// </summary>
        /// <param name="btn"></param>
        void OnClickBtnDesInfo(Button btn)
        {
            // Each press toggles the detail text under the protect description.
            userTitleProtectDesInfo.gameObject.SetActive(!userTitleProtectDesInfo.gameObject.activeSelf);
        }
        /// <summary>
        /// 配置对应状态
        /// </summary>
        public void KeepWinStreakShow()
        {
            // Called once keeping the streak has gone through. It shows the remaining keep count
            // from UserTitleMgr and swaps the offer panel for the description panel.
            userTitleProtectTimes.text = string.Format("还可保连胜{0}次", Singleton<UserTitleMgr>.Instance.userTitleKeepWinStreakInfo.keepResult.leftTimes);
            userTitleProtectTip.SetActive(false);
            userTitleProtectDes.SetActive(true);
        }
        /// <summary>
        /// 保护连胜按钮点击
        /// </summary>
        /// <param name="btn"></param>
        void OnClickBtnProtect(Button btn)
        {
            // keepWinPay is raised first and cleared only when the balance covers the cost and the
            // request is sent. On every short-of-diamonds path it stays true, which matches the
            // dialog's promise to spend the diamonds after a top-up. Example: a cost of 30 with 50
            // diamonds sends the request; with 20 diamonds the tips below are shown.
            MonoSingleton<Normal4JiesuanMgr>.Instance.keepWinPay = true;
            if (UserData.Instance.diamond >= MonoSingleton<Normal4Manager>.Instance.gameWinData.keepWinStreakInfo.cost.count)
            {
                MonoSingleton<Normal4JiesuanMgr>.Instance.keepWinPay = false;
                Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
                return;
            }
            // When a purchasable product is configured, a confirm dialog offers to buy it;
            // otherwise a one-button notice just asks for a top-up.
            GameCommon.ShowTips("您的钻石不足");
            if (MonoSingleton<Normal4Manager>.Instance.gameWinData.keepWinStreakInfo.product != null)
            {
                DDZ.Table.KeepWinStreakProduct keepProduct = MonoSingleton<Normal4Manager>.Instance.gameWinData.keepWinStreakInfo.product;
                string showTxt = "钻石不足，是否使用【¥" + keepProduct.price + "】购买【"
                + keepProduct.name + "】？充值成功后将为您自动使用【"
                + MonoSingleton<Normal4Manager>.Instance.gameWinData.keepWinStreakInfo.cost.count + "钻石】";
                // The cancel callback and the third callback do nothing. Only confirm calls
                // StoreMgr.BuyProduct, passing the product's buy type, id, price and name.
                MonoSingleton<UI.UINoticeTip>.Instance.ShowTwoButtonTip("提 示", showTxt,
                "取消", "确定",
                () =>
                {
                },
                () =>
                {
                    MonoSingleton<StoreMgr>.Instance.BuyProduct(
                        keepProduct.buy_type,
                        keepProduct.id,
                        keepProduct.price, keepProduct.name,
                        "1", "", SKProductType.XYNormal);
                },
                () =>
                {
                }, true);
                return;
            }
            MonoSingleton<UI.UINoticeTip>.Instance.ShowOneButtonTip("提 示", "钻石不足, 请充值", "确定", null, null, true);
        }


        /// <summary>
        /// 是否显示连胜横幅
        /// </summary>
        void LianShengBannerJudgeShow()
        {
            // The banner shows when the win grants bonus streak medals or when chuntian exceeds 1.
            // XunZhangeChange uses the same test to decide whether to wait for this banner's
            // animation. The banner is never hidden here; TitleStatusClear does that.
            if (MonoSingleton<Normal4Manager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals || MonoSingleton<Normal4Manager>.Instance.gameWinData.stat.chuntian > 1) // 显示连胜,连胜奖励勋章
            {
                userTitleLianshengNum.text = string.Format("连胜{0}局", MonoSingleton<Normal4Manager>.Instance.gameWinData.userTitleInfo.winStreak);
                userTitleLiansheng.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// 是否显示保连胜
        /// </summary>
        void AutoProtectBannerJudgeShow()
        {
            // The protect mark shows only when the loss was protected and both the stored medal
            // count and the new medal count are 0.
            if (MonoSingleton<Normal4Manager>.Instance.gameWinData.userTitleInfo.@protected && UserData.Instance.userTitleInfo.medals == 0 && MonoSingleton<Normal4Manager>.Instance.gameWinData.userTitleInfo.medals == 0) // 保护连胜,减0个勋章
            {
                userTitleBaohu.gameObject.SetActive(true);// 系统选择
            }
        }
        /// <summary>
        /// 是否显示保级包连胜操作选项
        /// </summary>
        void ProtectLianShengOptionJudgeShow()
        {
            // The keep-streak offer needs offer data that has a cost and a streak of at least one
            // before the loss. SetProtectLianSheng uses the same test before filling its texts.
            if (MonoSingleton<Normal4Manager>.Instance.gameWinData.keepWinStreakInfo != null && MonoSingleton<Normal4Manager>.Instance.gameWinData.winStreakBeforeLose > 0 && MonoSingleton<Normal4Manager>.Instance.gameWinData.keepWinStreakInfo.cost != null)
            {

                userTitleProtectTrans.gameObject.SetActive(true);
                userTitleProtectTip.SetActive(true);
                userTitleProtectDes.SetActive(false);
            }
        }

        /// <summary>
        /// 勋章升级之前,需要处理逻辑数据
        /// </summary>
        public void BeforeXunZhangShow()
        {
            // A win may show the streak banner, except when isKeepWin is set. A loss checks both
            // the automatic protect mark and the paid keep-streak offer, and both can show
            // together.
            if (MonoSingleton<Normal4JiesuanMgr>.Instance.isWin)
            {
                if (!MonoSingleton<Normal4JiesuanMgr>.Instance.isKeepWin)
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
        /// 勋章升级勋章图片变化
        /// </summary>
        /// <returns></returns>
        public IEnumerator XunZhangeChange()
        {
            // Reads as (no extra medals AND chuntian <= 1) OR lost, because && binds before ||. In
            // those cases no streak banner shows and medals show at once. Otherwise the code waits
            // for the streak banner animation to almost finish first.
            if (!MonoSingleton<Normal4Manager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals && MonoSingleton<Normal4Manager>.Instance.gameWinData.stat.chuntian <= 1 || !MonoSingleton<Normal4JiesuanMgr>.Instance.isWin)
            {
                XunZhangShow();
            }
            else
            {
                // Waits until 0.15 s before the banner's Animation clip ends, so the banner object
                // needs an Animation component that has a clip.
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(userTitleLiansheng.GetComponent<Animation>().clip.length - 0.15f);
                XunZhangShow();
            }
        }
        /// <summary>
        /// Set by XunZhangShow and read later by AfterXunZhangShow, which waits longer when the
        /// title itself changed.
        /// </summary>
        bool titleChanged;
        /// <summary>
        /// Runs the medal step once: it records titleChanged, animates and saves the new title,
        /// then starts AfterXunZhangShow. Example: a stored index of 2 with a server title of 3
        /// gives an index of 2, so titleChanged is false.
        /// </summary>
        void XunZhangShow()
        {
            // The title change is recorded before XunZhangChangeShow writes the new title into
            // UserData.
            titleChanged = UserData.Instance.userTitleInfo.titleNameNum != MonoSingleton<Normal4Manager>.Instance.gameWinData.userTitleInfo.title - 1;
            // 头像勋章动效
            XunZhangChangeShow();

            // 展示保护连胜台子
            StartCoroutine(AfterXunZhangShow(false));
        }
        /// <summary>
        /// Waits for the medal effects before sending UI_TABLE_JD_JIESUAN_SHOW_BTNS. The wait is
        /// 0.5 s when toEnd is set, otherwise 3.5 s after a title change or 1.5 s without one, plus
        /// another 0.1 s when a first-reach reward is pending. When no reward is pending and
        /// UserTitleMgr reports protectLevelVideoShow, no event is sent here.
        /// </summary>
        IEnumerator AfterXunZhangShow(bool toEnd = false) // 头像勋章动效后续
        {
            float time = .5f;
            if (!toEnd)
            {
                time = titleChanged ? 3.5f : 1.5f;
            }
            // 如果荣誉勋章有奖励
            if (Singleton<DDZ.UserTitleMgr>.Instance.userTitleFirstReachRewardInfo != null)
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(time);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_SHOW_BTNS);
            }
            // 判断有没有播放动画
            else if (!Singleton<UserTitleMgr>.Instance.protectLevelVideoShow)
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(time);
                // 展示保护连胜按钮
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_SHOW_BTNS);
            }
        }

        /// <summary>
        /// 勋章改变整体流程
        /// </summary>
        void XunZhangChangeShow()
        {
            // The previous state comes from UserData and the new state from gameWinData.
            // gameWinData's title is one higher than the stored index, hence the - 1.
            int lastTitleNameNum = UserData.Instance.userTitleInfo.titleNameNum;
            int lastTotalMedals = UserData.Instance.userTitleInfo.totalMedals;
            int lastMedals = UserData.Instance.userTitleInfo.medals;
            int nowTitleNameNum = MonoSingleton<Normal4Manager>.Instance.gameWinData.userTitleInfo.title - 1;
            int nowTotalMedals = MonoSingleton<Normal4Manager>.Instance.gameWinData.userTitleInfo.totalMedals;
            int nowMedals = MonoSingleton<Normal4Manager>.Instance.gameWinData.userTitleInfo.medals;

            // The win and loss paths only start effects, coroutines and timers, and the UserData
            // writes below run right away. Code called synchronously inside these branches still
            // sees the old UserData values, while coroutines and timer ticks that run later read
            // the new ones.
            if (MonoSingleton<Normal4JiesuanMgr>.Instance.isWin)
            {
                // 声音是在获取时播放
                SoundMgr.Instance.PlayVoice("effect_medal_upgrade");
                ChangeTitleAddWin(lastTitleNameNum, lastTotalMedals, lastMedals, nowTitleNameNum, nowTotalMedals, nowMedals);
            }
            else
            {
                // 声音是在获取时播放
                SoundMgr.Instance.PlayVoice("effect_medal_degrade");
                ChangeTitleReduceLose(lastTitleNameNum, lastTotalMedals, lastMedals, nowTitleNameNum, nowTotalMedals, nowMedals);
            }
            // titleBgNum is derived from the new index by UserTitleMgr.CountTitleBg. Once these
            // writes are done, a second run for the same result would find no change.
            UserData.Instance.userTitleInfo.titleBgNum = Singleton<UserTitleMgr>.Instance.CountTitleBg(nowTitleNameNum);
            UserData.Instance.userTitleInfo.titleNameNum = nowTitleNameNum;
            UserData.Instance.userTitleInfo.totalMedals = nowTotalMedals;
            UserData.Instance.userTitleInfo.medals = nowMedals;
        }
        /// <summary>
        /// 勋章展示(其实只有胜方才播放勋章(et数据负方没set))
        /// </summary>
        /// <param name="totalMedals"></param>
        /// <param name="nowTotalMedals"></param>
        /// <param name="lastTotalMedals"></param>
        /// <param name="lastMedals"></param>
        /// <param name="isResult"></param>
        /// <param name="isTitleChange"></param>
        public void HuiZhangShowType(int totalMedals, int nowTotalMedals, int lastTotalMedals, int lastMedals, bool isResult, bool isTitleChange = false)
        {
            // Returns quietly if Init has not cached the nodes yet.
            if (huizhangParent == null || huizhangParent2 == null || huizhang2Num == null)
            {
                return;
            }
            // 大于7用的是另一套
            if (totalMedals <= 7)
            {
                // Up to seven medals use the slot row. isResult picks whether the row length
                // follows the new total or the previous one, and the filled count always comes
                // from lastMedals.
                huizhangParent.gameObject.SetActive(true);
                huizhangParent2.gameObject.SetActive(false);
                if (isResult)
                {
                    HuizhangShowBase(nowTotalMedals, lastMedals, isTitleChange);
                }
                else
                {
                    HuizhangShowBase(lastTotalMedals, lastMedals, false);
                }
            }
            else
            {
                huizhangParent.gameObject.SetActive(false);
                huizhangParent2.gameObject.SetActive(true);
                // The counter reads UserData, which during XunZhangChangeShow still holds the
                // previous medals. The coroutines that follow overwrite this text with the new
                // count. The up or down arrow follows isWin.
                huizhang2Num.text = string.Format("{0}/{1}", UserData.Instance.userTitleInfo.medals, UserData.Instance.userTitleInfo.totalMedals);
                icon_up.SetActive(MonoSingleton<Normal4JiesuanMgr>.Instance.isWin);
                icon_down.SetActive(!MonoSingleton<Normal4JiesuanMgr>.Instance.isWin);
            }
        }

        /// <summary>
        /// Slots at or past totalMedals are hidden. On a title change, a win shows every visible
        /// slot empty and a loss shows every visible slot filled, ready for the effects to fill or
        /// empty them; otherwise the first lastMedals slots are filled. Example: a total of 5 with
        /// lastMedals 3 fills slots 0-2, leaves slots 3-4 empty and hides slots 5-6. Every slot
        /// needs a child named huizhang.
        /// </summary>
        private void HuizhangShowBase(int totalMedals, int lastMedals, bool isTitleChange = false)
        {
            for (int i = 0; i < huizhang.Count; i++)
            {
                if (i >= totalMedals)
                {
                    huizhang[i].gameObject.SetActive(false);
                }
                // 升级或降级
                else if (isTitleChange)
                {
                    if (MonoSingleton<Normal4JiesuanMgr>.Instance.isWin)
                    {
                        huizhang[i].gameObject.SetActive(true);
                        huizhang[i].transform.Find("huizhang").gameObject.SetActive(false);
                        // Only the effect named huizhangvfx is removed here. Loss effects use a
                        // different name and are cleared by HuiZhangClear.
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

        /// <summary>
        /// Draws the same layout as HuizhangShowBase without the title-change case, but first
        /// clears each slot's gain effect. It redraws the row from exact counts.
        /// </summary>
        private void HuizhangBase(int totalMedals, int medals)
        {
            for (int i = 0; i < huizhang.Count; i++)
            {
                if (huizhang[i].transform.Find("huizhangvfx") != null)
                {
                    Destroy(huizhang[i].transform.Find("huizhangvfx").gameObject);
                }
                // 不是本身有的勋章去掉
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
        /// 这种状态没法套用模板了
        /// </summary>
        /// <param name="addPosIndex"></param>
        private void HuiZhangAddAni(int addPosIndex)
        {
            // The prefab loads asynchronously, so the effect appears after this method returns.
            // The win sound plays when the load finishes, even if the prefab is null. The instance
            // is named huizhangvfx so that the clearing methods can find it by name.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_ADD_HUIZHANG_VFX, typeof(UnityEngine.GameObject), (UnityEngine.Object loadPrefab) =>
            {
                SoundMgr.Instance.PlayVoice("medal_win");
                if (loadPrefab == null)
                {
                    return;
                }
                GameObject loadIns = loadPrefab as GameObject;
                if (loadIns != null && huizhang[addPosIndex] != null)
                {
                    GameObject o = Instantiate(loadIns, huizhang[addPosIndex].transform);
                    o.name = "huizhangvfx";
                }
            });
        }

        /// <summary>
        /// Gain effect for counter mode. It attaches under huizhangParent2's huizhang node, and
        /// skips both the sound and the effect when that node or the prefab is missing.
        /// </summary>
        private void HuiZhangAddAniOnce()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_ADD_HUIZHANG_VFX, typeof(UnityEngine.GameObject), (UnityEngine.Object loadPrefab) =>
            {
                if (loadPrefab == null || huizhangParent2 == null || huizhangParent2.Find("huizhang") == null)
                {
                    return;
                }
                SoundMgr.Instance.PlayVoice("medal_win");
                GameObject loadIns = loadPrefab as GameObject;
                if (loadIns != null)
                {
                    GameObject o = Instantiate(loadIns, huizhangParent2.Find("huizhang"));
                    o.name = "huizhangvfx";
                }
            });
        }

        /// <summary>
        /// Loss effect for one slot. The instance is named huizhangvfxDown, and once it is loaded
        /// the slot's filled icon is hidden so the medal disappears along with the effect. The loss
        /// sound plays before the null check.
        /// </summary>
        private void HuiZhangReduceAni(int addPosIndex)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_REDUCE_HUIZHANG_VFX, typeof(UnityEngine.GameObject), (UnityEngine.Object loadPrefab) =>
            {
                SoundMgr.Instance.PlayVoice("medal_lose");
                if (loadPrefab == null || huizhang[addPosIndex].transform == null)
                {
                    return;
                }
                GameObject loadIns = loadPrefab as GameObject;
                GameObject o = Instantiate(loadIns, huizhang[addPosIndex].transform);
                o.name = "huizhangvfxDown";
                if (huizhang[addPosIndex].transform.Find("huizhang") != null)
                {
                    huizhang[addPosIndex].transform.Find("huizhang").gameObject.SetActive(false);
                }
            });
        }

        /// <summary>
        /// Loss effect for counter mode, with the same missing-node checks as HuiZhangAddAniOnce.
        /// </summary>
        private void HuiZhangReduceAniOnce()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_REDUCE_HUIZHANG_VFX, typeof(UnityEngine.GameObject), (UnityEngine.Object loadPrefab) =>
            {
                if (loadPrefab == null || huizhangParent2 == null || huizhangParent2.Find("huizhang") == null)
                {
                    return;
                }
                SoundMgr.Instance.PlayVoice("medal_lose");
                GameObject loadIns = loadPrefab as GameObject;
                GameObject o = Instantiate(loadIns, huizhangParent2.Find("huizhang"));
                o.name = "huizhangvfxDown";
            });
        }
        /// <summary>
        /// Removes the gain and loss effects from every slot and from the counter. huizhangParent2
        /// is used here without a null check.
        /// </summary>
        private void HuiZhangClear()
        {
            // 清除加减勋章
            for (int i = 0; i < huizhang.Count; i++)
            {
                if (huizhang[i].transform.Find("huizhangvfx") != null)
                {
                    Destroy(huizhang[i].transform.Find("huizhangvfx").gameObject);
                }
                if (huizhang[i].transform.Find("huizhangvfxDown") != null)
                {
                    Destroy(huizhang[i].transform.Find("huizhangvfxDown").gameObject);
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
        /// Loads a sprite asynchronously and resizes the image to it. A failed load leaves the
        /// image with a null sprite.
        /// </summary>
        void SetTitleImageLoad(string path, Image image)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(UnityEngine.Sprite), (UnityEngine.Object obj) =>
            {
                image.sprite = obj as Sprite;
                image.SetNativeSize();
            });
        }
        /// <summary>
        /// 前置清除状态
        /// </summary>
        public void TitleStatusClear()
        {
            // Resets the panel before a new result. The root's Animator needs a bool parameter
            // named win. Banners, effects, tinted colours and the protect panel all return to
            // their hidden or default state.
            contentRoot.GetComponent<Animator>().SetBool("win", false);
            userTitleBaohu.gameObject.SetActive(false);
            userTitleLiansheng.gameObject.SetActive(false);
            // 清除按Et数据显示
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
        /// 独立bunner 勋章
        /// </summary>
        public void ReturnLostMedalsProtectTitle()
        {
            // Redraws the row from gameWinData and animates toward the values held in
            // UserTitleMgr.userTitleGetLoseMedals. The gameWinData values go in as
            // ChangeTitleAddWin's last arguments and the UserTitleMgr values as its now arguments.
            // Title indices are again the server title minus 1.
            int nowTitleNameNum = MonoSingleton<Normal4Manager>.Instance.gameWinData.userTitleInfo.title - 1;// 等级
            int nowTotalMedals = MonoSingleton<Normal4Manager>.Instance.gameWinData.userTitleInfo.totalMedals;// 需要勋章数量
            int nowMedals = MonoSingleton<Normal4Manager>.Instance.gameWinData.userTitleInfo.medals;// 当前勋章数
            int lastTitleNameNum = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.title - 1;
            int lastTotalMedals = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.totalMedals;
            int lastMedals = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.medals;

            // Only the slot row is redrawn up front; counter mode gets no redraw here.
            if (nowTotalMedals <= 7)
            {
                HuizhangBase(nowTotalMedals, nowMedals);
            }
            ChangeTitleAddWin(nowTitleNameNum, nowTotalMedals, nowMedals, lastTitleNameNum, lastTotalMedals, lastMedals);
            // The buttons are shown 0.1 s later, whatever effect timers are still running.
            StartCoroutine(WaitForShowJiesuanBtn());
        }

        IEnumerator WaitForShowJiesuanBtn()
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
            // 展示按钮
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_SHOW_BTNS);
        }

        /// <summary>
        /// 升级
        /// </summary>
        /// <param name="lastNameNum"></param>
        /// <param name="lastTotalMedals"></param>
        /// <param name="lastMedals"></param>
        /// <param name="nowNameNum"></param>
        /// <param name="nowTotalMedals"></param>
        /// <param name="nowMedals"></param>
        void ChangeTitleAddWin(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals)
        {
            // On a promotion there are three cases. A full slot row swaps the title at once. A
            // partly full row fills its remaining slots first, and AddLess7 swaps the title
            // afterwards. A counter is animated by AddMore7.
            if (lastNameNum < nowNameNum)
            {
                if (lastTotalMedals <= 7)
                {
                    // 转为下一等级
                    if (lastMedals == lastTotalMedals)
                    {
                        // 7勋章升级
                        if (nowTotalMedals <= 7)
                        {
                            ///右侧背景切换
                            userTitleBg.gameObject.SetActive(false);
                            userTitleUpVfx.gameObject.SetActive(true);

                            // The new title still uses slots. AddLess7Up draws the row empty at
                            // the new length and fills nowMedals slots after 1.5 s.
                            StartCoroutine(AddLess7Up(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                        }
                        else
                        {
                            ///右侧背景切换
                            userTitleBg.gameObject.SetActive(false);
                            userTitleUpVfx.gameObject.SetActive(true);

                            // The new title needs more than seven medals, so HuiZhangShowType
                            // switches to the counter before AddLess7UpChangeLevel animates it.
                            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                            StartCoroutine(AddLess7UpChangeLevel(lastMedals, nowTotalMedals, nowMedals));
                        }

                    }
                    else
                    {
                        // 等级内添加
                        int addNum = lastTotalMedals - lastMedals;
                        // Fills slots from index lastMedals up to lastTotalMedals - 1, one per 0.2
                        // s tick. The tick that makes baseNum equal lastTotalMedals starts
                        // AddLess7. Example: a total of 5 with 3 medals fills slots 3 and 4, after
                        // which baseNum is 5.
                        int baseNum = lastMedals;
                        // Any earlier timer under this event type is removed first, so only one
                        // medal sequence is scheduled at a time.
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(
                            UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                            () =>
                            {
                                HuiZhangAddAni(baseNum);
                                baseNum++;
                                addNum--;
                                if (baseNum == lastTotalMedals)
                                {
                                    StartCoroutine(AddLess7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                                }
                            }, 0.2f, addNum);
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
                    // Without a title change, the row shows the new total with lastMedals slots
                    // filled, then slots lastMedals to nowMedals - 1 fill on ticks. Example: going
                    // from 2 to 4 medals animates slots 2 and 3. If no medals were gained, nothing
                    // is scheduled.
                    HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true);
                    //增加动效
                    if (lastMedals < nowMedals)
                    {
                        int addNum = nowMedals - lastMedals;
                        int baseNum = lastMedals;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(
                            UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                            () =>
                            {
                                HuiZhangAddAni(baseNum);
                                baseNum++;
                                addNum--;
                            }, 0.2f, addNum);
                    }
                }
                else
                {
                    // Counter mode without a title change plays one gain effect, then shows the
                    // new count after 0.3 s.
                    HuiZhangAddAniOnce();
                    StartCoroutine(AddMore7ChangeLevel(nowTotalMedals, nowMedals));
                }
            }
        }

        /// <summary>
        /// Runs after the last slot fills on a promotion. After 0.5 s the title swaps to the
        /// promotion effect. After another 1.5 s the row is redrawn empty for the new total and
        /// refilled to nowMedals. In counter mode it instead shows 0/total, then the new count 0.5
        /// s later.
        /// </summary>
        private IEnumerator AddLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            ///右侧背景切换
            userTitleBg.gameObject.SetActive(false);
            userTitleUpVfx.gameObject.SetActive(true);

            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);

            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
            // 升级勋章隐藏
            HuizhangShowBase(nowTotalMedals, 0);

            if (nowTotalMedals <= 7)// 升级到7等级内还是7等级外
            {
                int addNewNum = nowMedals;
                int baseNewNum = 0;
                // A new count of 0 schedules nothing and leaves every slot empty.
                if (addNewNum - baseNewNum != 0)
                {
                    EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                    EventCenter.Instance.SendTimerHandlerEvent(
                        UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                        () =>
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
                // The count is rich text with the number in a fixed colour. It starts at 0 and
                // jumps to nowMedals after 0.5 s.
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", 0, nowTotalMedals);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
            }
        }

        /// <summary>
        /// Handles a promotion from a full row that stays within seven medals. The row is drawn
        /// empty at the new length right away. Only when nowMedals is non-zero does it wait 1.5 s
        /// and then fill slots 0 to nowMedals - 1.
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
                EventCenter.Instance.SendTimerHandlerEvent(
                    UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                    () =>
                    {
                        HuiZhangAddAni(baseNewNum);
                        baseNewNum++;
                        addNewNum--;
                    }, 0.2f, addNewNum);
            }
        }

        /// <summary>
        /// Handles a promotion from a full row into counter mode. After 0.3 s one gain effect
        /// plays, and the counter goes from 0 to nowMedals 0.5 s later.
        /// </summary>
        private IEnumerator AddLess7UpChangeLevel(int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            // 升级到7等级外
            HuiZhangAddAniOnce();
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", 0, nowTotalMedals);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
        }


        /// <summary>
        /// Handles a promotion that is already in counter mode. After 0.3 s the count drops to 0.
        /// Another 0.5 s later the title swaps and the count shows the new medals.
        /// </summary>
        private IEnumerator AddMore7(int nowTotalMedals, int nowMedals)// 延时显示上升动作
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", 0, nowTotalMedals);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            ///右侧背景切换
            userTitleBg.gameObject.SetActive(false);
            userTitleUpVfx.gameObject.SetActive(true);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);

        }
        /// <summary>
        /// 7内升级到7外
        /// </summary>
        /// <param name="nowTotalMedals"></param>
        /// <param name="nowMedals"></param>
        /// <returns></returns>
        private IEnumerator AddMore7ChangeLevel(int nowTotalMedals, int nowMedals)
        {
            // Only updates the count after 0.3 s; the caller already started the gain effect.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
        }
        /// <summary>
        /// 降级
        /// </summary>
        /// <param name="lastNameNum"></param>
        /// <param name="lastTotalMedals"></param>
        /// <param name="lastMedals"></param>
        /// <param name="nowNameNum"></param>
        /// <param name="nowTotalMedals"></param>
        /// <param name="nowMedals"></param>
        void ChangeTitleReduceLose(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals)
        {
            // Demotion mirrors promotion. An empty row swaps the title at once and trims the new
            // row from the top. A partly filled row empties first, and ReduceLess7 swaps the title
            // afterwards. A counter is handled by ReduceMore7.
            if (lastNameNum > nowNameNum)
            {
                if (lastTotalMedals <= 7)
                {
                    // 勋章转为上一等级
                    if (lastMedals == 0)
                    {
                        ///右侧背景切换
                        userTitleBg.gameObject.SetActive(false);
                        userTitleDownVfx.gameObject.SetActive(true);
                        // 勋章清空
                        HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                        // Every slot of the new row starts filled, so nowTotalMedals - nowMedals
                        // slots lose their medal, from the highest index down. Example: a new
                        // total of 5 with 3 medals empties slots 4 and 3.
                        int reduceNewNum = nowTotalMedals - nowMedals;
                        int baseNewNum = nowTotalMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(
                            UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                            () =>
                            {
                                HuiZhangReduceAni(baseNewNum);
                                baseNewNum--;
                                reduceNewNum--;
                            }, 0.2f, reduceNewNum);

                    }
                    else
                    {
                        // Empties slots lastMedals - 1 down to 0. The tick that brings reduceNum
                        // to 0 starts ReduceLess7. Example: 2 medals empties slots 1 and 0.
                        int reduceNum = lastMedals;
                        int baseNum = lastMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(
                            UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                            () =>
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
                }
                else
                {
                    ///右侧背景切换
                    userTitleBg.gameObject.SetActive(false);
                    userTitleDownVfx.gameObject.SetActive(true);
                    StartCoroutine(ReduceMore7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                }
            }
            else
            {
                //增加动效
                if (UserData.Instance.userTitleInfo.totalMedals <= 7)
                {
                    // UserData still holds the previous values here, so the check above tests the
                    // old total. Lost medals are emptied from index lastMedals - 1 down. Example:
                    // going from 4 to 2 medals empties slots 3 and 2.
                    HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true);
                    if (lastMedals > nowMedals)
                    {
                        int reduceNum = lastMedals - nowMedals;
                        int baseNum = lastMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(
                            UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                            () =>
                            {
                                HuiZhangReduceAni(baseNum);
                                baseNum--;
                                reduceNum--;
                            }, 0.2f, reduceNum);
                    }
                }
                else
                {
                    // Counter mode without a title change plays one loss effect, then shows the
                    // new count after 0.5 s.
                    HuiZhangReduceAniOnce();
                    StartCoroutine(ReduceChangeLevelMore7(nowTotalMedals, nowMedals));
                }
            }
        }

        /// <summary>
        /// Runs after a partly filled row has emptied. It waits 1 s and swaps to the demotion
        /// effect. It then redraws the row full at the new length and trims it down to nowMedals,
        /// as in the empty-row case.
        /// </summary>
        IEnumerator ReduceLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            ///右侧背景切换
            userTitleBg.gameObject.SetActive(false);
            userTitleDownVfx.gameObject.SetActive(true);
            // 勋章清空
            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
            int reduceNewNum = nowTotalMedals - nowMedals;
            int baseNewNum = nowTotalMedals - 1;
            EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
            EventCenter.Instance.SendTimerHandlerEvent(
                UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                () =>
                {
                    HuiZhangReduceAni(baseNewNum);
                    baseNewNum--;
                    reduceNewNum--;
                }, 0.2f, reduceNewNum);
        }

        /// <summary>
        /// Handles a demotion from counter mode after 1 s. If the new title uses a slot row, it
        /// draws the row full and trims it to nowMedals. If it stays in counter mode, it plays one
        /// loss effect and shows total/total, then nowMedals/total 0.3 s later.
        /// </summary>
        IEnumerator ReduceMore7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            // 降级到7等级内
            if (nowTotalMedals <= 7)
            {
                // 勋章清空
                HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                int reduceNewNum = nowTotalMedals - nowMedals;
                int baseNewNum = nowTotalMedals - 1;
                EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                EventCenter.Instance.SendTimerHandlerEvent(
                    UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                    () =>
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
        /// Only updates the count; the caller already started the loss effect.
        /// </summary>
        IEnumerator ReduceChangeLevelMore7(int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
        }



        #region 保护连胜

        /// <summary>
        /// 获取历史保护连胜数据
        /// </summary>
        ///最近版本，保连胜只影响最终的勋章数，连胜本身不受影响，连胜奖励也不受影响
        public void SetProtectLianSheng()
        {
            // Fills the keep-streak offer with the reward threshold, the streak that would be kept
            // and the diamond cost. It uses the same test as ProtectLianShengOptionJudgeShow, so
            // nothing changes when there is no offer. It does not activate userTitleProtectTrans
            // itself.
            if (MonoSingleton<Normal4Manager>.Instance.gameWinData.keepWinStreakInfo != null && MonoSingleton<Normal4Manager>.Instance.gameWinData.winStreakBeforeLose > 0 && MonoSingleton<Normal4Manager>.Instance.gameWinData.keepWinStreakInfo.cost != null)
            {
                userTitleProtectTip.SetActive(true);
                userTitleProtectDes.SetActive(false);
                userTitleProtectTipTitle.text = string.Format("{0}连胜以上可得额外勋章", MonoSingleton<Normal4Manager>.Instance.gameWinData.keepWinStreakInfo.winStreakForMoreReward);
                userTitleProtectTipBtnTitle.text = string.Format("保持{0}连胜", MonoSingleton<Normal4Manager>.Instance.gameWinData.winStreakBeforeLose);
                userTitleProtectCost.text = string.Format("x{0}", MonoSingleton<Normal4Manager>.Instance.gameWinData.keepWinStreakInfo.cost.count);
            }
        }
        #endregion


        public void SetMyTitleInfo()
        {
        }

        // 加载桌号下昵称显示
        public void JiesuanInitTitle()
        {
            // Setup before the animation. When the stored title index is above the new one, the
            // demotion effect replaces the title at once.
            if (UserData.Instance.userTitleInfo != null && MonoSingleton<Normal4Manager>.Instance.gameWinData.userTitleInfo != null)
            {
                if (UserData.Instance.userTitleInfo.titleNameNum > MonoSingleton<Normal4Manager>.Instance.gameWinData.userTitleInfo.title - 1)
                {
                    userTitleBg.gameObject.SetActive(false);
                    userTitleDownVfx.gameObject.SetActive(true);
                }
                // On a win, the chuntian line shows only when there are bonus streak medals and
                // chuntian is above 1, and the streak count line shows only when there are bonus
                // medals. Without bonus medals, the chuntian line keeps its previous state.
                if (MonoSingleton<Normal4JiesuanMgr>.Instance.isWin)// 冠军位置
                {
                    if (MonoSingleton<Normal4Manager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals)// 显示连胜,连胜奖励勋章
                    {
                        if (MonoSingleton<Normal4Manager>.Instance.gameWinData.stat.chuntian > 1)
                        {
                            userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/chuntian").gameObject.SetActive(true);
                        }
                        else
                        {
                            userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/chuntian").gameObject.SetActive(false);
                        }
                    }
                    if (MonoSingleton<Normal4Manager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals)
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
        /// 关闭高级勋章显示
        /// </summary>
        protected void CloseRewardWindow()
        {
            // With the pending reward cleared, later runs of AfterXunZhangShow take the
            // protectLevelVideoShow path.
            Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo = null;
            UI.UIRewardPopupsMgr.Instance.CloseWindow2();
        }
    }
}
