/*
 * Shows a gold amount from the view data passed in when the window is opened, and plays a voice
 * clip each time it refreshes. initView wires the close button. InitViewByData stores the data and
 * then calls RefreshView, so RefreshView needs InitViewByData to have run first; before that,
 * _viewData is null.
 */
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    public class VillageOfAnchorCapture : BaseVillageOfAnchorCapture
    {
        VillageOfAnchorExperienceViewData _viewData = null;
        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        public override void initView()
        {
            base.initView();
            RegisterBtnClickEvent();
        }

        public override void InitViewByData(UIBaseViewData viewData)
        {
            base.InitViewByData(viewData);
            // A plain cast, so view data of any other type throws InvalidCastException instead of
            // becoming null.
            _viewData = (VillageOfAnchorExperienceViewData)viewData;
            RefreshView();
        }
        private void RegisterBtnClickEvent()
        {
            m_btn_close.RemoveAllListeners();
            m_btn_close.AddListener(() => { MonoSingleton<DDZUIMgr>.Instance.CloseWindow<VillageOfAnchorCapture>(); }, true, true);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        
        public void RefreshView()
        {
            // The sound plays on every refresh, not just the first one.
            m_gold.text = GameCommon.ConvertLongNum2DisplayStr(_viewData.value);
            SoundMgr.Instance.PlayVoice("village_voice_dog");
        }
    }
}
