// Stand-in for QFramework's UIKit: opens a panel from the prefab named after its class on a layer of the UI root.
using System.Collections;
using UnityEngine;

namespace QFramework
{
    public static class UIKit
    {
        public static T OpenPanel<T>(UILevel layer = UILevel.Common, IUIData data = null) where T : UIPanel
            => Open<T>(layer, data, null);

        public static IEnumerator OpenPanelAsync<T>(UILevel layer = UILevel.Common, IUIData data = null) where T : UIPanel
        {
            bool opened = false;
            Open<T>(layer, data, () => opened = true);
            yield return new WaitUntil(() => opened);
        }

        static T Open<T>(UILevel layer, IUIData data, System.Action opened) where T : UIPanel
        {
            T panel = Object.FindObjectOfType<T>();
            if (panel != null)
            {
                opened?.Invoke();
                return panel;
            }
            panel = Object.Instantiate(Resources.Load<T>(typeof(T).Name), UIManager.Instance.Layer(layer));
            panel.Open(data, opened);
            return panel;
        }
    }
}
