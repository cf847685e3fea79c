/*
 * Carries the optional rewards and the product id to the selection window; ClearData resets them
 * to an empty list and 0.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using QFramework;

namespace DDZ.UI
{
	public  class SelectRewardsData : UIBaseViewData
	{
		public List<Rewards> rewards = new List<Rewards>();
		public int productId;
		public override void ClearData()
		{
			rewards = new List<Rewards>();
			productId = 0;
		}
	}
} 
