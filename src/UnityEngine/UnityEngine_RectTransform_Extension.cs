/*
 * Setters that change one component of a RectTransform's size or anchored position. Each reads the
 * struct value, edits one field and writes the whole value back. The properties return copies, and
 * a field of a copy cannot be assigned in place.
 */
using QFramework;

namespace UnityEngine
{
    public static class UnityEngine_RectTransform_Extension
    {
        public static void SetSizeDeltaWidth(this RectTransform thisObj, float width)
        {
            var size = thisObj.sizeDelta;
            size.x = width;
            thisObj.sizeDelta = size;
        }

        public static void SetSizeDeltaHeight(this RectTransform thisObj, float height)
        {
            var size = thisObj.sizeDelta;
            size.y = height;
            thisObj.sizeDelta = size;
        }

        public static void SetAnchoredPositionX(this RectTransform thisObj, float pos)
        {
            var position = thisObj.anchoredPosition3D;
            position.x = pos;
            // Assigning the Vector3 to the Vector2 anchoredPosition drops z, so only x and y are
            // written and z keeps its value.
            thisObj.anchoredPosition = position;
        }

        public static void SetAnchoredPositionY(this RectTransform thisObj, float pos)
        {
            var position = thisObj.anchoredPosition3D;
            position.y = pos;
            thisObj.anchoredPosition = position;
        }

        public static void SetAnchoredPositionZ(this RectTransform thisObj, float pos)
        {
            var position = thisObj.anchoredPosition3D;
            position.z = pos;
            thisObj.anchoredPosition3D = position;
        }
    }
}
