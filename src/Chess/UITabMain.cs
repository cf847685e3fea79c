/*
 * Root tab of the main view, with Key Main and no parent. Each menu button raises
 * EventChessMainTabChange from Main to a target tab, which UIChessMainView handles. For example,
 * FanQi goes straight to the FanQiGame tab. Every time the tab is enabled, it registers a timer
 * with delay 5 that sends a UserInfoCmd to the server.
 */
using Core;
using Hall;
using QFramework;
using UnityEngine;

namespace Chess
{
    public class UITabMain : UITabBase
	{
		public override TabKey Key => TabKey.Main;
		public override TabKey Parent => TabKey.None;

		public override void Enter(EventChessMainTabChange e, System.Action callback = null)
		{
			//动画
			contentAnimComp.Play();
		}

		/// <summary>
		/// Runs the callback at once, so leaving Main switches tabs without waiting.
		/// </summary>
		public override void Leave(TabKey to, System.Action callback)
		{
			if (callback != null)
			{
				callback();
			}
		}

		private void OnEnable()
		{
			// Each enable registers another timer.
			CustomTimer.Timer.Register(5, () =>
			{
				UserInfoCmd cmd = new UserInfoCmd();
				NetManager.Instance.SendCmd(cmd);
			}, null, false, false);
		}

		//进入 象棋 游戏
		public void OnClickChess() {
			TypeEventSystem.Global.Send<EventChessMainTabChange>(new EventChessMainTabChange() { from = Key, to = TabKey.ChessMain });
		}
		//进入 揭棋 游戏
		public void OnClickJieQi()
		{
			TypeEventSystem.Global.Send<EventChessMainTabChange>(new EventChessMainTabChange() { from = Key, to = TabKey.JieQiMain });
		}
		//进入 反骑 游戏
		public void OnClickFanQi()
		{
			TypeEventSystem.Global.Send<EventChessMainTabChange>(new EventChessMainTabChange() { from = Key, to = TabKey.FanQiGame });
		}
		//进入 象棋单机 游戏
		public void OnClickSingle()
		{
			TypeEventSystem.Global.Send<EventChessMainTabChange>(new EventChessMainTabChange() { from = Key, to = TabKey.SingleMain });
		}
	}
}
