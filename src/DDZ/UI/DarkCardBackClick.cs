/*
 * Turns clicks on the attached Button into a global CLICK_CARD_BACK event, and binds its click
 * listener again each time the object is enabled.
 */
using DDZ;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DarkCardBackClick : DDZMonoBehaviour
    {
        private Button button;

        private void OnEnable()
        {
            button = GetComponent<Button>();
            // Clearing first stops repeated enable cycles from adding OnClick twice, and it also
            // drops any listener set elsewhere.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(OnClick);
            OnAddListener();
            button.enabled = true;
        }

        private void OnDisable()
        {
            OnRemoveListener();
        }

        private void OnAddListener() 
        {
        }
        private void OnRemoveListener() 
        {
        }
        private void OnClick()
        {
            EventCenter.Instance.SendEvent(EventID.CLICK_CARD_BACK);
        }
    }
}
