/*
 * Integer level constants for rocket, WANG bomb and bomb groups, plus ADD_ bomb amounts.
 */
using UnityEngine;

namespace DDZ
{
	public class CardLevel {
		public const int ROCKET = 99999;
		public const int WANG_BOMB_2 = 4500;
		public const int WANG_BOMB_3 = 6500;
		public const int BOMB = 1000;
		public const int ADD_PURE_WILDCARD_BOMB = 300;
		public const int ADD_WILDCARD_BOMB = 200;
		public const int ADD_HARD_BOMB = 100;
	}
}
