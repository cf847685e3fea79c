/*
 * Shows the puzzle pieces a player received one at a time, then opens a reward popup when the view
 * is closed. SetData queues the piece ids from a PuzzleJiesuanInfoResult and starts playZhanshi.
 * playZhanshi shows one piece, loads its two sprites asynchronously and schedules itself again 1.2
 * s later until the queue is empty. isPlayZhanshi stays true during that sequence and makes
 * OnButtonClick ignore every click, so closing works only after the last piece. closeView closes
 * the window and, if the stored result has rewards, turns them into RewardItems for
 * UIRewardPopupsMgr.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI 
{
    public class UIGetPuzzleView  : UIBaseView
    {
        public MText m_num_MText;
        public GameObject m_zhanshi_GameObject;
        
        /// <summary>
        /// Set only by SetData when it gets a non-empty id list; closeView reads its rewards.
        /// </summary>
        private PuzzleJiesuanInfoResult info;
        /// <summary>
        /// Blocks clicks while pieces are still being shown.
        /// </summary>
        private bool isPlayZhanshi = false;

        private List<MButton> ButtonList = new List<MButton>();
        private enum MButtonEventID
        {
            closeBtn = 1,
        }
        /// <summary>
        /// Created in SetData; it stays null if SetData never receives ids.
        /// </summary>
        private Queue<int> zhanshiQueue;
        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();

            m_num_MText = uiRuntimeComponents.CurrentObject() as MText;
            m_zhanshi_GameObject = uiRuntimeComponents.CurrentObject() as GameObject;
        }

        private void RegisterButton()
        {
            UIRuntimeComponents uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = uiRuntimeComponents.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }
        private void UnRegisterButton()
        {
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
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
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners(); ;
                ButtonList.Remove(mButton);
            }
        }

        protected override void Awake()
        {
            base.Awake();
            // InitView does nothing, so all content arrives through SetData.
            InitView();
            RegisterButton();
            RegisterEventHandler();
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
            UnRegisterButton();
            UnRegisterEventHandler();
        }

        public void InitView()
        {
            
        }

        public void SetData(PuzzleJiesuanInfoResult _info)
        {
            // Null info, null ids or an empty id list leave the view unchanged, with no queue, no
            // playback and no stored info.
            if (_info!=null && _info.ids!= null && _info.ids.Count>0)
            {
                zhanshiQueue = new Queue<int>();
                info = _info;
                for (int i = 0; i < info.ids.Count; i++)
                {
                    zhanshiQueue.Enqueue(info.ids[i]);
                }
                playZhanshi();
            }
        }
        
        private void playZhanshi()
        {
            if (zhanshiQueue.Count>0)
            {
                SoundMgr.Instance.PlayVoice("puzzle1");
                isPlayZhanshi = true;
                // The container is hidden while its parts are reset, and shown again after both
                // sprite loads have been started.
                GameObjectEx.SetActiveEx(m_zhanshi_GameObject, false);
                // Reads the container's own components in order: two Images, two CanvasGroups,
                // then one GameObject that is hidden for each piece.
                UIRuntimeComponents uiRuntimeComponents4 = m_zhanshi_GameObject.GetComponent<UIRuntimeComponents>();
                uiRuntimeComponents4.Reset();

                Image m_puzzleIcon_Image = uiRuntimeComponents4.CurrentObject() as Image;
                Image m_miaobian_Image = uiRuntimeComponents4.CurrentObject() as Image;
                CanvasGroup canvasGroup = uiRuntimeComponents4.CurrentObject() as CanvasGroup;
                CanvasGroup canvasGroup2 = uiRuntimeComponents4.CurrentObject() as CanvasGroup;
                GameObjectEx.SetActiveEx(uiRuntimeComponents4.CurrentObject() as GameObject, false);

                // Resets position and scale so each piece starts centered at full size.
                m_zhanshi_GameObject.transform.localPosition = Vector3.zero;
                m_zhanshi_GameObject.transform.localScale = Vector3.one;

                var puzzleId = zhanshiQueue.Dequeue();
            
                m_num_MText.text = $"恭喜获得【周年拼图{puzzleId}】";
                //加载贴图路径
                var iconSprie = $"Extend/Minigame/UIPuzzleView/Atlas/pic_znpt_a_{puzzleId}";
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(iconSprie, typeof(Sprite), (ob) =>
                {
                    // The load callback skips a null image or a null load result.
                    if (m_puzzleIcon_Image != null && ob != null)
                    {
                        Sprite sprite = ob as Sprite;
                        // Sets the pivot to the sprite's pivot in 0 to 1 terms, so the image's
                        // pivot matches the sprite's; for example a pivot at (50, 25) in a 100 by
                        // 100 sprite gives (0.5, 0.25).
                        m_puzzleIcon_Image.gameObject.GetComponent<RectTransform>().pivot = new Vector2(sprite.pivot.x / sprite.rect.width, sprite.pivot.y / sprite.rect.height);
                        m_puzzleIcon_Image.sprite = sprite;
                        m_puzzleIcon_Image.SetNativeSize();
                        m_puzzleIcon_Image.color = Color.white;
                    }
                },true);
                
                var iconSprie2 = $"Extend/Minigame/UIPuzzleView/Atlas/pic_znpt_c_{puzzleId}";
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(iconSprie2, typeof(Sprite), (ob) =>
                {
                    if (m_miaobian_Image != null && ob != null)
                    {
                        UnityEngine.Sprite sprite = ob as UnityEngine.Sprite;
                        m_miaobian_Image.gameObject.GetComponent<RectTransform>().pivot = new Vector2(sprite.pivot.x / sprite.rect.width, sprite.pivot.y / sprite.rect.height);
                        m_miaobian_Image.sprite = sprite;
                        m_miaobian_Image.SetNativeSize();
                        m_miaobian_Image.color = Color.white;
                        
                        // The outline image's material also gets the sprite's texture under
                        // _MainTexture.
                        m_miaobian_Image.material.SetTexture("_MainTexture", sprite.texture);
                    }
                },true);						
		
                GameObjectEx.SetActiveEx(m_zhanshi_GameObject, true);
                // Both canvas groups fade to full alpha over 1 s.
                canvasGroup.DOFade(1f,1f);
                canvasGroup2.DOFade(1f,1f);
                // The next piece follows 0.2 s after the fade ends. With three ids, pieces show at
                // 0, 1.2 and 2.4 s, and the call at 3.6 s unblocks clicks.
                GameCommon.DelayCallBack(1.2f, playZhanshi);
            }
            else
            {
                // Empty queue: the last piece stays visible and clicks are allowed again.
                GameObjectEx.SetActiveEx(m_zhanshi_GameObject, true);
                isPlayZhanshi = false;
            }
        }

        public void OnButtonClick(MButton mButton)
        {
            // Checked before anything else, so even the close button does nothing until playback
            // ends.
            if (isPlayZhanshi)
            {
                return;
            }

            if (mButton == null) { return; }
            if (mButton.HasBeenClicked()) { return; }
            int eventID = mButton.eventID;
            switch (eventID)
            {
                case (int)MButtonEventID.closeBtn:
                    closeView();
                    break;
            }
        }

        private void closeView()
        {
            // The window closes first; the reward popup opens only when the stored result has
            // rewards, each copied as itemId and count.
            DDZUIMgr.Instance.CloseWindow<UIGetPuzzleView>(true,null);
            if (info!=null && info.rewards!=null && info.rewards.Count>0)
            {
                List<RewardItem> rewardItemList = new List<RewardItem>();
                foreach (var item in info.rewards)
                {
                    var itemId = item.itemId;
                    long count = item.count;
                    rewardItemList.Add(new RewardItem(itemId, count));
                }

                UIRewardPopupsMgr.Instance.OpenWindowNormal(rewardItemList);
            }
        }
    }
}
