/*
 * Fills one player's result row: a shortened name, HP text, a slider that fills to the player's
 * share of the maximum HP, and a marker shown at zero HP. Awake wires the references from
 * UIRuntimeComponents, then hands that component's buttons to OnButtonClick, and OnDestroy
 * detaches them again. UpdateData reads hpMax from the shared GoFastContrlMgr end-of-game result,
 * so that result must be set before any row is filled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class UIGoFastResultPlayerCar : DDZMonoBehaviour
    {
        public Slider m_Slider_Slider;
        public Text m_count_Text;
        public Text m_TextName_Text;
        public GameObject m_eliminateComp_GameObject;
        public RectTransform m_ImageHp_RectTransform;
        public Text m_TextHP_Text;
        public void InitUi()
        {
            // Reset comes first, and each later CurrentObject call fills a different field, so
            // this line order must match the order the component hands objects back; a shifted
            // order makes the as casts yield null.
            UIRuntimeComponents component = gameObject.GetComponent<UIRuntimeComponents>();
            component.Reset();
            m_Slider_Slider = component.CurrentObject() as Slider;
            m_count_Text = component.CurrentObject() as Text;
            m_TextName_Text = component.CurrentObject() as Text;
            m_eliminateComp_GameObject = component.CurrentObject() as GameObject;
            m_ImageHp_RectTransform = component.CurrentObject() as RectTransform;
            m_TextHP_Text = component.CurrentObject() as Text;
        }
        private List<MButton> ButtonList = new List<MButton>();
        
        private void RegisterButton() 
        {
            UIRuntimeComponents runtimeComponent = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now refers to the component's own list, so the removals and Clear in
            // UnRegisterButton change that list too.
            ButtonList = runtimeComponent.ButtonList;
            for (int i = ButtonList.Count - 1;i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);                         
            }
        }
        
        private void UnRegisterButton()
        {
            // The loop runs backwards because RemoveButtonListener removes each button from
            // ButtonList, which would skip entries if it ran forwards.
            for (int i = ButtonList.Count - 1;i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);   
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }
        
        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton)) 
                {
                    ButtonList.Add(mButton);
                }
                // Clearing first means repeated calls for the same button leave a single
                // OnButtonClick handler instead of stacking them.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }
        
        public void RemoveButtonListener(MButton mButton)
        {
            if(mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        public  void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {   
                return;
            }
            // A button that reports it was already clicked is ignored, which guards against double
            // taps.
            if (mButton.HasBeenClicked())
            {
                return;
            }
            switch (mButton.eventID)
            {
            }
        }
        
        protected void Awake()
        {
            // InitUi must run before RegisterButton and before any UpdateData call, since both
            // rely on the component lookup and the filled fields.
            InitUi();
            InitView();
            RegisterButton();
        }

        public void RegisterEventHandler()
        {
        }
        
        public void UnRegisterEventHandler()
        {          
        }
        
        protected void OnEnable()
        {
        }
        
        protected void OnDisable()
        {
        }
        
        protected void OnDestroy()
        {
            UnRegisterButton();
        }
        
        public void InitView()
        {
        }


        public void UpdateData(GoFastPlayerInfo data)
        {
            const float animTime = 2.0f;
            // Multiplying by 1.0f forces float division, so hp 50 with hpMax 100 gives 0.5 rather
            // than integer 0. That value also scales the duration below: 0.5 × 2 s = 1 s, so
            // fuller bars take longer.
            float sliderValue = (data.hp * 1.0f) / Singleton<GoFastContrlMgr>.Instance.goFastGameEndResult.hpMax;

            // Starting from 0 makes the tween fill from empty on every call, even when the row is
            // reused.
            m_Slider_Slider.value = 0;

            m_TextName_Text.text = GameCommon.ConvertLongStr2Short(data.name,4);
            m_count_Text.text = data.rewardPercentage;
            m_count_Text.gameObject.SetActiveEx(false);
            m_TextHP_Text.text = data.hp.ToString();
            // At zero HP the eliminated marker shows, the HP image turns to 155 degrees over 1.3
            // s, the slider hides, and the count text stays hidden.
            m_eliminateComp_GameObject.SetActiveEx(data.hp == 0);
            
            if (data.hp == 0) 
            {
                m_ImageHp_RectTransform.DOLocalRotate(new Vector3(0f, 0f, 155f), 1.3f, RotateMode.Fast);
            }

            m_Slider_Slider.gameObject.SetActiveEx(data.hp != 0);

            //血量不等于0 有进度条动画
            if (data.hp > 0)
            {
                // The count text appears only when the fill finishes. A negative hp skips both
                // branches, leaving the slider visible at 0 and the count hidden.
                m_Slider_Slider.DOValue(sliderValue, sliderValue * animTime).OnComplete(()=>
                {
                    m_count_Text.gameObject.SetActiveEx(true);
                });
            }
        }
    }
}
