/*
 * Adds extension methods to UI Image: one switches a gray material on or off, and one sets a
 * sprite while resetting the tint to white. The gray material is loaded once and cached in a
 * static field.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public static class ImageEx
    {
        static Material grayMaterial;
        public static void SetGray(this Image img, bool isGray)
        {
            if (!img) return;
            if (isGray)
            {
                // Until the asynchronous load finishes, the image keeps its current material; each
                // call made before then issues its own LoadAsync request.
                if (!grayMaterial)
                {
                    // 其他项目修改时，注意gray资源的路径
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync("UI/Atlas/table_base/effects/gray.mat", typeof(Material), (Object obj) =>
                    {
                        grayMaterial = obj as Material;
                        img.material = grayMaterial;
                    }, true, false);
                }
                else
                {
                    img.material = grayMaterial;
                }

            }
            else
            {
                // A null material makes the Image use its default UI material.
                img.material = null;
            }
        }
        public static void SetSprite(this Image img, Sprite sprite)
        {
            img.sprite = sprite;
            img.color = Color.white;
        }
    }
}
