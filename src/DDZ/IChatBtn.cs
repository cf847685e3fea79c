/*
 * Contract for a chat button: initialise, show one ChatInfo with a click callback, toggle
 * visibility and resize.
 */
using System;
using UnityEngine;
using DDZ.UI;

namespace DDZ
{
    public interface IChatBtn
    {
        void Init();
        void Show(ChatInfo info, Action<ChatInfo> clickCall);
        void OnClickSelfBtn();
        void SetActive(bool isShow);
        void RefreshContentSize();
    }
}
