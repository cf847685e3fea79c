/*
 * Destroys its own GameObject when the assigned close button is clicked. The listener is added in
 * Start and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Fish
{
    public class UICloseController : MonoBehaviour
    {
        [SerializeField]
        [Tooltip("关闭按钮")]
        private Button closeButton;
        
        private void Start()
        {
            // 为关闭按钮添加点击事件
            if (closeButton != null)
            {
                closeButton.onClick.AddListener(OnCloseButtonClick);
            }
        }
        
        private void OnDestroy()
        {
            // 移除按钮的点击事件监听
            if (closeButton != null)
            {
                closeButton.onClick.RemoveListener(OnCloseButtonClick);
            }
        }
        
        /// <summary>
        /// 关闭按钮点击事件处理
        /// </summary>
        private void OnCloseButtonClick()
        {
            // Destroys the whole GameObject this component sits on, along with its children, not
            // just the button.
            Destroy(gameObject);
        }
    }
} 
