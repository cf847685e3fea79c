/*
 * Keeps a lobby mail button's badge in step with UIEmailMgr's unread count, and opens the mail
 * window on click when configured to. Awake wires the children and the click handler, subscribes
 * to unread updates and draws once; OnDestroy unsubscribes.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
public class EmailCom : MonoBehaviour
{
    public EmailAction emailAction;
    private GameObject mailRed;
    private Text mailRedTxt;

    private void Awake()
    {
        this.Init();
        this.OnAddListener();
        this.UpdateEmailUnReadInfo();
    }

    private void Init()
    {
        // Find returns null for a missing child, so these paths must exist or Init throws.
        this.mailRed = transform.Find("redPoint").gameObject;
        this.mailRedTxt = transform.Find("redPoint/txt_redPoint").GetComponent<Text>();
        GameCommon.RegisterButtonClickEvent(transform, EmailFunc);
    }

    
    private void EmailFunc(Button btn)
    {
        if (this.emailAction == EmailAction.OpenView)
        {
            Singleton<UIEmailMgr>.Instance.OpenWindow(-1);
        }
    }

    #region 事件注册
    private void OnDestroy()
    {
        this.OnRemoveListener();
    }
    /// <summary>
    /// 注册监听事件
    /// </summary>
    public void OnAddListener()
    {
        EventCenter.Instance.Register(ConstValue.LobbyEvt.UPDATE_EMAIL_UNREAD, UpdateEmailUnReadInfo);
    }
    /// <summary>
    /// 移除监听事件
    /// </summary>
    public void OnRemoveListener()
    {
        EventCenter.Instance.Unregister(ConstValue.LobbyEvt.UPDATE_EMAIL_UNREAD, UpdateEmailUnReadInfo);
    }
    #endregion
    #region 事件回调
    private void UpdateEmailUnReadInfo()
    {
        var unReadCount = Singleton<UIEmailMgr>.Instance.GetUnReadEmailCount();
        // With 0 unread the badge is only hidden and its text is left as it was. With 5 unread the
        // badge shows, is sized for that count and reads "5".
        if (0 < unReadCount)
        {
            this.mailRed.SetActive(true);
            GameCommon.ChangeRedPointSize(unReadCount, mailRed.GetComponent<RectTransform>());

            this.mailRedTxt.text = unReadCount.ToString();
            
        }
        else
        {
            this.mailRed.SetActive(false);
        }
    }
    #endregion
}
}
