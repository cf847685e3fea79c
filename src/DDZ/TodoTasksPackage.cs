using DDZ.UI;

namespace DDZ
{
	public class TodoTasksPackage : BaseNetReadPackage
    {
        public TodotasksVo result { get; set; }
    }
}
