/*
 * Empty view class; its behavior all comes from UIAniBaseView.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace DDZ.UI
{
	public class UITitleInheritView : UIAniBaseView
	{
	}
}
