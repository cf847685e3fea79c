/*
 * Caches the widgets of a panel with two toggles: one list row (two alternative backgrounds, rank,
 * name and gold texts), a separate row for the player's own entry with two reward images, a title
 * text, and the Center and NullNode containers. initView runs the base initialisation and then
 * InitUi, which resolves every reference by a fixed path under ContentRoot. The fields are usable
 * only after initView. If a child is renamed or moved, Find returns null and the chained
 * GetComponent throws.
 */
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class BaseVillageOfAnchorDiary : UIAniBaseView
    {
        public Toggle m_toggle1;
        public Toggle m_toggle2;
        public UISoundButton m_btn_close;
        public Transform m_bg;
        public Transform m_bg_self;
        public Text m_rankTex;
        public Text m_name;
        public Text m_gold;
        public Transform m_myNode;
        public Text m_myRankTex;
        public Text m_myName;
        public Text m_myGold;
        public Text m_titleName;
        public Transform m_rewardPic1;
        public Transform m_rewardPic2;
        public Transform m_center;
        public Transform m_nullNode;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            m_toggle1 = transform.Find("ContentRoot/ToggleGroup/Toggle1").GetComponent<Toggle>();
            m_toggle2 = transform.Find("ContentRoot/ToggleGroup/Toggle2").GetComponent<Toggle>();
            m_btn_close = transform.Find("ContentRoot/BgNode/btn_close").GetComponent<UISoundButton>();
            m_center=transform.Find("ContentRoot/Center");
            m_nullNode=transform.Find("ContentRoot/NullNode");
            // bg and bg_self are two separate background objects in the same ItemNode row, so
            // either can be shown for that row.
            m_bg = transform.Find("ContentRoot/Center/ItemNode/bg");
            m_bg_self = transform.Find("ContentRoot/Center/ItemNode/bg_self");
            m_rankTex=transform.Find("ContentRoot/Center/ItemNode/rankTex").GetComponent<Text>();
            m_name=transform.Find("ContentRoot/Center/ItemNode/name").GetComponent<Text>();
            m_gold=transform.Find("ContentRoot/Center/ItemNode/gold").GetComponent<Text>();

            // MyNode sits directly under ContentRoot, outside Center, so deactivating Center does
            // not hide the player's own row.
            m_myNode=transform.Find("ContentRoot/MyNode");
            m_myRankTex=transform.Find("ContentRoot/MyNode/myRankTex").GetComponent<Text>();
            m_myName=transform.Find("ContentRoot/MyNode/myName").GetComponent<Text>();
            m_myGold=transform.Find("ContentRoot/MyNode/myGold").GetComponent<Text>();
            m_rewardPic1=transform.Find("ContentRoot/MyNode/rewardPic1");
            m_rewardPic2=transform.Find("ContentRoot/MyNode/rewardPic2");

            // The title text lives under Center, so it shares Center's visibility, unlike MyNode.
            m_titleName=transform.Find("ContentRoot/Center/Title/titleName").GetComponent<Text>();
        }

    }
}
