using UnityEngine;
using System.Linq;
using System.Runtime.InteropServices;


using System;

using EvmeTia;
using DDZ.UI;


namespace DDZ
{
	public class UpdateUserData : Singleton<UpdateUserData>
	{
		protected override void Init ()
		{
			RegisterEvent ();
			RegisterMsg();
		}

		public void Destroy()
		{
			UnRegisterEvent ();
			UnRegisterMsg ();
		}

		public void RegisterEvent()
		{
		}

		public void UnRegisterEvent()
		{
		}

		public void RegisterMsg()
		{
			QMsgService.Instance.RegisterMsg(MsgKeyWord.UPDATE_NOTIFY, this.UpdateNotifyMsgRspHandler);
			QMsgService.Instance.RegisterMsg(MsgKeyWord.TODO_TASKS, this.TodoTasksMsgRspHandler);
			QMsgService.Instance.RegisterMsg(MsgKeyWord.DIZHU, this.DizhuReciveMsg);
		}

		public void UnRegisterMsg()
		{
			QMsgService.Instance.UnregisterMsg(MsgKeyWord.UPDATE_NOTIFY, this.UpdateNotifyMsgRspHandler);
			QMsgService.Instance.UnregisterMsg(MsgKeyWord.TODO_TASKS, this.TodoTasksMsgRspHandler);
			QMsgService.Instance.UnregisterMsg(MsgKeyWord.DIZHU, this.DizhuReciveMsg);
		}
		
		

		/// <summary>
		/// Messages without a payload are ignored.
		/// </summary>
		public void DizhuReciveMsg(TMsgBody netpackage)
		{
			if (netpackage.registerObj == null) {
				return;
			}
			
			if (netpackage.Name == MsgKeyWord.DIZHU) {
				switch (netpackage.ActionName) {
					case "rolePieceCombine":
							RolePieceCombineResult result = (netpackage.registerObj as RolePieceCombinePackage).result;
							// Every returned role id is queued on the shared reward-popup queue,
							// but each message dequeues at most one of them; any others stay
							// queued.
							for (int i = 0; i < result.roleItemIds.Count; i++) {
								UIRewardPopupsMgr.Instance.roleQueue.Enqueue(result.roleItemIds[i]);
							}
							// One second later, the next queued role is shown only if none of the
							// listed role-show, reward or decoration store windows is open at that
							// moment. Otherwise the role stays in the queue.
							GameCommon.DelayCallBack(1.0f, () =>
							{
								if (
									!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIRoleShowLan>()

									&& !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIRoleShowZi>()
									&& !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIRoleShowJin>()
									&& !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIRoleShowHong>()
									&& !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIRoleShowMecha>()
									&& !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIRewardPopupsView>()

									&& !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreDecoration>())								{
									GameCommon.ShowRole(UIRewardPopupsMgr.Instance.roleQueue.Dequeue(), "", false);
								}
							});
						break;
					case "rolePieceIncome":
						RolePieceIncomeResult incomeResult = (netpackage.registerObj as RolePieceIncomePackage).result;
						// The skill tips window opens only when income is non-empty, and the data
						// is passed in through the open callback.
						if (incomeResult.income != null && incomeResult.income.Count > 0)
						{
							MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIRoleSkillTipsView>((v) =>
							{               //自动使用技能展示界面
								(v as UIRoleSkillTipsView).SetData(incomeResult.income);
							});
						}
						break;
				}
			}
		}
		
		protected void UpdateNotifyMsgRspHandler(TMsgBody netpackage)
		{
			// Each entry in changes names one category, and a single notification may hold
			// several.
			UpdateNotifyResult vo = (netpackage.registerObj as UpdateNotifyPackage).result;

			if (vo.changes != null) {
				for (int i = 0; i < vo.changes.Count; i++) {
					string change = vo.changes [i];

					// The switch handles exact names, and the prefix checks below run for every
					// entry as well, so a decoration_ entry goes only through the prefix chain.
					switch (vo.changes [i]) {
					case "udata":
						{
							SendMsg_UserInfo();
						}
						break;
						case "item":
							SendMsg_Bag();
							MonoSingleton<BagMgr>.Instance.SendItemListWithTabsReqMsg ();
							EventCenter.Instance.SendEvent(EventKeyWord.LOBBY_REMOVE_BIAOQING_GTEN);
							EventCenter.Instance.SendEvent(EventKeyWord.GAME_REMOVE_BIAOQING_GTEN);
						break;
						case "message":
							EventCenter.Instance.SendEvent(EventKeyWord.MAIL_REFRESH_UIRD);
						break;
						case "designation":
                            Singleton<PersonalInfoMgr>.Instance.SendReqDesignation(UserData.Instance.userId);
						break;
                        case "dizhuPrivilegeExp":
                                MonoSingleton<StoreMgr>.Instance.SendReqStoreConfigUpdate();
                            break;
					}

					// 处理装饰
					if (change.StartsWith("decoration_wear"))
					{
						SendMsg_UserInfo();
						// Only decoration_wear_13, and only while the decoration store is open,
						// closes the store and returns to the lobby.
						if (change.Equals("decoration_wear_13") && MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIStoreDecoration>())
						{
							MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIStoreDecoration>();
							MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
						}
					}
					else if (change.StartsWith("decoration_unwear"))
					{
						// 脱下装饰
						int decorationType = Convert.ToInt32(change.Split(new[] { '_' }).Last());
						// The decoration type is the text after the last underscore, for example
						// decoration_unwear_4 gives 4. A non-numeric tail makes Convert.ToInt32
						// throw.
						Singleton<DecorationMgr>.Instance.GetDecorationItemsByType(decorationType);
					}
					else if (change.StartsWith("decoration_"))
					{
						// Reached only by decoration_ entries that are neither wear nor unwear,
						// because those longer prefixes are tested first. Example: decoration_7
						// refreshes type 7, announces it as new, reloads worn items and requests
						// the decoration red point.
						int decorationType = Convert.ToInt32(change.Split(new[] { '_' }).Last());
						Singleton<DecorationMgr>.Instance.GetDecorationItemsByType(decorationType);
						EventCenter.Instance.SendEvent(EventKeyWord.DECORATION_SHOW_NEW, decorationType);
						Singleton<DecorationMgr>.Instance.GetDecorationAllWear();
						MonoSingleton<RedPointMgr>.Instance.SendOneRedPoint("decoration");

						MonoSingleton<ChatMgr>.Instance.ResetTableIDAndRoomID();
					}
					
				}

				// Raised once after the loop whenever changes is non-null, even when the list is
				// empty.
				EventCenter.Instance.SendEvent(EventKeyWord.DECORATION_ON_STORE_CHANGE);
			}
		}

		/// <summary>
		/// Tasks are handled in list order, and unknown actions are skipped.
		/// </summary>
		protected void TodoTasksMsgRspHandler(TMsgBody netpackage)
		{
			if (netpackage.registerObj == null) {
				return;
			}
			
			TodotasksVo vo = (netpackage.registerObj as TodoTasksPackage).result;
			
			for (int i = 0; i < vo.tasks.Count; i++) {
				TaskItem item = vo.tasks [i];
				switch (item.action) {
				case "pop_info_wnd":
						// The popup appears only when the text field it reads is present.
						if(item.@params.des != null)
						MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", item.@params.des, "确定",null);
				break;
					case "pop_tip":
						if (item.@params.text != null)
						MonoSingleton<UINoticeTip>.Instance.ShowOneButtonTip("提示", item.@params.text, "确定", null);
						break;
					case "msigin_recharge":
						GameCommon.ShowTips("钻石不足");
						MonoSingleton<StoreMgr>.Instance.ShowStoreView( "diamond" , StoreReturnView.ToDoTask);
						break;
					case "pop_black_tip":
						// Logs an analytics action first, then sends the shutdown query.
						MonoSingleton<GAHelper>.Instance.GAShutDownAction ("send http", "server pop_black_tip");
						MonoSingleton<ShutDownMgr>.Instance.SendShutDownQueryHttpPost ();
						break;
				}
			}
		}


		public void SendMsg_UserInfo()
		{
			// A user-info request with an empty action name.
			QMsgService.Instance.SendMsg(QMessageTools.GetBaseSendPackage(MsgKeyWord.USER_INFO, ""));
		}

		public void SendMsg_Bag()
		{
			BaseNetSendPackage package = QMessageTools.GetBaseSendPackage(MsgKeyWord.BAG, "update");
			package.@params.gameId = AppInfoManager.HallId;
			QMsgService.Instance.SendMsg(package);
		}
	}
}
