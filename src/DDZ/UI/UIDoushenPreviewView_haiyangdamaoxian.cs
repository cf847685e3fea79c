/*
 * A preview screen for the rewards that DoushenMgr.GetShowRewards returns. SetData clones one tab
 * button per reward and loads that reward's image, prefab or config resources into the table
 * mock-up. OnRewardButtonClick then switches which preview objects are active and sends an
 * analytics event. For the DecorationType.Effect tab, the ShowHupai coroutine re-enables the
 * effect roots every two seconds. Awake routes the buttons held by UIRuntimeComponents to
 * OnButtonClick, whose close id stops the coroutines, hides the view and raises
 * UI_DOUSHEN_CLOSEPREVIEW. initView has to run before SetData, because SetData reads the fields
 * that InitUi fills.
 */
using DDZ;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDoushenPreviewView_haiyangdamaoxian : DDZMonoBehaviour
    {
        /// <summary>UI Object First Class Member</summary>
        public MImage m_paizhuo_MImage;
        /// <summary>UI Object First Class Member</summary>
        public MImage m_paibei1_MImage;
        /// <summary>UI Object First Class Member</summary>
        public MImage m_paibei2_MImage;
        /// <summary>UI Object First Class Member</summary>
        public MImage m_paibei3_MImage;
        /// <summary>UI Object First Class Member</summary>
        public MImage m_touxiang1_MImage;
        /// <summary>UI Object First Class Member</summary>
        public MImage m_touxiang2_MImage;
        /// <summary>UI Object First Class Member</summary>
        public MImage m_touxiang3_MImage;
        /// <summary>UI Object First Class Member</summary>
        public MImage m_touxiang4_MImage;
        /// <summary>UI Object First Class Member</summary>
        public MImage m_touxiangkuang1_MImage;
        /// <summary>UI Object First Class Member</summary>
        public MImage m_touxiangkuang2_MImage;
        /// <summary>UI Object First Class Member</summary>
        public MImage m_touxiangkuang3_MImage;
        /// <summary>UI Object First Class Member</summary>
        public MImage m_touxiangkuang4_MImage;
        /// <summary>UI Object First Class Member</summary>
        public GameObject m_hupaitexiao_GameObject;
        /// <summary>UI Object First Class Member</summary>
        public RectTransform m_hupaitexiaoRoot_RectTransform;
        /// <summary>UI Object First Class Member</summary>
        public RectTransform m_hupaiRoot_RectTransform;
        /// <summary>UI Object First Class Member</summary>
        public RectTransform m_Buttons_RectTransform;
        /// <summary>UI Object First Class Member</summary>
        public GameObject m_itemBtn_GameObject;
        /// <summary>UI Object First Class Member</summary>
        public Text m_username1_Text;
        /// <summary>UI Object First Class Member</summary>
        public Text m_username2_Text;
        /// <summary>UI Object First Class Member</summary>
        public Text m_username3_Text;
        /// <summary>UI Object First Class Member</summary>
        public Text m_username4_Text;
        /// <summary>UI Object First Class Member</summary>
        public Text m_coin1_Text;
        /// <summary>UI Object First Class Member</summary>
        public Text m_coin2_Text;
        /// <summary>UI Object First Class Member</summary>
        public Text m_coin3_Text;
        /// <summary>UI Object First Class Member</summary>
        public Text m_coin4_Text;
        /// <summary>
        /// RegisterButton replaces this with the list taken from UIRuntimeComponents;
        /// UnRegisterButton empties it when the view is destroyed.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Holds the reward tab buttons created by the latest SetData call, in reward order;
        /// InitRewardShow searches it by tab id.
        /// </summary>
        private List<MButton> tabBtnList = new List<MButton>();
        /// <summary>
        /// Compared against MButton.eventID in OnButtonClick; only value 1 is handled, and it
        /// closes the view.
        /// </summary>
        private enum MButtonEventID
        {
            _closeBtn = 1,
        }
        #region Init
        /// <summary>
        /// This lower-case entry point is the one that binds the fields; InitView further down is
        /// empty.
        /// </summary>
        public void initView()
        {
            InitUi();
        }

        public void InitUi()
        {
            // After Reset, the successive CurrentObject calls are expected to return different
            // objects, so each field depends on its position in this sequence. Inserting or
            // reordering a line would shift every later field onto the wrong object, and a wrong
            // type ends up as null because of the as cast.
            UIRuntimeComponents comps = gameObject.GetComponent<UIRuntimeComponents>();
            /******************Automatic generation code******************/
            comps.Reset();
            m_paizhuo_MImage = comps.CurrentObject() as MImage;
            m_paibei1_MImage = comps.CurrentObject() as MImage;
            m_paibei2_MImage = comps.CurrentObject() as MImage;
            m_paibei3_MImage = comps.CurrentObject() as MImage;
            m_touxiang1_MImage = comps.CurrentObject() as MImage;
            m_touxiang2_MImage = comps.CurrentObject() as MImage;
            m_touxiang3_MImage = comps.CurrentObject() as MImage;
            m_touxiang4_MImage = comps.CurrentObject() as MImage;
            m_touxiangkuang1_MImage = comps.CurrentObject() as MImage;
            m_touxiangkuang2_MImage = comps.CurrentObject() as MImage;
            m_touxiangkuang3_MImage = comps.CurrentObject() as MImage;
            m_touxiangkuang4_MImage = comps.CurrentObject() as MImage;
            m_hupaitexiao_GameObject = comps.CurrentObject() as GameObject;
            m_hupaitexiaoRoot_RectTransform = comps.CurrentObject() as RectTransform;
            m_hupaiRoot_RectTransform = comps.CurrentObject() as RectTransform;
            m_Buttons_RectTransform = comps.CurrentObject() as RectTransform;
            m_itemBtn_GameObject = comps.CurrentObject() as GameObject;
            m_username1_Text = comps.CurrentObject() as Text;
            m_username2_Text = comps.CurrentObject() as Text;
            m_username3_Text = comps.CurrentObject() as Text;
            m_username4_Text = comps.CurrentObject() as Text;
            m_coin1_Text = comps.CurrentObject() as Text;
            m_coin2_Text = comps.CurrentObject() as Text;
            m_coin3_Text = comps.CurrentObject() as Text;
            m_coin4_Text = comps.CurrentObject() as Text;
        }

        #endregion

        #region register unregister

        private void RegisterButton()
        {
            UIRuntimeComponents comps = gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = comps.ButtonList;

            // Walks the list backwards; AddButtonListener only appends buttons that are not
            // already present, so the indices being visited stay stable.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                MButton button = ButtonList[i];
                AddButtonListener(button);
            }
        }

        private void UnRegisterButton()
        {
            // Iterates from the end because RemoveButtonListener removes each button from
            // ButtonList during the loop; a forward loop would skip elements.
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

                // Clears existing listeners before adding OnButtonClick, so registering the same
                // button twice still gives a single handler.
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

        #endregion

        protected void Awake()
        {
            RegisterEventHandler();
            // Button wiring happens in Awake, before any caller can reach initView, so it reads
            // UIRuntimeComponents directly and does not use the bound fields.
            RegisterButton();
        }

        protected void OnDestroy()
        {
            UnRegisterEventHandler();
            UnRegisterButton();
        }

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        public void InitView()
        {
        }

        public void SetData()
        {
            // Clearing tabBtnList and destroying the old children makes SetData repeatable without
            // tab buttons piling up.
            tabBtnList.Clear();
            GameCommon.DestroyAllChild(m_Buttons_RectTransform);

            List<ShowRewardInfo> rewards = Singleton<DoushenMgr>.Instance.GetShowRewards();
            for (int j = 0; j < rewards.Count; j++)
            {
                ShowRewardInfo info = rewards[j];
                GameObject go = Instantiate(m_itemBtn_GameObject, m_Buttons_RectTransform);
                UIRuntimeComponents comps = go.GetComponent<UIRuntimeComponents>();
                // The cloned item has its own UIRuntimeComponents, read in the order icon, name,
                // selection background, type label.
                comps.Reset();
                MImage icon_MImage = comps.CurrentObject() as MImage;
                MText name_MText = comps.CurrentObject() as MText;
                GameObject bg_GameObject = comps.CurrentObject() as GameObject;
                MText name_MText2 = comps.CurrentObject() as MText;
                GameCommon.LoadImageByItemId(icon_MImage, "item", info.itemId, "imagePath", null,
                    ImageSizeType.NativeSizeScale);
                GameCommon.SetTextByItemId(name_MText, "item", info.itemId, "noUnitName");
                // 按钮添加点击事件
                MButton mbtn = go.GetComponent<MButton>();
                // The tab id is boxed into paramObject; OnRewardButtonClick and InitRewardShow
                // unbox it with an (int) cast.
                mbtn.paramObject = info.tabId;
                mbtn.AddListener(OnRewardButtonClick);
                tabBtnList.Add(mbtn);
                go.SetActiveEx(true);

                // Each reward fills only its own preview slot. A tab id matching none of the four
                // types still gets a button, but its second label keeps the prefab text.
                if (info.tabId == (int)DecorationType.Scene)
                {
                    // 牌桌
                    name_MText2.text = "牌桌";
                    // Selects the Scene tab as part of setup, so this tab's visibility state is
                    // what shows first. Only the Scene entry shows bg_GameObject here.
                    OnRewardButtonClick(mbtn);
                    bg_GameObject.SetActiveEx(true);
                    GameCommon.LoadImageByItemId(m_paizhuo_MImage, "item",info.itemId,"imagePath",null,ImageSizeType.NativeSizeScale);
                }
                else if (info.tabId == (int)DecorationType.Effect)
                {
                    // 和牌
                    name_MText2.text = "和牌特效";
                    
                    GameCommon.LoadPrefabByItemId(m_hupaitexiaoRoot_RectTransform.transform,"item", info.itemId,"prefabPath",
                        (effectGo) =>
                    {
                        Vector3 localPosition = effectGo.transform.localPosition;
                        // Moves the loaded effect 150 units below its prefab position, then asks
                        // the parent UICanvas to recompute sorting so the new object layers
                        // correctly.
                        effectGo.transform.localPosition = new Vector3(localPosition.x, localPosition.y - 150, localPosition.z);
                        var comp = gameObject.GetComponentInParent<UICanvas>();
                        comp.ResetOrderArrayAfterInitView();
                    },false);
                    GameCommon.LoadPrefab(m_hupaiRoot_RectTransform.transform, "EffPref/DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_he.prefab",
                        (obj) =>
                        {
                            
                            // The role image is optional; if the fixed prefab lacks that child
                            // path, the prefab is still activated without the player's role
                            // picture.
                            Transform role = obj.transform.Find("root/All/role/role");
                            if (role != null)
                            {
                                GameCommon.LoadImageByItemId(role.GetComponent<Image>(), "role", UserData.Instance.roleId,
                                    "lihuiPic", null, ImageSizeType.NativeSizeScale);
                            }

                            obj.SetActiveEx(true);
                        });
                }

                if (info.tabId == (int)DecorationType.HeadFrame)
                {
                    // 头像框
                    name_MText2.text = "头像框";
                    m_touxiang1_MImage.SetSprite(UserData.Instance.purl, ImageSizeType.None);
                    m_touxiang2_MImage.SetSprite(UserData.Instance.purl, ImageSizeType.None);
                    m_touxiang3_MImage.SetSprite(UserData.Instance.purl, ImageSizeType.None);
                    m_touxiang4_MImage.SetSprite(UserData.Instance.purl, ImageSizeType.None);

                    // Only the first frame image loads asynchronously; its callback copies the
                    // finished sprite into the other three frames and forces their color to white,
                    // which shows them even if the prefab tinted them.
                    GameCommon.LoadImageByItemId(m_touxiangkuang1_MImage, "item",info.itemId,"imagePath", () =>
                    {
                        m_touxiangkuang2_MImage.sprite = m_touxiangkuang1_MImage.sprite;
                        m_touxiangkuang2_MImage.color = Color.white;
                        m_touxiangkuang3_MImage.sprite = m_touxiangkuang1_MImage.sprite;
                        m_touxiangkuang3_MImage.color = Color.white;
                        m_touxiangkuang4_MImage.sprite = m_touxiangkuang1_MImage.sprite;
                        m_touxiangkuang4_MImage.color = Color.white;
                    },ImageSizeType.NativeSizeScale);
                    
                    // The name is shortened through ConvertLongStr2Short with argument 3, and the
                    // chip count is formatted once. Both go to all four seats, so every seat
                    // previews the current player.
                    string username = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, 3);
                    m_username1_Text.text = username;
                    m_username2_Text.text = username;
                    m_username3_Text.text = username;
                    m_username4_Text.text = username;
                    string coin = GameCommon.ConvertLongNum2DisplayStrNew(UserData.Instance.chip);
                    m_coin1_Text.text = coin;
                    m_coin2_Text.text = coin;
                    m_coin3_Text.text = coin;
                    m_coin4_Text.text = coin;
                }

                if (info.tabId == (int)DecorationType.CardBack)
                {
                    // 牌背
                    name_MText2.text = "牌背";
                    BaseConfigItem roomPukerResCfg;
                    // The card back is found through the roomModelRes config entry keyed by the
                    // item id; if that entry is missing, the m_paibei images keep their previous
                    // sprites.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModelRes", out roomPukerResCfg, info.itemId))
                    {
                        string resDir;
                        roomPukerResCfg.TryGetString(out resDir, new[] { "resDir" });
                        string back_icon_path = resDir + "/back.png";//背
                        // As with the frames, the other two images copy the first sprite only
                        // after it finishes loading.
                        GameCommon.LoadImage(m_paibei1_MImage, back_icon_path, ImageSizeType.NativeSizeScale,
                            () =>
                            {
                                m_paibei2_MImage.sprite = m_paibei1_MImage.sprite;
                                m_paibei2_MImage.color = Color.white;
                                m_paibei3_MImage.sprite = m_paibei1_MImage.sprite;
                                m_paibei3_MImage.color = Color.white;
                            });
                    }
                }
            }
        }

        // 当前显示奖励序号
        public void InitRewardShow(int rewardIndex)
        {
            // rewardIndex indexes the same list SetData used, so an index outside it throws. The
            // first tab button whose stored id matches is activated; if no button matches, nothing
            // changes.
            int curRewardId = Singleton<DoushenMgr>.Instance.GetShowRewards()[rewardIndex].tabId;
            for (int i = 0; i < tabBtnList.Count; i++)
            {
                MButton mbtn = tabBtnList[i];
                if (mbtn.paramObject != null && (int)mbtn.paramObject == curRewardId)
                {
                    OnRewardButtonClick(mbtn);
                    return;
                }
            }
        }
        /// <summary>
        /// Adds baseSortingOrder to the existing order of every Canvas under go, inactive ones
        /// included, so a canvas at 5 with base 100 ends up at 105. Calling it twice adds the base
        /// twice. The renderers are collected from this view's own transform, not from go.
        /// </summary>
        public void ResetSortingOrder(GameObject go, int  baseSortingOrder){
            // 调整tmp
            Canvas[] canvasArr = go.GetComponentsInChildren<Canvas>(true);
            if (canvasArr != null && canvasArr.Length > 0)
            {
                for (int i = 0; i < canvasArr.Length; i++)
                {
                    Canvas cvs = canvasArr[i];
                    cvs.pixelPerfect = false; // 必须 tmp文本才能和背后动画同一层级
                    cvs.sortingOrder = cvs.sortingOrder + baseSortingOrder;
                }
            }
            // 调整 图片 视频动画
            Renderer[] rendererArr =  transform.GetComponentsInChildren<Renderer>(true);
            if (rendererArr != null && rendererArr.Length > 0)
            {
                for (int j = 0; j < rendererArr.Length; j++)
                {
                    rendererArr[j].sortingOrder += baseSortingOrder;
                }
            }
        }

        public void OnRewardButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked())
            {
                return;
            }

            // Each branch sets the active state of the m_paibei, m_touxiang and m_hupaitexiao
            // objects for its tab, then sends a doushen_btn event with a tab-specific argument.
            // m_paizhuo_MImage is not toggled by any branch.
            int tabID = (int)mButton.paramObject;
            if (tabID == (int)DecorationType.Scene)
            {
                // 牌桌
                m_paibei1_MImage.gameObject.SetActiveEx(false);
                m_paibei2_MImage.gameObject.SetActiveEx(false);
                m_paibei3_MImage.gameObject.SetActiveEx(false);
                m_touxiang1_MImage.gameObject.SetActiveEx(false);
                m_touxiang2_MImage.gameObject.SetActiveEx(false);
                m_touxiang3_MImage.gameObject.SetActiveEx(false);
                m_touxiang4_MImage.gameObject.SetActiveEx(false);
                m_hupaitexiao_GameObject.gameObject.SetActiveEx(false);
                // 埋点
                string[] args ={"card1","paizhuo"};
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,"doushen_btn", args);
            }
            else if (tabID == (int)DecorationType.Effect)
            {
                // 和牌
                m_paibei1_MImage.gameObject.SetActiveEx(false);
                m_paibei2_MImage.gameObject.SetActiveEx(false);
                m_paibei3_MImage.gameObject.SetActiveEx(false);
                m_touxiang1_MImage.gameObject.SetActiveEx(false);
                m_touxiang2_MImage.gameObject.SetActiveEx(false);
                m_touxiang3_MImage.gameObject.SetActiveEx(false);
                m_touxiang4_MImage.gameObject.SetActiveEx(false);
                m_hupaitexiao_GameObject.gameObject.SetActiveEx(true);
                // 启动协程循环播放
                if (ShowHupai_Coroutine != null)
                {
                    StopCoroutine(ShowHupai_Coroutine);
                }
                ShowHupai_Coroutine = StartCoroutine(ShowHupai());

                // 埋点
                string[] args ={"card1","hupai"};
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,"doushen_btn", args);
            }
            else if (tabID == (int)DecorationType.HeadFrame)
            {
                // 头像框
                m_paibei1_MImage.gameObject.SetActiveEx(false);
                m_paibei2_MImage.gameObject.SetActiveEx(false);
                m_paibei3_MImage.gameObject.SetActiveEx(false);
                m_touxiang1_MImage.gameObject.SetActiveEx(true);
                m_touxiang2_MImage.gameObject.SetActiveEx(true);
                m_touxiang3_MImage.gameObject.SetActiveEx(true);
                m_touxiang4_MImage.gameObject.SetActiveEx(true);
                m_hupaitexiao_GameObject.gameObject.SetActiveEx(false);

                // 埋点
                string[] args ={"card1","touxiangkuang"};
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,"doushen_btn", args);
            }
            else if (tabID == (int)DecorationType.CardBack)
            {
                // 牌背
                m_paibei1_MImage.gameObject.SetActiveEx(true);
                m_paibei2_MImage.gameObject.SetActiveEx(true);
                m_paibei3_MImage.gameObject.SetActiveEx(true);
                m_touxiang1_MImage.gameObject.SetActiveEx(false);
                m_touxiang2_MImage.gameObject.SetActiveEx(false);
                m_touxiang3_MImage.gameObject.SetActiveEx(false);
                m_touxiang4_MImage.gameObject.SetActiveEx(false);
                m_hupaitexiao_GameObject.gameObject.SetActiveEx(false);
                
                // 埋点
                string[] args ={"card1","paibei"};
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,"doushen_btn", args);
            }
        }
        
        private void changeReward()
        {
        }

        /// <summary>
        /// Always holds the newest ShowHupai instance, because each instance overwrites this before
        /// ending; that lets StopCoroutine reach the live one.
        /// </summary>
        private Coroutine ShowHupai_Coroutine;

        /// <summary>
        /// Turns both effect roots on, waits 2 seconds, turns them off and starts a new instance.
        /// StartCoroutine runs the new instance up to its first yield right away, so the roots go
        /// off and back on within the same frame. That cycle restarts every two seconds until
        /// StopAllCoroutines or the Effect branch stops it.
        /// </summary>
        private IEnumerator ShowHupai() {
            m_hupaitexiaoRoot_RectTransform.gameObject.SetActiveEx(true);
            m_hupaiRoot_RectTransform.gameObject.SetActiveEx(true);
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2.0f);
            m_hupaitexiaoRoot_RectTransform.gameObject.SetActiveEx(false);
            m_hupaiRoot_RectTransform.gameObject.SetActiveEx(false);
            ShowHupai_Coroutine = StartCoroutine(ShowHupai());
        }

        /// <summary>
        /// Only buttons registered in RegisterButton reach this handler; any eventID other than the
        /// close value is ignored.
        /// </summary>
        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }

            if (mButton.HasBeenClicked())
            {
                return;
            }

            if (mButton.eventID == (int) MButtonEventID._closeBtn)
            {
                CloseView();
            }
        }

        public void CloseView()
        {
            // Stopping coroutines before hiding ends the ShowHupai loop, which would otherwise
            // keep toggling the effect roots.
            StopAllCoroutines();
            gameObject.SetActiveEx(false);
            EventCenter.Instance.SendEvent(UIEventType.UI_DOUSHEN_CLOSEPREVIEW);
        }
    }
}
