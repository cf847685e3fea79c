/*
 * Window type with no members of its own; all its behaviour comes from UIAniBaseView.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIShareCoinView : UIAniBaseView
    {}
}
