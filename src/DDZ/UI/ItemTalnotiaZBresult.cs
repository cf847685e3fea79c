/*
 * Fills one row of a results list from a TalnotiaZBControlRecordInfo. SetData writes the capped
 * id, name, level and formatted delta, then picks the win or lose colours and background by
 * gameResult. Awake binds the UI fields through InitUi, so SetData must come after Awake. The row
 * keeps the list index it was given, which GetIndex returns later.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ItemTalnotiaZBresult : DDZMonoBehaviour
    {
        public Text m_index; //_UIText_
        public Text m_gameKindText; //_UIText_
        public Text m_coinNum; //_UIText_
        public Image m_resultBg; //_UIImage_
        public Text m_scoreTypeText; //_UIText_
        /// <summary>
        /// Colours built from 0 to 255 channel values divided by 255, with alpha left at 1.
        /// </summary>
        Color coinWinTextColor = new Color(241f / 255f, 100f / 255f, 49f / 255f);
        Color typeWinTextColor = new Color(204f / 255f, 97f / 255f, 52f / 255f);

        private int index;

        #region 自动生成
        /// <summary>
        /// Fields are filled by successive CurrentObject calls after Reset, so the order of these
        /// lines ties each field to a position in the component's object list; a mismatched cast
        /// gives null.
        /// </summary>
        public void InitUi()
        {
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_index = runtimeComponents.CurrentObject() as Text;
            m_gameKindText = runtimeComponents.CurrentObject() as Text;
            m_coinNum = runtimeComponents.CurrentObject() as Text;
            m_resultBg = runtimeComponents.CurrentObject() as Image;
            m_scoreTypeText = runtimeComponents.CurrentObject() as Text;
        }

        #endregion

        #region Mono

        protected void Awake()
        {
            InitUi();
            InitView();
        }

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        protected void OnEnable()
        {
            RegisterEventHandler();
            SetView();
        }

        protected void OnDisable()
        {
            UnRegisterEventHandler();
        }

        protected void OnDestroy()
        {

        }

        public void OnAddListener()
        {

        }

        public void OnRemoveListener()
        {

        }

        public void InitView()
        {
        }

        public void SetView()
        {
        }

        #endregion

        public void SetData(TalnotiaZBControlRecordInfo info, int uiIndex)
        {
            index = uiIndex;
            // Ids above 99 are shown as 99; for example, id 150 displays "99", while id 7 displays
            // "7".
            m_index.text = Mathf.Min(info.id, 99).ToString();
            m_gameKindText.text = info.name;
            m_scoreTypeText.text = info.level;
            m_coinNum.text = GameCommon.ConvertLongNum2DisplayStr(info.delta);

            // Only gameResult 1 counts as a win; every other value, including 0, takes the white,
            // lose-background branch. The score type text keeps its colour in both branches.
            if (info.gameResult == 1)
            {
                m_index.color = coinWinTextColor;
                m_coinNum.color = coinWinTextColor;
                m_gameKindText.color = coinWinTextColor;
                GameCommon.LoadImage(m_resultBg, "UI/Atlas/TalnotiaZBControl/zbControl_win.png", ImageSizeType.NativeSize);
            }
            else
            {
                m_index.color = Color.white;
                m_coinNum.color = Color.white;
                m_gameKindText.color = Color.white;
                GameCommon.LoadImage(m_resultBg, "UI/Atlas/TalnotiaZBControl/zbControl_lose.png", ImageSizeType.NativeSize);
            }
        }

        public int GetIndex()
        {
            return index;
        }
    }
}
