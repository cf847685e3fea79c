/*
 * Page contract for the paging module: it exposes its container RectTransform.
 */
using UnityEngine;

//翻页模块,参考了QFramework
namespace Core
{
    public interface IPageViewPage
    {
        RectTransform GetContainer();
    }
}
