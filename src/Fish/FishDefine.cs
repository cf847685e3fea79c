/*
 * Callback delegates: one with no arguments, one that takes a bool flag, and a timer callback with
 * one object parameter.
 */
using DDZ.Bridge;
using FmodSound;
using UnityEngine;
using System.Threading;

namespace Fish
{
    /// <summary>
    /// 消息回调，各种触发信息都是通过这个委托进行
    /// </summary>
    public delegate void MessageCallback();
    public delegate void MessageCallback2(bool flag);
    /// <summary>
    /// 定时器的回调函数
    /// </summary>
    public delegate void TimerCallback(object param);
}    
