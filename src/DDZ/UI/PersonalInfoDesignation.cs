/*
 * Shows the player's designation list and a tip popup inside the personal info panel. Awake adds a
 * UIDesignationData to "main/haveDecoration", caches the tip parts and registers for
 * SELECT_PERSONINFO_DECORATION_TAB. InitView swaps between the empty and filled views and hands
 * the list to UIDesignationData, while UpdateTips places and sizes the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI {

    public class PersonalInfoDesignation : MonoBehaviour
    {
        UIDesignationData designationDatas;

        Text tipsText;
        GameObject tipsObj;
        Button tipsMask;

        public void Awake(){
            // Registration happens in Awake and is removed only in OnDestroy, so tab events reach
            // ChangeShowView even while the object is inactive.
            InitRoot();
            OnAddListener();
        } 

        public void InitRoot(){
            designationDatas = transform.Find("main/haveDecoration").gameObject.AddComponent<UIDesignationData>();
            tipsObj = transform.Find("main/haveDecoration/tips").gameObject;
            tipsText = tipsObj.transform.Find("txt_tips").GetComponent<Text>();
            tipsMask = tipsObj.transform.Find("mask").GetComponent<Button>();
            // Tapping the mask behind the popup hides it.
            tipsMask.onClick.AddListener(()=>{
                GameObjectEx.SetActiveEx(tipsObj, false);
            });
        }

        protected void OnEnable()
        {  
        }

   

        private void OnDestroy()
        {
            OnRemoveListener();
        }

        public void InitView(List<DDZ.DesignationItem> designationListItems)
        {
            // An empty list shows the empty view and returns before UIDesignationData is touched.
            if (designationListItems.Count < 1)
            {
                GameObjectEx.SetActiveEx(transform.Find("main/emptyDecoration").gameObject, true);
                GameObjectEx.SetActiveEx(transform.Find("main/haveDecoration").gameObject, false);
                return;
            }
             else
            {
                GameObjectEx.SetActiveEx(transform.Find("main/emptyDecoration").gameObject, false);
                GameObjectEx.SetActiveEx(transform.Find("main/haveDecoration").gameObject, true);
            } 
            if (designationDatas != null)
            {
                designationDatas.InitView(designationListItems);
            }
        }

        void OnAddListener(){
            
            EventCenter.Instance.Register(CommandType.SELECT_PERSONINFO_DECORATION_TAB, ChangeShowView);
        }

         void OnRemoveListener(){

            EventCenter.Instance.Unregister(CommandType.SELECT_PERSONINFO_DECORATION_TAB, ChangeShowView);
          
        }

         void ChangeShowView(int id)
        {
            
            // The tab id is ignored; any tab selection reloads the designation scroller.
            designationDatas.scroller.ReloadData(0);

        }
        public void UpdateTips(TipData tipdata){
            // The popup stays visible only when tipdata and its text are both non-null.
            GameObjectEx.SetActiveEx(tipsObj, tipdata != null && tipdata.strDesc != null);
            if(tipdata !=null){
                tipsObj.transform.position = tipdata.pos;
                tipsText.text = tipdata.strDesc;
                 // The width is kept and the height fits the text plus 20, so a preferred text
                 // height of 60 gives 80.
                 tipsObj.GetComponent<RectTransform>().sizeDelta = new Vector2(tipsObj.GetComponent<RectTransform>().sizeDelta.x,tipsText.preferredHeight+20);
            }  

        }

     

    }

}
