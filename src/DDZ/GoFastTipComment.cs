/*
 * Drives table prompt UI: the remaining-cards message, the room description text, the not-played
 * image, and the tablecloth and shuffle buttons. Awake looks up every child by name, so the prefab
 * must contain all five named children. While enabled the component listens for
 * TABLE_SCORE_ANIMATION_FINSH and resets to the idle state, which hides the message. Both buttons
 * share btnLockStatus, which only the tablecloth button sets, for one second.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;
using UnityEngine.Events;
using MJ;
using DG.Tweening;

namespace DDZ
{
/*
 * 桌子提示对象  包含按钮处理
 */ 
public class GoFastTipComment : MonoBehaviour
{
    public int leftSeatCard;
    public int rightSeatCard;
    public int oppositeSeatCard; // 对家玩家

    private DDZ.UI.PromptMessage waitingMessage; // 剩余牌数的提示文字

    private Text roomDesc; // 房间描述文字

    private GameObject normalTip; // 统一提示窗口
    private Text normalTipTxt;    // 提示文字
    private Vector3 normalPos;
    GameObject _ImgCantAfford;    // 未出  提示对象
    

    Button btnChangeTablecloth;
    Button btnShuffleCards;

    /// <summary>
    /// Public and shared by both buttons; while true, clicks do nothing beyond the tablecloth
    /// button's click sound.
    /// </summary>
    public bool btnLockStatus = false;
    private Tween _tipTween = null;
    void Awake()
    {
        // transform.Find returns null for a missing child, so these lookups throw if the prefab
        // lacks any named object.
        btnChangeTablecloth = transform.Find("BtnChangeTablecloth").gameObject.GetComponent<Button>();
        btnShuffleCards = transform.Find("BtnShuffleCards").gameObject.GetComponent<Button>();
        waitingMessage = transform.Find("PromptMessage").GetComponent<DDZ.UI.PromptMessage>();
        waitingMessage.gameObject.SetActive(false);
        _ImgCantAfford = transform.Find("ImgCantAfford").gameObject;
        roomDesc = transform.Find("RoomDesc").GetComponent<Text>();
        btnChangeTablecloth.onClick.AddListener(() =>
        {
            // The click sound plays before the lock check, so even ignored clicks give feedback.
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            if (btnLockStatus)
            {
                return;
            }
            SoundMgr.Instance.PlayVoice("btn_huanpaizhuo");
            EventCenter.Instance.SendEvent(EventDefine.CHANGE_TABLECLOTH);
            btnLockStatus = true;
            // The lock is released and CHANGE_TABLECLOTH_FINISH sent one second later through a
            // DOTween sequence.
            Sequence sequenceTemp = DOTween.Sequence();
            sequenceTemp.AppendInterval(1f);
            sequenceTemp.AppendCallback(() =>
            {
                btnLockStatus = false;
                EventCenter.Instance.SendEvent(EventDefine.CHANGE_TABLECLOTH_FINISH);
            });
        });
        btnShuffleCards.onClick.AddListener(() =>
        {
            // Shuffling respects the tablecloth lock but never sets it.
            if (btnLockStatus)
            {
                return;
            }
            SoundMgr.Instance.PlayVoice("btn_xipai");
            SoundMgr.Instance.PlayVoice("btn_click_positive");
            DDZUIMgr.Instance.OpenWindow<UIShuffleCardsEffectView>();
        });
    }
   

    public void UpdatePromptMsgState(bool isActive = true)
    {
        waitingMessage.gameObject.SetActive(isActive);

        waitingMessage.SupeiTipShow(isActive);

    }

    void OnAddListener()
    {

        // Registered in OnEnable and removed in OnDisable, so a hidden component does not react to
        // score animations.
        EventCenter.Instance.Register(EventDefine.TABLE_SCORE_ANIMATION_FINSH, ReturnFakeTable);

    }
    void OnRemoveListener()
    {
        EventCenter.Instance.Unregister(EventDefine.TABLE_SCORE_ANIMATION_FINSH, ReturnFakeTable);

    }

    void OnEnable()
    {

        OnAddListener();

    }
    void OnDisable()
    {

        OnRemoveListener();

    }

    void ReturnFakeTable()
    {
        UpdateStat((int)TableStatus.TABLE_STATUS_IDLE);
    }

    public void UpdateRoomDesc()
    {
        if (roomDesc == null)
        {
            return;
        }
        // A null or empty match type leaves the existing text; any type other than the two named
        // ones gets the coin-mode text.
        if (!string.IsNullOrEmpty(GoFastContrlMgr.Instance.curMatchType))
        {
            if(GoFastContrlMgr.Instance.curMatchType == "xueliu")
            {
                roomDesc.text = "飚得快·血战模式  3带2张牌，2连对起步，炸弹不带牌";
            }
            else if (GoFastContrlMgr.Instance.curMatchType == "juesheng")
            {
                roomDesc.text = "飚得快·决胜模式  3带2张牌，2连对起步，炸弹不带牌";
            }
            else
            {
                roomDesc.text = "飚得快·金币模式  3带2张牌，2连对起步，炸弹不带牌";
            }
        }
    }
    /*
     *显示或隐藏 重拍按钮
     */
    public void SetRightBtnShow(bool show)
    {
        btnChangeTablecloth.gameObject.SetActive(show);
        btnShuffleCards.gameObject.SetActive(show);
    }
    
    public void UpdateStat(int stat)
    {
        // All three listed statuses hide the remaining-cards message; other values change nothing.
        switch (stat)
        {
            case (int)TableStatus.TABLE_STATUS_IDLE:
                {
                    waitingMessage.gameObject.SetActive(false);

                    break;
                }
            case (int)TableStatus.TABLE_STATUS_PLAY:
                {
                    waitingMessage.gameObject.SetActive(false);
                    break;
                }
            case (int)TableStatus.TABLE_STATUS_RESULT:
                {
                    waitingMessage.gameObject.SetActive(false);
                    break;
                }
            default:
                break;
        }
    }

    public void ShowNormalTip(bool show)
    {
        // Toggles the not-played image, not the normalTip object.
        _ImgCantAfford.SetActiveEx(show);
    }
}
}
