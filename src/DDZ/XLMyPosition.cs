/*
 * Every frame, picks one of two local positions for this RectTransform from its children. It uses
 * position2 only when there are exactly eight children and all are active. It uses position1 when
 * there are fewer than eight or any of the eight is inactive. It leaves the position unchanged
 * when there are more than eight.
 */
using UnityEngine;

namespace DDZ
{
    public class XLMyPosition : MonoBehaviour
    {
        private Transform Rect;
        public Vector3 position1 = new Vector3(-11.7f, 0, 0);
        public Vector3 position2 = new Vector3(10.0f, 0, 0);
        private void Start()
        {
            Rect = transform.GetComponent<RectTransform>();

        }

        private void Update()
        {
            int count = Rect.childCount;
            if(count == 8)
            {
                for (int i = 0; i < 8; i++)
                {
                    if (!Rect.GetChild(i).gameObject.activeSelf)
                    {
                        Rect.localPosition = position1;
                        return;
                    }
                }
                Rect.localPosition = position2;
            }
            else if(count < 8)
            {
                Rect.localPosition = position1;
            }
            
        }

    }
}
