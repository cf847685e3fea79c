/*
 * Head widget that fills nameText, if assigned, with the current user's name from UserInfoModel.
 */
using Core;
using UnityEngine;
using UnityEngine.UI;

namespace Chess
{
	public class UIChessHeadBase : Hall.UIHeadBase
	{
		public override void UpdateText()
		{
			if (nameText)
			{
				nameText.text = QFramework.Singleton<Hall.UserInfoModel>.Instance.CurrentUser.userInfo.name;
			}

		}
	}
}
