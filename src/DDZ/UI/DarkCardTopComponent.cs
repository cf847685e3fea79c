/*
 * Drives the top bar of a dark-card table UI: the exit and rate buttons, a collapsible top-right
 * menu, a strip showing round progress, and activity buttons with a countdown. Init looks up every
 * child node by path once and wires the clicks, so it must run before the other public methods and
 * before Update, which read the fields it sets. UpdateBtnsStatus turns the names in btnList into
 * three parallel lists. PackUpMenu and PullDownMenu index those lists together when they tween the
 * menu closed or open, and isMoving stops the two animations from overlapping. Handlers registered
 * in OnEnable and removed in OnDisable refresh the activity icon, the red points and the exit
 * button, and they leave the room on bankruptcy.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using EvmeTia;
namespace DDZ.UI
{
    public class DarkCardTopComponent : DDZMonoBehaviour
    {
        //按钮列表
        List<string> btnList = new List<string>()
            {
                "BtnArise", //收起菜单
                "BtnRule",  //牌局规则
                "BtnSetting"    //设置
            };
        UIButtonScale btnExit;  //退出房间
        UIButtonScale btnBeilv; //牌局倍率
        /// <summary>
        /// Filled only by UpdateBtnsStatus, with one entry per btnList name found under TopRight,
        /// so the indices match btnList only when every name exists.
        /// </summary>
        List<CanvasGroup> canvasArray = new List<CanvasGroup>();
        List<UIButtonScale> btnArray = new List<UIButtonScale>();
        List<RectTransform> transArray = new List<RectTransform>();
        RectTransform downPartTrans;    //下方列表的transform组件
        CanvasGroup downPartCanvas; //下方列表的CanvasGroup组件
        /// <summary>
        /// Set true when PackUpMenu or PullDownMenu starts and cleared by the last callback of its
        /// sequence; calls made during an animation return at once.
        /// </summary>
        bool isMoving = false;
        Button pullDownButton;  //菜单按钮
        CanvasGroup pullDownCanvas; //菜单的的CanvasGroup组件
        Button _MianshuBtn; //面熟按钮
        Text _MianshuDesc;  //面熟按钮描述
        GameObject _MianshuTimeGo;  //面熟倒计时组件
        Text _MianshuTimeTxt;   //面熟倒计时
        bool hasInit = false;
        GameObject _boxMenu_redpoint;

        GameObject _boxSetting_redpoint;
        Transform nodeRoundInfo;    //轮数信息的根节点
        RectTransform imgRoundBg;   //轮数信息的背景图
        Text txtRound;  //轮数信息的文本
        Transform roundContainer;   //轮数信息的容器
        Transform roundItem;

        Transform TopRight;
        Transform TopRightActivity; //创意活动区域
        DarkCardsKingGuaJian _darkCardsKingGuaJian;

        /// <summary>
        /// Duration of each step in the menu sequences. Packing up 4 buttons runs 4 steps plus one
        /// for the menu button, 5 × 0.06 = 0.3 s, the same length as the container tween.
        /// </summary>
        const float moveTime = 0.06f;

        //新神鲨周卡
        private UnityEngine.UI.Button _sharkChargeBtn;

        private bool _isCallSharkBtnInit = false;

        /// <summary>
        /// Frame count used by Update to swap the description and the countdown every 300 frames;
        /// it is reset when the countdown ends.
        /// </summary>
        private int counter;
        public void Init()
        {

            // Guards against wiring the click handlers twice if Init is called again.
            if (hasInit) return;
            hasInit = true;

            btnExit = transform.Find("TopLeft/btn_exit").GetComponent<UIButtonScale>();
            btnBeilv = transform.Find("btn_beilv").GetComponent<UIButtonScale>();
            TopRight = transform.Find("TopRight");

            downPartTrans = TopRight.Find("downPart").GetComponent<RectTransform>();
            downPartCanvas = downPartTrans.GetComponent<CanvasGroup>();
            _boxMenu_redpoint = TopRight.Find("BtnMenu/redpoint").gameObject;
            _boxSetting_redpoint = TopRight.Find("BtnSetting/redpoint").gameObject;

            pullDownButton = TopRight.Find("BtnMenu").GetComponent<UIButtonScale>();
            pullDownCanvas = TopRight.Find("BtnMenu").GetComponent<CanvasGroup>();
            GameCommon.RegisterButtonClickEvent(pullDownButton, PullDownMenu);

            TopRightActivity = transform.Find("TopRightActivity");
            _MianshuBtn = transform.Find("TopRightActivity/btn_mianshu").GetComponent<UnityEngine.UI.Button>();
            _MianshuBtn.onClick.AddListener(OpenMianshu);
            _MianshuDesc = transform.Find("TopRightActivity/btn_mianshu/btn_MianshuCommon/yao/desc").gameObject.GetComponent<UnityEngine.UI.Text>();
            _MianshuTimeGo = _MianshuBtn.transform.Find("btn_MianshuCommon/time").gameObject;
            _MianshuTimeTxt = _MianshuBtn.transform.Find("btn_MianshuCommon/time/txt").GetComponent<UnityEngine.UI.Text>();

            nodeRoundInfo = transform.Find("TopLeft/nodeRoundInfo");
            imgRoundBg = nodeRoundInfo.Find("img_round").GetComponent<RectTransform>();
            txtRound = nodeRoundInfo.Find("txt_round").GetComponent<Text>();
            roundContainer = nodeRoundInfo.Find("container");
            roundItem = nodeRoundInfo.Find("roundItem");
            // The null-conditional leaves the field null when the node path is missing, and the
            // setup below is then skipped.
            _darkCardsKingGuaJian = transform.Find("TopLeft/nodeRoundInfo/andouwangRoot/DarkCardsKingGuaJian")?.gameObject.TryAddComponent<DarkCardsKingGuaJian>();
            if (_darkCardsKingGuaJian != null)
            {
                _darkCardsKingGuaJian.InitUi();
                _darkCardsKingGuaJian.SetState(true);
            }

            // The task button is appended before UpdateBtnsStatus runs, so the parallel lists and
            // the menu height already include it.
            if (!MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode && TopRight.Find("BtnTask") != null)
            {
                btnList.Add("BtnTask");
            }
            // UpdateBtnsStatus ends with InitSetting, so the menu starts collapsed with only the
            // menu button visible.
            UpdateBtnsStatus();
            RegisterBtnsEventFunc();
            ShowSharkChargeIcon();
            UpdateMianshuIcon();
            HideRoundInfo();
            // While this node is inactive, Update returns at its first line and the Mianshu
            // countdown does not tick.
            TopRightActivity.gameObject.SetActiveEx(false);
            //秒进直接破产的时候，退出会直接坏掉，不让他老实再退出去
            if (MonoSingleton<LobbyMgr>.Instance.isQuickStart)
            {
                // Exit is disabled for a delay of 3 right after a quick start, then a timer turns
                // it back on.
                btnExit.enabled = false;
                Timer.DelayCallBack(3, (obj) =>
                {
                    btnExit.enabled = true;
                });
            }
            //回放不需要退出按钮
            if (MonoSingleton<ReplayManager>.Instance.isReplay || MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
            {
                // This runs after the quick-start timer is set up, so in replay or fans-match mode
                // the button stays hidden even after that timer enables it.
                btnExit.gameObject.SetActiveEx(false);
            }

        }
        public void OnEnable()
        {
            // Each registration here pairs with an Unregister in OnDisable, so these handlers only
            // run while the component is enabled.
            EventCenter.Instance.Register(UIEventType.UI_MIANSHU_UPDATE, UpdateMianshuIcon);
            EventCenter.Instance.Register(UIEventType.UI_LOBBY_BAG_RED_POINT_UPDATE, Updateredpoint);
            EventCenter.Instance.Register(UIEventType.DarkCard_UpdateBackState, UpdateBackState);
            EventCenter.Instance.Register(GameEventID.Bankrup, BankruptToLobby);
        }
        public void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_MIANSHU_UPDATE, UpdateMianshuIcon);
            EventCenter.Instance.Unregister(UIEventType.UI_LOBBY_BAG_RED_POINT_UPDATE, Updateredpoint);
            EventCenter.Instance.Unregister(UIEventType.DarkCard_UpdateBackState, UpdateBackState);
            EventCenter.Instance.Unregister(GameEventID.Bankrup, BankruptToLobby);
        }

        //按钮响应事件
        void RegisterBtnsEventFunc()
        {

            GameCommon.RegisterButtonClickEvent(btnBeilv, (UnityEngine.UI.Button btn) =>
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DarkCardRateDetail>();
            });

            GameCommon.RegisterButtonClickEvent(btnExit, (UnityEngine.UI.Button btn) =>
            {
                // 游客引导
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableDarkCard>())
                {
                  MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("dark_cards");
                  EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_LOCAL_BG_SHOW, false);
                  EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_SHOW, false);
                }
                else
                {
                    string[] kvs = { "card1", "system", "card2", "tuichu" };
                    // Cross-table state and cached results are cleared along with the leave
                    // request, so the next table starts without them.
                    SniperAnchorMgr.Instance.isTableToTable = false;
                    //退出游戏重置摸底对决打开状态
                    DarkCardManager.Instance.inGame = false;
                    MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "darkCardTableClick", kvs);
                    TableMsgSender.Instance.SendMsg_RoomLeave();
                    TargetTaskMgr.Instance.targetTaskResult = null;
                    SniperAnchorMgr.Instance.matchResult = null;
                    SniperAnchorMgr.Instance.sniperTableResult = null;
                }
            });
            // From here on the menu buttons are passed as Transforms found under TopRight. Each
            // one logs its own analytics key and then collapses the menu.
            GameCommon.RegisterButtonClickEvent(TopRight.Find("BtnArise"), (UnityEngine.UI.Button btn) =>
            {

                string[] kvs = { "card1", "system", "card2", "shouqi" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "darkCardTableClick", kvs);

                PackUpMenu();
            });
            GameCommon.RegisterButtonClickEvent(TopRight.Find("BtnSetting"), (UnityEngine.UI.Button btn) =>
            {
                string[] kvs = { "card1", "system", "card2", "shezhi" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "darkCardTableClick", kvs);
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
                PackUpMenu();
            });
            GameCommon.RegisterButtonClickEvent(TopRight.Find("BtnRule"), (UnityEngine.UI.Button btn) =>
            {
                string[] kvs = { "card1", "system", "card2", "rule" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "darkCardTableClick", kvs);
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGameRuleV4View>();
                PackUpMenu();
            });
            //扇贝赛模式不能开启任务
            if (!MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
            {
                Transform BtnTask = TopRight.Find("BtnTask");
                if (BtnTask != null)
                {
                    // The task button is shown and bound only outside fans-match mode, which
                    // matches the condition under which Init added it to btnList.
                    GameObjectEx.SetActiveEx(BtnTask.gameObject, true);
                    GameCommon.RegisterButtonClickEvent(BtnTask, (UnityEngine.UI.Button btn) =>
                    {
                        UITaskInTableMgr.Instance.SendBaseInfo(false);
                        PackUpMenu();
                    });
                    // This runs after UpdateBtnsStatus (Init calls it first), so it replaces the
                    // computed height. With 4 buttons that height would be 90*4 + 4*3 + 30 = 402,
                    // and here it becomes 400.
                    downPartTrans.sizeDelta = new Vector2(90, 400);
                }
            }
        }

        /// <summary>
        /// Bankruptcy handler: it marks the bankrupt-to-lobby flag, clears the in-game flag and
        /// target task result, and sends the same room-leave message as the exit button.
        /// </summary>
        void BankruptToLobby()
        {
            MonoSingleton<TableManager>.Instance.isBankruptToLobby = true;
            //退出游戏重置摸底对决打开状态
            DarkCardManager.Instance.inGame = false;
            SniperAnchorMgr.Instance.isTableToTable = false;
            TableMsgSender.Instance.SendMsg_RoomLeave();
            TargetTaskMgr.Instance.targetTaskResult = null;
        }
        /// <summary>
        /// 获取轮数信息的位置
        /// </summary>
        /// <param name="round">轮数，从1开始</param>
        public Vector3 GetRoundInfoPos(int round)
        {
            // Rounds below 1 are clamped to 1. On the first round the canvases are forced to
            // rebuild so the child positions reflect the layout set by InitRoundInfo.
            if (round < 1) round = 1;
            if (round == 1) Canvas.ForceUpdateCanvases();
            var index = round - 1;
            var item = roundContainer.GetChild(index);
            if (item != null)
            {
                // Returns the world position of the child at round-1, for example the third child
                // for round 3. If no child comes back, the container position is used instead.
                return item.position;
            }
            return roundContainer.position;
        }
        /// <summary>
        /// 指定的轮数展示轮数顺延按钮效果
        /// </summary>
        public void ShowRoundAni(int round)
        {
            // The lookup is by child name ("bg" plus the round number), so a round with no such
            // child does nothing.
            var item = roundContainer.Find("bg" + round);
            if (item != null)
            {
                item.Find("fankuiAni").gameObject.SetActiveEx(true);
            }
        }
        /// <summary>
        /// 取消轮数顺延按钮动效展示
        /// </summary>
        public void HideAllRoundAni()
        {
            // Walks every child, including those hidden by InitRoundInfo, and switches off each
            // "fankuiAni" node.
            var childCount = roundContainer.childCount;
            for (var i = 0; i < childCount; i++)
            {
                var item = roundContainer.GetChild(i);
                if (item != null)
                {
                    item.Find("fankuiAni").gameObject.SetActiveEx(false);
                }
            }
        }
        /// <summary>
        /// 初始化轮数信息
        /// </summary>
        /// <param name="totalRound">总的轮数</param>
        public void InitRoundInfo(int totalRound = 5)
        {
            // Items are 32 wide with a gap of 6, and item i is centred at 38*i + 16, so rounds 1,
            // 2 and 3 sit at x = 16, 54 and 92.
            var width = 32f;
            var space = 6f;
            var childCount = roundContainer.childCount;
            // With fewer rounds than children, the first totalRound children are placed and the
            // rest hidden. Otherwise existing children are reused and roundItem is cloned for the
            // shortfall, and the clones stay for later calls.
            if (totalRound < childCount)
            {
                for (var i = 0; i < totalRound; i++)
                {
                    var item = roundContainer.GetChild(i);
                    item.gameObject.SetActiveEx(true);
                    item.localPosition = new Vector3((width + space) * i + width / 2, 0, 0);
                }
                for (var i = totalRound; i < childCount; i++)
                {
                    var item = roundContainer.GetChild(i);
                    item.gameObject.SetActiveEx(false);
                }
            }
            else
            {
                for (var i = 0; i < totalRound; i++)
                {
                    Transform add = null;
                    if (i < childCount)
                    {
                        add = roundContainer.GetChild(i);
                    }
                    else
                    {
                        add = GameObject.Instantiate(roundItem, roundContainer);
                    }
                    add.gameObject.SetActiveEx(true);
                    add.localPosition = new Vector3((width + space) * i + width / 2, 0, 0);
                }
            }
            // For 5 rounds the width is 160 + 24 + 204 = 388 and the x offset is 0. For 6 rounds
            // it is 426 with offset 19, so the background grows by half its extra width to each
            // side of a shifted centre.
            var bgWidth = width * totalRound + (totalRound - 1) * space + 204;
            imgRoundBg.sizeDelta = new Vector2(bgWidth, 76);
            imgRoundBg.anchoredPosition = new Vector3((bgWidth - 388) / 2, 0, 0);
        }
        /// <summary>
        /// 展示轮数信息
        /// </summary>
        /// <param name="curRound">当前轮数</param>
        /// <param name="totalRound">总轮数(默认5)</param>
        public void ShowRoundInfo(int curRound, int totalRound = 5)
        {
            if (!nodeRoundInfo.gameObject.activeSelf)
            {
                nodeRoundInfo.gameObject.SetActiveEx(true);
            }
            // Rich-text size tag: the "cur/total" part is drawn at size 32 inside the round label.
            txtRound.text = string.Format("第<size={0}>{1}/{2}</size>轮", 32, curRound, totalRound);
            // Only children that exist are touched. For curRound 3, items 1 to 3 show
            // "finishRound" and only item 3 shows "curRound", so the current round also counts as
            // finished.
            for (var i = 0; i < totalRound; i++)
            {
                if (i < roundContainer.childCount)
                {
                    var item = roundContainer.GetChild(i);
                    var curRoundGo = item.Find("curRound").gameObject;
                    var finishRoundGo = item.Find("finishRound").gameObject;
                    var index = i + 1;
                    GameObjectEx.SetActiveEx(curRoundGo, index == curRound);
                    GameObjectEx.SetActiveEx(finishRoundGo, index <= curRound);
                }
            }
        }
        public void HideRoundInfo()
        {
            if (nodeRoundInfo.gameObject.activeSelf)
            {
                nodeRoundInfo.gameObject.SetActiveEx(false);
            }
        }
        public void InitSetting()
        {
            // Collapsed state: the container is squashed to a quarter of its height and made
            // transparent, each button is invisible at scale zero, and the menu button is fully
            // shown. The loop bounds on canvasArray, and the Unity null checks skip missing
            // components.
            downPartTrans.localScale = new Vector3(1.0f, 0.25f, 1);
            downPartCanvas.alpha = 0;
            for (int i = 0; i < canvasArray.Count; i++)
            {
                if (canvasArray[i])
                    canvasArray[i].alpha = 0;
                if (transArray[i])
                    transArray[i].localScale = Vector3.zero;
            }
            pullDownButton.transform.localScale = Vector3.one;
            pullDownCanvas.alpha = 1;
        }
        public void OnClickTuoGuan()
        {
            // Only when hosting is allowed, it sends the opposite of the current hosting state as
            // the requested new state.
            if(DarkCardManager.Instance.canTuoGuan)
            {
                EventCenter.Instance.SendEvent(UIEventType.XL_UPDATE_TUOGUAN, !DarkCardManager.Instance.isTuoGuan);
            }

        }

        public void PackUpMenu()
        {
            // Ignored while an open or close animation is still running.
            if (isMoving)
                return;

            isMoving = true;
            // Snaps to the fully expanded state first, so the close animation always starts from
            // the same values whatever state came before.
            downPartTrans.localScale = new Vector3(1, 1, 1);
            downPartCanvas.alpha = 1;

            for (int i = 0; i < btnList.Count; i++)
            {
                if (canvasArray[i])
                    canvasArray[i].alpha = 1;
                if (transArray[i])
                    transArray[i].localScale = Vector3.one;
            }

            pullDownButton.transform.localScale = Vector3.zero;
            pullDownCanvas.alpha = 0;

            // The container shrink and fade run outside the sequence, alongside the button steps
            // that follow.
            downPartTrans.DOScale(new Vector3(1, 0.25f, 1), 0.3f);
            DOTween.To(() => downPartCanvas.alpha, v => downPartCanvas.alpha = v, 0, 0.3f);

            var sequence = DOTween.Sequence();

            // Buttons fade and shrink from last to first, one moveTime step each, with alpha and
            // scale joined in each step. The copy of i gives each lambda its own index.
            for (int i = btnList.Count - 1; i >= 0; i--)
            {
                int index = i;
                sequence.Append(DOTween.To(() => canvasArray[index].alpha, v => canvasArray[index].alpha = v, 0, moveTime));
                sequence.Join(DOTween.To(() => transArray[index].localScale, v => transArray[index].localScale = v, Vector3.zero, moveTime));
            }

            sequence.Append(DOTween.To(() => pullDownCanvas.alpha, v => pullDownCanvas.alpha = v, 1, moveTime));
            sequence.Join(pullDownButton.transform.DOScale(Vector3.one, moveTime));

            sequence.AppendCallback(() =>
            {
                // The container ends at scale zero rather than the quarter height of the tween.
                downPartTrans.localScale = Vector3.zero;
                isMoving = false;
            });
        }

        public void PullDownMenu()
        {
            if (isMoving)
                return;

            isMoving = true;
            string[] kvs = { "card1", "system", "card2", "menu" };
            MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "darkCardTableClick", kvs);

            // Starts from the collapsed state, the same one InitSetting sets, before the open
            // animation.
            downPartTrans.localScale = new Vector3(1.0f, 0.25f, 1);
            downPartCanvas.alpha = 0;

            for (int i = 0; i < btnList.Count; i++)
            {
                if (canvasArray[i])
                    canvasArray[i].alpha = 0;
                if (transArray[i])
                    transArray[i].localScale = Vector3.zero;
            }

            pullDownButton.transform.localScale = Vector3.one;
            pullDownCanvas.alpha = 1;

            var sequence = DOTween.Sequence();

            // First step: the menu button fades and shrinks away.
            sequence.Append(DOTween.To(() => pullDownCanvas.alpha, v => pullDownCanvas.alpha = v, 0, moveTime));
            sequence.Join(pullDownButton.transform.DOScale(Vector3.zero, moveTime));

            sequence.AppendCallback(() =>
            {
                // The first button's scale tween and the container tweens are started from a
                // callback, not appended, so they run freely while the sequence moves on to the
                // button fades.
                DOTween.To(() => transArray[0].localScale, v => transArray[0].localScale = v, Vector3.one, moveTime);
                DOTween.To(() => downPartCanvas.alpha, v => downPartCanvas.alpha = v, 1, 0.3f);
                downPartTrans.DOScale(Vector3.one, 0.3f);
            });

            // The first button gets only an alpha step here because its scale was started in the
            // callback above. Each later button gets an alpha and a scale tween joined as one
            // step.
            sequence.Append(DOTween.To(() => canvasArray[0].alpha, v => canvasArray[0].alpha = v, 1, moveTime));

            for (int i = 1; i < btnList.Count; i++)
            {
                int index = i;
                sequence.Append(DOTween.To(() => canvasArray[index].alpha, v => canvasArray[index].alpha = v, 1, moveTime));
                sequence.Join(DOTween.To(() => transArray[index].localScale, v => transArray[index].localScale = v, Vector3.one, moveTime));
            }
            sequence.AppendCallback(() =>
            {
                isMoving = false;
            });
        }
        public void ShowSharkChargeIcon()
        {
            // When the manager says not to show it, any existing button is hidden and nothing is
            // loaded.
            if (!MonoSingleton<SharkChargeMgr>.Instance.ShowSharkChargeIcon)
            {
                if (_sharkChargeBtn != null)
                {
                    _sharkChargeBtn.gameObject.SetActiveEx(false);
                }
                return;
            }
            // The prefab is loaded and instantiated only while no instance exists. After that,
            // later calls just re-show the kept instance.
            if (_sharkChargeBtn == null)
            {
                var prefabName = "UI/Prefabs/View/sharkChargeCommon/btn_sharkChargeCommon.prefab";
                // One channel uses a different prefab variant of the button.
                if (Singleton<EvmeTia.AppInfoManager>.Instance.isNeededChannel("DOUYINZB"))
                {
                    prefabName = "UI/Prefabs/View/sharkChargeDy/btn_sharkChargeDy.prefab";
                }
                var btnParent = transform.Find("TopRightActivity");
                ResourceMgr.Instance.LoadAsync(prefabName, typeof(GameObject), (UnityEngine.Object obj) =>
                {
                    if (obj != null && btnParent != null)
                    {
                        var loadBtn = (obj as GameObject).GetComponent<Button>();
                        _sharkChargeBtn = UnityEngine.Object.Instantiate(loadBtn, btnParent);
                        // Moved to the last child of TopRightActivity.
                        _sharkChargeBtn.transform.SetAsLastSibling();
                        _sharkChargeBtn.onClick.RemoveAllListeners();
                        _sharkChargeBtn.onClick.AddListener(SharkChargeBtnFunc);
                        // Exactly one of the two descriptions is shown, chosen by the privilege
                        // flag. The else branch below repeats this on every later call, so the
                        // text follows changes to the flag.
                        _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                        _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                    }
                }
                , true
                , false);
            }
            else
            {
                _sharkChargeBtn.gameObject.SetActiveEx(true);
                _sharkChargeBtn.transform.SetAsLastSibling();
                _sharkChargeBtn.transform.Find("yao/desc").gameObject.SetActive(!MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
                _sharkChargeBtn.transform.Find("yao/desc2").gameObject.SetActive(MonoSingleton<SharkChargeMgr>.Instance.IsPrivilege);
            }
        }
        void SharkChargeBtnFunc()
        {
            MonoSingleton<SharkChargeMgr>.Instance.OnClickShakeBtn(2);
        }

        public void HideSharkChargeIcon()
        {
            if (_sharkChargeBtn != null)
            {
                _sharkChargeBtn.gameObject.SetActiveEx(false);
            }
        }

        void OpenMianshu()
        {
            // A privilege level of 0 or above opens the VIP view; a negative one opens the normal
            // view and records an analytics event. The click sound plays in both cases.
            if (Singleton<MianshuMgr>.Instance.mianshuInfo.mianshu.privilegeLevel >= 0)
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuVipView>();
            }
            else
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIMianshuView>();
                MonoSingleton<EvmeTia.GAManager>.Instance.track("GameWinPopMianShu");
            }
            SoundMgr.Instance.PlayVoice("btn_click_positive");
        }
        void UpdateMianshuIcon()
        {

            // Shown only when the info exists, showIcon is 1 and showTimestamp is not yet past. A
            // timestamp equal to now still shows the button, and Update hides it on that frame
            // since the remaining time is 0.
            if (Singleton<MianshuMgr>.Instance.mianshuInfo != null && Singleton<MianshuMgr>.Instance.mianshuInfo.showIcon == 1)
            {
                if (_MianshuBtn)
                {
                    _MianshuBtn.gameObject.SetActive(true);
                }
                if (Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp - int.Parse(GameUtils.GetUniversalTimeSec().ToString()) < 0)
                {
                    if (_MianshuBtn)
                    {
                        _MianshuBtn.gameObject.SetActive(false);
                    }
                }

            }
            else
            {
                if (_MianshuBtn)
                {
                    _MianshuBtn.gameObject.SetActive(false);
                }
            }
        }

        private void Update()
        {
            // Needs Init to have set TopRightActivity, and does nothing while that node is
            // inactive.
            if (!TopRightActivity.gameObject.activeSelf) return;
            if (_MianshuBtn && _MianshuBtn.gameObject.activeSelf)
            {
                // Remaining seconds until showTimestamp. mianshuInfo is read without a null check
                // because the button is only active after UpdateMianshuIcon saw non-null info.
                int lastTime = Singleton<MianshuMgr>.Instance.mianshuInfo.showTimestamp
                        - int.Parse(GameUtils.GetUniversalTimeSec().ToString());
                _MianshuTimeTxt.text = GameUtils.GetLastTimeStr(lastTime, true);
                // Once the time runs out the button is hidden and the counter reset. It still goes
                // up to 1 below, so the next swap happens 300 frames later.
                if (lastTime <= 0)
                {
                    _MianshuBtn.gameObject.SetActive(false);
                    counter = 0;
                }
                counter++;
                // Every 300 frames the description and the countdown trade places, so only one of
                // them is shown at a time.
                if (counter % 300 == 0)
                {
                    if (_MianshuTimeGo.gameObject.activeSelf)
                    {
                        _MianshuDesc.gameObject.SetActive(true);
                        _MianshuTimeGo.gameObject.SetActive(false);
                    }
                    else
                    {
                        _MianshuDesc.gameObject.SetActive(false);
                        _MianshuTimeGo.gameObject.SetActive(true);
                    }
                }
            }
        }

        public void Updateredpoint()
        {
            // Hides both red points on any bag red-point update, whatever the event carries.
            _boxMenu_redpoint.SetActive(false);
            _boxSetting_redpoint.SetActiveEx(false);
        }
        public void UpdateBtnsStatus()
        {
            // The lists are rebuilt from scratch on each call, so calling again after btnList
            // changes does not duplicate entries.
            transArray.Clear();
            canvasArray.Clear();
            btnArray.Clear();

            for (int i = 0; i < btnList.Count; i++)
            {              
                Transform btn = TopRight.Find(btnList[i]);
                if (btn)
                {
                    transArray.Add(btn.GetComponent<RectTransform>());
                    canvasArray.Add(btn.GetComponent<CanvasGroup>());
                    btnArray.Add(btn.GetComponent<UIButtonScale>());
                }
            }

            // Each button is 90 tall with a gap of 4, plus 30 of padding. For 3 buttons: 270 + 8 +
            // 30 = 308.
            int height = 90 * btnList.Count + 4 * (btnList.Count - 1) + 30;
            downPartTrans.SetSizeDeltaHeight(height);
            InitSetting();
        }
        public void UpdateBackState(int state)
        {
            // A state of 1 shows the exit button and any other value hides it. In fans-match mode
            // it is always hidden.
            var showBackBtn = state == 1;
            if (MonoSingleton<FansMatchManager310>.Instance.isFansMatchMode)
            {
                showBackBtn = false;
            }
            if (btnExit)
            {
                btnExit.gameObject.SetActiveEx(showBackBtn);
            }
        }
    }
}
