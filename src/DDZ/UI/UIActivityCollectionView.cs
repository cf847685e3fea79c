/*
 * Hosts the activity collection screen for the current period by loading a per-period prefab and
 * attaching ActivityCollectionComponent to it. On enable and on the hall update event, a change of
 * period replaces the hosted content, while an unchanged period only refreshes the existing
 * component.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIActivityCollectionView : UIBaseView
    {
        
        /// <summary>
        /// Period id whose content is currently hosted; it starts as null, so the first RefreshView
        /// always loads.
        /// </summary>
        private string periodId;
        private ActivityCollectionComponent acCom;

        #region Mono

        public override void initView()
        {
            base.initView();
            InitUi();
            
        }
        

        public void InitUi()
        {
        }
        
        protected override void Awake()
        {
            base.Awake();
            
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RefreshView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnDestroy()
        {
            
            
            base.OnDestroy();
        }
        
        #endregion

        #region Listeners
        public override void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_DUALDANHALL_UPDATEINFO, RefreshView);
        }

        public override void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_DUALDANHALL_UPDATEINFO, RefreshView);
        }

        private void RefreshView()
        {
            // periodId is set before the asynchronous load finishes, so calls made during loading
            // take the update branch, where acCom may still be null.
            if (periodId != Singleton<ActivityCollectionMgr>.Instance.periodId)
            {
                periodId = Singleton<ActivityCollectionMgr>.Instance.periodId;
                var path = "UI/Prefabs/View/ActivityCollection/acCom" + periodId + ".prefab";
                // The old component's object is destroyed only after the new prefab is created.
                // Adding the component runs its Awake and OnEnable, which build the buttons.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(GameObject), obj =>
                {
                    var com = Instantiate((GameObject)obj, transform);
                    if (acCom)
                    {
                        Destroy(acCom.gameObject);
                    }
                    acCom = com.AddComponent<ActivityCollectionComponent>();
                    SoundMgr.Instance.PlayBGAudio(Singleton<ActivityCollectionMgr>.Instance.bgmPath, false, true);
                }, false, false);
            }
            else
            {
                acCom?.UpdateInfo();
            }
        }
        #endregion
    }
}
