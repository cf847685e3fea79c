/*
 * Runs the end-of-game result flow for the four-player table. ParseMsgGameWin copies the result
 * from Normal4Manager and sends a quick-start pre request. HandleGameWin then works out win or
 * loss, clears and blocks table popups, sends reward share requests, and queues the result
 * screens. After an optional delay, StartQueue shows the first queued item; PlayShowJiesuan shows
 * one item per call, so each later item needs another call. The popup block is lifted only when
 * the normal result screen is dequeued.
 */
using DDZ;
using DDZ.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace DDZ
{
public class Normal4JiesuanMgr : MonoSingleton<Normal4JiesuanMgr>
{
    public DDZ.Table.TableCallGameWin gameWinData;
    public bool isWin;
    public bool isKeepWin;
    public bool keepWinPay;

    public MianshuData normal4DdzMianshuData;
    public BaopeiData normal4DdzBaopeiData;

    public void ParseMsgGameWin()
    {
        gameWinData = MonoSingleton<Normal4Manager>.Instance.gameWinData;
        QuickStartLogicCtrl.Instance.SendReqDizhuQuickStartPre();
        HandleGameWin(gameWinData);
    }
    private void HandleGameWin(DDZ.Table.TableCallGameWin gameWin)
    {
        QDebug.Log("HandleGameWin--->in gameWinData = " + gameWinData + ", gameWinData.stat " + gameWinData.stat);
        //更新结果点数
        isWin = UpdateResultType();

        // 结算时清掉牌桌所有弹窗
        MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
        // 结算时临时关闭牌桌弹窗
        MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);

        QDebug.Log($"test--->isWin={isWin}");
        // 新手开局赢牌或领取红包
        if(isWin) {
            SendReqHallShare3ToGetBurialShare("newerRedEnvelope");
        } else if (!string.IsNullOrEmpty(gameWin.firstLoseBurialId)) {
            QDebug.Log($"test--->");
            SendReqHallShare3ToGetBurialShare(gameWin.firstLoseBurialId);
        }
        //金币特效
        if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null && !string.IsNullOrEmpty(gameWinData.showEffects.gold.name) && gameWinData.showEffects.gold.name.Length > 0)
        {
            // The gold effect is queued before the result screen, so it is shown first.
            showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
        }
        //结算
        showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);
        Singleton<PochanMgr>.Instance.partitionChip = gameWin.partitionChip;

        MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWin, MonoSingleton<Normal4Manager>.Instance.mySeatId);

        float delayTime = 0;
        // A 2.5 s delay applies when chuntian is above 1; otherwise there is none.
        if(gameWinData.stat.chuntian > 1) {
            delayTime = 2.5f;
        }
        MonoSingleton<DDZ.UI.LobbyMgr>.Instance.IsNewUser = false;
        StartCoroutine(StartQueue(delayTime));
    }

    private IEnumerator StartQueue(float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        {
            PlayShowJiesuan();
            MonoSingleton<JingdianManager>.Instance.inGame = false;
            MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
        }
    }
    public void PlayShowJiesuan()
    {
        if (showList.Count > 0)
        {
            JiesuanPopType key = showList.Dequeue();
            switch (key)
            {
                case JiesuanPopType.NORMAL_JIESUAN_POP:
                    MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true); // 打开弹窗开关，打开结算时关闭了
                    OpenJiesuanView();
                    break;
                case JiesuanPopType.EFFECT_GOLD_POP:
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanEffectGoldView>();
                    break;
                default:
                    // Unknown entries are skipped by recursing to the next one.
                    PlayShowJiesuan();
                    break;
            }
        }
    }
    private void OpenJiesuanView()
    {
        // If the table window is not active, no result view opens, although the popup switch has
        // already been turned back on.
        if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>()) {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanNormal4>();
        }
    }

    /// <summary>
    /// 判断结算结果的点数状态
    /// </summary>
    private bool UpdateResultType()
    {
        bool b_win = false;
        // The landlord seat wins only when dizhuwin is 1, every other seat only when it is 0; a
        // non-landlord with dizhuwin 0 gets true, and any other value gives false to all.
        if (MonoSingleton<Normal4Manager>.Instance.mySeatId == MonoSingleton<Normal4Manager>.Instance.dizhuSeatId)
        {
            if (gameWinData.dizhuwin == 1)
            {
                b_win = true;
            }
        }
        else
        {
            if (gameWinData.dizhuwin == 0)
            {
                b_win = true;
            }
        }
        return b_win;
    }

    /// <summary>
    /// 发领取红包请求
    /// </summary>
    public void SendReqHallShare3ToGetBurialShare(string burialId) {
        // Builds the base package for get_burial_share under hall_share3 and fills its params in
        // place before sending.
        var package = QMessageTools.GetBaseSendPackage<DizhuGetburialshareActionVo>("hall_share3", "get_burial_share");
        var actionVo = package.@params as DizhuGetburialshareActionVo;
        actionVo.burialId = burialId;
        actionVo.urlParams = new Dictionary<string, string>();
        actionVo.urlParams.Add("userName", UserData.Instance.userName);
        QMsgService.Instance.SendMsg(package);
    }

    //显示结算队列
    private Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();
}
}
