/*
 * Draws two scores of up to two digits each as digit images. SetData splits each score into ones
 * and tens and loads one digit sprite per place. Through ToggleTensNum it shows both tens places
 * and switches to the long background when either score reaches 10. The pointer and drag
 * interfaces are implemented with empty bodies, so this object becomes the target that Unity's
 * event system picks for those events.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class ScoringTable : DDZMonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler, IPointerDownHandler
    {
        public Image m_ScoringTableRoot; //_UIImage_
        public Image m_leftNumTens_img; //_UIImage_
        public Image m_leftNumOnes_img; //_UIImage_
        public Image m_rightNumOnes_img; //_UIImage_
        public Image m_rightNumTens_img;
        public GameObject m_leftNumTens;
        public GameObject m_rightNumTens;

        #region 自动生成
        public void InitUi()
        {
            // Fields bind by successive CurrentObject calls after Reset, so the line order must
            // match the order held by the component.
            UIRuntimeComponents runtimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            m_ScoringTableRoot = runtimeComponents.CurrentObject() as Image;
            m_leftNumTens_img = runtimeComponents.CurrentObject() as Image;
            m_leftNumOnes_img = runtimeComponents.CurrentObject() as Image;
            m_rightNumOnes_img = runtimeComponents.CurrentObject() as Image;
            m_rightNumTens_img = runtimeComponents.CurrentObject() as Image;
            m_leftNumTens = runtimeComponents.CurrentObject() as GameObject;
            m_rightNumTens = runtimeComponents.CurrentObject() as GameObject;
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

        public void SetData(int leftScore, int rightScore)
        {
            // Both sides share one width: if either score is 10 or more, both tens digits are
            // shown.
            ToggleTensNum(leftScore > 9 || rightScore > 9);

            // Below 10, the ones digit is the score itself and the tens image is set to 0 even
            // while hidden, so it is ready if the tens place appears later. For example, left 7
            // and right 12 give left ones 7 and tens 0, and right ones 2 and tens 1, with the tens
            // places visible.
            if (leftScore < 10)
            {
                GameCommon.LoadImage(m_leftNumOnes_img, string.Format("UI/Atlas/TalnotiaZBControl/{0}.png", leftScore), ImageSizeType.NativeSize);
                GameCommon.LoadImage(m_leftNumTens_img, "UI/Atlas/TalnotiaZBControl/0.png", ImageSizeType.NativeSize);
            }
            else
            {
                // For 10 and up, modulo and integer division pick the digits; for example, 34
                // gives ones 4 and tens 3.
                GameCommon.LoadImage(m_leftNumOnes_img, string.Format("UI/Atlas/TalnotiaZBControl/{0}.png", leftScore % 10), ImageSizeType.NativeSize);
                GameCommon.LoadImage(m_leftNumTens_img, string.Format("UI/Atlas/TalnotiaZBControl/{0}.png", leftScore / 10), ImageSizeType.NativeSize);
            }

            if (rightScore < 10)
            {
                GameCommon.LoadImage(m_rightNumOnes_img, string.Format("UI/Atlas/TalnotiaZBControl/{0}.png", rightScore), ImageSizeType.NativeSize);
                GameCommon.LoadImage(m_rightNumTens_img, "UI/Atlas/TalnotiaZBControl/0.png", ImageSizeType.NativeSize);
            }
            else
            {
                GameCommon.LoadImage(m_rightNumOnes_img, string.Format("UI/Atlas/TalnotiaZBControl/{0}.png", rightScore % 10), ImageSizeType.NativeSize);
                GameCommon.LoadImage(m_rightNumTens_img, string.Format("UI/Atlas/TalnotiaZBControl/{0}.png", rightScore / 10), ImageSizeType.NativeSize);
            }
        }

        /// <summary>
        /// Acts only when the requested state differs from the left tens object's current state, so
        /// the background sprite is reloaded only on a change. The right tens object is switched
        /// together with the left one and is not checked itself.
        /// </summary>
        public void ToggleTensNum(bool value)
        {
            if (value != m_leftNumTens.activeSelf)
            {
                m_leftNumTens.SetActive(value);
                m_rightNumTens.SetActive(value);
                GameCommon.LoadImage(m_ScoringTableRoot, value ? "UI/Atlas/TalnotiaZBControl/numBgLong.png" : "UI/Atlas/TalnotiaZBControl/numBgShort.png", ImageSizeType.NativeSize);
            }
        }

        /// <summary>
        /// These handlers do nothing, yet implementing the interfaces makes this object the one
        /// that receives drags and clicks over it.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
        }

        public void OnBeginDrag(PointerEventData eventData)
        {        
        }

        public void OnEndDrag(PointerEventData eventData)
        {        
        }

        public void OnPointerClick(PointerEventData eventData)
        {        
        }

        public void OnPointerDown(PointerEventData eventData)
        {
        }
    }
}
