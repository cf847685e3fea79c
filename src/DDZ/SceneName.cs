/*
 * Constant scene-name strings for the hall and the sub-hall.
 */
namespace DDZ
{
	public class SceneName
	{
		public const string Hall = "hall";

		public const string SubHall = "subHall";
	}
}
