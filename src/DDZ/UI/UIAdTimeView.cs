using DDZ;
using DDZ.C2S;
using DDZ.S2C;
using DDZ.UI;
using DDZUtils;
using QFramework;
using View;
using UnityEngine;

namespace DDZ.UI
{
    /// <summary>
    /// Animated view with no logic of its own.
    /// </summary>
    public class UIAdTimeView : UIAniBaseView
    {
        public UIAdTimeView()
        {

        }
    }
}
