/*
 * Empty base class whose Init does nothing.
 */
using Core;
using Hall;
using UnityEngine;

namespace Chess
{
	public class ChessGamingCoreBase
	{
		

		public void Init()
		{

		}
	}
}
