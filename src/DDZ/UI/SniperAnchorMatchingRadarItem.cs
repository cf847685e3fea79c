/*
 * Shows one matching-radar entry: Awake caches the name text and the avatar child under "box", and
 * InitItemInfo copies a MatchingRadarVo's name into the text and its avatar URL onto that child's
 * URLRawImage.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    /// <summary>
    /// 狙击界面-匹配雷达
    /// </summary>
    public class SniperAnchorMatchingRadarItem:MonoBehaviour
    {
        Text userName;
        Transform avatar;

        private void Awake()
        {
            userName = UITools.GetChild("box/name", transform).GetComponent<Text>();
            avatar = UITools.GetChild("box/avatar", transform);
        }

        void OnDisable()
        {
        }

        public void InitItemInfo(MatchingRadarVo item)
        {
            avatar.GetComponent<URLRawImage>().ImgUrl = item.avatar;
            userName.text = item.name;
        }

        private void Update()
        {
        }   
    }
}
