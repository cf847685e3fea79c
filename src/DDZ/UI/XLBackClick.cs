/*
 * Binds the table's back button. On enable it hooks the click handler and the observer enter and
 * leave events, and it disables the button while the table is in observer mode. Each click
 * broadcasts three back events.
 */
using DDZ;
using DDZ.Table;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class XLBackClick : MonoBehaviour
    {
        private Button button;
        private void OnEnable()
        {
            button = GetComponent<Button>();
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(OnClick);
            OnAddListener();
            // Recomputed on every enable, so the button matches the current observer flag even if
            // an event was missed while disabled.
            button.enabled = !XLManager.Instance.isOBTable;
        }

        private void OnDisable()
        {
            OnRemoveListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(EventIDETP.EnterObClearTable, EnterObClearTable);
            EventCenter.Instance.Register(EventIDETP.LeaveObResetTable, LeaveObResetTable);
        }
        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(EventIDETP.EnterObClearTable, EnterObClearTable);
            EventCenter.Instance.Unregister(EventIDETP.LeaveObResetTable, LeaveObResetTable);
        }

        /// <summary>
        /// Disables only if still in observer mode. LeaveObResetTable, which UITableXL sends two
        /// frames after leaving observer mode, re-enables the button without checking.
        /// </summary>
        private void EnterObClearTable()
        {
            if (XLManager.Instance.isOBTable) 
            {
                button.enabled = false;
            }
        }
        private void LeaveObResetTable()
        {
            button.enabled = true; 
        }

        /// <summary>
        /// One click fans out to three events in fixed order, each for its own set of listeners.
        /// </summary>
        private void OnClick()
        {
            EventCenter.Instance.SendEvent(EventIDETP.TableClickBack);
            EventCenter.Instance.SendEvent(EventIDETP.TableClickBackSuper);
            EventCenter.Instance.SendEvent(EventIDETP.XLOnClickBackButton);
        }
    }
}
