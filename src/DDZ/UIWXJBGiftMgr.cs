/*
 * A singleton that fetches and shows two kinds of server data sent under the DIZHU message key:
 * the gift offer and the player's active infinite-coin usage. Init registers one message handler
 * and one listener for the reward popup closing, and Destroy removes both. Each reply is stored in
 * a public field before a window is opened from it. When a purchase is flagged as made during a
 * game, closing the reward popup restarts the active table's game and clears the flag.
 * WXJBTimeLimitGet turns a Unix-seconds expiry into a countdown string.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using System;

using DDZ.UI;

namespace DDZ
{
	public class UIWXJBGiftMgr : Singleton<UIWXJBGiftMgr>
	{
        public const string WXGIFT_BUY_TIPCHECK = "WXGIFT_BUY_TIPCHECK";
        public const string WXUSE_TEST_OVER = "WXUSE_TEST_OVER";

		/// <summary>
		/// These action names serve both as the request action and as the switch labels in
		/// MsgBallonPartyHandlre, so each reply is matched by the same string it was sent with.
		/// </summary>
		public const string INFINITE_COIN_INFO = "infinite_coin_info";
		public const string INFINITE_USING_INFO = "user_infiniteCoin_info";

		/// <summary>
		/// Stays -1 until a usage reply that carries a coin record arrives, which sets it to 0.
		/// </summary>
		public int wxjbTipType = -1;
		public int wxjbGiftType = -1;

		public bool isRestartGame = true;

		public UI.WXJBGiftInfo wxjbGiftInfo;
		public UI.WXJBUsingInfo wxjbUsingInfo;
		/// <summary>
		/// BuySucess acts only while this is true and sets it back to false after every run in
		/// which it was true.
		/// </summary>
		public bool wxjbGiftBuyInGame;

		public UI.UserInfiniteCoinInfo wxjbUse;

		public  int turn_count = 0;



		/// <summary>
		/// Destroy has to be called to remove the handlers, because the message service and event
		/// center keep delegates bound to this instance.
		/// </summary>
		protected override void Init()
		{
			base.Init ();
			RegisterMsgHandler ();
		}

		protected void Destroy()
		{
			UnRegisterMsgHandler ();
		}
		private void RegisterMsgHandler()
		{
			QMsgService.Instance.RegisterMsg(MsgKeyWord.DIZHU, this.MsgBallonPartyHandlre);
			EventCenter.Instance.Register(UIEventType.UI_REWARD_POP_VIEW_CLOSED, BuySucess);
		}

		private void UnRegisterMsgHandler()
		{
			QMsgService.Instance.UnregisterMsg(MsgKeyWord.DIZHU, this.MsgBallonPartyHandlre);
			EventCenter.Instance.Unregister(UIEventType.UI_REWARD_POP_VIEW_CLOSED, BuySucess);
		}


		/// <summary>
		/// Receives every DIZHU message, including actions meant for other managers; the switch
		/// ignores any action it does not name.
		/// </summary>
		private void MsgBallonPartyHandlre(TMsgBody netpackage)
		{
			switch (netpackage.ActionName) 
			{
				case INFINITE_COIN_INFO:
					wxjbGiftInfo = (netpackage.registerObj as WXJBGiftInfoPackage).result;
					// The reply is stored in every case, but the window opens only when a result
					// exists and its code is 0 or higher.
					if( wxjbGiftInfo != null  && wxjbGiftInfo.code > -1 )
					{
						MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIWXJBGiftView>();
					}
					break ;
				
				case INFINITE_USING_INFO:
					wxjbUsingInfo = (netpackage.registerObj as WXJBUsingInfoPackage).result;

					// Without a coin record, the earlier wxjbUse and wxjbTipType values are left
					// as they were.
					if (wxjbUsingInfo.userInfiniteCoinInfo != null) {
						wxjbUse = wxjbUsingInfo.userInfiniteCoinInfo;
						wxjbTipType = 0;

						// During a replay the data is still stored, but the tip window is not
						// shown.
						if (!MonoSingleton<ReplayManager>.Instance.isReplay) 
						{
							MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIWXJBUseTipView>();
						}
					}
					break ;
				
			}
		}
			
		/// <summary>
		/// isGameWin is copied into the request's gameWin field and defaults to 0.
		/// </summary>
		public void SendMsgWXGiftViewInfo(int isGameWin= 0)
		{
			BaseNetSendPackage data = QMessageTools.GetBaseSendPackage<WXJBGiftInfoActionVo>(MsgKeyWord.DIZHU, INFINITE_COIN_INFO);
			(data.@params as WXJBGiftInfoActionVo).gameWin = isGameWin;
			QMsgService.Instance.SendMsg(data);
		}

		public void SendMsgWXGiftUsingInfo()
		{
			// The base parameter type is used because this request carries no fields beyond the
			// action name.
			BaseNetSendPackage data = QMessageTools.GetBaseSendPackage<BaseSendActionVoImpl>(
				MsgKeyWord.DIZHU, INFINITE_USING_INFO);
			QMsgService.Instance.SendMsg(data);
		}

		/// <summary>
		/// Runs on every reward popup close. The table windows are checked in a fixed order and
		/// only the first active one is restarted; Paodekuai also broadcasts its start event. The
		/// flag is cleared even when no table window is active.
		/// </summary>
		private void BuySucess()
		{
			if (!wxjbGiftBuyInGame)
				return;

			if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableJD>())
			{
				MonoSingleton<JingdianManager>.Instance.StartGame(false);
			}
			else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableTDLZ>())
			{
				MonoSingleton<TiandilaiziManager>.Instance.StartGame(false);
			}

			else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableRun>())
			{
				MonoSingleton<PaodekuaiManager>.Instance.StartGame();
				EventCenter.Instance.SendEvent(EventKeyWord.GAME_Jdrun_StartGame);

			}
			else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableErdou>())
			{
				MonoSingleton<ErDouManager>.Instance.StartGame(false);
			}
			else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableNormal4>())
			{
				MonoSingleton<Normal4Manager>.Instance.StartGame(false);
			}
			else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableBigBang>())
			{
				MonoSingleton<DDZBigBangManager>.Instance.StartGame(false);
			}
			else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableWuWangZha>())
			{
				MonoSingleton<WuWangZhaManager>.Instance.StartGame(false);
			}
			wxjbGiftBuyInGame = false;
		}




        /// <summary>
        /// expires is in Unix seconds (UTC). Example: 93784 s remaining gives day 1, hour 2, minute
        /// 3, second 4, which formats as "1天2小时"; 3725 s gives "01:02:05"; 125 s gives "02:05".
        /// </summary>
        public string WXJBTimeLimitGet(int expires)
        {
            string str = "";

            TimeSpan diff = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0);
            int remainTime = expires - (int)diff.TotalSeconds;
            int day = remainTime / (60 * 60 * 24);
            int rSecond = (remainTime % (60 * 60 * 24));
            int hour = rSecond / (60 * 60);
            int mSecond = rSecond % (60 * 60);
            int minute = mSecond / 60;
            int second = mSecond % 60;

            // Past 99 days a fixed label is shown. From 1 to 99 days, days and hours are shown,
            // with the hour part dropped when it is zero.
            if (day > 99)
            {
                str = "99天以上";
            }
            else if (day >= 1)
            {
                if (hour == 0)
                {
                    str = string.Format("{0}天", day);
                }
                else
                {
                    str = string.Format("{0}天{1}小时", day, hour);
                }
            }
            else if (hour >= 1)
            {
                str = (hour < 10 ? "0" + hour.ToString() : hour.ToString()) + ":" + (minute < 10 ? "0" + minute.ToString() : minute.ToString()) + ":" + (second < 10 ? "0" + second.ToString() : second.ToString());
            }
            else
            {
                str = (minute < 10 ? "0" + minute.ToString() : minute.ToString()) + ":" + (second < 10 ? "0" + second.ToString() : second.ToString());
            }
            return str;
        }


    }
}
