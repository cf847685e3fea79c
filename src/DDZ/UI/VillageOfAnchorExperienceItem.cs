/*
 * Renders one row of the experience scroller. On the first SetDate it caches its child Text and
 * Transform nodes by name, then writes rank, name and formatted value. Rows alternate their
 * background by index, and the self background is always hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class VillageOfAnchorExperienceItem : EnhancedScrollerCellView
    {
        public Transform m_bg;  
        public Transform m_bg_self;

        public Text m_rankTex;
        public Text m_name;
        public Text m_value;
        private bool isInit = false;



        public void Init()
        {
            m_bg = transform.Find("bg");
            m_bg_self = transform.Find("bg_self");
            m_rankTex = transform.Find("rankTex").GetComponent<Text>();
            m_name = transform.Find("name").GetComponent<Text>();
            m_value = transform.Find("value").GetComponent<Text>();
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


        public void SetDate(VillageOfAnchorRankInfo data, int dataIndex)
        {
            // Cells are recycled, so the child lookup runs only once per instance, however many
            // times SetDate fills it.
            if (!isInit)
            {
                Init();
                isInit = true;
            }
            // The background shows on odd indices: index 0 is off, 1 is on, 2 is off.
            m_bg.gameObject.SetActiveEx(dataIndex % 2 != 0);
            // Hidden for every row, including the player's own.
            m_bg_self.gameObject.SetActiveEx(false);
            m_rankTex.text = data.rank.ToString();
            m_name.text = data.name;
            m_value.text = GameCommon.ConvertLongNum2DisplayStr(data.value);

        }

    }
}
