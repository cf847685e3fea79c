namespace DDZ
{
	/// <summary>
	/// Command names of the server channels, as registered in QMessageTools.
	/// </summary>
	public class MsgKeyWord
	{
		public const string DIZHU = "dizhu";

		public const string HALL = "hall";

		public const string BAG = "bag";

		public const string USER_INFO = "user_info";

		public const string TODO_TASKS = "todo_tasks";

		public const string UPDATE_NOTIFY = "update_notify";
	}
}
