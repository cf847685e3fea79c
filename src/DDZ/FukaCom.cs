/*
 * Shows the player's glory value from UserData as a display string and redraws it on each
 * user-data refresh event. Awake finds the text, registers a click handler on this object,
 * subscribes and draws once; OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
public class FukaCom : MonoBehaviour
{
    public FukaAction fukaAction;
    private Text txtFuka;

    private void Awake()
    {
        this.Init();
        this.OnAddListener();
        this.UpdateUserDataInfo();
    }

    private void Init()
    {
        // txtFuka must exist as a child; otherwise Find returns null and Init throws.
        this.txtFuka = transform.Find("txtFuka").GetComponent<Text>();
        GameCommon.RegisterButtonClickEvent(transform, FukaFunc);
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
        EventCenter.Instance.Register(ConstValue.LobbyEvt.REFRESH_USERDATA_INFO, UpdateUserDataInfo);
    }
    /// <summary>
    /// 移除监听事件
    /// </summary>
    public void OnRemoveListener()
    {
        EventCenter.Instance.Unregister(ConstValue.LobbyEvt.REFRESH_USERDATA_INFO, UpdateUserDataInfo);
    }
    #endregion
    #region 事件回调
    private void FukaFunc(Button btn)
    {
        switch (fukaAction)
        {
        }
    }

    private void UpdateUserDataInfo()
    {
        this.txtFuka.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.glory);
    }
    #endregion
}
}
