/*
 * Caches a shop panel's close button, the clickable Right area, the list ItemNode, the empty-state
 * node and two URLRawImage backgrounds. Every reference is found by a fixed path in InitUi, after
 * the base initView.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class BaseVillageOfAnchorShop : UIAniBaseView
    {
        public UISoundButton m_btn_close;
        public UISoundButton m_btn_right;
        public Transform m_nullNode;
        public Transform m_itemNode;
        public UISoundButton m_empty;
        public Image m_emptyImage;
        public URLRawImage m_picBg;
        public URLRawImage m_picTittle;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            m_btn_close=transform.Find("ContentRoot/BackGround/bg/btn_close").GetComponent<UISoundButton>();
            // The Right node itself carries a UISoundButton, and the list's ItemNode lies beneath
            // it in the hierarchy.
            m_btn_right=transform.Find("ContentRoot/Right").GetComponent<UISoundButton>();
            m_nullNode = transform.Find("ContentRoot/NullNode");
            m_itemNode = transform.Find("ContentRoot/Right/listContainer/ListView/ItemNode");
            m_picBg=transform.Find("ContentRoot/BackGround/bg").GetComponent<URLRawImage>();
            // topBg is a child of bg, so hiding or moving bg affects both images.
            m_picTittle=transform.Find("ContentRoot/BackGround/bg/topBg").GetComponent<URLRawImage>();
        }
    }
}
