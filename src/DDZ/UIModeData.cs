/*
 * Holds the view that the mode screen returns to; ClearData resets it to Lobby before each
 * reopening.
 */
using DDZ.UI;

namespace DDZ
{
    public class UIModeData : UIBaseViewData
    {
        // 持有角色库界面，方便外面随时可以回退，因为手机屏幕穿戴道具界面不是一个独立界面
        public UIModeReturnView returnView;

        // 清理数据，在下一次打开界面前
        public override void ClearData()
        {
            returnView = UIModeReturnView.Lobby;
        }
    }
}
