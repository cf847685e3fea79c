/*
 * Fills a serialized format template with arguments and writes the result to whichever text
 * component sits on the same GameObject. A TextMeshProUGUI component takes priority over a legacy
 * Text component. Both components are looked up once in Awake, and the text property reads or
 * writes the same chosen component.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Fish
{
    public class UITextFormatter : MonoBehaviour
    {
        [TextArea]
        [Tooltip("要格式化的文本模板，使用{0}、{1}等作为占位符")]
        [SerializeField] private string format = "";

        private Text uiText;
        private TextMeshProUGUI tmpText;

        private void Awake()
        {
            // 初始化时自动获取Text或TextMeshProUGUI组件
            uiText = GetComponent<Text>();
            tmpText = GetComponent<TextMeshProUGUI>();
        }

        /// <summary>
        /// 格式化并设置文本
        /// </summary>
        /// <param name="args">格式化参数</param>
        public void Format(params object[] args)
        {
            // Uses string.Format rules. For example, "{0}/{1}" with 3 and 10 gives "3/10", and a
            // placeholder with no matching argument throws a FormatException.
            string formattedText = string.Format(format, args);
            
            // If neither component was found, the formatted result is silently dropped.
            if (tmpText != null)
            {
                tmpText.text = formattedText;
            }
            else if (uiText != null)
            {
                uiText.text = formattedText;
            }
        }

        /// <summary>
        /// 获取或设置原始文本
        /// </summary>
        public string text
        {
            get
            {
                if (tmpText != null)
                {
                    return tmpText.text;
                }
                else if (uiText != null)
                {
                    return uiText.text;
                }
                // Returns an empty string when the GameObject has neither text component. The
                // setter ignores values in that case.
                return string.Empty;
            }
            set
            {
                if (tmpText != null)
                {
                    tmpText.text = value;
                }
                else if (uiText != null)
                {
                    uiText.text = value;
                }
            }
        }
    }
} 
