/*
 * Shows one avatar by passing the given URL string to the "userIcon" child's URLRawImage.
 */
using DDZ;
using UnityEngine.UI;
using UnityEngine;

namespace DDZ.UI
{
    public class DefendingAnchorSelectRandomItem : MonoBehaviour
    {
        private void Awake()
        {
        }

        public void InitItemInfo(string str)
        {
            transform.Find("userIcon").GetComponent<URLRawImage>().ImgUrl = str;
        }

    }

}
