/*
 * Types the result as GetTaskInfoVo, which holds an error code, a message and a list of TaskShow
 * entries. Each entry has a description, a red dot int, a type id, and a room id and mix id.
 */
using System.Collections.Generic;

namespace DDZ
{
	public class TaskInfoPackage : BaseNetReadPackage
    {
        public GetTaskInfoVo result { get; set; }
    }

	public class GetTaskInfoVo
    {
        public int errcode { get; set; }
        public string errmsg { get; set; }
        public List<TaskShow> taskList { get; set; }
    }

	public class TaskShow
    {
        public string desc { get; set; }
        public int redDot { get; set; }
        public string typeId { get; set; }
        public int roomId { get; set; }
        public string mixId { get; set; }
    }
}
