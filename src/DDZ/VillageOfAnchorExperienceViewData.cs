/*
 * View data pairing an id with a value; ClearData resets both to zero.
 */
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
	public class VillageOfAnchorExperienceViewData : UIBaseViewData
	{
		public int id;
		public int value;
		
		public override void ClearData()
		{
			id = 0;
			value = 0;
		}
	}
}
