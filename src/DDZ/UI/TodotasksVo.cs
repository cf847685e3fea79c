/*
 * Data holders for a task list. Each task pairs an action string with params, which is written
 * @params because params is a C# keyword.
 */
using System.Collections.Generic;
namespace DDZ.UI
{
    public class TodotasksVo
    {
        public List<TaskItem> tasks { get; set; }
    }

    public class TaskItem
    {
        public string action { get; set; }
        public Params @params { get; set; }
    }

    public class Params
    {
        public string des { get; set; }

        public string text { get; set; }
    }
}
