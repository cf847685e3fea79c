/*
 * Holds shunzi hints as lists of card names; the field starts null.
 */
using System.Collections.Generic;

namespace DDZ
{
	public class TipsContainer
	{
		public List<List<string>> shunzi;
	}
}
