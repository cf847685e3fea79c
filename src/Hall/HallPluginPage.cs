/*
 * Unity page that fills the button slots of its layout groups with hall plugin nodes. Awake forces
 * an immediate layout pass on its layout groups. SetContent walks the layouts array in order,
 * gives each slot one page node and hides the slots left over. GetContainer returns the page's own
 * RectTransform.
 */
using System.Linq;
using Core;
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace Hall
{
    public class HallPluginPage : MonoBehaviour,IPageViewPage
{
    private System.Collections.Generic.List<Chess.HallPluginPageNode> btnList = new();

    public RectTransform[] layouts;
    
    private ResLoader _resLoader = ResLoader.Allocate();

    public RectTransform _container;

    public void Awake()
    {
        btnList.Clear();
        // Replaces any inspector value with this object's own RectTransform.
        _container =base.GetComponent<RectTransform>();
        var layouts = GetComponentsInChildren<LayoutGroup>();
        foreach (var layoutGroup in layouts)
        {
            // Computes sizes and applies positions right away, so child rects are valid before
            // Unity's next layout rebuild.
            layoutGroup.CalculateLayoutInputHorizontal();
            layoutGroup.CalculateLayoutInputVertical();
            layoutGroup.SetLayoutHorizontal();
            layoutGroup.SetLayoutVertical();
        }

    }

    public void SetContent(HallPageInfo pageInfo)
    {
        // j runs across all layouts, so filling carries on from one layout into the next: with 3
        // and 2 slots and four nodes, the fifth slot is hidden.
        int j = 0;
        for (int i = 0; i < layouts.Length; i++)
        {
            RectTransform layout = layouts[i];
            for (int k = 0; k < layout.childCount; k++)
            {
                // Children without a HallPluginPageNode are skipped and use no node.
                var item = layout.GetChild(k).GetComponent<RectTransform>().GetComponent<Chess.HallPluginPageNode>();
                if (item != null)
                {
                    // A null page hides every slot.
                    if (pageInfo == null || j >= pageInfo.nodes.Length)
                    {
                        item.gameObject.SetActive(false);
                    }
                    else
                    {
                        item.gameObject.SetActive(true);
                        btnList.Append(item);
                        item.SetNode(pageInfo.nodes[j]);
                        j++;
                    }
                   
                }
            }
        }
    }

    public RectTransform GetContainer()
    {
        return _container;
    }
}

    
}
