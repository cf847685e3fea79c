/*
 * Holds the room id and mix id of the last quick-start room.
 */
using DDZ;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
	public class LastQuickStartDataVo
	{
		public int roomId;
		
		public string mixId;
	}
}
