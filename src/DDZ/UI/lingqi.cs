/*
 * Drives a counter panel that is hidden on each enable and then shown or hidden by
 * POKER_SHOW_LINGQI events, which it listens to only while enabled. UpdateLingqiCount writes the
 * count and maps it to five cumulative level markers, switching to the full background, the fire
 * object and the Animator once the count reaches 5.
 */
using DDZ.Table;
using DG.Tweening;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class lingqi : MonoBehaviour
    {
        #region UI
        public GameObject m_panel_GameObject;
        public Image m_bg_Image;
        public Image m_bg_full_Image;
        public GameObject m_level1_GameObject;
        public GameObject m_level2_GameObject;
        public GameObject m_level3_GameObject;
        public GameObject m_level4_GameObject;
        public GameObject m_level5_GameObject;
        public Text m_count_Text;
        public GameObject m_fire_GameObject;
        #endregion

        #region life cycle

        public void initView()
        {
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents uiComponent = gameObject.GetComponent<UIRuntimeComponents>();
            uiComponent.Reset();
            // Fields take successive CurrentObject results after Reset, so their order decides
            // which object each one receives.
            m_panel_GameObject = uiComponent.CurrentObject() as GameObject;
            m_bg_Image = uiComponent.CurrentObject() as Image;
            m_bg_full_Image = uiComponent.CurrentObject() as Image;
            m_level1_GameObject = uiComponent.CurrentObject() as GameObject;
            m_level2_GameObject = uiComponent.CurrentObject() as GameObject;
            m_level3_GameObject = uiComponent.CurrentObject() as GameObject;
            m_level4_GameObject = uiComponent.CurrentObject() as GameObject;
            m_level5_GameObject = uiComponent.CurrentObject() as GameObject;
            m_count_Text = uiComponent.CurrentObject() as Text;
            m_fire_GameObject = uiComponent.CurrentObject() as GameObject;
        }

        protected void Awake()
        {
            initView();
        }

        //显示事件监听
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(ENUM_EVENT.POKER_SHOW_LINGQI, ShowOrHideLingQi);
        }

        //取消显示事件监听
        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(ENUM_EVENT.POKER_SHOW_LINGQI, ShowOrHideLingQi);
        }

        protected void OnEnable()
        {
            RegisterEventHandler();
            // Each enable starts hidden until an event shows the panel.
            InitView();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }

        #endregion

        public void InitView()
        {
            GameObjectEx.SetActiveEx(m_panel_GameObject, false);
        }

        public void ShowOrHideLingQi(int val)
        {
            // Any non-zero value shows the panel; 0 hides it.
            GameObjectEx.SetActiveEx(m_panel_GameObject, val != 0);
        }

        public void UpdateLevel(int level)
        {
            // Markers switch on cumulatively: level 3 shows markers 1 to 3 and hides 4 and 5,
            // while 0 or below hides all of them.
            GameObjectEx.SetActiveEx(m_level1_GameObject,level>=1);
            GameObjectEx.SetActiveEx(m_level2_GameObject, level >= 2);
            GameObjectEx.SetActiveEx(m_level3_GameObject, level >= 3);
            GameObjectEx.SetActiveEx(m_level4_GameObject, level >= 4);
            GameObjectEx.SetActiveEx(m_level5_GameObject, level >= 5);
            // At 5 or more, the plain background is swapped for the full one and the fire and
            // Animator turn on; higher counts look the same as 5.
            GameObjectEx.SetActiveEx(m_bg_Image.gameObject, level<5);
            GameObjectEx.SetActiveEx(m_bg_full_Image.gameObject, level >= 5);
            GameObjectEx.SetActiveEx(m_fire_GameObject, level >= 5);
            transform.GetComponent<Animator>().enabled=level >= 5;
        }

        public void UpdateLingqiCount(int count)
        {
            // The text shows the raw count, even above 5.
            m_count_Text.text = $"{count}";
            UpdateLevel(count);
        }
    }
}
