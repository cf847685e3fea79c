/*
 * Keeps a lobby bag button's red-point badge in step with BagMgr's lobby item count, and opens the
 * bag view on click when configured to. Awake wires the children and the click handler, subscribes
 * to bag-data updates and draws the badge once, so it is right before any event arrives. OnDestroy
 * unsubscribes.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
public class BagCom : MonoBehaviour
{
    public BagAction bagAction;
    private GameObject bagRed;
    private Text bagRedTxt;

    private void Awake()
    {
        this.Init();
        this.OnAddListener();
        this.UpdateBagRedPoint();
    }

    private void Init()
    {
        // Both paths must exist under this object; Transform.Find returns null for a missing child
        // and Init then throws.
        this.bagRed = transform.Find("redPoint").gameObject;
        this.bagRedTxt = transform.Find("redPoint/txt_redPoint").GetComponent<Text>();
        GameCommon.RegisterButtonClickEvent(transform, BagFunc);
    } 
    
    private void BagFunc(Button btn)
    {
        if(this.bagAction == BagAction.OpenView)
        {
            MonoSingleton<BagMgr>.Instance.OpenBagView();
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
        EventCenter.Instance.Register(ConstValue.LobbyEvt.UPDATE_BAG_DATA, UpdateBagRedPoint);
    }
    /// <summary>
    /// 移除监听事件
    /// </summary>
    public void OnRemoveListener()
    {
        EventCenter.Instance.Unregister(ConstValue.LobbyEvt.UPDATE_BAG_DATA, UpdateBagRedPoint);
    }
    #endregion
    #region 事件回调
    private void UpdateBagRedPoint()
    {
        // The badge shows only for a count above zero: 3 shows "3", while 0 hides it. The text is
        // written either way.
        this.bagRed.SetActive(MonoSingleton<BagMgr>.Instance.totalCountForLobby > 0);
        GameCommon.ChangeRedPointSize(MonoSingleton<BagMgr>.Instance.totalCountForLobby, bagRed.GetComponent<RectTransform>());

        
        this.bagRedTxt.text = MonoSingleton<BagMgr>.Instance.totalCountForLobby.ToString();
    }
    #endregion
}
}
