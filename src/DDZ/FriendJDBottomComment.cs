/*
 * Drives the chat button in the table's bottom bar. Awake finds the button, wires its click to
 * open the chat panel window, attaches a UITableMultiCom to the TableMulti child, and then hides
 * the button by applying state 10. UpdateState turns numeric table stages into the button's
 * visibility. When it shows the button, it also broadcasts UI_TABLE_CHAT_BTN_SHOW through
 * EventCenter.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ
{
    public class FriendJDBottomComment : MonoBehaviour
    {
        public UITableMultiCom multiCom;
        private Button chatBtn;
        

        void Awake()
        {
            chatBtn = transform.Find("ChatBtn").GetComponent<Button>();
            GameCommon.RegisterButtonClickEvent(chatBtn, (btn) =>
            {
                MonoSingleton<DDZ.UI.DDZUIMgr>.Instance.OpenWindow<ChatPanelView>();
            });
            
            // The component is added at runtime rather than looked up, so multiCom is only valid
            // after Awake.
            multiCom = transform.Find("TableMulti").gameObject.AddComponent<UITableMultiCom>();

            //未开局状态
            UpdateState(10);
        }
        
        //10=进入房间就刷新界面 15=断线重连结束刷新界面
        //20=开始发牌刷新界面
        //30=桌子经典之战开始刷新界面，40=桌子经典之战结束刷新界面
        public void UpdateState(int stat)
        {
            // Values not listed here, for example 25, leave the button exactly as it was; 18 is
            // handled like 15 and 20 even though the comment above does not list it.
            switch (stat)
            {
                case 10:
                case 40:
                //10=刚进入房间就要更新Action面板
                //40=经典之战结束，要更新Action面板
                {
                    chatBtn.gameObject.SetActive(false);
                    break;
                }
                
                case 15:
                case 18:
                case 20:
                {
                    chatBtn.gameObject.SetActive(true);
                    // The show event is sent every time one of these states arrives, even if the
                    // button was already visible.
                    EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_CHAT_BTN_SHOW);
                    break;
                }
                
                case 30: 
                {
                    chatBtn.gameObject.SetActive(false);
                    break;
                }
            }
        }
    }
}
