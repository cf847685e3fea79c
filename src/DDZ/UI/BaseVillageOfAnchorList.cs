/*
 * Resolves a list panel's two filter buttons, info button, search input and search button. The
 * info button is read from BgRoot rather than ContentRoot. No listeners are attached here, so
 * every button does nothing until handlers are added.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class BaseVillageOfAnchorList : UIAniBaseView
    {
        public UISoundButton m_allBtn;
        public UISoundButton m_myBtn;
        public UISoundButton m_infoBtn;
        public InputField m_inputField;
        public UISoundButton m_searchBtn;
        
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            m_allBtn=transform.Find("ContentRoot/allBtn").GetComponent<UISoundButton>();
            m_myBtn=transform.Find("ContentRoot/myBtn").GetComponent<UISoundButton>();
            m_infoBtn=transform.Find("BgRoot/btn_info").GetComponent<UISoundButton>();
            m_inputField=transform.Find("ContentRoot/InputField").GetComponent<InputField>();
            m_searchBtn=transform.Find("ContentRoot/searchBtn").GetComponent<UISoundButton>();
        }
    }
}
