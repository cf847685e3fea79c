/*
 * Draws one row in the list of recommended plays: the cards of a pattern, its name, its base
 * multiplier, and a highlighted or normal style chosen by the row's tag. Awake binds the UI
 * references from UIRuntimeComponents in a fixed order, and SetData then fills the row, reusing
 * existing card children and instantiating more from the supplied prefab as needed. ToggleTip
 * swaps the row's content for a no-recommendation tip.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.Table;

namespace DDZ.UI
{
    /// <summary>
    /// 引导出牌子项
    /// </summary>
    public class UIRecommendCardTypeItem : MonoBehaviour
    {
        #region UI Defination
        /// <summary>
        /// These public references are overwritten by InitUi in Awake, so any values assigned in
        /// the inspector are replaced.
        /// </summary>
        public Image m_recommendTag;
        public RectTransform m_cards;
        public Text m_nameText;
        public Text m_multiText;
        public GameObject m_noRecommendTip;
        public Image m_bgPanel_Image;

        #endregion

        #region Init Methods
        /// <summary>
        /// Components are 0-255 values divided by 255. The highlight pair styles tag 0 rows, and
        /// the normal pair styles tag 1 rows, for the name and multiplier texts respectively.
        /// </summary>
        Color highLightColor_1 = new Color(227f/255f, 117f/255f, 28f/255f);
        Color highLightColor_2 = new Color(179f/255f, 93f/255f, 0f/255f);
        Color normalColor_1 = new Color(78f/255f, 91f/255f, 138f/255f);
        Color normalColor_2 = new Color(107f/255f,134f/255f,179f/255f);

        /// <summary>
        /// Prefab used to create missing card children; it is stored on each SetData call that has
        /// a non-empty pattern.
        /// </summary>
        private GameObject disCardPrefab;
        public void InitUi()
        {
            // Reset followed by successive CurrentObject calls reads the component list in order,
            // so these assignments must match that order. A mismatched type makes the 'as' cast
            // yield null.
            UIRuntimeComponents beanComponent = gameObject.GetComponent<UIRuntimeComponents>();
            beanComponent.Reset();
            m_recommendTag = beanComponent.CurrentObject() as Image;
            m_cards = beanComponent.CurrentObject() as RectTransform;
            m_nameText = beanComponent.CurrentObject() as Text;
            m_multiText = beanComponent.CurrentObject() as Text;
            m_noRecommendTip = beanComponent.CurrentObject() as GameObject;
            m_bgPanel_Image = beanComponent.CurrentObject() as Image;
        }

        protected void Awake()
        {
            // InitUi runs first so the references are bound before anything else touches them.
            InitUi();
            InitView();
        }

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        protected void OnEnable()
        {
            RegisterEventHandler();
            SetView();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }

        protected void OnDestroy()
        {

        }

        public  void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {

        }


        #endregion


        #region View

        public void InitView()
        {

        }

        public void SetView()
        {

        }
        /// <summary>
        /// Passing true shows the tip, hides the tag, cards, name and multiplier, and switches the
        /// background to variant 2. Passing false re-shows the content but leaves the background as
        /// it was until SetData restyles it.
        /// </summary>
        public void ToggleTip(bool isShow)
        {
            GameObjectEx.SetActiveEx(m_noRecommendTip, isShow);
            GameObjectEx.SetActiveEx(m_recommendTag.gameObject, !isShow);
            GameObjectEx.SetActiveEx(m_cards.gameObject, !isShow);
            GameObjectEx.SetActiveEx(m_nameText.gameObject, !isShow);
            GameObjectEx.SetActiveEx(m_multiText.gameObject, !isShow);
            if (isShow)
            {
                //修改背景
                GameCommon.LoadImage(m_bgPanel_Image, string.Format("UI/Atlas/matchXL/xL_recommendBg_{0}.png", 2));
            }
        }

        public void SetData(RecommendationInfo cardInfo, GameObject cardPrefab)
        {
            // A null or empty pattern returns early, leaving the row showing whatever it had
            // before.
            if (cardInfo.pattern == null || cardInfo.pattern.Count == 0)
            {
                return;
            }
            disCardPrefab = cardPrefab;
            // Existing card children are reused; extras beyond the pattern are hidden. Missing
            // children are instantiated so that a longer pattern shows all of its cards.
            if (m_cards.childCount > 0)
            {
                // Example: with 5 existing children and a 3-card pattern, children 0-2 are updated
                // and shown, and children 3-4 are hidden.
                for (int i = 0; i < m_cards.childCount; i++)
                {
                    Transform childTra = m_cards.GetChild(i);
                    // Children within the pattern are reactivated in case an earlier shorter
                    // pattern hid them.
                    if (i > cardInfo.pattern.Count - 1)
                    {
                        GameObjectEx.SetActiveEx(childTra.gameObject, false);
                    }
                    else
                    {
                        GameObjectEx.SetActiveEx(childTra.gameObject, true);
                        XLDisCardComponent cardCom = m_cards.GetChild(i).GetComponent<XLDisCardComponent>();
                        cardCom.SetCardInfoByServerNum(cardInfo.pattern[i], true);
                        cardCom.HideHeIcon();
                        cardCom.HideBaoPaiIcon();
                    }
                }
                // Starts where the existing children end. For example, 5 children and a 7-card
                // pattern create cards 5 and 6.
                for (int i = m_cards.childCount; i < cardInfo.pattern.Count; i++)
                {
                    // The new card is parented under m_cards, and TryAddComponent ensures it has
                    // an XLDisCardComponent before the card value is set.
                    XLDisCardComponent cardCom = GameObject.Instantiate(disCardPrefab, m_cards).TryAddComponent<XLDisCardComponent>();
                    cardCom.SetCardInfoByServerNum(cardInfo.pattern[i], true);
                    cardCom.HideHeIcon();
                    cardCom.HideBaoPaiIcon();
                }
            }
            else
            {
                // With no children yet, one card is created for each pattern entry.
                for (int i = 0; i < cardInfo.pattern.Count; i++)
                {
                    XLDisCardComponent cardCom = GameObject.Instantiate(disCardPrefab, m_cards).TryAddComponent<XLDisCardComponent>();
                    cardCom.SetCardInfoByServerNum(cardInfo.pattern[i], true);
                    cardCom.HideHeIcon();
                    cardCom.HideBaoPaiIcon();
                }
            }
            m_nameText.text = cardInfo.name;
            // The base multiplier is formatted by ConvertLongNum2DisplayStr into the "基础{0}倍"
            // text.
            m_multiText.text = string.Format("基础{0}倍", GameCommon.ConvertLongNum2DisplayStr(cardInfo.multi));
            // Tag 0 loads the variant 1 background and head icon with the highlight colours, and
            // tag 1 loads variant 2 with the normal colours. Any other tag leaves the previous
            // styling in place.
            switch (cardInfo.tag)
            {
                //推荐出牌 高亮 
                case 0:
                    GameCommon.LoadImage(m_bgPanel_Image, string.Format("UI/Atlas/matchXL/xL_recommendBg_{0}.png", 1));
                    GameCommon.LoadImage(m_recommendTag, string.Format("UI/Atlas/matchXL/xL_recommend_headIcon_{0}.png", 1));
                    m_nameText.color = highLightColor_1;
                    m_multiText.color = highLightColor_2;
                    break;
                //其他推荐出牌
                case 1:
                    GameCommon.LoadImage(m_bgPanel_Image, string.Format("UI/Atlas/matchXL/xL_recommendBg_{0}.png", 2));
                    GameCommon.LoadImage(m_recommendTag, string.Format("UI/Atlas/matchXL/xL_recommend_headIcon_{0}.png", 2));
                    m_nameText.color = normalColor_1 ;
                    m_multiText.color = normalColor_2;
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
