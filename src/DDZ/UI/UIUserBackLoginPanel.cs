/*
 * Builds the seven-slot sign-in strip of the returning-user panel in response to events. Once
 * registered, USER_BACK_SINGIN_DATA rebuilds every slot and USER_BACK_SINGIN_REWARD switches one
 * slot to its finished look. InitRoot must run before the first rebuild, because RefreshView
 * clones singinOne into singinLayout. registerFlag stops InitView and OnEnable from registering
 * the handlers twice, and OnDisable and OnDestroy both unregister them.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace DDZ.UI
{
    public class UIUserBackLoginPanel : MonoBehaviour
    {
        private UserBackHomepageResult result;
        
        private Transform singinOne;
        private Transform singinLayout;
        private Transform singinLast;
        /// <summary>
        /// Keyed by slot index. RefreshSinginItem reads it through the Dictionary indexer, which
        /// throws KeyNotFoundException if needRefreshSigninRewardIdx has no entry.
        /// </summary>
        Dictionary<int, GameObject> SigninItemDic = new Dictionary<int, GameObject>(8);

        private int curFinishCount = 0;
        /// <summary>
        /// Records only the clones made by RefreshView, so the next refresh can destroy them
        /// without touching singinOne or singinLast.
        /// </summary>
        private List<GameObject> singinClones = new List<GameObject>(6);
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
            singinOne = transform.Find("singinOne");
            singinLayout = transform.Find("singinLayout");
            singinLast = transform.Find("singinLast");
        }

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
            // The flag is cleared on unregister, so enabling the panel again after OnDisable
            // registers the handlers once more.
            if(registerFlag)
                return;
            EventCenter.Instance.Register(UIEventType.USER_BACK_SINGIN_DATA, RefreshView);
            EventCenter.Instance.Register(UIEventType.USER_BACK_SINGIN_REWARD, RefreshSinginItem);

            registerFlag = true;
        }

        bool registerFlag = false;
        private void UnRegisterEventHandler()
        {
            registerFlag = false;
            EventCenter.Instance.Unregister(UIEventType.USER_BACK_SINGIN_DATA, RefreshView);
            EventCenter.Instance.Unregister(UIEventType.USER_BACK_SINGIN_REWARD, RefreshSinginItem);
        }

        /// <summary>
        /// The slot must have children named Text, text_finish, Button and finish; if one is
        /// missing, Find returns null and the following component access throws.
        /// </summary>
        private void RefreshSinginItem()
        {
            int idx = MonoSingleton<UIUserBackActivityMgr>.Instance.needRefreshSigninRewardIdx;
            GameObject obj = SigninItemDic[idx];

            var rewardText = obj.transform.Find("Text").GetComponent<Text>();
            var finishText = obj.transform.Find("text_finish").GetComponent<Text>();
            var btn = obj.transform.Find("Button").GetComponent<Button>();
            var finishIcon = obj.transform.Find("finish");

            GameObjectEx.SetActiveEx(btn.gameObject, false);
            GameObjectEx.SetActiveEx(finishText.gameObject, true);
            GameObjectEx.SetActiveEx(finishIcon.gameObject, true);
            GameObjectEx.SetActiveEx(rewardText.gameObject, false);
        }
        
        private void RefreshView()
        {
            result = MonoSingleton<UIUserBackActivityMgr>.Instance.homepageResult;

            curFinishCount = 0;
            // Clones singinOne for days 0 to 5 and uses singinLast for day 6, giving seven slots.
            // Every refresh destroys the clones from the previous refresh before instantiating again.
            foreach (GameObject clone in singinClones)
            {
                // Unity's == reports destroyed objects as null, so a clone already destroyed
                // elsewhere is skipped here.
                if (clone != null)
                    GameObject.Destroy(clone);
            }
            singinClones.Clear();
            for (int idx = 0; idx < 6; ++idx)
            {
                GameObject obj = GameObject.Instantiate(singinOne.gameObject, singinLayout);
                singinClones.Add(obj);
                InitOneSingInItem(idx, obj);
            }

            // singinLast is initialized in place rather than cloned, so the same object is set up
            // again on each refresh.
            InitOneSingInItem(6, singinLast.gameObject);
        }
        
        private void InitOneSingInItem(int idx, GameObject obj)
        {
        }
    }
}
