/*
 * Base for view data that each subclass can clear through ClearData.
 */
namespace DDZ.UI
{
    public abstract class UIBaseViewData
    {
        public abstract void ClearData();
    }
}
