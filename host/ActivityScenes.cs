// The prefabs of the activities behind the lobby's icons and bottom bar, with the parts their code walks: the
// collection's tab list and its role panel's shelf and tab lists are scroll views with their content, the tab lists'
// content a button group (its buttons' selection). The references each hands its readers come from the readers
// (PrefabWiring.cs): a part named here is the one a reader's entry of that name takes.
using DDZ;
using DDZ.UI;
using UnityEngine;

namespace Host
{
    public static partial class Scenes
    {
        static partial void RegisterActivities()
        {
            // The board's scrolling notice bar is a UI object, which it sizes.
            Engine.Prefabs["UIBulletinActivityView"] = root => root.transform.Find("ContentRoot/ledBg").gameObject.AddComponent<RectTransform>();
            Engine.Prefabs["UICollectionView"] = root =>
            {
                ScrollContent(root.transform, "m_tabBtnList_MScrollView", true);
                Transform role = root.transform.Find("m_role_GameObject");
                ScrollContent(role, "MScrollView0", false);
                ScrollContent(role, "MScrollView2", true);
            };
        }

        /// <summary>A scroll view of that name under parent, with its content (a button group where its cells are tabs).</summary>
        static void ScrollContent(Transform parent, string name, bool group)
        {
            Transform list = parent.Find(name);
            var scroll = list.GetComponent<MScrollView>() ?? list.gameObject.AddComponent<MScrollView>();
            scroll.content = new GameObject("Content", typeof(RectTransform)).GetComponent<RectTransform>();
            scroll.content.SetParent(list, false);
            if (group) scroll.content.gameObject.AddComponent<MButtonGroup>().buttonGroup = new System.Collections.Generic.List<MButton>();
        }

        /// <summary>The activities' windows (ActivityScenes.cs).</summary>
        static partial void RegisterActivities();
    }
}
