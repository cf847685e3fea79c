/*
 * Plays a pop-in animation for the activity panel, then wires its two buttons. The go button opens
 * the mail window for the mail ID kept on Login. The close button either starts the push-window
 * sequence or refreshes popup notices, depending on Login's isShowJinbipengzhangPushAnim flag.
 * Both buttons clear that flag and close this window.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class JinBiPengZhangActivityView : UIAniBaseView
    {
        private UISoundButton btnGo;

        private UISoundButton btnClose;

        private Transform root;
        private void Awake()
        {
            root = transform.Find("ContentRoot");
            // Starts small so the coroutine can scale it up past full size (1.2 over 0.1 s) and
            // back to 1 (another 0.1 s).
            root.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            StartCoroutine(OpenAnim());
        }
        IEnumerator OpenAnim()
        {
            root.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.1f);
            yield return new WaitForSeconds(0.1f);
            root.DOScale(Vector3.one, 0.1f);
            yield return new WaitForSeconds(0.1f);

            // Buttons are looked up and wired only after the roughly 0.2 s animation, so clicks
            // during the pop-in reach no handler.
            btnGo = transform.Find("ContentRoot/btnGo").GetComponent<UISoundButton>();
            btnGo.AddListener(OnbtnGoClicked);
            btnClose = transform.Find("ContentRoot/btnClose").GetComponent<UISoundButton>();
            btnClose.AddListener(OnbtnCloseClicked);
        }
        private void OnbtnGoClicked()
        {
            Login.Instance.isShowJinbipengzhangPushAnim = false;

            UIEmailMgr.Instance.OpenWindow(Login.Instance.JinbipengzhangMailID);

            DDZUIMgr.Instance.CloseWindow<JinBiPengZhangActivityView>();
        }
        private void OnbtnCloseClicked()
        {
            // While the flag is set, closing hands control to PushWindowMgr; otherwise only an
            // UpdatePopupNotice event is sent.
            if (Login.Instance.isShowJinbipengzhangPushAnim)
            {
                Login.Instance.isShowJinbipengzhangPushAnim = false;
                PushWindowMgr.Instance.StartPushWindow();
            }
            else
            {
                EventCenter.Instance.SendEvent(EventCenter.EventEnum.UpdatePopupNotice);
            }
            DDZUIMgr.Instance.CloseWindow<JinBiPengZhangActivityView>();
        }
    }
}
