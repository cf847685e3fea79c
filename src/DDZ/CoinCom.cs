/*
 * Shows the player's chip total from UserData as a display string and redraws it on each user-data
 * refresh event. Awake finds the children, subscribes and draws once; OnDestroy unsubscribes, so a
 * destroyed object gets no callback.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
public class CoinCom : MonoBehaviour
{
    private GameObject coinRed;
    private Text txtCoin;

    private void Awake()
    {
        this.Init();
        this.OnAddListener();
        this.UpdateUserDataInfo();
    }

    private void Init()
    {
        // Children "redPoint" and "txtCoin" must exist; Find returns null otherwise and Init
        // throws.
        this.coinRed = transform.Find("redPoint").gameObject;
        this.txtCoin = transform.Find("txtCoin").GetComponent<Text>();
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
    private void UpdateUserDataInfo()
    {
        this.txtCoin.text = GameCommon.ConvertLongNum2DisplayStr(UserData.Instance.chip);
    }
    #endregion
}
}
