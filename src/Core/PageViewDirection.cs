/*
 * Orientation for the paging module: horizontal or vertical.
 */
using UnityEngine;

namespace Core
{
    //翻页模块,参考了QFramework
    public enum PageViewDirection
    {
        Horizontal,
        Vertical
    }
}
