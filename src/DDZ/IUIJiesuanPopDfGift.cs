/*
 * Contract for the settlement gift popup: request, show, toggle the icon and get its position.
 */
using UnityEngine;

namespace DDZ
{
    public interface IUIJiesuanPopDfGift
    {
        void DoRequestDFGift();
        void AfterPopDFGiftView(bool showEffect = true);
        void ShowDFGiftIcon(bool showIcon);
        Vector3 GetDFGiftIconPos();
    }
}
