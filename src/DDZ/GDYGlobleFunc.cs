/*
 * Shows a seat's landlord tag. Below a threshold the tag is hidden; otherwise the icon whose file
 * name ends in the identity number is loaded asynchronously into the tag's Image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class GDYGlobleFunc : MonoSingleton<GDYGlobleFunc>
    {
        /// <summary>
        /// 斗地主标识展示，只处理角色在房间内相对位置没变化的座位
        /// </summary>
        public void ShowDiZhuTag(GameObject _dizhuTag, int identity = 0)
        {
            _dizhuTag.SetActive(identity > 0 ? true : false);
            if (identity < 1)
            {
                return;
            }

            string dipai_text = $"UI/Atlas/bigbang/table/ddz_bigbang_Landlord_Icon_{identity}.png";
            ResourceMgr.Instance.LoadAsync(dipai_text, typeof(Sprite), (Object spr) =>
            {
                // The load finishes later, so the tag may have been destroyed by then.
                if (_dizhuTag == null) return;
                _dizhuTag.GetComponent<Image>().sprite = spr as Sprite;
            });
        }
        public void ShowDiZhuTableTag(GameObject _dizhuTag, int identity = 0)
        {
            // Only identities 3 and up are shown here; for example, 3 loads the icon ending in
            // _3.png.
            _dizhuTag.SetActive(identity > 2 ? true : false);
            if (identity < 3)
            {
                return;
            }

            string dipai_text = $"UI/Atlas/bigbang/table/ddz_bigbang_Landlord_Icon_{identity}.png";
            ResourceMgr.Instance.LoadAsync(dipai_text, typeof(Sprite), (Object spr) =>
            {
                if (_dizhuTag == null) return;
                _dizhuTag.GetComponent<Image>().sprite = spr as Sprite;
            });
        }
    }
}
