/*
 * Shows a PK start splash with both players' avatars and names, taken from the waiting-time
 * response stored in ZhuBoPkMgr. When the view wakes, it fills the splash and schedules a
 * 2.5-second delay. After that delay it closes itself and sends the start-PK event. The button
 * helpers keep ButtonList in step with the listeners attached to each MButton.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UIMgr = DDZ.UI.DDZUIMgr;

namespace DDZ.UI
{
    public class UIZhuBoStartPkView : UIBaseView
    {
        private List<MButton> ButtonList = new List<MButton>();
        public URLRawImage m_userAvatarMe_URLRawImage;
        public Text m_MyName_Text;
        public URLRawImage m_userAvatarEnemy_URLRawImage;
        public Text m_EnemyName_Text;
        
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        
        public void InitUi()
        {
            UIRuntimeComponents runtimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            runtimeComponents.Reset();
            
            m_userAvatarMe_URLRawImage = runtimeComponents.CurrentObject() as URLRawImage;
            m_MyName_Text = runtimeComponents.CurrentObject() as Text;
            m_userAvatarEnemy_URLRawImage = runtimeComponents.CurrentObject() as URLRawImage;
            m_EnemyName_Text = runtimeComponents.CurrentObject() as Text;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents runtimcomponets = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now points at the component's own list rather than a copy, so later adds,
            // removes and the Clear in UnRegisterButton change that list.
            ButtonList = runtimcomponets.ButtonList;
            // The list is walked backwards because RemoveButtonListener removes entries from the
            // same list during the loop.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                RemoveButtonListener(button);
            }

            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                {
                    ButtonList.Add(mButton);
                }
                // Existing listeners are dropped first, so calling this again for the same button
                // leaves exactly one OnButtonClick handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            InitView();
        }

        private void InitView()
        {
            PkWaitTimeResponseInfo info = ZhuBoPkMgr.Instance.WaitTimeResponseInfoResult;
            if (info != null)
            {
                AnchorInPkInfoAvatar mineInfo = null;
                AnchorInPkInfoAvatar enemyInfo = null;
                // The entry whose userId matches the local user becomes "mine". Any other entry
                // becomes the enemy, and if several others exist, the last one wins.
                foreach (var inPkInfoAvatar in info.anchorInfos)
                {
                    if (inPkInfoAvatar.userId == UserData.Instance.userId)
                    {
                        mineInfo = inPkInfoAvatar;
                    }
                    else
                    {
                        enemyInfo = inPkInfoAvatar;
                    }
                }

                // Avatars and names are filled only when both players were found; otherwise the
                // placeholders stay.
                if (mineInfo != null && enemyInfo != null)
                {
                    GameCommon.SetHeadAvatar(m_userAvatarMe_URLRawImage, mineInfo.pic, null);
                    GameCommon.SetHeadAvatar(m_userAvatarEnemy_URLRawImage, enemyInfo.pic, null);
                    m_MyName_Text.text = mineInfo.name;
                    m_EnemyName_Text.text = enemyInfo.name;
                }
            }
            
            // The delayed close and the start event run even when no response info was stored.
            GameCommon.DelayExecute(2.5f, (_) =>
            {
                UIMgr.Instance.CloseWindow<UIZhuBoStartPkView>();
                EventCenter.Instance.SendEvent(UIEventType.UI_ZHUBOPKCONTROL_SARTPK);
            });
        }
    }
}
