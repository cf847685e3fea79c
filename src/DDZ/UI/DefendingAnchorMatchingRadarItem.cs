/*
 * Shows one matched player in the radar view: Awake finds the name text and avatar under "box",
 * and InitItemInfo fills them from a DefendingAnchorMatchingRadarVo.
 */
using DDZ;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

namespace DDZ.UI
{
    public class DefendingAnchorMatchingRadarItem : MonoBehaviour
    {
        private Text userName;
        private Transform avatar;
        private void Awake()
        {
            userName = UITools.GetChild("box/name", this.transform).GetComponent<Text>();
            avatar = UITools.GetChild("box/avatar", this.transform);
        }

        void OnDisable()
        {
        }

        public void InitItemInfo(DefendingAnchorMatchingRadarVo item)
        {
            // Setting ImgUrl hands the avatar URL to the URLRawImage component on the avatar
            // child.
            avatar.GetComponent<URLRawImage>().ImgUrl = item.avatar;
            userName.text = item.name;
        }

        void Update()
        {
            
        }
    }

}
