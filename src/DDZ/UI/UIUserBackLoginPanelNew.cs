/*
 * Builds and updates a seven-slot sign-in row from the manager's homepageResult and sign-in
 * responses. InitRoot looks up child transforms by name. Event handlers are held while the object
 * is enabled, and registerFlag keeps RegisterEventHandler from adding them twice when both
 * InitView and OnEnable call it. SHOW_BACK_LOGINUI rebuilds the row through RefreshView, and
 * RES_USERBACK_SIGNIN switches the item at needRefreshSigninRewardIdx to its finished look.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI {
    public class UIUserBackLoginPanelNew : MonoBehaviour
    {
        private UserBackHomepageResult result;

        private Transform singinOne; private Transform singinLayout; private Transform singinLast;
        /// <summary>
        /// Keyed by the sign-in reward index read in RefreshSinginItem; 8 and 6 are initial
        /// capacities, not limits.
        /// </summary>
        private Dictionary<int, GameObject> SigninItemDic = new Dictionary<int, GameObject>(8); 
        private List<GameObject> singinClones = new List<GameObject>(6);

        private int curFinishCount;

        private bool registerFlag;


        protected void OnEnable()
        {
            RegisterEventHandler();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }

        protected void OnDestroy()
        {
            UnRegisterEventHandler();
        }

        public void InitRoot()
        {
            // transform.Find returns null when no child has the name, and RefreshView needs
            // singinOne, singinLayout and singinLast.
            singinOne = transform.Find("singinOne");
            singinLayout = transform.Find("singinLayout");
            singinLast = transform.Find("singinLast");
        }
        #region 事件  
        /// <summary>
        /// 创建事件
        /// </summary>
        public void InitView()
        {
            InitRoot();
            RegisterEventHandler();
        }

        private void RegisterBtnClickHandler()
        {

        }

        private void RegisterEventHandler()
        {
            // Returns early when already registered, so InitView followed by OnEnable registers
            // each handler once.
            if (registerFlag) return;
            EventCenter.Instance.Register(EventID.SHOW_BACK_LOGINUI, RefreshView);
            EventCenter.Instance.Register(EventID.RES_USERBACK_SIGNIN, RefreshSinginItem);
            registerFlag = true;
        }

        private void UnRegisterEventHandler()
        {
            // The flag is cleared so a later enable registers again; OnDisable and OnDestroy both
            // end up here.
            registerFlag = false;
            EventCenter.Instance.Unregister(EventID.SHOW_BACK_LOGINUI, RefreshView);
            EventCenter.Instance.Unregister(EventID.RES_USERBACK_SIGNIN, RefreshSinginItem);
        }
        #endregion

        private void RefreshSinginItem()
        {
            // The Dictionary indexer throws KeyNotFoundException when the index has no entry, so
            // the item must be stored under that key first.
            GameObject refreshGO = SigninItemDic[MonoSingleton<UIUserBackNewActivityMgr>.Instance.needRefreshSigninRewardIdx];
            Text rtDesTxt = refreshGO.transform.Find("Text").GetComponent<Text>();
            Text rtFinishDesTxt = refreshGO.transform.Find("text_finish").GetComponent<Text>();
            Button despritBtn = refreshGO.transform.Find("Button").GetComponent<Button>();
            Transform stateSp = refreshGO.transform.Find("finish");
            // Switches the item to its finished state: the button and plain text are hidden, and
            // the finish text and finish mark are shown.
            despritBtn.gameObject.SetActiveEx(false);
            rtFinishDesTxt.gameObject.SetActiveEx(true);
            stateSp.gameObject.SetActiveEx(true);
            rtDesTxt.gameObject.SetActiveEx(false);
        }

        /// <summary>
        /// Six template clones plus the fixed last slot give seven days. Each call destroys the
        /// earlier clones and instantiates six new ones.
        /// </summary>
        private void RefreshView()
        {
            result = MonoSingleton<UIUserBackNewActivityMgr>.Instance.homepageResult;
            curFinishCount = 0;

            foreach (GameObject clone in singinClones)
            {
                // Unity defers Destroy to the end of the frame, so old clones stay in the layout
                // until then; the list is cleared right away.
                if (clone != null) Destroy(clone);
            }
            singinClones.Clear();

            for (int idx = 0; idx < 6; idx++)
            {
                GameObject one = Instantiate(singinOne.gameObject, singinLayout);
                singinClones.Add(one);
                InitOneSingInItem(idx, one);
            }
            // The last slot is the fixed object, not a clone, and takes index 6.
            InitOneSingInItem(6, singinLast.gameObject);
        }

        private void InitOneSingInItem(int idx, GameObject obj)
        {
        }
    }
}
