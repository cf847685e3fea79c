/*
 * Shows the result of a draw: one reward in a single slot, or up to ten rewards in a ten-slot
 * layout. InitUi fills the object fields in order from a UIRuntimeComponents cursor, InitView
 * collects the ten slots into tenchouList, and RegisterButton routes every MButton on the view to
 * OnButtonClick. SetData fills the slots, plays an opening voice and then one short voice per
 * reward, and reveals the buttons after a 3.5 s tween. Clicking the get button closes the view and
 * opens the reward popup with rewards of the same itemId merged into one entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DDZ;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDrawEffectsView : UIBaseView
    {
        /// <summary>
        /// OnButtonClick switches on raw integers; 1 matches _get_Button, and any other ID,
        /// including 2, falls through to default and does nothing.
        /// </summary>
        enum MButtonEventID
        {
            _get_Button = 1,
            _share_Button = 2,
        }

        public GameObject m_1chou_GameObject = null;
        public GameObject m_reward00_GameObject = null;
        public GameObject m_10chou_GameObject = null;
        public GameObject m_reward01_GameObject = null;
        public GameObject m_reward02_GameObject = null;
        public GameObject m_reward03_GameObject = null;
        public GameObject m_reward04_GameObject = null;
        public GameObject m_reward05_GameObject = null;
        public GameObject m_reward06_GameObject = null;
        public GameObject m_reward07_GameObject = null;
        public GameObject m_reward08_GameObject = null;
        public GameObject m_reward09_GameObject = null;
        public GameObject m_reward10_GameObject = null;
        public GameObject m_Buttons_GameObject = null;

        /// <summary>
        /// MButton列表
        /// </summary>
        List<MButton> ButtonList = new List<MButton>();
        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
            // After Reset, each CurrentObject call is assigned to the next field, so the field
            // order here has to match the order of objects the component holds.
            UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            mUIRuntimeComponents.Reset();
            m_1chou_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward00_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_10chou_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward01_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward02_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward03_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward04_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward05_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward06_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward07_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward08_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward09_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_reward10_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
            m_Buttons_GameObject = mUIRuntimeComponents.CurrentObject() as GameObject;
        }
        #region Button 注册
        /// <summary>
        /// 注册Button
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents mUIRuntimeComponents = gameObject.GetComponent<UIRuntimeComponents>();
            // ButtonList now refers to the component's own list, so later removals and the Clear
            // in UnRegisterButton act on that list too.
            ButtonList = mUIRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        /// <summary>
        /// 释放Button
        /// </summary>
        private void UnRegisterButton()
        {
            // Going backward keeps the indexes valid while RemoveButtonListener takes items out;
            // with three buttons it removes index 2, then 1, then 0.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            ButtonList.Clear();
            ButtonList.TrimExcess();
            ButtonList = null;
        }

        /// <summary>
        /// 添加按钮监听
        /// </summary>
        public void AddButtonListener(MButton mButton)
        {
            if (mButton == null) return;
            if (!ButtonList.Contains(mButton))
            {
                ButtonList.Add(mButton);
            }
            // Removing all listeners before adding leaves each button with exactly one
            // OnButtonClick handler, even if it is registered twice.
            mButton.RemoveAllListeners();
            mButton.AddListener(OnButtonClick);
        }

        /// <summary>
        /// 移除按钮监听
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton == null) return;
            mButton.onClick.RemoveAllListeners();
            ButtonList.Remove(mButton);
        }
        #endregion

        protected override void Awake()
        {
            base.Awake();
            // InitView runs before RegisterButton, and tenchouList keeps whatever slot objects the
            // ten fields hold at this moment.
            InitView();
            RegisterEventHandler();
            RegisterButton();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterEventHandler();
            UnRegisterButton();
        }
        /// <summary>
        /// 注册消息类或事件
        /// </summary>
        public void RegisterEventHandler()
        {
        }

        /// <summary>
        /// 释放消息类或事件
        /// </summary>
        public void UnRegisterEventHandler()
        {
        }

        public void InitView()
        {
            // Slot order fixes the mapping used by SetData: tenchouList[0] is reward01, and
            // tenchouList[9] is reward10.
            tenchouList.Add(m_reward01_GameObject);
            tenchouList.Add(m_reward02_GameObject);
            tenchouList.Add(m_reward03_GameObject);
            tenchouList.Add(m_reward04_GameObject);
            tenchouList.Add(m_reward05_GameObject);
            tenchouList.Add(m_reward06_GameObject);
            tenchouList.Add(m_reward07_GameObject);
            tenchouList.Add(m_reward08_GameObject);
            tenchouList.Add(m_reward09_GameObject);
            tenchouList.Add(m_reward10_GameObject);
        }


        List<GameObject> tenchouList = new List<GameObject>();

        List<RewardItem> rewards = new List<RewardItem>();

        /// <summary>
        /// An empty list only shows the buttons and skips the voices and the timer. One reward uses
        /// slot 00 in the single-draw layout, and 2 to 10 rewards fill slots 01 onward in the
        /// ten-draw layout.
        /// </summary>
        public void SetData(List<RewardItem> rewards)
        {
            this.rewards = rewards;
            int count = rewards.Count;
            if (count <= 0)
            {
                m_Buttons_GameObject.SetActive(true);
                return;
            }
            else if (count == 1)
            {
                // 显示1抽
                showReward(m_reward00_GameObject, rewards[0]);
                m_1chou_GameObject.SetActive(true);
                m_10chou_GameObject.SetActive(false);
            }
            else if (count <= 10)
            {
                // 显示10抽
                for (int i = 0; i < count; i++)
                {
                    RewardItem reward = rewards[i];
                    GameObject ob = tenchouList[i];
                    showReward(ob, reward);
                }
                m_1chou_GameObject.SetActive(false);
                m_10chou_GameObject.SetActive(true);
            }
            // The coroutine decrements before it plays, so it plays count voices; for count 3 the
            // counter goes 3→2, 2→1 and 1→0 with a voice each time, then 0→-1 stops it.
            _10chouVoiceNum = count;

            SoundMgr.Instance.PlayVoice("drawEffects1", null);
            // The opening voice plays at once, and the per-reward voices start 3 s later, spaced
            // 0.1 s apart.
            GameCommon.DelayExecute(3, (object[] args) =>
            {
                StartCoroutine(play10chouVoice());
            }, null);
            float timeCount = 0;
            // Tweens a throwaway float from 0 to 1 only as a 3.5 s timer; its OnComplete reveals
            // the buttons after the per-reward voices have begun.
            DOTween.To(() =>
            {
                return timeCount;
            }, (a) =>
            {
                timeCount = a;
            }, 1, 3.5f).OnComplete(() =>
            {
                m_Buttons_GameObject.SetActive(true);
            });
        }
        int _10chouVoiceNum = 0;
        IEnumerator play10chouVoice()
        {
            _10chouVoiceNum--;
            if (_10chouVoiceNum < 0)
            {
                yield break;
            }

            SoundMgr.Instance.PlayVoice("drawEffects2", null);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
            // Each step starts a fresh coroutine rather than looping, and the chain ends when the
            // shared counter drops below zero.
            StartCoroutine(play10chouVoice());
        }

        private void showReward(GameObject ob, RewardItem reward)
        {
            // Each slot has its own UIRuntimeComponents whose first object is the URLRawImage and
            // whose second is the Text.
            UIRuntimeComponents mUIRuntimeComponents = ob.GetComponent<UIRuntimeComponents>();
            mUIRuntimeComponents.Reset();
            URLRawImage _rwd_ImgUrl = null;
            Text _text = null;
            _rwd_ImgUrl = mUIRuntimeComponents.CurrentObject() as URLRawImage;
            _text = mUIRuntimeComponents.CurrentObject() as Text;
            // The old image is cleared before either branch sets a new one: a local image from the
            // item config's imagePath when one exists, otherwise the reward's pic URL.
            _rwd_ImgUrl.ClearImgUrl();

            var tmp = "";
            if (ConfigFormMgr.Instance.TryGetString("item", out tmp, reward.itemId, "imagePath"))
            {
                GameCommon.LoadRawImage(_rwd_ImgUrl.GetComponent<RawImage>(), tmp, ImageSizeType.NativeSizeScale);
            }
            else
            {
                _rwd_ImgUrl.ImgUrl = reward.pic;
            }
            _text.text = reward.desc + "x" + GameCommon.ConvertLongNum2DisplayStr(reward.count);
        }

        public override void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            base.OnButtonClick(mButton);
            // The base handler runs first, and a button that reports it has already been clicked
            // stops here, so the reward popup opens once.
            if (mButton.HasBeenClicked()) return;
            switch (mButton.eventID)
            {
                case 1: CloseView();

                    // Merges rewards by itemId in order of first appearance; for example, [A×2,
                    // B×1, A×3] becomes [A×5, B×1]. Entries are new RewardItem copies, so adding
                    // counts leaves the original rewards list unchanged.
                    var rs = new List<RewardItem>();
                    foreach (var reward in rewards)
                    {
                        //计数相同Item
                        bool isSame = false;
                        //遍历分类列表
                        for (int j = 0; j < rs.Count; j++)
                        {
                            //比较ID
                            if (rs[j].itemId == reward.itemId)
                            {
                                //如果ID相同，计数增加
                                isSame = true;
                                rs[j].count += reward.count;
                                //结束遍历
                                break;
                            }
                        }
                        if (!isSame)
                        {
                            rs.Add(new RewardItem(reward.itemId, reward.pic, reward.desc, reward.count));
                        }
                    }
                    UIRewardPopupsMgr.Instance.OpenWindowNormal(rs);
                    break;
              default:
                    break;
            }
        }

        private void CloseView()
        {
            // Closing goes through the shared window manager; in case 1 the merge and popup code
            // after this call still runs within the same click.
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDrawEffectsView>();
        }
    }


}
