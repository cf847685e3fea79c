/*
 * Drives the dice game's network exchange: it listens on the dizhu channel while alive, sends
 * enter and play requests, and keeps the latest replies in public fields for the view to read. An
 * enter reply either opens UIDiceGameView or, when it is already open, raises ReceiveDiceBaseInfo;
 * a play reply is stored and announced with ReceiveDiceGamePlay. The enter type chosen in
 * SendBaseReq is remembered and later sent as the ticket type of each play request, so SendBaseReq
 * should precede SendTurnReq when the type matters.
 */
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    public class DiceGameMgr : MonoSingleton<DiceGameMgr>
    {
        public DiceGameType DiceGameType = DiceGameType.Low;
        public DiceGameEnterType DiceGameEnterType = DiceGameEnterType.Disposable;
        /// <summary>
        /// Overwritten by every enter reply, even one whose result is null, in which case no window
        /// or event follows.
        /// </summary>
        public DiceGameBaseResult DiceGameResult = null;
        /// <summary>
        /// Overwritten by each play reply just before ReceiveDiceGamePlay is raised.
        /// </summary>
        public DiceGamePlayResult DiceGamePlayResult = null;
        
        protected override void Init()
        {
            RegisterMsg();
            RegisterEvent();
        }

        public void OnDestroy()
        {
            UnRegisterMsg();
            UnRegisterEvent();
        }

        private void RegisterMsg()
        {
            // Init and OnDestroy pair this registration with its removal, so the handler lives as
            // long as the component.
            QMsgService.Instance.RegisterMsg("dizhu", ReciveMsg);
        }

        private void UnRegisterMsg()
        {
            QMsgService.Instance.UnregisterMsg("dizhu", ReciveMsg);
        }

        public void RegisterEvent()
        {
           
        }

        public void UnRegisterEvent()
        {

        }

        public void ReciveMsg(TMsgBody netpackage)
        {
            if (netpackage.registerObj != null)
            {
                if (netpackage.Name == "dizhu")
                {
                    switch (netpackage.ActionName)
                    {
                        case "hyllDiceEnter":
                            {
                                DiceGameResult = (netpackage.registerObj as DiceGameBasePackage).result;
                                if (DiceGameResult != null)
                                {
                                    // When the view is already open it is told by event; otherwise
                                    // it is opened and no event is sent here.
                                    if (DDZUIMgr.Instance.GetWindowActive<UIDiceGameView>())
                                    {
                                        EventCenter.Instance.SendEvent(NormalGameEvent.ReceiveDiceBaseInfo);
                                    }
                                    else
                                    {
                                        DDZUIMgr.Instance.OpenWindow<UIDiceGameView>();
                                    }
                                }
                                break;
                            }
                        case "hyllDicePlay":
                            {
                                this.DiceGamePlayResult = (netpackage.registerObj as DiceGamePlayPackage).result;
                                EventCenter.Instance.SendEvent(NormalGameEvent.ReceiveDiceGamePlay);
                                break;
                            }
                    }
                }
            }
        }
        
        /// <summary>
        /// Records the type before sending so the following play requests carry it as their ticket
        /// type.
        /// </summary>
        public void SendBaseReq(DiceGameEnterType type)
        {
            this.DiceGameEnterType = type;
            var sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "hyllDiceEnter");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        /// <summary>
        /// Keeps the previously recorded enter type, which starts as Disposable.
        /// </summary>
        public void SendBaseReqNotype()
        {
            var sendPackage = QMessageTools.GetBaseSendPackage("dizhu", "hyllDiceEnter");
            QMsgService.Instance.SendMsg(sendPackage);
        }

        public void SendTurnReq(bool useBuff)
        {
            var sendPackage = QMessageTools.GetBaseSendPackage<DiceGameActionVo>("dizhu", "hyllDicePlay");
            DiceGameActionVo vo = sendPackage.@params as DiceGameActionVo;
            // The enter type goes out as its integer enum value, so renumbering DiceGameEnterType
            // changes what is sent.
            vo.ticketType = (int)this.DiceGameEnterType;
            vo.useBuff = useBuff;
            QMsgService.Instance.SendMsg(sendPackage);
        }
    }
}
