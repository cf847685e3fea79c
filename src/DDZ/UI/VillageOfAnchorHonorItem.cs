/*
 * Renders one honor ranking row. On the first SetDate it resolves its widgets from
 * UIRuntimeComponents in stored order. It then highlights the player's own row, shows a medal for
 * ranks 1 to 3, and writes the name, a tab-dependent label and the formatted score.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.EnhancedUI.EnhancedScroller;

namespace DDZ.UI
{
    public class VillageOfAnchorHonorItem : EnhancedScrollerCellView
    {
        public GameObject m_bg_self_GameObject;
        public GameObject m_rank1_GameObject;
        public GameObject m_rank2_GameObject;
        public GameObject m_rank3_GameObject;
        public Text m_rankTex_Text;
        public Text m_name_Text;
        public Text m_gold_Text;
        public Text m_desc_Text;
        private bool isInit = false;



        public void Init()
        {

            // The assignments below must follow the order the components are stored in; a
            // mismatched type makes the as-cast null.
            UIRuntimeComponents components = this.gameObject.GetComponent<UIRuntimeComponents>();

            // 默认定位到第一个
            components.Reset();
            m_bg_self_GameObject = components.CurrentObject() as GameObject;

            m_rank1_GameObject = components.CurrentObject() as GameObject;

            m_rank2_GameObject = components.CurrentObject() as GameObject;

            m_rank3_GameObject = components.CurrentObject() as GameObject;

            m_rankTex_Text = components.CurrentObject() as Text;

            m_name_Text = components.CurrentObject() as Text;

            m_gold_Text = components.CurrentObject() as Text;

            m_desc_Text = components.CurrentObject() as Text;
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


        public void SetDate(VillageOfAnchorHonorInfo data, int dataIndex,int curSelectType)
        {
            // Cells are reused, so the lookup happens once per instance.
            if (!isInit)
            {
                Init();
                isInit = true;
            }
            // The highlight shows only when the row's userId equals the logged-in user's.
            m_bg_self_GameObject.SetActiveEx(data.userId == UserData.Instance.userId);

            // Ranks 1 to 3 show their medal with empty text; rank 2 shows only m_rank2. Rank 7
            // shows "7" with no medal. A rank of 0 or below also gets empty text and no medal.
            m_rank1_GameObject.SetActiveEx(data.rank == 1);
            m_rank2_GameObject.SetActiveEx(data.rank == 2);
            m_rank3_GameObject.SetActiveEx(data.rank == 3);
            if (data.rank <= 3)
            {
                m_rankTex_Text.text = "";
            }
            else
            {
                m_rankTex_Text.text = data.rank.ToString();
            }
        

            m_name_Text.text = data.name;
            // The label follows the tab passed in: 1 gives one caption, and any other value gives
            // the second.
            m_desc_Text.text = curSelectType == 1 ? "赢取" : "赞助";
            m_gold_Text.text = "金币" + GameCommon.ConvertLongNum2DisplayStr(data.score);
        }

        public override void RefreshCellView()
        {
            base.RefreshCellView();
        }
    }
}
