/*
 * One row of the Defending_Anchor ranking scroller. SetDate finds the row's child parts on first
 * use, then lays the row out by rankType. Types 4 and 5 shift the common block left and show node2
 * with the user id or node3 with the score. Any other type shows node1 with a medal or a rank
 * number and a colored score. Rows for the current user get a highlight background and a different
 * name color.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class Defending_Anchor_RankItem : DDZ.EnhancedUI.EnhancedScroller.EnhancedScrollerCellView
    {
        public Transform m_bg_self;
        public Transform m_common;
        public URLRawImage m_head;
        public Text m_name;
        public Transform m_node1;
        public Transform m_rank1;
        public Transform m_rank2;
        public Transform m_rank3;
        public Text m_rankTex;
        public Text m_value1;
        public Transform m_node2;
        public Text m_value2;
        public Transform m_node3;
        public Text m_value3;

        private bool isInit;

        /// <summary>
        /// Finds the children by fixed paths and overwrites any references assigned in the
        /// inspector. SetDate calls this once, guarded by isInit.
        /// </summary>
        public void Init()
        {
            m_bg_self = transform.Find("bg_self");
            m_common = transform.Find("common");
            m_head = transform.Find("common/head").GetComponent<URLRawImage>();
            m_name = transform.Find("common/name").GetComponent<Text>();
            m_node1 = transform.Find("node1");
            m_rank1 = transform.Find("node1/rank1");
            m_rank2 = transform.Find("node1/rank2");
            m_rank3 = transform.Find("node1/rank3");
            m_rankTex = transform.Find("node1/rankTex").GetComponent<Text>();
            m_value1 = transform.Find("node1/value1").GetComponent<Text>();
            m_node2 = transform.Find("node2");
            m_value2 = transform.Find("node2/value2").GetComponent<Text>();
            m_node3 = transform.Find("node3");
            m_value3 = transform.Find("node3/value3").GetComponent<Text>();
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }

        private void RegisterButtonsEvent()
        {
        }

        private void UnRegisterButtonsEvent()
        {
        }
        public void SetDate(Defending_Anchor_RankInfo data, int dataIndex, int rankType)
        {
            if (!isInit)
            {
                Init();
                isInit = true;
            }
            // The self background shows only when the row's user_id equals the logged-in user's
            // id.
            GameObjectEx.SetActiveEx(m_bg_self.gameObject, data.user_id == UserData.Instance.userId);

            GameObjectEx.SetActiveEx(m_common.gameObject, true);
            // For example, rankType 4 puts the common block at x -220, while rankType 1 puts it at
            // x -110.
            m_common.GetComponent<RectTransform>().anchoredPosition =
                (rankType == 4 || rankType == 5) ? new Vector2(-220, 0) : new Vector2(-110, 0);
            m_head.ImgUrl = data.avatar;
            m_name.text = data.user_id == UserData.Instance.userId ? $"<color=#934B0F>{data.nickname}</color>" : $"<color=#3C497D>{data.nickname}</color>";

            // Exactly one of node1, node2 and node3 is active for any rankType.
            GameObjectEx.SetActiveEx(m_node1.gameObject, rankType != 4 && rankType != 5);
            GameObjectEx.SetActiveEx(m_node2.gameObject, rankType == 4);
            GameObjectEx.SetActiveEx(m_node3.gameObject, rankType == 5);
            if (rankType == 4)
            {
                m_value2.text = data.user_id.ToString();
            }
            else if (rankType == 5)
            {
                m_value3.text = GameCommon.ConvertLongNum2DisplayStr(data.score);
            }
            else
            {
                // Ranks 1 to 3 show a medal image, and rank 4 or above shows the number text. A
                // rank of 0 or below shows none of them, although the text is still set.
                GameObjectEx.SetActiveEx(m_rank1.gameObject, data.rank == 1);
                GameObjectEx.SetActiveEx(m_rank2.gameObject, data.rank == 2);
                GameObjectEx.SetActiveEx(m_rank3.gameObject, data.rank == 3);
                GameObjectEx.SetActiveEx(m_rankTex.gameObject, data.rank > 3);
                m_rankTex.text = data.rank.ToString();
                // The score goes through ConvertLongNum2DisplayStr and is wrapped in a rich-text
                // color tag, with one color for the current user and another for everyone else.
                m_value1.text = data.user_id == UserData.Instance.userId ? $"<color=#E4562E>{GameCommon.ConvertLongNum2DisplayStr(data.score)}</color>" : $"<color=#417BDA>{GameCommon.ConvertLongNum2DisplayStr(data.score)}</color>";
            }
        }
    }
}
