/*
 * Plays in-table task tips one after another: each tip moves its panel in, holds, moves it out,
 * then takes the next task, and the window closes after the last one. SetData starts the chain by
 * removing the first entry from the list and showing it, and each finished animation's callback
 * pops the next, so the list acts as a queue shared with the caller. getFirstReward picks which
 * reward icon to show by sorting the rewards by a fixed rank. Widgets are bound by position from
 * UIRuntimeComponents, and buttons are hooked to OnButtonClick.
 */
using System.Collections.Generic;
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class UITaskInTableTipsView : UIBaseView
    {

        public UnityEngine.UI.Image m_pic_Image;
        public UnityEngine.RectTransform m_root_RectTransform;
        public UnityEngine.UI.Text m_desc_Text;
        public UnityEngine.UI.Text m_prpgress_Text;

        private List<TaskItemInfo> infoList;

        public override void initView()
        {
            base.initView();

            InitUi();
        }
        public void InitUi()
        {
            UIRuntimeComponents uiRunComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRunComponents.Reset();
            // Bound purely by position after Reset, so these four assignments must stay in the
            // order the components are stored.
            this.m_pic_Image = uiRunComponents.CurrentObject() as UnityEngine.UI.Image;
            this.m_root_RectTransform = uiRunComponents.CurrentObject() as UnityEngine.RectTransform;
            this.m_desc_Text = uiRunComponents.CurrentObject() as UnityEngine.UI.Text;
            this.m_prpgress_Text = uiRunComponents.CurrentObject() as UnityEngine.UI.Text;

        }

        private void RegisterButton()
        {
            UIRuntimeComponents uiRunComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            this.ButtonList = uiRunComponents.ButtonList;

            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = this.ButtonList[i];
                this.AddButtonListener(button);
            }
        }

        private void UnRegisterButton()
        {
            // Walks backward because RemoveButtonListener removes from the list being walked.
            for (int i = this.ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = this.ButtonList[i];
                this.RemoveButtonListener(button);
            }
            this.ButtonList.Clear();
            this.ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!this.ButtonList.Contains(mButton))
                {
                    this.ButtonList.Add(mButton);
                }
                // Clearing first keeps a single OnButtonClick listener on each button.
                mButton.RemoveAllListeners();
                mButton.AddListener(this.OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                this.ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            this.InitView();
            this.RegisterButton();
            this.RegisterEventHandler();
        }

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.UnRegisterButton();
            this.UnRegisterEventHandler();
        }
        //--------------------------------------------------

        public void InitView()
        {

        }
        //设置要显示的任务数据
        public void SetData(List<TaskItemInfo> list)
        {
            // The caller's list is kept and shortened as tips are shown. An empty list shows
            // nothing and does not close the window.
            infoList = list;
            if(infoList.Count > 0)
            {
                TaskItemInfo data = infoList[0];
                infoList.RemoveAt(0);
                showTip(data);
            }
        }

        private void showTip(TaskItemInfo info)
        {
            // With no rewards, the icon is left as it was but the text is still updated.
            RewardItem reward = getFirstReward(info.rewards);
            
            if (reward != null)
            {
                GameCommon.LoadImageByItemId(m_pic_Image,   "item",   reward.itemId,  "imagePath");
            }
            m_desc_Text.text = info.desc;
            // Progress shows as current/total inside full-width parentheses, each number formatted
            // by ConvertLongNum2DisplayStr.
            m_prpgress_Text.text = "（"+ GameCommon.ConvertLongNum2DisplayStr(info.progress) + "/" + GameCommon.ConvertLongNum2DisplayStr(info.totalProgress) + "）";

            // Each tip lasts about 2.2 seconds: 0.6 s to move to y -50, a 1 s hold, then 0.6 s to
            // move to y 50.
            Sequence seq = DOTween.Sequence();
            seq.Append(m_root_RectTransform.DOAnchorPosY(-50, 0.6f).SetEase(Ease.Linear));
            seq.AppendInterval(1);
            seq.Append(m_root_RectTransform.DOAnchorPosY(50, 0.6f).SetEase(Ease.Linear));
            seq.AppendCallback(() =>
            {
                // The callback kills its own sequence, then goes through showTip for the next
                // queued task, so one tip finishes before the next starts.
                seq.Kill();
                if (infoList.Count > 0)
                {
                    TaskItemInfo data = infoList[0];
                    infoList.RemoveAt(0);
                    showTip(data);
                }
                else
                {
                    // The window closes only after the last queued tip has finished animating.
                    closeView();
                }
            });
        }

        /// <summary>
        /// 判断奖励中，第一个货币是什么:1web=>钻石；2api=>金币；3item=>道具卡
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        private RewardItem getFirstReward(List<RewardItem> list)
        {
            // An empty list returns null, and a single reward is returned without ranking.
            int size = list.Count;
            if (size > 0)
            {
                if (size > 1)
                {
                    // Ranks are "item:1311" 1, "user:chip" 2, unlisted ids 3 and "item:6666" 4,
                    // lowest first. Example: [item:6666, user:chip] gets ranks 4 and 2 and returns
                    // user:chip.
                    for(int i = 0;i < size;i++)
                    {
                        RewardItem item = list[i];
                        if (item.itemId == "item:1311")
                        {
                            item.sortId = 1;
                        }
                        else if(item.itemId == "user:chip")
                        {
                            item.sortId = 2;
                        }
                        else if(item.itemId == "item:6666")
                        {
                            item.sortId = 4;
                        }
                        else
                        {
                            item.sortId = 3;
                        }
                    }
                    // Sorts the caller's list in place and overwrites each item's sortId.
                    // List.Sort is not stable, so among several unlisted ids the one returned may
                    // change.
                    list.Sort((a, b) =>
                    {
                        return a.sortId.CompareTo(b.sortId);
                    });
                }
                return list[0];
            }
            return null;
        }
        /// <summary>
        /// 关闭界面
        /// </summary>
        private void closeView()
        {
            // Called once the queue is exhausted, closing this window through DDZUIMgr.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskInTableTipsView>();
        }

        private List<MButton> ButtonList = new List<MButton>();
    }
}
