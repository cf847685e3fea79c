/*
 * Looks up a tip popup's close button, title text and two action buttons during initView. The buy
 * button sits under a node literally named "Node1 (1)", so that exact name, including the space
 * and parentheses, must match the prefab.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class BaseVillageOfAnchorTip : UIAniBaseView
    {
        public UISoundButton m_btn_close;
        public Text m_topTitle;
        public UISoundButton m_goPlayBtn;
        public UISoundButton m_goBuyBtn;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            m_btn_close = transform.Find("ContentRoot/BackGround/btn_close").GetComponent<UISoundButton>();
            m_topTitle = transform.Find("ContentRoot/BackGround/topBg/topTitle").GetComponent<Text>();
            m_goPlayBtn = transform.Find("ContentRoot/contents/Node1/goPlayBtn").GetComponent<UISoundButton>();
            m_goBuyBtn = transform.Find("ContentRoot/contents/Node1 (1)/goBuyBtn").GetComponent<UISoundButton>();
        }
    }
}
