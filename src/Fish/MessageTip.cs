/*
 * A timed toast message. Inst reuses the current tip while it exists, otherwise loading a portrait
 * or landscape prefab, and Show sets the text and destroys the tip after the given seconds.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Fish
{
    public class MessageTip : MonoBehaviour
    {
        private static MessageTip _messageTip;
        private static GameObject obj;
        public static MessageTip Inst
        {
            get
            {
                // A destroyed tip compares equal to null under Unity's overloaded ==, so once
                // Show's timer has run out the next Inst loads a fresh one.
                if (obj != null)
                {
                    _messageTip = obj.GetComponent<MessageTip>();
                    return _messageTip;
                }
                // The portrait prefab is used only when the view is portrait and the current scene
                // is "game".
                bool isPortrait = View.IsPortrait && Global.currentScene == "game";
                obj = UIPopup.Load("ui_base", isPortrait ? "message_tips_portrait" : "message_tips", true);
                _messageTip = obj.GetComponent<MessageTip>();
                return _messageTip;
            }
        }

        private Image bg;
        private TextMeshProUGUI textTips;
        private void Awake()
        {
            bg = transform.Find("Image").GetComponent<Image>();
            textTips = transform.Find("tips").GetComponent<TextMeshProUGUI>();
        }

        public void Show(string tips, float duration = 2f)
        {
            textTips.text = Config.Str(tips);
            Destroy(gameObject, duration);
        }

    }
}
