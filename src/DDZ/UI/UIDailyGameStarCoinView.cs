/*
 * Shows the image for the daily game star coin activity: Awake finds the URLRawImage on the "pic"
 * child, and InitActInfo sets its URL from the response's pic when that is non-empty.
 */
using DG.Tweening;
using LitJson;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDailyGameStarCoinView : MonoBehaviour
    {

        URLRawImage imgUrl;


        private void Awake()
        {
            imgUrl = transform.Find("pic").GetComponent<URLRawImage>();
        }

        public void InitActInfo(object msg)
        {
            var param= msg as DailyGameStarCoinResp;

            string imgPath = param.pic;
            if (!string.IsNullOrEmpty(imgPath))
            {
                imgUrl.ImgUrl = imgPath;
            }

        }

    }
}
