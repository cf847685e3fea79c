/*
 * Shows one barrage line and turns its button into a jump to that streamer's game. InitItemInfo
 * writes the text, then rebinds the button. A click marks a table-to-table move when a table game
 * is in progress, raises isQuickStart and sends the quick-start request for the barrage's
 * streamer. It then closes whichever settlement, sniping-result and defend-result windows are
 * open. For each open settlement window it sends that mode's leave-table event where one exists,
 * closes the window, and closes the pop and barrage views.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    /// <summary>
    /// 狙击界面-弹幕
    /// </summary>
    public class SniperAnchorPopItem : MonoBehaviour
    {
        /// <summary>
        /// 弹出信息内容
        /// </summary>
        Text content;
        Button button;

        private void Awake()
        {
            content = UITools.GetChild("content", transform).GetComponent<Text>();
            button = UITools.GetChild("btn_go", transform).GetComponent<Button>();
        }

        void OnDisable()
        {
            
        }

        /// <summary>
        /// 更新列表显示
        /// </summary>
        public void InitItemInfo(BarrageItem pop)
        {
            // Unity null check on the cached text before writing the barrage text.
            if (content)
            {
                content.text = pop.text;
            }
            // Cleared first so a reused item keeps one listener, bound to the latest pop.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                //从牌桌直接前往
                if (MonoSingleton<TableManager>.Instance.IsInTableGame())
                {
                    Singleton<SniperAnchorMgr>.Instance.isTableToTable = true;
                }
                //点击音效
                SoundMgr.Instance.PlayVoice("effect_btn_click");
                //开始游戏
                MonoSingleton<LobbyMgr>.Instance.isQuickStart = true;
                //狙击开始请求设置
                Singleton<SniperAnchorMgr>.Instance.SendReqQuickStart(pop.clientParams.streamerId, "");
                //关闭各玩法结算界面
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanXL>())
                {
                    // The XL settlement sends both its close event and its leave-table event
                    // before its window closes.
                    EventCenter.Instance.SendEvent(EventCenterEnum.XLJiesuanClose);
                    EventCenter.Instance.SendEvent(EventCenterEnum.XLLeaveTable);
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanXL>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorBarrageView>();
                }
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanJD>())
                {
                    EventCenter.Instance.SendEvent(EventCenterEnum.JDLeaveTable);
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanJD>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorBarrageView>();
                }
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanBigbang>())
                {
                    EventCenter.Instance.SendEvent(EventCenterEnum.BigbangLeaveTable);
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanBigbang>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorBarrageView>();
                }
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanNormal4>())
                {
                    EventCenter.Instance.SendEvent(EventCenterEnum.Normal4LeaveTable);
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanNormal4>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorBarrageView>();
                }
                // The TDLZ and 残局 settlements close without sending any leave-table event.
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanTDLZ>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanTDLZ>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorBarrageView>();
                }
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanErDou>())
                {
                    EventCenter.Instance.SendEvent(EventCenterEnum.ErDouLeaveTable);
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanErDou>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorBarrageView>();
                }
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanPDK>())
                {
                    EventCenter.Instance.SendEvent(EventCenterEnum.PDKLeaveTable);
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanPDK>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorBarrageView>();
                }
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UICanjuJiesuan>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICanjuJiesuan>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorPopView>();
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorBarrageView>();
                }
                //狙击结果界面关闭
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISniperAnchorSniperBigSuccessView>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorSniperBigSuccessView>();
                }
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISniperAnchorSniperFailView>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorSniperFailView>();
                }
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISniperAnchorSniperSuccessView>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorSniperSuccessView>();
                }
                //防守结果界面关闭
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISniperAnchorDefendFailView>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorDefendFailView>();
                }
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISniperAnchorDefendSuccessView>())
                {
                    MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorDefendSuccessView>();
                }
            });
        }
    }
}
