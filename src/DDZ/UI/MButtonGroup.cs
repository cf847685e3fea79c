/*
 * Shared selection state for MButtons: the registered buttons and the currently selected one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DDZ.UI
{
	/// <summary>
	/// 按钮组类
	/// </summary>
	public class MButtonGroup : DDZMonoBehaviour
	{
		[HideInInspector]
		public List<MButton> buttonGroup;
		[HideInInspector]
		public MButton currMButton;
	}
}
