/*
 * Sets the world Y position of an object from the screen's aspect ratio. It uses a table of ratio
 * thresholds and runs on Start and on every ScreenAdjust event while enabled.
 */
using System.Collections.Generic;
using QFramework;
using UnityEngine;

namespace DDZ
{
    public class ThreeWorldTableResize : DDZMonoBehaviour
    {
        private class FitItem
        {
            public float ratio;
            public float posY;
        }

        /// <summary>
        /// The list is static, so all instances share it. It is built once, on the first
        /// TableAdjust call.
        /// </summary>
        private static List<FitItem> fitCollections;

        public GameObject operationObj;

        void Start()
        {
            TableAdjust();
        }

        void OnEnable()
        {
            EventCenter.Instance.Register(EventID.ScreenAdjust, TableAdjust);
        }
        void OnDisable()
        {
            EventCenter.Instance.Unregister(EventID.ScreenAdjust, TableAdjust);
        }

        void InitContent()
        {
            // Entries go from widest ratio to narrowest. The lookup takes the first threshold the
            // screen ratio meets or exceeds, so this order must be kept.
            if (fitCollections == null)
            {
                fitCollections = new List<FitItem>();
                fitCollections.Add(new FitItem() { ratio = 16f / 9f, posY = 0 });
                fitCollections.Add(new FitItem() { ratio = 8f / 5f, posY = -830 });
                fitCollections.Add(new FitItem() { ratio = 16f / 11f, posY = -1000 });
                fitCollections.Add(new FitItem() { ratio = 4f / 3f, posY = -1660f });
                fitCollections.Add(new FitItem() { ratio = 16f / 13f, posY = -1800f });
                fitCollections.Add(new FitItem() { ratio = 8f / 7f, posY = -2300 });
                fitCollections.Add(new FitItem() { ratio = 16f / 15f, posY = - 2429 });
                fitCollections.Add(new FitItem() { ratio = 1, posY = -2814f });
                fitCollections.Add(new FitItem() { ratio = 0.9302325f, posY = -2814f });
            }
        }

        void TableAdjust()
        {
            InitContent();
            if (operationObj == null)
            {
                // If operationObj is not assigned, this component's own GameObject is moved.
                operationObj = gameObject;
            }
            var ratioScreen = (Screen.width * 1f) / Screen.height;
            // Example: at 1920x1200 the ratio is 1.6, which fails 16/9 and matches 8/5, so y
            // becomes -830. A 4:3 screen (1.333) matches 4/3 and gets -1660. A ratio below 0.93
            // matches nothing, and the position stays unchanged. Only y changes.
            for (int i = 0; i < fitCollections.Count; i++)
            {
                if (ratioScreen >= fitCollections[i].ratio)
                {
                    Vector3 now = operationObj.transform.position;
                    now.y = fitCollections[i].posY;
                    operationObj.transform.position = now;
                    break;
                }
            }
        }
    }
}
