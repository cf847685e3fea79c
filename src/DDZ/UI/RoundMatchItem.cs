/*
 * One row of the per-round list: Init stores the round number and the per-seat results, finds its
 * children and fills the row. The label reads "第N局" for round N, and each seat column shows that
 * seat's delta.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class RoundMatchItem : MonoBehaviour
    {
        public int roundIndex;
        public List<FtGameWinWinlosesItem> roundWinLoses;

        private Transform usersInfoTrans;
        private Text contentTxt;

        public void Init(int _roundindex, List<FtGameWinWinlosesItem> _roundWinLoses)
        {
            roundIndex = _roundindex;
            roundWinLoses = _roundWinLoses;
            contentTxt = transform.Find("content").GetComponent<Text>();
            usersInfoTrans = transform.Find("infos");

            SetData();
        }

        private void SetData()
        {
            contentTxt.text = string.Format("第{0}局", roundIndex);
            for (int i = 0; i < usersInfoTrans.childCount; i++)
            {
                GameObject plus = usersInfoTrans.GetChild(i).Find("plus").gameObject;
                GameObject minus = usersInfoTrans.GetChild(i).Find("minus").gameObject;
                // Only a strictly positive delta uses plus with a leading "+", e.g. 12 shows
                // "+12"; 0 and negatives use minus, so 0 shows "0" there. roundWinLoses needs an
                // entry for every column.
                if (roundWinLoses[i].delta > 0)
                {
                    plus.SetActive(true);
                    minus.SetActive(false);
                    plus.GetComponent<Text>().text = string.Format("+{0}", roundWinLoses[i].delta);
                }
                else
                {
                    plus.SetActive(false);
                    minus.SetActive(true);
                    minus.GetComponent<Text>().text = roundWinLoses[i].delta.ToString();
                }
            }
        }
    }
}
