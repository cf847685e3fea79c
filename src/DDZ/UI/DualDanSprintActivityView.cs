/*
 * Entry popup with two buttons found by child path in Awake: Go closes this window, sets the main
 * manager's entry type to SPRINT and requests event info; Close broadcasts UI_PUSH_WINDOW_CLOSED,
 * then closes.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DualDanSprintActivityView : UIAniBaseView
    {
        UISoundButton btnGo;
        UISoundButton btnClose;

        void Awake()
        {
            btnGo = transform.Find("ContentRoot/btnGo").GetComponent<UISoundButton>();
            btnGo.AddListener(this.OnbtnGoClicked, true, true);

            btnClose = transform.Find("ContentRoot/btnClose").GetComponent<UISoundButton>();
            btnClose.AddListener(this.OnbtnCloseClicked, true, true);
        }

        void OnbtnGoClicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DualDanSprintActivityView>(true, null);
            // The entry type is set before the request is sent, so the request goes out with
            // SPRINT already in place.
            Singleton<DualDanMainMgr>.Instance.entryType = DualDanEntryType.SPRINT;
            Singleton<DualDanMainMgr>.Instance.SendDualDanInfoVo();
        }

        void OnbtnCloseClicked()
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<DualDanSprintActivityView>(true, null);
        }
    }
}
