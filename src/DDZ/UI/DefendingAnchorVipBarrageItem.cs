/*
 * One VIP barrage entry: Awake finds the name text and the "awardPool" text, and InitItemInfo
 * writes the given name and coin strings into them without formatting.
 */
using DDZ;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

namespace DDZ.UI
{
    public class DefendingAnchorVipBarrageItem : MonoBehaviour
    {
        private Text userName;
        private Text coin;
        private void Awake()
        {
            userName = UITools.GetChild("userName", this.transform).GetComponent<Text>();
            coin = UITools.GetChild("awardPool", this.transform).GetComponent<Text>();
        }

        void OnDisable()
        {
        }

        public void InitItemInfo(string str, string coinStr)
        {
            userName.text = str;
            coin.text = coinStr;
        }
    }

}
