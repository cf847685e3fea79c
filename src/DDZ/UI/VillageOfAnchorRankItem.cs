/*
 * Fills one ranking line. On the first SetDate it finds its child widgets by name, then writes the
 * rank, name and formatted value, and picks the background and reward picture from the row index
 * and the tab type.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 村长榜item
    ///  
    /// </summary>
    public class VillageOfAnchorRankItem : EnhancedScrollerCellView
    {
        public Transform m_bg;
        public Transform m_bg_self;
        public Text m_rankTex;
        public Text m_name;
        public Text m_gold;

        public Transform m_rewardPic1;
        public Transform m_rewardPic2;

        /// <summary>
        /// Set after Init, so the child lookups run only once per instance.
        /// </summary>
        private bool isInit = false;

        public void Init()
        {
            m_bg = transform.Find("bg");
            m_bg_self = transform.Find("bg_self");
            m_rankTex = transform.Find("rankTex").GetComponent<Text>();
            m_name = transform.Find("name").GetComponent<Text>();
            m_gold = transform.Find("gold").GetComponent<Text>();

            m_rewardPic1 = transform.Find("rewardPic1");
            m_rewardPic2 = transform.Find("rewardPic2");
        }

        private void OnEnable()
        {

        }

        private void OnDisable()
        {

        }

        void RegisterButtonsEvent()
        {

        }

        void UnRegisterButtonsEvent()
        {

        }

        public void SetDate(VillageOfAnchorRankInfo data, int dataIndex, int curSelectType)
        {
            if (!isInit)
            {
                Init();
                isInit = true;
            }

            // Odd rows show the bg stripe, so index 3 shows it and index 4 hides it; the self
            // background is always turned off here.
            m_bg.gameObject.SetActiveEx(dataIndex % 2 != 0);
            m_bg_self.gameObject.SetActiveEx(false);

            m_rankTex.text = data.rank.ToString();
            m_name.text = data.name;
            m_gold.text = GameCommon.ConvertLongNum2DisplayStr(data.value);

            // Type 2 shows rewardPic1 and type 1 shows rewardPic2; any other value hides both.
            m_rewardPic1.gameObject.SetActiveEx(curSelectType == 2);
            m_rewardPic2.gameObject.SetActiveEx(curSelectType == 1);
        }

    }
}
