/*
 * Shows one page of level nodes inside a recycled scroller cell. Awake caches nine CanjuLevelNode
 * children in order. SetShow then activates the first showCount nodes and gives each a level
 * number plus completed, playable and last-level flags taken from the player's progress, and hides
 * the rest. The optional overload also binds each shown node's click so the level is passed on to
 * a caller's action.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using System;
using System.Collections.Generic;
using UnityEngine;


namespace DDZ.UI
{
    public class CJScrollItemView : EnhancedScrollerCellView
    {
        /// <summary>
        /// Caches the nodes in index order from the children PanelRefPoints/CJLevelNode0 to
        /// CJLevelNode8, so _nodeList[i] is the i-th slot on the page.
        /// </summary>
        private void Awake()
        {
            for(int i = 0; i < 9; i++)
            {
                var canjuLevelNode = transform.Find("PanelRefPoints/CJLevelNode" + i).GetComponent<CanjuLevelNode>();
                _nodeList.Add(canjuLevelNode);
            }
        }

        public void SetShow(int pageIndex, int showCount, int compLevelCount, int maxLevel, bool isNewCanju)
        {
            // Pages begin eight levels apart. For example, pageIndex 2 gives levelBegin 17, and
            // slots 0, 1, 2… show levels 17, 18, 19….
            var levelBegin = pageIndex * (8) + 1;
            for (int index = 0; index < showCount; index++)
            {
                var nodeScript = _nodeList[index];
                nodeScript.gameObject.SetActive(true);
                int curlevel = index + levelBegin;
                var data = new Dictionary<string, object>();
                data.Add("levelidx", curlevel);
                // Example with compLevelCount 18: level 17 is completed and playable, level 18 is
                // playable but not completed, and level 19 is neither.
                data.Add("iscomp", curlevel < compLevelCount);
                data.Add("iscanplay", curlevel <= compLevelCount);
                data.Add("islastlevel", curlevel == maxLevel);
                nodeScript.IsNewCanju = isNewCanju;
                nodeScript.Init(data);
            }

            // Walks down from the last cached slot (8) to showCount and hides each one, so slots
            // left over from a fuller page do not stay visible; showCount must not exceed the nine
            // cached nodes.
            for (int index = 8; index >= showCount; index--)
            {
                _nodeList[index].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same layout as the first overload. A five-argument call binds to the first overload,
        /// because C# prefers a candidate that needs no default argument, so this one only runs
        /// when ClickAction is passed explicitly.
        /// </summary>
        public void SetShow(int pageIndex, int showCount, int compLevelCount, int maxLevel, bool isNewCanju , Action<int> ClickAction = null)
        {
            var levelBegin = pageIndex * (8) + 1;
            for (int index = 0; index < showCount; index++)
            {
                int curlevel = index + levelBegin;
                var nodeScript = _nodeList[index];
                nodeScript.gameObject.SetActive(true);
                var data = new Dictionary<string, object>();
                data.Add("levelidx", curlevel);
                data.Add("iscomp", curlevel < compLevelCount);
                data.Add("iscanplay", curlevel <= compLevelCount);
                data.Add("islastlevel", curlevel == maxLevel);
                nodeScript.IsNewCanju = isNewCanju;
                nodeScript.Init(data);
                // With a null action the node keeps whatever click handler it already had.
                if (ClickAction != null)
                {
                    nodeScript.ReAddClickAction((level) =>
                    {
                        ClickAction(level);
                    });
                }
            }

            for (int index = 8; index >= showCount; index--)
            {
                _nodeList[index].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Filled only in Awake; SetShow indexes it directly.
        /// </summary>
        public List<CanjuLevelNode> _nodeList = new List<CanjuLevelNode>();
    }
}
