/*
 * Base for tabs in the main view. Key and Parent default to None, and subclasses override them to
 * join navigation. Init prepares the content animation and Enter plays it. Leave invokes its
 * callback at once, and the view swaps tabs inside that callback.
 */
using Core;
using QFramework;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Chess
{
	public class UITabBase : MonoBehaviour
	{
		public UIContentAnimation contentAnimComp;
		public Button[] buttons;

		/// <summary>
		/// UIChessMainView stores each tab under this key, so every loaded tab needs a distinct
		/// one.
		/// </summary>
		public virtual TabKey Key => TabKey.None;
		public virtual TabKey Parent => TabKey.None;

		protected ResLoader resLoader = ResLoader.Allocate();

		public virtual void Init()
		{
			contentAnimComp.Init();
		}

		public virtual void Enter(EventChessMainTabChange e, Action callback = null)
		{
			//动画
			contentAnimComp.Play();
		}

		public virtual void Leave(TabKey to = TabKey.None, Action callback = null)
		{
			if (callback != null)
			{
				callback();
			}
		}
	}
}
