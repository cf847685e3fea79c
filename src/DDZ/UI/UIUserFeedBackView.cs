/*
 * Feedback window that adds nothing to the animated base view it extends.
 */
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIUserFeedBackView : UIAniBaseView
    {
        
    }
}
