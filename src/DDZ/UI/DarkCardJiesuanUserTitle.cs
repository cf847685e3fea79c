/*
 * Animates the title and medal area of a result screen after a round. Init must run first: it
 * caches every UI node by hierarchy path, plus the ordered list of medal slots that the other
 * methods read. XunZhangeChange, started as a coroutine, plays the upgrade sound and runs
 * ChangeTitleAddWin with the class constants, then AfterXunZhangShow waits and sends
 * CLOSE_JIESUAN_VIEW_MASK. Titles needing up to 7 medals use one slot per medal; larger ones use a
 * single icon with a count text. Gains and losses step one slot per timer callback under the
 * shared WIN_ADD_HUIZHANG key, and each step spawns an effect prefab loaded through
 * ResourceMgr.LoadAsync. TitleStatusClear hides the area and destroys those effects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 暗牌 结算称号头像区域展示
    /// </summary>
    public class DarkCardJiesuanUserTitle : DDZMonoBehaviour
    {
        /// <summary>
        /// Effect prefab spawned for a gained medal. Copies are renamed huizhangvfx so that
        /// HuiZhangClear and HuizhangShowBase can find and destroy them by child name.
        /// </summary>
        private readonly string LOAD_ADD_HUIZHANG_VFX = "EffPref/jiesuanEff/J_Xunzhang_Up.prefab";
        /// <summary>
        /// Effect prefab spawned for a lost medal. Copies are renamed huizhangvfxDown, the name
        /// HuiZhangClear searches for.
        /// </summary>
        private readonly string LOAD_REDUCE_HUIZHANG_VFX = "EffPref/jiesuanEff/J_XunZhang_Down.prefab";

        #region 玩家称号展示信息

        /// <summary>
        /// 玩家称号数  --  [1-titleTotalNum]
        /// </summary>
        private const int testUser_titleNameNum = 5;

        /// <summary>
        /// 玩家称号总勋章数  --  [1-7]||[10|13|16|19|22]
        /// </summary>
        private const int testWinDataTitle = 6;
        
        /// <summary>
        /// 玩家是否升级  true/false
        /// </summary>
        private const bool testIsWin = true;

        /// <summary>
        /// 玩家是否领取连胜奖励     true/false
        /// </summary>
        private const bool testWinDataWinStreakExtraMedals = false;
        
        /// <summary>
        /// 今日天胡奖励次数
        /// </summary>
        private const int testWinDataChuntianNum = 1;
        /// <summary>
        /// 玩家称号总勋章数  --  [1-7]||[10|13|16|19|22]
        /// </summary>
        private const int testUser_totalMedals = 6;
        /// <summary>
        /// 玩家拥有勋章数    --  [1/testUser_totalMedals]
        /// </summary>
        private const int testUser_medals = 4;

        /// <summary>
        /// 请求拥有勋章数    --  [1/testUser_totalMedals]
        /// </summary>
        private const int testWinDataTotalMedals = 5;
        /// <summary>
        /// 用户称号内容类型 0荣誉 1撩妹 2...
        /// </summary>
        private const int testUser_titleBgNum = 3;

        /// <summary>
        /// 称号保连胜 - 自动扣费
        /// </summary>
        private const bool testKeepWin = false;

        /// <summary>
        /// 达成奖励
        /// </summary>
        private const bool testWinDataProtected = true;
        /// <summary>
        /// 保连胜使用的消耗道具数量
        /// </summary>
        private const int testWinData_medals = 2;
        #endregion

        #region 连胜和保连胜默认数据

        /// <summary>
        /// 保连胜连胜标准
        /// </summary>
        private const int test_winStreakBeforeLose = 1;

        /// <summary>
        /// 称号保连胜消耗次数
        /// </summary>
        private const int testKeeyCostCount = 5;

        /// <summary>
        /// 称号保连胜 - 获得奖励
        /// </summary>
        private const int test_winStreakForMoreReward = 3;

        /// <summary>
        /// 当前连胜数
        /// </summary>
        private const int testWindata_winStreak = 2;
        #endregion

        #region UI信息

        /// <summary>
        /// UI-称号背景展示
        /// </summary>
        private Image userTitleBg;
        /// <summary>
        /// UI-称号名称
        /// </summary>
        private Image userTitleName;
        /// <summary>
        /// UI-用户名称
        /// </summary>
        private Text userNameText;
        
        
        
        /// <summary>
        /// 升级时头像低层称号升级特效
        /// </summary>
        private GameObject userTitleUpVfx;
        /// <summary>
        /// UI-当前称号背景展示
        /// </summary>
        private Image userTitleUpBg;
        /// <summary>
        /// UI-当前称号名称
        /// </summary>
        private Image userTitleUpName;
        /// <summary>
        /// UI-当前称号背景展示
        /// </summary>
        private Image newUserTitleUpBg;
        /// <summary>
        /// UI-当前称号名称
        /// </summary>
        private Image newUserTitleUpName;
        /// <summary>
        /// UI-当前称号名称遮罩
        /// </summary>
        private Image newUserTitleMask;
        
        
        
        /// <summary>
        /// 降级时头像低层称号降级特效
        /// </summary>
        private GameObject userTitleDownVfx;
        /// <summary>
        /// UI-下一个称号背景展示
        /// </summary>
        private Image userTitleDownBg;
        /// <summary>
        /// UI-下一个称号名称
        /// </summary>
        private Image userTitleDownName;
        /// <summary>
        /// UI-称号背景展示
        /// </summary>
        private Image newUserTitleDownBg;
        /// <summary>
        /// UI-称号背景展示
        /// </summary>
        private Image newUserTitleDownName;

        
        /// <summary>
        /// UI-保护标识
        /// </summary>
        private GameObject userTitleBaohu;
        /// <summary>
        /// UI-连胜标识
        /// </summary>
        private GameObject userTitleLiansheng;
        /// <summary>
        /// UI-连胜标识上的连胜数量
        /// </summary>
        private Text userTitleLianshengNum;

        //引导保护连胜
        /// <summary>
        /// UI-被保护展示-父节点
        /// </summary>
        private Transform userTitleProtectTrans;
        /// <summary>
        /// UI-被保护展示
        /// </summary>
        private GameObject userTitleProtectTip;

        /// <summary>
        /// UI-被保护展示-标题
        /// </summary>
        private Text userTitleProtectTipTitle;

        /// <summary>
        /// UI-被保护展示-按钮
        /// </summary>
        private Button userTitleProtectTipBtn;

        /// <summary>
        /// UI-被保护展示-按钮标题
        /// </summary>
        private Text userTitleProtectTipBtnTitle;
        /// <summary>
        /// UI-被保护展示-描述
        /// </summary>
        private GameObject userTitleProtectDes;
       
        /// <summary>
        /// UI-被保护展示-描述文本
        /// </summary>
        private Text userTitleProtectTimes;
        /// <summary>
        /// UI-被保护展示-描述信息
        /// </summary>
        private GameObject userTitleProtectDesInfo;
        /// <summary>
        /// UI-被保护展示-按钮消耗
        /// </summary>
        private Text userTitleProtectCost;
        /// <summary>
        /// UI-被保护展示-描述按钮
        /// </summary>
        private Button userTitleProtectDesBtn;

        
        /// <summary>
        /// UI-勋章
        /// </summary>
        private Transform huizhangParent;
        
        /// <summary>
        /// UI-勋章
        /// </summary>
        private Transform huizhangParent2;
        /// <summary>
        /// UI-勋章2-数量
        /// </summary>
        private Text huizhang2Num;
        /// <summary>
        /// UI-勋章
        /// </summary>
        private GameObject icon_up;
        
        /// <summary>
        /// UI-勋章
        /// </summary>
        private GameObject icon_down;
        
        /// <summary>
        /// UI-勋章(回收复用)
        /// </summary>
        private List<GameObject> huizhang;
        #endregion

        /// <summary>
        /// Set to this component's own transform in Init; TitleStatusClear reads its Animator, so
        /// that method depends on Init having run.
        /// </summary>
        private Transform contentRoot;
        /// <summary>
        /// Must run before any other public method, because every other method reads the fields
        /// assigned here. Each lookup is a Transform.Find by hierarchy path followed by
        /// GetComponent or .gameObject, so a renamed or missing node makes Find return null and the
        /// chained call throws at once.
        /// </summary>
        public void Init()
        {
            contentRoot = transform;
            // Most nodes live under combineShow/User. The streak banner and the protect panel are
            // looked up from this object's own transform instead.
            Transform jiesuan = transform.Find("combineShow/User");
            //初始化勋章
            userTitleBg = jiesuan.transform.Find("title").GetComponent<Image>();
            userTitleName = jiesuan.transform.Find("title/name").GetComponent<Image>();
            userNameText = jiesuan.transform.Find("txt_name").GetComponent<Text>();
            userTitleUpVfx = jiesuan.transform.Find("titleUpVfx").gameObject;
            userTitleUpBg = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01").GetComponent<Image>();
            userTitleUpName = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
            newUserTitleUpBg = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02").GetComponent<Image>();
            newUserTitleUpName = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();
            newUserTitleMask = userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_Mask").GetComponent<Image>();
            userTitleDownVfx = jiesuan.transform.Find("titleDownVfx").gameObject;
            userTitleDownBg = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01").GetComponent<Image>();
            userTitleDownName = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
            newUserTitleDownBg = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02").GetComponent<Image>();
            newUserTitleDownName = userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();
            
            userTitleBaohu = jiesuan.transform.Find("title_baohu").gameObject;
            // Found directly on this object rather than under jiesuan; the child path names are
            // used exactly as they stand in the prefab.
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
            
            // number holds the one-slot-per-medal row. number2 holds the single-icon counter view
            // used when a title needs more than 7 medals.
            huizhangParent = jiesuan.transform.Find("number");
            huizhangParent2 = jiesuan.transform.Find("number2");
            huizhang2Num = huizhangParent2.Find("huizhangnum").GetComponent<Text>();
            icon_up = huizhangParent2.Find("icon/up").gameObject;
            icon_down = huizhangParent2.Find("icon/down").gameObject;
            
            // Slots are collected in child order, so slot index i is the i-th child of number.
            // Every medal index used later must stay below this count; with 7 children, for
            // example, valid indices are 0 to 6.
            huizhang = new List<GameObject>();
            for (int i = 0; i < huizhangParent.childCount; i++)
            {
                huizhang.Add(huizhangParent.GetChild(i).gameObject);
            }
            
            // Wires the description toggle and the protect button to the handlers below.
            GameCommon.RegisterButtonClickEvent(userTitleProtectDesBtn, OnClickBtnDesInfo);
            GameCommon.RegisterButtonClickEvent(userTitleProtectTipBtn, OnClickBtnProtect);
        }
        
        private void OnClickBtnDesInfo(Button btn)
        {
            // Each click flips the current visibility of the description info, so two clicks
            // restore the original state.
            userTitleProtectDesInfo.gameObject.SetActive(!userTitleProtectDesInfo.gameObject.activeSelf);
        }

        #region 保连胜

        public void KeepWinStreakShow()
        {
            // Fills the remaining-protection text from UserTitleMgr's keep result, e.g. a
            // leftTimes of 2 shows 还可保连胜2次.
            userTitleProtectTimes.text =
                $"还可保连胜{Singleton<UserTitleMgr>.Instance.userTitleKeepWinStreakInfo.keepResult.leftTimes}次";
            // The inverse of ProtectLianShengOptionJudgeShow and SetProtectLianSheng: the offer
            // panel is hidden and the success description is shown, so only one of the two is
            // visible.
            userTitleProtectTip.SetActive(false);
            userTitleProtectDes.SetActive(true);
        }
        
        #endregion
        /// <summary>
        /// 保护连胜（显示label）
        /// </summary>
        /// <param name="btn">保护连胜按钮</param>
        private void OnClickBtnProtect(Button btn)
        {
           
        }

        /// <summary>
        /// 连胜标识显示条件判定
        /// </summary>
        private void LianShengBannerJudgeShow()
        {
        }

        /// <summary>
        /// 保护连胜标识显示条件判定
        /// </summary>
        private void AutoProtectBannerJudgeShow()
        {
        }

        /// <summary>
        /// 保护连胜option label显示条件判定
        /// </summary>
        private void ProtectLianShengOptionJudgeShow()
        {
            // Shows the protect offer and hides the success description, the opposite toggle to
            // KeepWinStreakShow.
            userTitleProtectTip.SetActive(true);
            userTitleProtectDes.SetActive(false);
        }

        #region 改变称号(奖杯升级)
        /// <summary>
        /// 判断-奖杯升级-根据连胜-冻结恢复
        /// </summary>
        public void BeforeXunZhangShow()
        {
            LianShengBannerJudgeShow();
        }

        /// <summary>
        /// 判断-奖杯升级-变化前
        /// </summary>
        public IEnumerator XunZhangeChange()
        {
            // Returning null resumes after one frame, so the medal animation starts on the next
            // frame. The caller must run this method through StartCoroutine.
            yield return null;
            XunZhangShow();
        }
        
        private void XunZhangShow()
        {
            // Starts the medal changes first and the closing wait second. Both run at the same
            // time, because AfterXunZhangShow is a coroutine and ChangeTitleAddWin schedules its
            // work on timers.
            XunZhangChangeShow();
            StartCoroutine(AfterXunZhangShow());
        }
       
        /// <summary>
        /// 展示 - 升级的勋章下落吸入特效
        /// </summary>
        /// <param name="toEnd"></param>
        /// <returns></returns>
        private IEnumerator AfterXunZhangShow(bool toEnd = false)
        {
            // temp is fixed at 1, so whenever toEnd is false the wait becomes 3.5 s. toEnd true
            // keeps the 0.5 s wait.
            var temp = 1;
            var waitTime = 0.5f;//等称号向下消失0.5s
           
            if (!toEnd)
                waitTime = temp != 0 ? 3.5f : 1.5f;//等待上升动画
            // Three outcomes. When a first-reach reward is pending, the method waits waitTime plus
            // 0.1 s before sending the mask-close event. Otherwise, when protectLevelVideoShow is
            // false, it waits waitTime and sends the event. When the reward info is null and the
            // flag is true, nothing is sent here. CloseRewardWindow nulls the reward info, which
            // moves later calls to the second branch.
            if (Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo != null)//首次达成寒称奖励
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(waitTime);
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
                EventCenter.Instance.SendEvent(EventMsg.CLOSE_JIESUAN_VIEW_MASK);
            }
            else if (!Singleton<UserTitleMgr>.Instance.protectLevelVideoShow)//升级且不保级
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(waitTime);
                EventCenter.Instance.SendEvent(EventMsg.CLOSE_JIESUAN_VIEW_MASK);//A052 弹框
            }
        }
        
        /// <summary>
        /// 结算勋章升级开始动画
        /// </summary>
        private void XunZhangChangeShow()
        {
            // Plays the upgrade sound, then feeds the class constants to ChangeTitleAddWin:
            // previous name 5, total 6, medals 4, and new name 6, total 5, medals 2. Because 5 <
            // 6, the upgrade path runs.
            SoundMgr.Instance.PlayVoice("effect_medal_upgrade");
            ChangeTitleAddWin(testUser_titleNameNum, testUser_totalMedals, testUser_medals, testWinDataTitle,
                testWinDataTotalMedals, testWinData_medals);
        }
       
        #endregion

        #region 通用
        /// <summary>
        /// 勋章UI展示-显示所有勋章数量并点亮勋章(皮肤UI显示逻辑)
        /// </summary>
        public void HuiZhangShowType(int totalMedals, int nowTotalMedals,int lastTotalMedals, int lastMedals, bool isResult, bool isTitleChange = false)
        {
            // These fields are null until Init runs, so an early call returns without drawing
            // anything instead of throwing.
            if (huizhangParent == null || huizhangParent2 == null || huizhang2Num == null)
                return;
            // A total of 7 or fewer uses the individual slot row and hides the counter. Any larger
            // total swaps to the single icon with a count text.
            if (totalMedals <= 7)
            {
                huizhangParent2.gameObject.SetActive(false);
                huizhangParent.gameObject.SetActive(true);
                // isResult chooses which state to draw. True draws nowTotalMedals slots and passes
                // isTitleChange through. False draws the previous total with lastMedals lit. For
                // example, isResult false with lastTotalMedals 6 and lastMedals 4 shows 6 slots
                // with the first 4 lit.
                if (isResult)
                {
                    HuizhangShowBase(nowTotalMedals, lastMedals,isTitleChange);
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
                // The counter reads UserData's current medals and totalMedals, not this method's
                // parameters. Both arrows are hidden here.
                huizhang2Num.text = $"{UserData.Instance.userTitleInfo.medals}/{UserData.Instance.userTitleInfo.totalMedals}";
                icon_up.SetActive(false);
                icon_down.SetActive(false);
            }
        }

        /// <summary>
        /// 勋章UI展示-显示所有勋章数量并点亮勋章(基础展示)
        /// </summary>
        private void HuizhangShowBase(int totalMedals, int lastMedals, bool isTitleChange = false)
        {
            // Walks every cached slot, so slots beyond totalMedals are hidden and any totalMedals
            // above the slot count is capped by the loop.
            for (int i = 0; i < huizhang.Count; i++)
            {
                if (i < totalMedals)
                {
                    // Title-change mode shows each slot empty and destroys any leftover gain
                    // effect, which readies the row to be refilled one medal at a time. Only
                    // huizhangvfx children are removed here, not huizhangvfxDown.
                    if (isTitleChange)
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
                        // Normal mode lights the first lastMedals slots. For example, totalMedals
                        // 5 and lastMedals 2 with 7 slots gives slots 0–1 lit, slots 2–4 empty and
                        // slots 5–6 hidden.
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
                else
                {
                    huizhang[i].gameObject.SetActive(false);
                }
            }
        }

        
        /// <summary>
        /// 勋章UI添加-播放特效(皮肤UI)
        /// </summary>
        private void HuiZhangAddAni(int addPosIndex)
        {
            // The sound plays before the null check, so it is heard even when loading returns
            // nothing. The effect is parented to slot addPosIndex, which must be a valid index
            // into huizhang.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_ADD_HUIZHANG_VFX, typeof(GameObject), loadPrefab=>
            {
                
                SoundMgr.Instance.PlayVoice("medal_win");
                if (loadPrefab == null)
                    return;

                var huizhangPrefab = loadPrefab as GameObject;
                if (huizhangPrefab != null && huizhang[addPosIndex] != null)
                {
                    GameObject vfx = UnityEngine.Object.Instantiate(huizhangPrefab, huizhang[addPosIndex].transform);
                    // The fixed name lets HuiZhangClear and HuizhangShowBase locate this effect
                    // with Find.
                    vfx.name = "huizhangvfx";
                }
            }, false);
        }



        /// <summary>
        /// 勋章UI添加-播放特效(单个图标+特效)
        /// </summary>
        private void HuiZhangAddAniOnce()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_ADD_HUIZHANG_VFX, typeof(GameObject), loadPrefab =>
            {
                // Unlike HuiZhangAddAni, this method checks the icon node before playing the
                // sound, so a missing number2/huizhang node produces neither sound nor effect.
                if (loadPrefab == null || huizhangParent2 == null || huizhangParent2.Find("huizhang") == null)
                    return;
                
                SoundMgr.Instance.PlayVoice("medal_win");
                var huizhangPrefab = loadPrefab as GameObject;
                if (huizhangPrefab != null)
                {
                    GameObject vfx = UnityEngine.Object.Instantiate(huizhangPrefab, huizhangParent2.Find("huizhang"));
                    vfx.name = "huizhangvfx";
                }
            }, false);
        }



        /// <summary>
        /// 勋章UI添加-扣除(皮肤UI)
        /// </summary>
        private void HuiZhangReduceAni(int addPosIndex)
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_REDUCE_HUIZHANG_VFX, typeof(GameObject), loadPrefab =>
            {
                // The lose sound plays before the checks. After the down effect is spawned, the
                // slot's lit medal is hidden, so the slot reads as empty once the effect runs.
                SoundMgr.Instance.PlayVoice("medal_lose");
                if (loadPrefab == null || huizhang[addPosIndex].transform == null)
                    return;

                GameObject vfx = UnityEngine.Object.Instantiate(loadPrefab as GameObject, huizhang[addPosIndex].transform);
                vfx.name = "huizhangvfxDown";
                if (huizhang[addPosIndex].transform.Find("huizhang") != null)
                {
                    huizhang[addPosIndex].transform.Find("huizhang").gameObject.SetActive(false);
                }
            }, false);
        }

        /// <summary>
        /// 勋章UI添加-扣除 (单个图标+特效)
        /// </summary>
        private void HuiZhangReduceAniOnce()
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(LOAD_REDUCE_HUIZHANG_VFX, typeof(GameObject), loadPrefab =>
            {
                // The single-icon loss effect is parented to number2/huizhang. The icon itself
                // stays visible; only the count text shows the loss.
                if (loadPrefab == null || huizhangParent2 == null || huizhangParent2.Find("huizhang") == null)
                    return;
                
                SoundMgr.Instance.PlayVoice("medal_lose");
                GameObject vfx =
                    UnityEngine.Object.Instantiate(loadPrefab as GameObject, huizhangParent2.Find("huizhang"));
                vfx.name = "huizhangvfxDown";
            }, false);
        }

        /// <summary>
        /// 清除勋章显示和上下特效
        /// </summary>
        private void HuiZhangClear()
        {
            // Destroys the gain and loss effects left in every slot, plus those under the single
            // icon, so a new round starts without stale effects.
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
        /// 称号三种UI背景切换-资源加载器
        /// </summary>
        /// <param name="path">图片加载路径</param>
        /// <param name="image">对应图片工具</param>
        private void SetTitleImageLoad(string path, Image image)
        {
            // The sprite is assigned in the load callback. SetNativeSize then resizes the Image to
            // the loaded sprite's own size, so layout follows the art rather than the prefab.
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), obj =>
            {
                image.sprite = obj as Sprite;
                image.SetNativeSize();
            });
        }
        #endregion
        
        #region 清除状态
        /// <summary>
        ///   重置称号部分状态
        /// </summary>
        public void TitleStatusClear()
        {
            // Resets the win flag on this object's Animator and hides every title, streak, protect
            // and effect node. The title background and name are also set back to white, undoing
            // any tint.
            Animator animator = contentRoot.GetComponent<Animator>();
            animator.SetBool("win", false);
            userTitleBaohu.gameObject.SetActive(false);
            userTitleLiansheng.gameObject.SetActive(false);
            HuiZhangClear();//清除勋章
            userTitleUpVfx.gameObject.SetActive(false);
            userTitleDownVfx.gameObject.SetActive(false);
            userTitleBg.color = Color.white;//复原title背景
            userTitleName.color = Color.white;//复原title名称
            userTitleBg.gameObject.SetActive(false);
            userTitleProtectTrans.gameObject.SetActive(false);
            userTitleProtectDes.SetActive(false);
            userTitleProtectTip.SetActive(false);
        }
        /// <summary>
        /// 上一步-慢慢淡出
        /// </summary>
        public void TestHide()
        {
            // Shows the player name shortened by GameCommon.ConvertLongStr2Short with a limit
            // argument of 4.
            userNameText.text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName,4);
        }

        /// <summary>
        /// 等待切换
        /// </summary>
        /// <returns></returns>
        private IEnumerator WaitForShowJiesuanBtn()
        {
            // Sends CLOSE_JIESUAN_VIEW_MASK after a fixed 0.1 s delay, with no reward or protect
            // checks.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
            EventCenter.Instance.SendEvent(EventMsg.CLOSE_JIESUAN_VIEW_MASK);//A052 弹框
        }
        #endregion

        #region 升级 勋章修改
        /// <summary>
        /// 胜利状态--改变称号
        /// </summary>
        /// <remarks>lastNameNum 原勋章名字图标</remarks>
        /// <remarks>lastTotalMedals 原勋章显示数量</remarks>
        /// <remarks>lastMedals 原勋章数量</remarks>
        /// <remarks>nowNameNum 当前勋章名字图标</remarks>
        /// <remarks>nowTotalMedals 当前勋章显示数量</remarks>
        /// <remarks>nowMedals 当前勋章数量</remarks>
        private void ChangeTitleAddWin(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals)
        {
            //称号名称判断是胜利降级还是胜利升级
            if (lastNameNum < nowNameNum)
            {
                //判定之前的勋章数量是否小于等于7
                if (lastTotalMedals <= 7)
                {
                    //之前的勋章数量小于7
                    //判定此时需要的勋章数量和上一回的勋章数量是否相同
                    //当勋章数量不同，先清空刚添加的勋章数量
                    if (lastMedals != lastTotalMedals)
                    {
                        // The old row is not yet full, so it is topped up before the title
                        // switches. With the constants (lastTotalMedals 6, lastMedals 4), addNum
                        // is 2 and baseNum is 4: the first callback fills slot 4 and the second
                        // fills slot 5. baseNum then equals 6, which starts AddLess7.
                        int addNum = lastTotalMedals - lastMedals;
                        int baseNum = lastMedals;
                        // Any timer still registered under WIN_ADD_HUIZHANG is cleared before a
                        // new callback is registered under the same key. Every medal sequence in
                        // this class shares that key.
                        EventCenter.Instance.RemoveTimerEvent(EventMsg.WIN_ADD_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(EventMsg.WIN_ADD_HUIZHANG, () =>
                        {
                            HuiZhangAddAni(baseNum);
                            baseNum++;
                            addNum--;
                            // The title change starts only when the last empty slot of the old row
                            // has been filled. The closure counts baseNum up to lastTotalMedals to
                            // detect this.
                            if (baseNum == lastTotalMedals)
                            {
                                StartCoroutine(AddLess7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                            }
                        }, 0.2f, addNum);
                    }
                    //当勋章数量相同，改变称号状态，添加相应数量的勋章
                    else
                    {
                        //之前勋章已有，当时的勋章也不大于7
                        if (nowTotalMedals <= 7)
                        {
                            // The old row was already full, so there is nothing to top up and the
                            // method goes straight to drawing and filling the new title's row.
                            StartCoroutine(AddLess7Up(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                        }
                        else
                        {
                            // The new title needs more than 7 medals. HuiZhangShowType therefore
                            // switches to the counter view, and AddLess7UpChangeLevel animates the
                            // count.
                            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true,true);
                            StartCoroutine(AddLess7UpChangeLevel(lastMedals, nowTotalMedals, nowMedals));
                        }
                    }
                }
                else
                {
                    //如果之前的勋章数量大于7，添加增添勋章加载
                    HuiZhangAddAniOnce();
                    // The old title already used the counter view, so one gain effect plays on the
                    // icon while AddMore7 updates the count text.
                    StartCoroutine(AddMore7(nowTotalMedals, nowMedals));
                }
            }
            else
            {
                //判定之前的勋章数量是否小于等于7
                if (lastTotalMedals <= 7)
                {
                    //之前的勋章数量小于7
                    //判定此时需要的勋章数量和上一回的勋章数量是否相同
                    //展示无下落的勋章动画
                    HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals,lastMedals,true,false);
                    //之前的回章数量小于此时的勋章数量
                    if (lastMedals < nowMedals)
                    {
                        // Adds from the first unlit slot upward. For example, lastMedals 2 and
                        // nowMedals 4 give addNum 2 and baseNum 2, which animate slots 2 and 3.
                        int addNum = nowMedals - lastMedals;
                        int baseNum = lastMedals;
                        EventCenter.Instance.RemoveTimerEvent(EventMsg.WIN_ADD_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(EventMsg.WIN_ADD_HUIZHANG, () =>
                        {
                            HuiZhangAddAni(baseNum);
                            baseNum++;
                            addNum--;
                        }, 0.2f, addNum);
                    }
                }
                else
                {
                    //如果之前的勋章数量大于7，添加增添勋章加载
                    HuiZhangAddAniOnce();
                    // Counter view, no title rise: one gain effect plays on the icon, and the
                    // count is updated after AddMore7ChangeLevel's 0.3 s wait.
                    StartCoroutine(AddMore7ChangeLevel(nowTotalMedals, nowMedals));
                }
            }
        }

        /// <summary>
        /// 改变状态前小于7
        /// </summary>
        private IEnumerator AddLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            // Waits 0.5 s, hides the old title background, then waits 1.5 s before drawing the new
            // title's row.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            userTitleBg.gameObject.SetActive(false);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
            // HuiZhangShowType empties the new row in title-change mode. The extra
            // HuizhangShowBase call with 0 lit medals leaves every slot in range unlit before
            // filling starts.
            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals,true,true);
            HuizhangShowBase(nowTotalMedals,0);
            //当所需要的勋章数量小于等于7，显示隐去的勋章
            //防止升到下一称号时勋章数量仍然不足
            if (nowTotalMedals <= 7)
            {
                int addNewNum = nowMedals;
                int baseNewNum = 0;
                // baseNewNum is 0, so this test is simply nowMedals != 0. With the constants
                // (nowTotalMedals 5, nowMedals 2), slots 0 and 1 are filled in turn.
                if (addNewNum - baseNewNum != 0)
                {
                    EventCenter.Instance.RemoveTimerEvent(EventMsg.WIN_ADD_HUIZHANG);
                    EventCenter.Instance.SendTimerHandlerEvent(EventMsg.WIN_ADD_HUIZHANG, () =>
                    {
                        HuiZhangAddAni(baseNewNum);
                        baseNewNum++;
                        addNewNum--;
                    }, 0.2f, addNewNum);
                }
                
            }
            else
            {
                // The gain effect plays only when the new title starts with at least one medal.
                if (nowMedals > 0)
                {
                    HuiZhangAddAniOnce();
                }
                //之前的称号大于7，改变后小于等于7，虽然动画相同但图标改变，所以等待0.5S
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{0}</color>/{nowTotalMedals}";
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
                // The count first reads 0/total, then after 0.5 s shows the real count. The colour
                // markup wraps only the owned number.
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
            }
        }

        /// <summary>
        /// 升级之前为7级并且升级后也为7级
        /// </summary>
        private IEnumerator AddLess7Up(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            //称号显示不变
            //称号不淡出且不闪烁(直接显示在当前称号0金--1银，1银--2金)
            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
            //如果需要添加的熊章大于0的话再添加依次
            int addNewNum = nowMedals;
            int baseNewNum = 0;
            // The 1.5 s pause and the refill happen only when nowMedals is non-zero. The refill
            // then lights slots 0 to nowMedals−1 in order.
            if (addNewNum - baseNewNum != 0)
            {
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
                EventCenter.Instance.RemoveTimerEvent(EventMsg.WIN_ADD_HUIZHANG);
                EventCenter.Instance.SendTimerHandlerEvent(EventMsg.WIN_ADD_HUIZHANG, () =>
                {
                    HuiZhangAddAni(baseNewNum);
                    baseNewNum++;
                    addNewNum--;
                }, 0.2f, addNewNum);
            }
        }

        /// <summary>
        /// 称号小于7升级下一级大于7
        /// </summary>
        private IEnumerator AddLess7UpChangeLevel(int lastMedals, int nowTotalMedals, int nowMedals)
        {
            // After 0.3 s one gain effect plays on the counter icon. The text reads 0/total and
            // switches to nowMedals/total after a further 0.5 s.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            HuiZhangAddAniOnce();
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{0}</color>/{nowTotalMedals}";
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
        }

        /// <summary>
        /// 原称号大于7级，胜利后称号升级
        /// </summary>
        private IEnumerator AddMore7(int nowTotalMedals, int nowMedals)
        {
            // Shows 0/total after 0.3 s. After another 0.5 s it hides the old title background and
            // shows the real count.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{0}</color>/{nowTotalMedals}";
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            userTitleBg.gameObject.SetActive(false);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
        }

        /// <summary>
        /// 原称号大于7，胜利后称号升级
        /// </summary>
        private IEnumerator AddMore7ChangeLevel(int nowTotalMedals, int nowMedals)
        {
            // A single count update after 0.3 s, with no background change.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
        }
        #endregion
        
        #region 降级 勋章修改
        /// <summary>
        /// 失败状态--改变称号
        /// </summary>
        /// <remarks>lastNameNum 原勋章名字图标</remarks>
        /// <remarks>lastTotalMedals 原勋章显示数量</remarks>
        /// <remarks>lastMedals 原勋章数量</remarks>
        /// <remarks>nowNameNum 当前勋章名字图标</remarks>
        /// <remarks>nowTotalMedals 当前勋章显示数量</remarks>
        /// <remarks>nowMedals 当前勋章数量</remarks>
        private void ChangeTitleReduceLose(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals)
        {
            //称号名称判断是胜利降级还是胜利升级
            if (lastNameNum > nowNameNum)
            {
                //判定之前的勋章数量是否小于等于7
                if (lastTotalMedals <= 7)
                {
                    //之前的勋章数量小于7
                    //判定此时需要的勋章数量和上一回的勋章数量是否相同
                    //当勋章数量不同，先添加扣除勋章到0
                    if (lastMedals != 0)
                    {
                        // Empties the old row from its highest lit slot down. For example,
                        // lastMedals 3 gives baseNum 2, so slots 2, 1 and 0 go dark. After slot 0,
                        // baseNum becomes −1 and ReduceLess7 starts.
                        int reduceNum = lastMedals;
                        int baseNum = lastMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(EventMsg.WIN_ADD_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(EventMsg.WIN_ADD_HUIZHANG, () =>
                        {
                            HuiZhangReduceAni(baseNum);
                            baseNum--;
                            reduceNum--;
                            if (baseNum < 0)
                            {
                                StartCoroutine(ReduceLess7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                            }
                        }, 0.2f, reduceNum);
                    }
                    //若之前数量为0 
                    else
                    {
                        // The old row was already empty, so the title switches at once. The new
                        // row is drawn empty, and down effects play on its top nowTotalMedals −
                        // nowMedals slots.
                        userTitleBg.gameObject.SetActive(false);
                        HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals,true,true);
                        // For example, nowTotalMedals 5 and nowMedals 3 give reduceNewNum 2 and
                        // baseNewNum 4, so down effects play on slots 4 and 3 in that order.
                        int reduceNewNum = nowTotalMedals - nowMedals;
                        int baseNewNum = nowTotalMedals - 1;
                        EventCenter.Instance.RemoveTimerEvent(EventMsg.WIN_ADD_HUIZHANG);
                        EventCenter.Instance.SendTimerHandlerEvent(EventMsg.WIN_ADD_HUIZHANG, () =>
                        {
                            HuiZhangReduceAni(baseNewNum);
                            baseNewNum--;
                            reduceNewNum--;
                        }, 0.2f, reduceNewNum);
                    }
                }
                else
                {
                    //如果之前的勋章数量大于7，添加扣除勋章加载
                    userTitleBg.gameObject.SetActive(false);
                    // The old title used the counter view. Its background is hidden now, and
                    // ReduceMore7 draws the lower title after 1 s.
                    StartCoroutine(ReduceMore7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
                }
            }
            else
            {
                //展示无下落的勋章动画
                HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals,true,false);
                //之前的回章数量大于此时的勋章数量
                if (lastMedals > nowMedals)
                {
                    int reduceNum = lastMedals - nowMedals;
                    int baseNum = lastMedals - 1;
                    EventCenter.Instance.RemoveTimerEvent(EventMsg.WIN_ADD_HUIZHANG);
                    EventCenter.Instance.SendTimerHandlerEvent(EventMsg.WIN_ADD_HUIZHANG, () =>
                    {
                        HuiZhangReduceAni(baseNum);
                        baseNum--;
                        reduceNum--;
                    }, 0.2f, reduceNum);
                }
            }
        }

        /// <summary>
        /// 若满颗--之前为小于等于7
        /// </summary>
        private IEnumerator ReduceLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            // Waits 1 s after the old row is emptied, then hides the title background and draws
            // the lower title's row.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            userTitleBg.gameObject.SetActive(false);
            HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals,true,true);
            // Down effects run from slot nowTotalMedals−1 downward for the medals not kept. When
            // nowMedals equals nowTotalMedals, the computed count is zero.
            int reduceNewNum = nowTotalMedals - nowMedals;
            int baseNewNum = nowTotalMedals - 1;
            EventCenter.Instance.RemoveTimerEvent(EventMsg.WIN_ADD_HUIZHANG);
            EventCenter.Instance.SendTimerHandlerEvent(EventMsg.WIN_ADD_HUIZHANG, () =>
            {
                HuiZhangReduceAni(baseNewNum);
                baseNewNum--;
                reduceNewNum--;
            }, 0.2f, reduceNewNum);
        }

        /// <summary>
        /// 满颗勋章--之前大于7
        /// </summary>
        private IEnumerator ReduceMore7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
        {
            // Waits 1 s before drawing the lower title.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
            //当此时的称号当中勋章数量不大于7时，添加淡出勋章
            //防止降级到下一称号勋章不足不执行命令
            if (nowTotalMedals <= 7)
            {
                HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals,true,true);
                int reduceNewNum = nowTotalMedals - nowMedals;
                int baseNewNum = nowTotalMedals - 1;
                EventCenter.Instance.RemoveTimerEvent(EventMsg.WIN_ADD_HUIZHANG);
                EventCenter.Instance.SendTimerHandlerEvent(EventMsg.WIN_ADD_HUIZHANG, () =>
                {
                    HuiZhangReduceAni(baseNewNum);
                    baseNewNum--;
                    reduceNewNum--;
                }, 0.2f, reduceNewNum);
            }
            else
            {
                // A title that stays in the counter view gets one loss effect. The text shows
                // total/total, then the kept count after 0.3 s.
                HuiZhangReduceAniOnce();
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowTotalMedals}</color>/{nowTotalMedals}";
                yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
                huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
            }
        }

        /// <summary>
        /// 从满颗--等级下降
        /// </summary>
        private IEnumerator ReduceChangeLevelMore7(int nowTotalMedals, int nowMedals)
        {
            // Sets the count text once, after 0.5 s.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
            huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = $"<color=#D34007>{nowMedals}</color>/{nowTotalMedals}";
        }
        #endregion
        

        #region 连胜XXX文本框
        //展示连胜保护条
        public void SetProtectLianSheng()
        {
            // Shows the protect offer built from the class constants: 3连胜以上可得额外勋章, 保持1连胜, and a
            // cost of x5.
            userTitleProtectTip.SetActive(true);
            userTitleProtectDes.SetActive(false);
            userTitleProtectTipTitle.text = $"{test_winStreakForMoreReward}连胜以上可得额外勋章";
            userTitleProtectTipBtnTitle.text = $"保持{test_winStreakBeforeLose}连胜";
            userTitleProtectCost.text = $"x{testKeeyCostCount}";
        }

        /// <summary>
        /// Hides the streak count under the streak banner; the node is the same one cached as
        /// userTitleLianshengNum. Init must have run first.
        /// </summary>
        public void JiesuanInitTitle()
        {
            //结算连胜不显示连胜加成文本
            userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/lianshengNum").gameObject.SetActive(false);
        }
        #endregion

        protected void CloseRewardWindow()
        {
            // Clearing the first-reach reward info means a later AfterXunZhangShow no longer takes
            // its reward branch. The window is closed after the info is cleared.
            Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo = null;
            UIRewardPopupsMgr.Instance.CloseWindow2();
        
        }
    }
}
