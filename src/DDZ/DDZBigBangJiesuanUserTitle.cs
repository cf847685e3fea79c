/*
 * Runs the title and medal part of a result screen. After a game it compares the title and medal
 * counts in UserData with those in DDZBigBangManager's gameWinData, then writes the new values
 * into UserData. It plays an upgrade or downgrade sound, animates either per-slot children or a
 * numeric counter, and then raises UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS. Init must run first,
 * because it looks up every child by path and fills the huizhang list that the other methods
 * index. Slot animations step through EventCenter timer events every 0.2 s. VFX prefabs load
 * asynchronously under fixed child names, which the clearing methods later search for.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ.Framework;
using DDZ.Table;
using DDZ.UI;
using QFramework;
using UnityEngine;
using UnityEngine.UI;
using YooAsset;

namespace DDZ
{
    /// <summary>
    /// 大连接结算 勋章展示
    /// </summary>
    public class DDZBigBangJiesuanUserTitle : MonoBehaviour,JiesuanUserFourTitle
    {
        /// <summary>
        /// Asset path of the VFX prefab placed under a slot, or under the numeric counter, when a
        /// medal is gained. The next path is the one used when a medal is lost.
        /// </summary>
        readonly string LOAD_ADD_HUIZHANG_VFX = "EffPref/jiesuanEff/J_Xunzhang_Up.prefab";
        readonly string LOAD_REDUCE_HUIZHANG_VFX = "EffPref/jiesuanEff/J_XunZhang_Down.prefab";
        
        Image userTitleBg;
        Image userTitleName;
        GameObject userTitleUpVfx;
        Image userTitleUpBg;
        Image userTitleUpName;
        Image newUserTitleUpBg;
        Image newUserTitleUpName;
        Image newUserTitleMask;
        
        GameObject userTitleDownVfx;
        Image userTitleDownBg;
        Image userTitleDownName;
        Image newUserTitleDownBg;
        Image newUserTitleDownName;
        
        GameObject userTitleBaohu;
        GameObject userTitleLiansheng;
        Text userTitleLianshengNum;

        Transform userTitleProtectTrans;
        GameObject userTitleProtectTip;
        Text userTitleProtectTipTitle;
        Button userTitleProtectTipBtn;
        Text userTitleProtectTipBtnTitle;
        GameObject userTitleProtectDes;
        Text userTitleProtectTimes;
        GameObject userTitleProtectDesInfo;
        Text userTitleProtectCost;
        Button userTitleProtectDesBtn;

        /// <summary>
        /// Parent of the per-slot children, used while the total is 7 or fewer. huizhangParent2
        /// holds the numeric "medals/total" display used at 8 or more.
        /// </summary>
        Transform huizhangParent;
        Transform huizhangParent2;
        Text huizhang2Num;
        GameObject icon_up;
        GameObject icon_down;
        
        /// <summary>
        /// Children of huizhangParent in hierarchy order, filled by Init. Slot i is huizhang[i], so
        /// the medal indices passed to the animation methods address this list directly. Each child
        /// is expected to have a "huizhang" child that is shown when the slot is filled and hidden
        /// when it is empty.
        /// </summary>
        List<GameObject> huizhang;
        
        Transform contentRoot;

        /// <summary>
        /// Set by XunZhangShow before XunZhangChangeShow overwrites UserData, and read later by
        /// AfterXunZhangShow to pick how long to wait.
        /// </summary>
        bool titleChanged;

        /// <summary>
        /// Resolves every cached reference by fixed hierarchy path. If a path is missing, Find
        /// returns null and the chained GetComponent or gameObject access throws, so the prefab
        /// must contain all of these names. Every other method relies on the fields set here.
        /// </summary>
        public void Init()
        {
            contentRoot = transform;
            Transform user = transform.Find("combineShow/User");
            userTitleBg = user.transform.Find("title").GetComponent<Image>();
            userTitleName = user.transform.Find("title/name").GetComponent<Image>();
            userTitleUpVfx = user.transform.Find("titleUpVfx").gameObject;
            userTitleUpBg = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01").GetComponent<Image>();
            userTitleUpName = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
            newUserTitleUpBg = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02").GetComponent<Image>();
            newUserTitleUpName = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();
            newUserTitleMask = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_Mask").GetComponent<Image>();

            userTitleDownVfx = user.transform.Find("titleDownVfx").gameObject;
            userTitleDownBg = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01").GetComponent<Image>();
            userTitleDownName = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
            newUserTitleDownBg = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02").GetComponent<Image>();
            newUserTitleDownName = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();

            userTitleBaohu = user.transform.Find("title_baohu").gameObject;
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
            // The cost text is found under the tip panel (protect_bg), not under protect_success,
            // so it is shown next to the pay button.
            userTitleProtectCost = userTitleProtectTip.transform.Find("diamond/cost").GetComponent<Text>();
            userTitleProtectDesBtn = userTitleProtectDes.transform.Find("des_btn").GetComponent<Button>();
            
            huizhangParent = user.transform.Find("number");
            huizhangParent2 = user.transform.Find("number2");
            huizhang2Num = huizhangParent2.Find("huizhangnum").GetComponent<Text>();
            icon_up = huizhangParent2.Find("icon/up").gameObject;
            icon_down = huizhangParent2.Find("icon/down").gameObject;
            huizhang = new List<GameObject>();

            // The slot count is whatever huizhangParent has as children. With 7 children, for
            // example, the list is huizhang[0] to huizhang[6], and any index past that would throw
            // in the animation methods.
            for (int i = 0; i < huizhangParent.childCount; i++)
            {
                huizhang.Add(huizhangParent.GetChild(i).gameObject);
            }
            GameCommon.RegisterButtonClickEvent(userTitleProtectDesBtn, OnClickBtnDesInfo, true);
            GameCommon.RegisterButtonClickEvent(userTitleProtectTipBtn, OnClickBtnProtect, true);
        }

        void OnClickBtnDesInfo(Button btn)
        {
            // Each click flips the description panel between shown and hidden.
            userTitleProtectDesInfo.gameObject.SetActive(!userTitleProtectDesInfo.gameObject.activeSelf);
        }
        
        public void KeepWinStreakShow()
        {
        }

        /// <summary>
        /// keepWinPay is set to true first and is put back to false only when the diamonds cover
        /// the cost, so it stays true on the shortfall path, where a purchase may follow. Example:
        /// with diamond 50 and cost.count 80, the "not enough" tip is shown. If a product is
        /// configured, a two-button dialog follows, and its confirm callback passes the product's
        /// buy_type, id, price and name, plus "1", to StoreMgr.BuyProduct.
        /// </summary>
        void OnClickBtnProtect(Button btn)
        {
            DDZBigBangJiesuanMgr.Instance.keepWinPay = true;
            if (UserData.Instance.diamond >= MonoSingleton<DDZBigBangManager>.Instance.gameWinData.keepWinStreakInfo.cost.count)
            {
                DDZBigBangJiesuanMgr.Instance.keepWinPay = false;
                //发送保持连胜消息
                Singleton<UserTitleMgr>.Instance.SendKeepWinStreak();
            }
            else
            {
                GameCommon.ShowTips("您的钻石不足");
                if (MonoSingleton<DDZBigBangManager>.Instance.gameWinData.keepWinStreakInfo.product != null)
                {
                    var product = MonoSingleton<DDZBigBangManager>.Instance.gameWinData.keepWinStreakInfo.product;
                    // The prompt text is built from the product's price and name and from the
                    // diamond cost that will be spent after recharge.
                    var msg = "钻石不足，是否使用【¥" + product.price + "】购买【" + product.name + "】？充值成功后将为您自动使用【" + MonoSingleton<DDZBigBangManager>.Instance.gameWinData.keepWinStreakInfo.cost.count + "钻石】";

                    MonoSingleton<UINoticeTip>.Instance.ShowTwoButtonTip("提 示",
                    msg, "取消", "确定",
                    () =>
                    {
                    },
                    () =>
                    {
                        MonoSingleton<StoreMgr>.Instance.BuyProduct(product.buy_type,
                            product.id,
                            product.price,
                            product.name,
                            "1");
                    }, () =>
                    {

                    });
                }
                else
                {
                    // With no product attached to keepWinStreakInfo, the player only gets a
                    // one-button prompt and no store path.
                    MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提 示",
                                "钻石不足, 请充值", "确定", null);
                }
                
            }
        }
        
        void LianShengBannerJudgeShow()
        {
        }
        
        void AutoProtectBannerJudgeShow()
        {
        }
        
        // 星星挡勋章
        void ProtectLianShengOptionJudgeShow()
        {
            //检查条件
            if (MonoSingleton<DDZBigBangManager>.Instance.gameWinData.keepWinStreakInfo != null &&
                MonoSingleton<DDZBigBangManager>.Instance.gameWinData.winStreakBeforeLose > 0 && 
                    MonoSingleton<DDZBigBangManager>.Instance.gameWinData.keepWinStreakInfo.cost != null)
            {
            }
        }
        
        /// <summary>
        /// 勋章动画开始前判定是否显示保护连胜按钮
        /// </summary>
        public void BeforeXunZhangShow()
        {
            // On a win, the streak banner check runs only when isKeepWin is false. On a loss, the
            // auto-protect check runs before the keep-streak option check.
            if (DDZBigBangJiesuanMgr.Instance.isWin)
            {
                if (!DDZBigBangJiesuanMgr.Instance.isKeepWin)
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
        /// 勋章变化
        /// </summary>
        public IEnumerator XunZhangeChange()
        {
            //首次达成奖励不显示连胜
            if ((!MonoSingleton<DDZBigBangManager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals && MonoSingleton<DDZBigBangManager>.Instance.gameWinData.stat.chuntian >= 1) || !DDZBigBangJiesuanMgr.Instance.isWin)
            {
            }
            else
            {
                // Reached only on a win, and not when winStreakExtraMedals is false while chuntian
                // is at least 1. The medal change waits for the streak banner's Animation clip
                // less 0.15 s, so a 2.0 s clip gives a 1.85 s wait. userTitleLiansheng must carry
                // an Animation component that has a clip.
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(userTitleLiansheng.GetComponent<Animation>().clip.length - 0.15f);
            }

            XunZhangShow();
        }

        /// <summary>
        /// 勋章变化通用
        /// </summary>
        void XunZhangShow()
        {
            // The server's title is one-based and the local titleNameNum is zero-based, hence the "- 1".
            titleChanged = UserData.Instance.userTitleInfo.titleNameNum != MonoSingleton<DDZBigBangManager>.Instance.gameWinData.userTitleInfo.title-1;
            // Must come after titleChanged is computed, because this call writes the new title and
            // medal values into UserData. Once that is done, the comparison above could no longer
            // see a change. AfterXunZhangShow then runs as a coroutine while the animations
            // started here play.
            XunZhangChangeShow();
            StartCoroutine(AfterXunZhangShow());
        }

        /// <summary>
        /// The wait is 3.5 s when the title changed and 1.5 s when it did not. Only a call with
        /// toEnd set to true keeps the 0.5 s default.
        /// </summary>
        IEnumerator AfterXunZhangShow(bool toEnd = false)
        {
            float waitTime = 0.5f;
            //不到调到最后用户段位  跳过勋章动画
            if (!toEnd)
            {
                // The title change is recorded before UserData is updated. A title change gets
                // 3.5 seconds for the promotion or demotion animation; otherwise 1.5 seconds is
                // enough for the medal slots alone.
                waitTime = titleChanged ? 3.5f : 1.5f;
            }
            //开启首次达成奖励 跳过勋章动画
            if (Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo != null)
            {
                // With first-reach reward info present, the buttons event is sent after the wait
                // plus a further 0.1 s.
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(waitTime);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
                EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS);
            }
            else  //save权限不走通用
            { 
                //保底权限  走通用
                if(!Singleton<UserTitleMgr>.Instance.protectLevelVideoShow)
                {
                    // When protectLevelVideoShow is true, neither branch sends the buttons event,
                    // so showing the buttons is left to other code.
                    yield return WaitForTimeMgr.Instance.GetWaitForSeconds(waitTime);
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS);
                }
            }
        }
        
        /// <summary>
        /// 监听事件播放勋章动画
        /// </summary>
        void XunZhangChangeShow()
        {
            // Takes the old values from UserData before they are overwritten below. gameWinData's
            // title is one-based, so the new name index subtracts 1; a title of 4 becomes index 3.
            int lastNameNum = UserData.Instance.userTitleInfo.titleNameNum;
            int lastTotalMedals = UserData.Instance.userTitleInfo.totalMedals;
            int lastMedals = UserData.Instance.userTitleInfo.medals;

            int nowNameNum = MonoSingleton<DDZBigBangManager>.Instance.gameWinData.userTitleInfo.title - 1;
            int nowTotalMedals = MonoSingleton<DDZBigBangManager>.Instance.gameWinData.userTitleInfo.totalMedals;
            int nowMedals = MonoSingleton<DDZBigBangManager>.Instance.gameWinData.userTitleInfo.medals;

            // UserData receives the new values before the animation methods run. Those methods
            // take the old values as arguments, but HuiZhangShowType's numeric text and
            // ChangeTitleReduceLose's same-title branch read UserData, so they see the new counts.
            UserData.Instance.userTitleInfo.medals = MonoSingleton<DDZBigBangManager>.Instance.gameWinData.userTitleInfo.medals;
            UserData.Instance.userTitleInfo.totalMedals = MonoSingleton<DDZBigBangManager>.Instance.gameWinData.userTitleInfo.totalMedals;
            UserData.Instance.userTitleInfo.titleBgNum = Singleton<UserTitleMgr>.Instance.CountTitleBg(MonoSingleton<DDZBigBangManager>.Instance.gameWinData.userTitleInfo.title-1);               
            UserData.Instance.userTitleInfo.titleNameNum = MonoSingleton<DDZBigBangManager>.Instance.gameWinData.userTitleInfo.title-1;


            // The branch follows isWin alone, so a win always takes the add path and a loss the
            // reduce path, even when the medal count did not change.
            if (DDZBigBangJiesuanMgr.Instance.isWin)
            {
                SoundMgr.Instance.PlayVoice("effect_medal_upgrade");
                ChangeTitleAddWin(lastNameNum,
                    lastTotalMedals, lastMedals, nowNameNum, nowTotalMedals, nowMedals);
            }
            else
            {
                SoundMgr.Instance.PlayVoice("effect_medal_degrade");
                ChangeTitleReduceLose(lastNameNum,
                    lastTotalMedals, lastMedals, nowNameNum, nowTotalMedals, nowMedals);
            }
            
            
            // Writes the same new values again after the animation calls return. The timers and
            // coroutines those calls started run later and use their captured arguments.
            UserData.Instance.userTitleInfo.titleBgNum = Singleton<UserTitleMgr>.Instance.CountTitleBg(nowNameNum);
            UserData.Instance.userTitleInfo.titleNameNum = nowNameNum;            
            UserData.Instance.userTitleInfo.totalMedals = nowTotalMedals;
            UserData.Instance.userTitleInfo.medals = nowMedals;
        }
        
        /// <summary>
        /// 显示类型
        /// 1 常规 显示全部放在huizhangParent
        /// 2 特殊 显示等级动画放在huizhangParent2  显示数字
        /// </summary>
        /// <param name="totalMedals">勋章总部290  </param>
        public void HuiZhangShowType(int totalMedals, int nowTotalMedals, int lastTotalMedals, int lastMedals, bool isResult, bool isTitleChange = false)
        {
            // Returns early when Init has not set these references.
            if (huizhangParent == null || huizhangParent2 == null || huizhang2Num == null)
            {
                return;
            }
            // A total of 7 or fewer uses per-slot display. If isResult is true, the new total is
            // laid out with lastMedals slots filled and isTitleChange is passed on; otherwise the
            // old total is laid out.
            if (totalMedals <= 7)
            {
                huizhangParent2.gameObject.SetActive(false);
                huizhangParent.gameObject.SetActive(true);
                if(isResult)
                {
                    HuizhangShowBase(nowTotalMedals, lastMedals, isTitleChange);
                }
                else
                {
                    HuizhangShowBase(lastTotalMedals, lastMedals);
                }              
            }
            // 数字形式超7勋章显示
            else if(totalMedals >= 8)
            {
                huizhangParent.gameObject.SetActive(false);     
                huizhangParent2.gameObject.SetActive(true);
                // The text comes from UserData, not from the arguments, so it shows whatever
                // UserData holds at that moment (the new counts once XunZhangChangeShow has
                // written them). Example: medals 3 and totalMedals 10 give "3/10". The up or down
                // icon follows isWin.
                huizhang2Num.text = string.Format("{0}/{1}", UserData.Instance.userTitleInfo.medals, UserData.Instance.userTitleInfo.totalMedals);
                icon_up.SetActive(DDZBigBangJiesuanMgr.Instance.isWin);
                icon_down.SetActive(!DDZBigBangJiesuanMgr.Instance.isWin);
            }
        }

        /// <summary>
        /// 超出7的显示方式
        /// 目前段位变化和勋章一致 造成bug 暂时只能屏蔽本次达到的段位
        /// </summary>
        /// <param name="totalMedals"></param>
        /// <param name="medals"></param>
        private void HuizhangShowBase(int totalMedals, int lastMedals, bool isTitleChange = false)
        {
            // Slots at index totalMedals or above are hidden. With isTitleChange set, every
            // visible slot is shown, any "huizhangvfx" child is destroyed, and the "huizhang"
            // child is hidden on a win or shown on a loss; lastMedals is ignored in that case.
            // Otherwise the slots below lastMedals are filled. Example: totalMedals 5 and
            // lastMedals 2 fill slots 0 and 1, leave 2 to 4 empty, and hide 5 and above.
            for (int i = 0; i < huizhang.Count; i++)
            {
                // 不显示区域(超出当前最大勋章位置)
                if (i >= totalMedals)
                {
                    huizhang[i].gameObject.SetActive(false);
                    continue;
                }

                if (isTitleChange)
                {
                    if (DDZBigBangJiesuanMgr.Instance.isWin)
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
                
                    continue;
                }
                else
                {
                    // 显示区域
                    huizhang[i].gameObject.SetActive(true);
                    if (i >= lastMedals)
                    {
                        huizhang[i].transform.Find("huizhang").gameObject.SetActive(false);
                    }
                    else
                    {
                        huizhang[i].transform.Find("huizhang").gameObject.SetActive(true);
                    }
                }
            }
        }
        
        /// <summary>
        /// Uses the same fill rule as HuizhangShowBase without a title-change case. Before that, it
        /// destroys any "huizhangvfx" child under every slot, hidden slots included, so the layout
        /// starts without leftover gain effects. ReturnLostMedalsProtectTitle uses it to redraw the
        /// pre-return state.
        /// </summary>
        private void HuizhangBase(int totalMedals, int medals)
        {
            for (int i = 0; i < huizhang.Count; i++)
            {
                if (huizhang[i].transform.Find("huizhangvfx") != null)
                {
                    UnityEngine.Object.Destroy(huizhang[i].transform.Find("huizhangvfx").gameObject);
                }
                
                // 不显示区域(超出当前最大勋章位置)
                if (i >= totalMedals)
                {
                    huizhang[i].gameObject.SetActive(false);
                    continue;
                }

                // 显示区域
                huizhang[i].gameObject.SetActive(true);
                if (i >= medals)
                {
                    huizhang[i].transform.Find("huizhang").gameObject.SetActive(false);
                }
                else
                {
                    huizhang[i].transform.Find("huizhang").gameObject.SetActive(true);
                }
            }
        }
        
        /// <summary>
        /// The "medal_win" sound plays as soon as the callback runs, even if the load returned
        /// null. The instance is named "huizhangvfx", which is the name HuiZhangClear, HuizhangBase
        /// and HuizhangShowBase search for. addPosIndex must be below huizhang.Count.
        /// </summary>
        void HuiZhangAddAni(int addPosIndex)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_ADD_HUIZHANG_VFX, typeof(GameObject),
                (loadPrefab) =>
                {
                    SoundMgr.Instance.PlayVoice("medal_win");
                    if (loadPrefab == null)
                        return;

                    GameObject goPrefab = (loadPrefab as GameObject);
                    if (goPrefab != null && huizhang[addPosIndex] != null)
                    {
                        var item = UnityEngine.Object.Instantiate(goPrefab, huizhang[addPosIndex].transform);
                        item.gameObject.name = "huizhangvfx";
                    }
                }, false, false);
        }

        /// <summary>
        /// Variant for numeric mode: the effect is parented under huizhangParent2's "huizhang"
        /// child, and the sound plays only after every null check has passed.
        /// </summary>
        void HuiZhangAddAniOnce()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_ADD_HUIZHANG_VFX, typeof(GameObject),
                (loadPrefab) =>
                {
                    if (loadPrefab == null || huizhangParent2 == null || huizhangParent2.Find("huizhang") == null)
                        return;
                    SoundMgr.Instance.PlayVoice("medal_win");
                    GameObject goPrefab = (loadPrefab as GameObject);
                    if (goPrefab != null)
                    {
                        var item = UnityEngine.Object.Instantiate(goPrefab, huizhangParent2.Find("huizhang")).gameObject;
                        item.name = "huizhangvfx";
                    }
                }, false, false);
        }

        /// <summary>
        /// Names the effect "huizhangvfxDown" so that only HuiZhangClear removes it. After spawning
        /// it, the slot's "huizhang" child is hidden, so the slot ends up empty behind the loss
        /// effect.
        /// </summary>
        void HuiZhangReduceAni(int addPosIndex)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_REDUCE_HUIZHANG_VFX, typeof(GameObject),
                (loadPrefab) =>
                {
                    SoundMgr.Instance.PlayVoice("medal_lose");
                    if (loadPrefab == null  || huizhang[addPosIndex].transform == null)
                        return;
                    var item = UnityEngine.Object.Instantiate((loadPrefab as GameObject), huizhang[addPosIndex].transform).gameObject;
                    item.name = "huizhangvfxDown";

                    if (huizhang[addPosIndex].transform.Find("huizhang") != null)
                    {
                        huizhang[addPosIndex].transform.Find("huizhang").gameObject.SetActive(false);
                    }
                }, false, false);
        }

        /// <summary>
        /// Loss effect for numeric mode. It plays the "medal_lose" sound only once the target
        /// exists.
        /// </summary>
        void HuiZhangReduceAniOnce()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_REDUCE_HUIZHANG_VFX, typeof(GameObject),
                (loadPrefab) =>
                {
                    if (loadPrefab == null || huizhangParent2 == null || huizhangParent2.Find("huizhang") == null)
                        return;
                    SoundMgr.Instance.PlayVoice("medal_lose");
                    var item = UnityEngine.Object.Instantiate((loadPrefab as GameObject), huizhangParent2.Find("huizhang")).gameObject;
                    item.name = "huizhangvfxDown";
                }, false, false);
        }

        /// <summary>
        /// Removes both effect names from every slot and from huizhangParent2/huizhang, so a new
        /// result starts without leftover VFX.
        /// </summary>
        void HuiZhangClear() 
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
        /// Loads the sprite asynchronously, then assigns it and resizes the Image to the sprite's
        /// native size inside the callback.
        /// </summary>
        void SetTitleImageLoad(string path, Image image)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite),
                (obj) =>
                {
                    image.sprite = (obj as Sprite);
                    image.SetNativeSize();
                },true,false);
            
        }

        /// <summary>
        /// Puts the widget back into its pre-result state: the Animator "win" flag is false, the
        /// streak, protect and title panels are hidden, VFX are removed and the title tints are
        /// reset to white. contentRoot must carry an Animator.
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
            userTitleBg.gameObject.SetActive(false);
            
            userTitleProtectTrans.gameObject.SetActive(false);
            userTitleProtectDes.SetActive(false);
            userTitleProtectTip.SetActive(false);
        }

        /// <summary>
        /// Here the "last" values are gameWinData's post-loss state, and the "now" values are
        /// userTitleGetLoseMedals, the state after the lost medals are returned. The slots are
        /// first redrawn from the post-loss counts when there are 7 or fewer. ChangeTitleAddWin
        /// then replays the returned medals as a gain.
        /// </summary>
        public void ReturnLostMedalsProtectTitle()
        {
            int lastNameNum = MonoSingleton<DDZBigBangManager>.Instance.gameWinData.userTitleInfo.title - 1;
            int lastTotalMedals = MonoSingleton<DDZBigBangManager>.Instance.gameWinData.userTitleInfo.totalMedals;
            int lastMedals = MonoSingleton<DDZBigBangManager>.Instance.gameWinData.userTitleInfo.medals;

            int nowNameNum = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.title - 1;
            int nowTotalMedals = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.totalMedals;
            int nowMedals = Singleton<UserTitleMgr>.Instance.userTitleGetLoseMedals.medals;

            // 勋章部分
            if (lastTotalMedals <= 7)
            {
                HuizhangBase(lastTotalMedals, lastMedals);
            }

            // 信息部分
            ChangeTitleAddWin(lastNameNum, lastTotalMedals, lastMedals, 
                nowNameNum, nowTotalMedals, nowMedals);
            // The buttons event is scheduled at the same time, not after the animation, so the two
            // play in parallel.
            StartCoroutine(WaitForShowJiesuanBtn());
        }

        /// <summary>
        /// 延时三秒显示倒计时  表现倒计时和返还勋章部分同步进行
        /// </summary>
        /// <returns></returns>
        IEnumerator WaitForShowJiesuanBtn()
        {
            // Sends the buttons event 0.1 s after the coroutine starts, while the returned-medal
            // animation is still running.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
            EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_BIGBANG_JIESUAN_SHOW_BTNS);
        }

        /// <summary>
        /// A title gain with 7 or fewer old slots fills the old title's empty slots first; when
        /// that title was already full, it moves straight to the new layout. A title gain from 8 or
        /// more uses the counter. Without a title gain, it animates only the newly gained slots, or
        /// updates the counter.
        /// </summary>
        void ChangeTitleAddWin(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals)
        {
            if (lastNameNum < nowNameNum)
            {
                // 本局最多超过1级 且当前总勋章未超过阈值
                if (lastTotalMedals <= 7)
                {
                    if (lastMedals != lastTotalMedals)
                    {
                        // Example: lastTotalMedals 5 and lastMedals 3 give addNum 2. The ticks
                        // animate slots 3 and 4, and after the second tick baseNum equals 5, so
                        // AddLess7 starts.
                        var addNum = lastTotalMedals - lastMedals;
                        var baseNum = lastMedals;
                        // The timer registered under this event type is removed before a new one
                        // is added, so only one slot sequence is kept under that event type at a
                        // time. The delegate captures baseNum and addNum, and each tick sees the
                        // values left by the previous tick.
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                            delegate ()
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
                    else
                    {
                        // 包含了本局段位未升级 一定从小于七变到大于等于7
                        if (nowTotalMedals <= 7)
                        {
                            // The old title's slots were already full, so nothing is left to fill
                            // and the new title's layout follows straight away.
                            userTitleBg.gameObject.SetActive(false);
                            StartCoroutine(AddLess7Up(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                        }
                        else
                        {
                            userTitleBg.gameObject.SetActive(false);
                            // The new total is 8 or more, so HuiZhangShowType switches to the
                            // numeric display before the counter animation runs.
                            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                            StartCoroutine(AddLess7UpChangeLevel(lastMedals, nowTotalMedals, nowMedals));
                        }

                    }
                }
                else if(lastTotalMedals >= 8)
                {
                    // 数字勋章超7也要播放勋章变化动画
                    HuiZhangAddAniOnce();
                    // A single counter effect stands in for the per-slot fill when the old total
                    // was 8 or more.
                    StartCoroutine(AddMore7(nowTotalMedals, nowMedals));
                }
            }
            else
            {
                // 当前总勋章
                if (lastTotalMedals <= 7)
                {
                    // The slots are laid out with lastMedals filled, and then only the gained
                    // slots are animated. Example: lastMedals 2 and nowMedals 4 animate slots 2
                    // and 3. When nowMedals does not exceed lastMedals, only the layout is drawn.
                    HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true);
                    if (lastMedals < nowMedals)
                    {
                        var addNum = (nowMedals - lastMedals);
                        var baseNum = (lastMedals);
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                            delegate ()
                            {
                                HuiZhangAddAni(baseNum);

                                baseNum++;
                                addNum--;
                            }, 0.2f, addNum);
                    }
                }
                else if(lastTotalMedals >= 8)
                {
                    HuiZhangAddAniOnce();
                    StartCoroutine(AddMore7ChangeLevel(nowTotalMedals, nowMedals));
                }
            }

        }

        /// <summary>
        /// Runs after the old title's slots are filled. It waits 0.5 s, hides the title background,
        /// and then waits 1.5 s more before drawing the new title's slots.
        /// </summary>
        IEnumerator AddLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            userTitleBg.gameObject.SetActive(false);

            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);

            // 晋升动画
            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
            // Redraws the new layout with every visible slot empty, so the fill sequence below
            // starts from slot 0. Example: nowTotalMedals 6 and nowMedals 1 give a single tick on
            // slot 0.
            HuizhangShowBase(nowTotalMedals, 0);
            if (nowTotalMedals <= 7)
            {
                int addNewNum = nowMedals;
                int baseNewNum = 0;
                if ((addNewNum - baseNewNum) != 0)
                {
                    EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                    EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                        delegate ()
                        {
                            HuiZhangAddAni(baseNewNum);

                            baseNewNum++;
                            addNewNum--;
                        }, 0.2f, addNewNum);
                }
            }
            else
            {
                if(nowMedals > 0)
                {
                    HuiZhangAddAniOnce();
                }
                // The counter first shows 0 out of the new total, with a rich-text colour tag on
                // the count, and after 0.5 s it shows the real count.
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", 0, nowTotalMedals);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);

                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);

            }
        }
        
        /// <summary>
        /// Used when the old title was already full and the new total is 7 or fewer. It draws the
        /// new layout, and if nowMedals is not zero it waits 1.5 s and then fills slots from 0
        /// upward. With nowMedals 0 only the layout is drawn.
        /// </summary>
        IEnumerator AddLess7Up(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            // 晋升动画
            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
            int addNewNum = nowMedals;
            int baseNewNum = 0;
            if ((addNewNum - baseNewNum) != 0)
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
                EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                    delegate ()
                    {
                        HuiZhangAddAni(baseNewNum);

                        baseNewNum++;
                        addNewNum--;
                    }, 0.2f, addNewNum);
            }

        }
        
        /// <summary>
        /// Counter version of AddLess7Up: after 0.3 s the text shows "0/total" with the gain
        /// effect, and 0.5 s later it shows the real count.
        /// </summary>
        IEnumerator AddLess7UpChangeLevel(int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            HuiZhangAddAniOnce();
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", 0, nowTotalMedals);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);

            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
        }

        /// <summary>
        /// Counter sequence for a title gain that starts at 8 or more: "0/total" after 0.3 s, then
        /// after another 0.5 s the title background is hidden and the real count is shown.
        /// </summary>
        IEnumerator AddMore7(int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", 0, nowTotalMedals);
            
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);

            userTitleBg.gameObject.SetActive(false);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
        }

        /// <summary>
        /// Same-title gain in numeric mode: after 0.3 s the text jumps straight to the final count,
        /// with no zero step.
        /// </summary>
        IEnumerator AddMore7ChangeLevel(int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
        }



        /// <summary>
        /// A title loss with 7 or fewer old slots empties the filled old slots from the top; when
        /// none were filled, it moves straight to the lower title's layout. A loss from 8 or more
        /// goes to ReduceMore7. Without a title loss, only the lost slots are emptied, or the
        /// counter is updated.
        /// </summary>
        void ChangeTitleReduceLose(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals)
        {
            if (lastNameNum > nowNameNum)
            {
                if (lastTotalMedals <= 7)
                {
                    if (lastMedals != 0)
                    {
                        // Example: lastMedals 3 gives reduceNum 3 and baseNum 2. The ticks empty
                        // slots 2, 1 and 0, and after the third tick reduceNum reaches 0, so
                        // ReduceLess7 starts.
                        var reduceNum = (lastMedals);
                        var baseNum = (lastMedals - 1);
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                            delegate ()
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
                        // The old title had no filled slots, so the lower title's layout is drawn
                        // straight away. On a loss, the title-change flag shows every visible slot
                        // full before the top ones are emptied.
                        userTitleBg.gameObject.SetActive(false);
                        HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                        // Empties slots from the top of the new layout down to nowMedals. Example:
                        // nowTotalMedals 5 and nowMedals 3 give two ticks, on slots 4 and 3.
                        var reduceNewNum = (nowTotalMedals - nowMedals);
                        var baseNewNum = (nowTotalMedals - 1);
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                            delegate ()
                            {
                                HuiZhangReduceAni(baseNewNum);

                                baseNewNum--;
                                reduceNewNum--;
                            }, 0.2f, reduceNewNum);
                    }

                }
                else if(lastTotalMedals >= 8)
                {
                    userTitleBg.gameObject.SetActive(false);
                    StartCoroutine(ReduceMore7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                }
            }
            else
            {
                // The test reads UserData, which XunZhangChangeShow has already set to the new
                // total, so on this path it is the new total that chooses slots or counter.
                if (UserData.Instance.userTitleInfo.totalMedals <= 7)
                {
                    HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true);
                    if (lastMedals > nowMedals)
                    {
                        // Example: lastMedals 4 and nowMedals 2 give two ticks, emptying slots 3
                        // and 2.
                        var reduceNum = (lastMedals - nowMedals);
                        var baseNum = (lastMedals - 1);
                        EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                            delegate ()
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
        /// Runs after the old title's filled slots are emptied. After 1 s it draws the lower
        /// title's layout (all slots full on a loss) and empties down to nowMedals, from the top
        /// slot downward.
        /// </summary>
        IEnumerator ReduceLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            userTitleBg.gameObject.SetActive(false);
            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
            var reduceNewNum = (nowTotalMedals - nowMedals);
            var baseNewNum = (nowTotalMedals - 1);
            EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
            EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                delegate ()
                {
                    HuiZhangReduceAni(baseNewNum);

                    baseNewNum--;
                    reduceNewNum--;
                }, 0.2f, reduceNewNum);
        }
        
        /// <summary>
        /// After 1 s, a lower total of 7 or fewer gets the same top-down emptying as ReduceLess7.
        /// At 8 or more, the counter first shows the full total, then after 0.3 s the real count.
        /// </summary>
        IEnumerator ReduceMore7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            //降级
            if (nowTotalMedals <= 7)
            {
                HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
                var reduceNewNum = (nowTotalMedals - nowMedals);
                var baseNewNum = (nowTotalMedals - 1);
                EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
                EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG,
                    delegate ()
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
        /// Same-title loss in numeric mode: after 0.5 s the text shows the final count.
        /// </summary>
        IEnumerator ReduceChangeLevelMore7(int nowTotalMedals, int nowMedals)
        {
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);

        }

        /// <summary>
        /// 保底权值位置
        /// </summary>
        public void SetProtectLianSheng()
        {
            //检查条件
            if (MonoSingleton<DDZBigBangManager>.Instance.gameWinData.keepWinStreakInfo != null &&
                MonoSingleton<DDZBigBangManager>.Instance.gameWinData.winStreakBeforeLose > 0 && 
                MonoSingleton<DDZBigBangManager>.Instance.gameWinData.keepWinStreakInfo.cost != null)
            {
                //显示保护按钮
                userTitleProtectTip.SetActive(true);
                
                // Only the child panels are toggled here; userTitleProtectTrans keeps whatever
                // active state it already has.
                userTitleProtectDes.SetActive(false);
                
                //连胜文本
                userTitleProtectTipTitle.text = $"{MonoSingleton<DDZBigBangManager>.Instance.gameWinData.keepWinStreakInfo.winStreakForMoreReward}连胜以上可得额外勋章";
                // The button shows the streak held before the loss. Example: winStreakBeforeLose 5
                // gives "保持5连胜".
                userTitleProtectTipBtnTitle.text = $"保持{MonoSingleton<DDZBigBangManager>.Instance.gameWinData.winStreakBeforeLose}连胜";
                //消耗数量
                userTitleProtectCost.text = $"x{MonoSingleton<DDZBigBangManager>.Instance.gameWinData.keepWinStreakInfo.cost.count}";
            }
        }

        public void SetMyTitleInfo()
        {
        }

        /// <summary>
        /// 结算还未开始前总体直接展示
        /// </summary>
        public void JiesuanInitTitle()
        {
            // Returns without any change if either title record is missing.
            if (UserData.Instance.userTitleInfo != null && MonoSingleton<DDZBigBangManager>.Instance.gameWinData.userTitleInfo != null)
            {
                //老段位比结算最终段位大 需要展示没变动之前的段位
                if (UserData.Instance.userTitleInfo.titleNameNum > MonoSingleton<DDZBigBangManager>.Instance.gameWinData.userTitleInfo.title - 1)
                {
                    // A demotion, where the old index is higher than the new one, hides the title
                    // background before the animation starts.
                    userTitleBg.gameObject.SetActive(false);
                }

                if (DDZBigBangJiesuanMgr.Instance.isWin && MonoSingleton<DDZBigBangManager>.Instance.gameWinData.userTitleInfo.winStreakExtraMedals)
                {
                    // Shown only on a win with winStreakExtraMedals set, and only when chuntian is
                    // above 1; a count of exactly 1 hides the element.
                    if (MonoSingleton<DDZBigBangManager>.Instance.gameWinData.stat.chuntian > 1)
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

        protected void CloseRewardWindow()
        {
            // Clears the first-reach reward info, which AfterXunZhangShow checks, before closing
            // the window.
            Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo = null;
            UIRewardPopupsMgr.Instance.CloseWindow2();
        }

    }
}
