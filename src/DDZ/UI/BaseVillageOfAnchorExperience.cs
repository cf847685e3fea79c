/*
 * Binds a panel whose Center holds a MaxUser group of repeated entries and the player's own row,
 * with a NullNode beside Center. InitUi resolves the fixed widgets and then walks every direct
 * child of MaxUser. For each child it wraps the head image and the name and value texts in a
 * MaxUserListData. The list therefore matches the prefab's child count and order, and it is filled
 * only after initView calls InitUi.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace DDZ.UI
{
    public class BaseVillageOfAnchorExperience : UIAniBaseView
    {
        /// <summary>
        /// References for one child of MaxUser; go is the same object as itemTrans.gameObject.
        /// </summary>
        public class MaxUserListData
        {
            public Transform itemTrans;
            public GameObject go;
            public URLRawImage headURLRawImage;
            public Text name;
            public Text value;
        }

        public Transform m_center;
        public Transform m_nullNode;

        public UISoundButton m_btn_close;

        public Transform m_maxUser;
        
        public Transform m_myNode;
        public Text m_myRankTex;
        public Text m_myName;
        public Text m_myValue;

        public List<MaxUserListData> m_maxUserList;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            m_center=transform.Find("ContentRoot/Center");
            m_nullNode=transform.Find("ContentRoot/NullNode");
            
            m_btn_close = transform.Find("ContentRoot/BgNode/btn_close").GetComponent<UISoundButton>();
            m_maxUser = transform.Find("ContentRoot/Center/MaxUser");


            // Here MyNode sits inside Center, so hiding Center also hides the player's row.
            m_myNode=transform.Find("ContentRoot/Center/MyNode");
            m_myRankTex=transform.Find("ContentRoot/Center/MyNode/myRankTex").GetComponent<Text>();
            m_myName=transform.Find("ContentRoot/Center/MyNode/myName").GetComponent<Text>();
            m_myValue=transform.Find("ContentRoot/Center/MyNode/myValue").GetComponent<Text>();

            // A new list is created on each call, so running InitUi again replaces the earlier
            // entries rather than appending. Every MaxUser child must have head, name and value
            // children, or GetComponent is called on a null Find result and throws.
            m_maxUserList=new List<MaxUserListData>();
            for (int i = 0; i < m_maxUser.childCount; i++)
            {
                MaxUserListData maxUserListData=new MaxUserListData();
                Transform itemTrans=m_maxUser.GetChild(i);
                m_maxUserList.Add(maxUserListData);

                maxUserListData.itemTrans=itemTrans;
                maxUserListData.go=itemTrans.gameObject;
                maxUserListData.headURLRawImage=itemTrans.Find("head").GetComponent<URLRawImage>();
                maxUserListData.name=itemTrans.Find("name").GetComponent<Text>();
                maxUserListData.value=itemTrans.Find("value").GetComponent<Text>();
            }
        }
    }
}
