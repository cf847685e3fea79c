/*
 * Overlay on the info layer that either plays a queue of gift notices or shows three contribution
 * slots, chosen by ViewData.openType 0 or 1. Notices come from PeakRaceMgr.Instance.lisTips, whose
 * list object this view keeps from Awake, and a coroutine shows and removes them one at a time.
 * Disabling the view clears that list. Contribution lines come from
 * PeakRaceMgr.Instance.contributionList, and their panel hides during a long-press event and
 * returns when it ends.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class UIPeakRaceTips : UIBaseView
    {
        public class ViewData : UIBaseViewData
        {
            public int openType;

            public override void ClearData()
            {
            }
        }

        private Coroutine corTips;
        
        /// <summary>
        /// Sprite paths indexed by a notice's gift value; the array has three entries, for indices
        /// 0 to 2.
        /// </summary>
        private static string[] imgGiftPath = new string[]
        {
            "UI/Atlas/peakRace/commmon/nddfs_icon_gift_flower.png",
            "UI/Atlas/peakRace/commmon/nddfs_icon_gift_car.png",
            "UI/Atlas/peakRace/commmon/nddfs_icon_gift_rocket.png"
        };

        #region UI

        public GameObject objTip;
        public Text txtName;
        public Image imgGift;
        public Text txtGiftNum;
        public GameObject objContributionItemList;
        public GameObject objContribution1;
        public Text txtContribution1;
        public GameObject objContribution2;
        public Text txtContribution2;
        public GameObject objContribution3;
        public Text txtContribution3;
        public GameObject objContribution;

        #endregion

        private List<MButton> ButtonList = new List<MButton>();

        private List<PeakMatchAnchorReceivedGiftItem> lisTips;

        private CanvasGroup tipGroup;
        private RectTransform tipRecttrans;

        /// <summary>
        /// Parallel lists filled in Awake: slot i's object and its text, for i from 0 to 2.
        /// </summary>
        private List<GameObject> objContributionItems = new List<GameObject>();
        private List<Text> txtContributionItems = new List<Text>();

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents runtimeComps = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComps.Reset();
            // The order of these assignments must match the order in which UIRuntimeComponents
            // hands out objects after Reset.
            objTip = runtimeComps.CurrentObject() as GameObject
            ; txtName = runtimeComps.CurrentObject() as Text
            ; imgGift = runtimeComps.CurrentObject() as Image
            ; txtGiftNum = runtimeComps.CurrentObject() as Text
            ; objContributionItemList = runtimeComps.CurrentObject() as GameObject
            ; objContribution1 = runtimeComps.CurrentObject() as GameObject
            ; txtContribution1 = runtimeComps.CurrentObject() as Text
            ; objContribution2 = runtimeComps.CurrentObject() as GameObject
            ; txtContribution2 = runtimeComps.CurrentObject() as Text
            ; objContribution3 = runtimeComps.CurrentObject() as GameObject
            ; txtContribution3 = runtimeComps.CurrentObject() as Text
            ; objContribution = runtimeComps.CurrentObject() as GameObject
;
        }
        //button response

        private void RegisterButton()
        {
            UIRuntimeComponents runtimeComps = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = runtimeComps.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                AddButtonListener(btn);
            }
        }

        private void UnRegisterButton()
        {
            // Backwards because each RemoveButtonListener call removes that button from
            // ButtonList.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton btn = ButtonList[i];
                RemoveButtonListener(btn);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                    ButtonList.Add(mButton);
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        #region MonoBehaviour

        protected override void Awake()
        {
            base.Awake();
            RegisterButton();
            tipGroup = objTip.GetComponent<CanvasGroup>();
            tipRecttrans = objTip.transform as RectTransform;
            // Holds the manager's list object itself, so notices added to it later are played, and
            // RemoveAt in the coroutine removes them from the manager's list too.
            lisTips = PeakRaceMgr.Instance.lisTips;
            objContributionItems.Add(objContribution1);
            objContributionItems.Add(objContribution2);
            objContributionItems.Add(objContribution3);

            txtContributionItems.Add(txtContribution1);
            txtContributionItems.Add(txtContribution2);
            txtContributionItems.Add(txtContribution3);

            // Everything starts hidden; InitViewByData then shows either the notice or the
            // contribution panel.
            foreach(var o in objContributionItems)
                o.SetActiveEx(false);
            objTip.SetActiveEx(false);
            objContributionItemList.SetActiveEx(false);
            objContribution.SetActiveEx(false);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterButton();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            
            // Drops notices still queued, so those not yet played when the view goes inactive are
            // never shown.
            PeakRaceMgr.Instance.lisTips.Clear();
        }

        void Start()
        {
            // Moving to the first child of the parent makes later siblings draw over this view;
            // the info layer is then asked to update.
            transform.SetAsFirstSibling();
            DDZUIMgr.Instance.layers[UILayers.InfoLayer.Name].updateLayer();
        }

        #endregion

        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);
            ViewData data = viewData as ViewData;
            // Any other openType leaves the panels as they are.
            if (data.openType == 0)
            {
                PlayTips();
            }
            else if (data.openType == 1)
            {
                ShowContributionList();
            }
        }

        #region EventListener

        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_JIESUAN_ONLONGPRESS, OnJiesuanLongPress);
            EventCenter.Instance.Register(UIEventType.UI_JIESUAN_LONGPRESSEND, OnJiesuanLongPressEnd);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_JIESUAN_ONLONGPRESS, OnJiesuanLongPress);
            EventCenter.Instance.Unregister(UIEventType.UI_JIESUAN_LONGPRESSEND, OnJiesuanLongPressEnd);
        }

        private void PlayTips()
        {
            objTip.SetActiveEx(true);
            objContribution.SetActiveEx(false);
            objContributionItemList.SetActiveEx(false);
            // Stops a running loop first so only one coroutine consumes the queue.
            if (corTips != null) StopCoroutine(corTips);
            corTips = StartCoroutine(IEPlayTips());
        }

        IEnumerator IEPlayTips()
        {
            while (true)
            {
                if (lisTips.Count > 0)
                {
                    // Display time shrinks as the queue grows: fewer than 10 notices give 2.5 s,
                    // 10 to 30 give 2.0 s, above 30 give 1.67 s; e.g. with 25 queued, the head
                    // notice stays 2.0 s.
                    float wait = 2.5f;
                    if (lisTips.Count < 10) wait = 2.5f;
                    else if (lisTips.Count <= 30) wait = 2.0f;
                    else wait = 1.67f;
                    txtName.text = lisTips[0].user;
                    // The notice's gift id is the gift's place in imgGiftPath, as the gift buttons send it.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgGiftPath[lisTips[0].gift], typeof(Sprite), obj =>
                    {
                        if (obj && imgGift) imgGift.sprite = obj as Sprite;
                    });
                    // Each notice resets to full opacity at x -350, slides to x 30 in 0.1 s, stays
                    // for the wait, then moves up to y 225 while fading out over 0.1 s before
                    // leaving the queue.
                    tipGroup.alpha = 1;
                    tipRecttrans.anchoredPosition = new Vector2(-350, 190);
                    tipRecttrans.DOAnchorPos(new Vector2(30, 190), 0.1f);
                    yield return new WaitForSeconds(wait);
                    tipRecttrans.DOAnchorPos(new Vector2(30, 225), 0.1f);
                    tipGroup.DOFade(0, 0.1f);
                    lisTips.RemoveAt(0);
                }
                
                // Polls every 0.1 s, also while the queue is empty, so the loop runs until the
                // coroutine is stopped or the GameObject is deactivated.
                yield return new WaitForSeconds(0.1f);
            }
        }

        private void StopTips()
        {
            if(corTips != null) StopCoroutine(corTips);
        }

        private void ShowContributionList()
        {
            objTip.SetActiveEx(false);
            List<string> data = PeakRaceMgr.Instance.contributionList;
            // Slot i shows line i; slots past the data count are not touched here and stay as they
            // were, hidden from Awake unless an earlier call showed them.
            if (data != null && data.Count > 0)
            {
                objContribution.SetActiveEx(true);
                objContributionItemList.SetActiveEx(true);
                for (int i = 0; i < data.Count; ++i)
                {
                    objContributionItems[i].SetActiveEx(true);
                    txtContributionItems[i].text = data[i];
                }

                return;
            }

            objContribution.SetActiveEx(false);
            objContributionItemList.SetActiveEx(false);
        }

        private void HideContributionList()
        {
            foreach(var o in objContributionItems)
                o.SetActiveEx(false);
        }

        /// <summary>
        /// A long press hides the contribution panel; when it ends, the panel returns only if
        /// contributionList still has lines.
        /// </summary>
        private void OnJiesuanLongPress()
        {
            objContribution.SetActiveEx(false);
            objContributionItemList.SetActiveEx(false);
        }

        private void OnJiesuanLongPressEnd()
        {
            List<string> data = PeakRaceMgr.Instance.contributionList;
            if (data != null && data.Count > 0)
            {
                objContribution.SetActiveEx(true);
                objContributionItemList.SetActiveEx(true);
            }
        }
        #endregion
    }
}
