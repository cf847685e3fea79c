/*
 * Requests a startup fund from the server and handles the reply on the "dizhu" channel. Each
 * reply's result is stored, the fund window opens when the reply has no error message, and an open
 * welfare lobby refreshes its list. StartGame is a quick-start dispatcher. It does nothing while a
 * settlement window is open. Otherwise it hands off to the manager of the first active table
 * window it checks, and if none is active it falls back to a room quick start using CurRoomId and
 * CurMixId.
 */
using UnityEngine;
using QFramework;
using DDZ.UI;
namespace DDZ {
    public class StartupFundMgr : MonoSingleton<StartupFundMgr> {
        /// <summary>
        /// Last startup-fund result received; it stays null until the first apply_startup_fund
        /// reply is handled.
        /// </summary>
        public StartupFundResult Info { get; set; }
        /// <summary>
        /// Room used only by the fallback branch of StartGame; the value 0 stops that fallback from
        /// sending anything.
        /// </summary>
        public int CurRoomId { get; set; }
        public string CurMixId { get; set; }
        /// <summary>
        /// The listener is registered here so that replies to SendApplyStartupFund reach
        /// MsgHandler; without it, Info would never be set.
        /// </summary>
        protected override void Init ( ) {
            base.Init ( );
            RegisterListener ( );
        }
        private void RegisterListener () {
            QMsgService.Instance.RegisterMsg ( "dizhu" , MsgHandler );
        }
        /// <summary>
        /// Called for every message on the "dizhu" channel, but it acts only on apply_startup_fund;
        /// every other action falls to the empty default.
        /// </summary>
        private void MsgHandler ( TMsgBody netpackage ) {
            string action = netpackage.ActionName;
            switch (action) {
                case "apply_startup_fund":
                    // The as-cast relies on registerObj being a StartupPackage for this action.
                    Info = ( netpackage.registerObj as StartupPackage ).result;
                    // A null or empty errMsg counts as success; otherwise the error is only logged
                    // and no window opens.
                    if ( string.IsNullOrEmpty ( Info.errMsg ) ) {
                        DDZUIMgr.Instance.OpenWindow<UIStartupFundView> ( );
                    } else {
                        GameCommon.ColorDebug ( Info.errMsg );
                    }
                    // This runs after both success and error, so an open welfare lobby re-requests
                    // its list after every reply.
                    if ( DDZUIMgr.Instance.GetWindowActive<WelfareLobby> ( ) ) {
                        WelfareMgr.Instance.SendMsgList ( );
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// The reply to this package comes back through MsgHandler, which fills Info.
        /// </summary>
        public void SendApplyStartupFund () {
            BaseNetSendPackage package = QMessageTools.GetBaseSendPackage ( "dizhu" , "apply_startup_fund" );
            QMsgService.Instance.SendMsg ( package );
        }
        public void StartGame () {
            // If any listed settlement window is open, quick start returns at once and nothing is
            // sent.
            if ( DDZUIMgr.Instance.GetWindowActive<UIJiesuanJD> ( ) || 
                DDZUIMgr.Instance.GetWindowActive<UIJiesuanErDou> ( ) ||
                DDZUIMgr.Instance.GetWindowActive<UIJiesuanNormal4>( )  ||
                DDZUIMgr.Instance.GetWindowActive<UIJiesuanPDK>( )  ||
                DDZUIMgr.Instance.GetWindowActive<UIJiesuanTDLZ> ( ) || 
                DDZUIMgr.Instance.GetWindowActive<UIJiesuanBigbang> ( ) || 
                DDZUIMgr.Instance.GetWindowActive<UIJiesuanGuanEgg> ( ) || 
                DDZUIMgr.Instance.GetWindowActive<UIJiesuanSuperGuanEgg> ( ) || 
                DDZUIMgr.Instance.GetWindowActive<UIJiesuanGDY> ( ) || 
                DDZUIMgr.Instance.GetWindowActive<UIJiesuanGDY_XL> ( ) || 
                DDZUIMgr.Instance.GetWindowActive<UIJiesuanXL> ( ) || 
                DDZUIMgr.Instance.GetWindowActive<UIJiesuanGoFast> ( ) ||
                DDZUIMgr.Instance.GetWindowActive<UIJiesuanGoFastChip> ( ) ||
                DDZUIMgr.Instance.GetWindowActive<UIJiesuanTALVARIO> ( ) ||
                DDZUIMgr.Instance.GetWindowActive<UIJiesuanDLJD> ( ) ) {
                return;
            }
            // Branches are tested in order and only the first active table window is used; for
            // example, with UITableJD and UITableRun both active, only JingdianManager starts.
            if (DDZUIMgr.Instance.GetWindowActive<UITableJD>()) {
                JingdianManager.Instance.StartGame ( false );
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>()) {
                WuWangZhaManager.Instance.StartGame ( false );
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>()) {
                DLJingdianManager.Instance.StartGame ( false );
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableRun>()) {
                // The run, XL, GDY, TALVARIO and GDY_XL tables check an inGame flag first; while a
                // match is running they log a message and return instead of restarting.
                if (PaodekuaiManager.Instance.inGame) {
                    GameCommon.ColorDebug ( "devuser say 在对局中，不用快开" );
                    return;
                }
                PaodekuaiManager.Instance.StartGame();
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>()) {
                TiandilaiziManager.Instance.StartGame ( false );
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableErdou>()) {
                ErDouManager.Instance.StartGame ( false );
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableNormal4>()) {
                Normal4Manager.Instance.StartGame ( false );
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableXL>()) {
                if (DDZUIMgr.Instance.GetWindowActive<UIJiesuanXL>()) {
                    DDZUIMgr.Instance.CloseWindow<UIJiesuanXL> ( );
                }
                
                if (XLManager.Instance.inGame) {
                    GameCommon.ColorDebug ( "devuser say 在对局中，不用快开" );
                    return;
                }
                XLManager.Instance.SendStartGame ( );
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>()) {
                DDZBigBangManager.Instance.StartGame ( false );
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>()) {
                if (GDYManager.Instance.inGame) {
                    GameCommon.ColorDebug ( "devuser say 在对局中，不用快开" );
                    return;
                }
                GDYManager.Instance.StartGame ( false );
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>()) {
                if (TALVARIOManager.Instance.inGame) {
                    GameCommon.ColorDebug ( "devuser say 在对局中，不用快开" );
                    return;
                }
                TALVARIOManager.Instance.StartGame ( false );
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>()) {
                if (GDYManager_XL.Instance.inGame) {
                    GameCommon.ColorDebug ( "devuser say 在对局中，不用快开" );
                    return;
                }
                GDYManager_XL.Instance.StartGame ( false );
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>()) {
                DDZGuanEggManager.Instance.StartGame ( false );
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableSuperGuanEgg>()) {
                DDZSuperGuanEggManager.Instance.StartGame ( false );
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>()) {
                // Both GoFast table windows re-enter the stored room with 1, while the GoFast main
                // window below passes 0; goFastEnterRoomResult must already be set.
                GoFastContrlMgr.Instance.SendEnterRoomReq ( GoFastContrlMgr.Instance.goFastEnterRoomResult.roomId , 1 );
            } else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFast>()) {
                GoFastContrlMgr.Instance.SendEnterRoomReq ( GoFastContrlMgr.Instance.goFastEnterRoomResult.roomId , 1 );
            } else if (DDZUIMgr.Instance.GetWindowActive<UIGoFastMain>()) {
                GoFastContrlMgr.Instance.SendEnterRoomReq ( GoFastContrlMgr.Instance.goFastEnterRoomResult.roomId, 0 );
            } else if ( CurRoomId != 0 ) {
                TableMsgSender.Instance.SendMsg_QuickStart ( CurRoomId , CurMixId , false , false );
            }
        }
    }
}
