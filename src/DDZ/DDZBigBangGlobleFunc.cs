/*
 * Shared singleton helpers that switch a landlord tag object on or off and, when it is shown, load
 * the sprite for the given identity asynchronously into the tag's Image. ShowDiZhuTag and
 * ShowDoubleDiZhuTag share the same body: any identity above zero shows the tag, with the path
 * resolved through ThemeMgr. ShowDiZhuTableTag shows the tag only for identity three or more and
 * builds a fixed atlas path.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class DDZBigBangGlobleFunc : MonoSingleton<DDZBigBangGlobleFunc>
    {
        /// <summary>
        /// 显示地主标签
        /// </summary>
        public void ShowDiZhuTag(GameObject _dizhuTag, int identity = 0)
        {
            // 具体是否满足显示前置条件，由外部进行控制
            _dizhuTag.SetActive(identity > 0);

            // Zero or negative identity leaves the tag hidden and loads nothing.
            if (identity < 1)
            {
                return;
            }
            
            // For identity 2 this asks ThemeMgr for "ddz_bigbang_Landlord_Icon_2" under
            // "bigbang/table/".
            var imgPath = ThemeMgr.Instance.GetImgPathForUI($"ddz_bigbang_Landlord_Icon_{identity}", "bigbang/table/");
            
            ResourceMgr.Instance.LoadAsync(imgPath, typeof(Sprite), obj =>
            {
                // The load finishes later, so the tag may already be destroyed, and Unity's null
                // check on a destroyed object catches that.
                if (_dizhuTag == null)
                    return;
                var img = _dizhuTag.GetComponent<Image>();
                img.sprite = obj as Sprite;
            });
        }
        
        public void ShowDiZhuTableTag(GameObject _dizhuTag, int identity = 0)
        {
            // 具体是否满足显示前置条件，由外部进行控制
            _dizhuTag.SetActive(identity > 2);

            // Identities 1 and 2 stay hidden here, since the head panel shows a flying hat for
            // those instead.
            if (identity < 3)
            {
                return;
            }
            
            // For identity 3 this becomes
            // "UI/Atlas/bigbang/table/ddz_bigbang_Landlord_Icon_3.png", with no theme lookup.
            string imgPath = $"UI/Atlas/bigbang/table/ddz_bigbang_Landlord_Icon_{identity}.png";
            
            ResourceMgr.Instance.LoadAsync(imgPath, typeof(Sprite), obj =>
            {
                if (_dizhuTag == null)
                    return;
                var img = _dizhuTag.GetComponent<Image>();
                img.sprite = obj as Sprite;
            });
        }
        
        /// <summary>
        /// 显示双地主地主标签
        /// </summary>
        public void ShowDoubleDiZhuTag(GameObject _dizhuTag, int identity= 0)
        {
            // 具体是否满足显示前置条件，由外部进行控制
            _dizhuTag.SetActive(identity > 0);

            if (identity < 1)
            {
                return;
            }

            var imgPath = ThemeMgr.Instance.GetImgPathForUI($"ddz_bigbang_Landlord_Icon_{identity}", "bigbang/table/");

            ResourceMgr.Instance.LoadAsync(imgPath, typeof(Sprite), obj =>
            {
                if (_dizhuTag == null)
                    return;
                var img = _dizhuTag.GetComponent<Image>();
                img.sprite = obj as Sprite;
            });
        }
    }
}
