/*
 * Runs the table's bottom bar. Init finds the ticket and max-win texts, wires the chat and
 * scoreboard buttons, and attaches the multiplier view, and it must run before the other methods.
 * UpdateState switches which parts show by state code. For two of those codes it also copies the
 * current room's fee, win limit and base multiplier into the texts, the shared TiandilaiziManager
 * and the multiplier view.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ
{
	public class TDLZBottomComment : MonoBehaviour
	{
		public GameObject tiaofuObj;

		public UITableMultiCom multiCom;

		private Button chatBtn;

		private Text menpiaoTxt;

		private Text MaxWinTxt;

		private Button scoreboardBtn;

		private ScoreboardPanel scoreboardPanel;

		private RoomInfo roominfo;

		public void Init()
		{
			menpiaoTxt = tiaofuObj.transform.Find("Ticket").GetComponent<Text>();
			MaxWinTxt = tiaofuObj.transform.Find("MaxWin").GetComponent<Text>();
			chatBtn = transform.Find("ChatBtn").GetComponent<Button>();
			GameCommon.RegisterButtonClickEvent(chatBtn, delegate(Button btn)
			{
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<ChatPanelView>();
			});
			scoreboardPanel = transform.Find("ScoreboardPanel").gameObject.AddComponent<ScoreboardPanel>();
			scoreboardPanel.ShowScoreboardPanel(show: false);
			scoreboardBtn = transform.Find("Scoreboard/Button").GetComponent<Button>();
			GameCommon.RegisterButtonClickEvent(scoreboardBtn, delegate(Button btn)
			{
				// Toggles the panel by its current active state.
				scoreboardPanel.ShowScoreboardPanel(!scoreboardPanel.gameObject.activeSelf);
			});
			ShowScoreboardBtn(show: false);
			multiCom = transform.Find("TableMulti").gameObject.AddComponent<UITableMultiCom>();
		}

		public void UpdateState(int stat)
		{
			// Codes not listed leave every element as it was.
			switch (stat)
			{
			// Both codes refresh from the current room; with no room the info bar is hidden, and
			// chat is hidden in either case.
			case 10:
			case 99:
				roominfo = MonoSingleton<RoomMgr>.Instance.curRoomInfo;
				if (roominfo != null)
				{
					tiaofuObj.gameObject.SetActive(value: true);
					menpiaoTxt.text = GameCommon.ConvertLongNum2DisplayStrStore(roominfo.roomFee);
					MaxWinTxt.text = GameCommon.ConvertLongNum2DisplayStr(roominfo.winCoinLimit);
					// The multiplier goes to shared manager state as well as to this bar's view.
					MonoSingleton<TiandilaiziManager>.Instance.multi = roominfo.basemulti;
					multiCom.ChangeMultiNum(roominfo.basemulti);
				}
				else
				{
					tiaofuObj.gameObject.SetActive(value: false);
				}
				chatBtn.gameObject.SetActive(value: false);
				break;
			case 15:
			case 18:
			case 20:
				tiaofuObj.gameObject.SetActive(value: false);
				chatBtn.gameObject.SetActive(value: true);
				EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CHAT_BTN_SHOW);
				break;
			case 199:
				tiaofuObj.gameObject.SetActive(value: false);
				chatBtn.gameObject.SetActive(value: false);
				break;
			}
		}

		public void ShowScoreboardBtn(bool show)
		{
			scoreboardBtn.gameObject.SetActive(show);
		}
	}
}
