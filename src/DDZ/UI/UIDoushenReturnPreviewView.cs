/*
 * Builds a preview of a reward set: one tab button per reward from
 * UIDoushenReturnMgr.GetShowRewards, each loading that reward's asset into a shared table scene,
 * with tab clicks choosing which parts of the scene are visible. initView/InitUi bind the
 * component list to the fields, and SetData must run after that binding because it reads those
 * fields while building tabs. SetData selects the table tab itself. InitRewardShow later jumps to
 * a tab by reward index. OnRewardButtonClick starts the repeating clock countdown or win-effect
 * replay, which CloseView cancels, while Awake and OnDestroy hook and unhook the generic buttons
 * through ButtonList.
 */
using System;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

namespace DDZ.UI
{
    public class UIDoushenReturnPreviewView : DDZMonoBehaviour
    {
        // components declare 

        //baseContent/root/Buttons 
        public RectTransform m_Buttons_RectTransform;

        //baseContent/root/Buttons/itemBtn 
        public GameObject m_itemBtn_GameObject;

        //paizhuo/root/paizhuo 
        public MImage m_paizhuo_MImage;

        //paizhuo/root/paipei 
        public GameObject m_paibei_GameObject;

        //paizhuo/root/paipei/paipei 
        public MImage m_paibei1_MImage;

        //paizhuo/root/paipei/paipei (1) 
        public MImage m_paibei2_MImage;

        //paizhuo/root/paipei/paipei (2) 
        public MImage m_paibei3_MImage;

        //paizhuo/root/touxiang 
        public GameObject m_touxiang_GameObject;

        //paizhuo/root/touxiang/touxiang 
        public MImage m_touxiang1_MImage;

        //paizhuo/root/touxiang/touxiang (1) 
        public MImage m_touxiang2_MImage;

        //paizhuo/root/touxiang/touxiang (2) 
        public MImage m_touxiang3_MImage;

        //paizhuo/root/touxiang/touxiang (3) 
        public MImage m_touxiang4_MImage;

        //paizhuo/root/touxiang/kuang/1 
        public MImage m_touxiangkuang1_MImage;

        //paizhuo/root/touxiang/kuang/2 
        public MImage m_touxiangkuang2_MImage;

        //paizhuo/root/touxiang/kuang/3 
        public MImage m_touxiangkuang3_MImage;

        //paizhuo/root/touxiang/kuang/4 
        public MImage m_touxiangkuang4_MImage;

        //paizhuo/root/hupaitexiao 
        public GameObject m_hupaitexiao_GameObject;

        //paizhuo/root/hupaitexiao/Canvas/root_R 
        public RectTransform m_hupaitexiaoRoot_RectTransform;

        //paizhuo/root/hupaitexiao/Canvas/hu_R 
        public RectTransform m_hupaiRoot_RectTransform;

        //paizhuo/root/touxiang/head1/name 
        public Text m_username1_Text;

        //paizhuo/root/touxiang/head3/name 
        public Text m_username2_Text;

        //paizhuo/root/touxiang/head4/name 
        public Text m_username3_Text;

        //paizhuo/root/touxiang/head2/name 
        public Text m_username4_Text;

        //paizhuo/root/touxiang/head1/coin/coin_num 
        public Text m_coin1_Text;

        //paizhuo/root/touxiang/head3/coin/coin_num 
        public Text m_coin2_Text;

        //paizhuo/root/touxiang/head4/coin/coin_num 
        public Text m_coin3_Text;

        //paizhuo/root/touxiang/head2/coin/coin_num 
        public Text m_coin4_Text;

        //paizhuo/root/clock 
        public GameObject m_clock_GameObject;

        //paizhuo/root/clock/UI/Canvas/time_4/Text 
        public Text m_clockTxt_Text;

        //paizhuo/root/biaoqing 
        public GameObject m_biaoqing_GameObject;

        //paizhuo/root/biaoqing/position1 
        public RectTransform m_biaoqingRoot1_RectTransform;

        //paizhuo/root/biaoqing/position2 
        public RectTransform m_biaoqingRoot2_RectTransform;

        //paizhuo/root/biaoqing/position3 
        public RectTransform m_biaoqingRoot3_RectTransform;

        //paizhuo/root/biaoqing/position4 
        public RectTransform m_biaoqingRoot4_RectTransform;

        /// <summary>
        /// Set in SetData to the button of the tab with id 1.
        /// </summary>
        private MButton paizhuoBtn;

        /// <summary>
        /// Entry point for binding fields; it must run before SetData, which dereferences the
        /// fields InitUi fills.
        /// </summary>
        public void initView()
        {
            InitUi();
        }

        public void InitUi()
        {
            var __comps__ = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Reset rewinds the component list, and each later argument-free CurrentObject call
            // returns a different entry, so the order of these assignments decides which object
            // each field receives.
            __comps__.Reset();

            m_Buttons_RectTransform = __comps__.CurrentObject() as RectTransform;
            m_itemBtn_GameObject = __comps__.CurrentObject() as GameObject;
            m_paizhuo_MImage = __comps__.CurrentObject() as MImage;
            m_paibei_GameObject = __comps__.CurrentObject() as GameObject;
            m_paibei1_MImage = __comps__.CurrentObject() as MImage;
            m_paibei2_MImage = __comps__.CurrentObject() as MImage;
            m_paibei3_MImage = __comps__.CurrentObject() as MImage;
            m_touxiang_GameObject = __comps__.CurrentObject() as GameObject;
            m_touxiang1_MImage = __comps__.CurrentObject() as MImage;
            m_touxiang2_MImage = __comps__.CurrentObject() as MImage;
            m_touxiang3_MImage = __comps__.CurrentObject() as MImage;
            m_touxiang4_MImage = __comps__.CurrentObject() as MImage;
            m_touxiangkuang1_MImage = __comps__.CurrentObject() as MImage;
            m_touxiangkuang2_MImage = __comps__.CurrentObject() as MImage;
            m_touxiangkuang3_MImage = __comps__.CurrentObject() as MImage;
            m_touxiangkuang4_MImage = __comps__.CurrentObject() as MImage;
            m_hupaitexiao_GameObject = __comps__.CurrentObject() as GameObject;
            m_hupaitexiaoRoot_RectTransform = __comps__.CurrentObject() as RectTransform;
            m_hupaiRoot_RectTransform = __comps__.CurrentObject() as RectTransform;
            m_username1_Text = __comps__.CurrentObject() as Text;
            m_username2_Text = __comps__.CurrentObject() as Text;
            m_username3_Text = __comps__.CurrentObject() as Text;
            m_username4_Text = __comps__.CurrentObject() as Text;
            m_coin1_Text = __comps__.CurrentObject() as Text;
            m_coin2_Text = __comps__.CurrentObject() as Text;
            m_coin3_Text = __comps__.CurrentObject() as Text;
            m_coin4_Text = __comps__.CurrentObject() as Text;
            m_clock_GameObject = __comps__.CurrentObject() as GameObject;
            m_clockTxt_Text = __comps__.CurrentObject() as Text;
            m_biaoqing_GameObject = __comps__.CurrentObject() as GameObject;
            m_biaoqingRoot1_RectTransform = __comps__.CurrentObject() as RectTransform;
            m_biaoqingRoot2_RectTransform = __comps__.CurrentObject() as RectTransform;
            m_biaoqingRoot3_RectTransform = __comps__.CurrentObject() as RectTransform;
            m_biaoqingRoot4_RectTransform = __comps__.CurrentObject() as RectTransform;
        }

        /// <summary>
        /// ButtonList becomes the component's own list rather than a copy, so the Contains check in
        /// AddButtonListener always finds the button and only rewires its listener.
        /// </summary>
        private void RegisterButton()
        {
            var __comps__ = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = __comps__.ButtonList;
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                this.AddButtonListener(ButtonList[i]);
            }
        }

        private void UnRegisterButton()
        {
            // Iterates from the end because RemoveButtonListener removes the current item from
            // this same list; a forward loop would skip entries as later items shift down.
            for (int i = ButtonList.Count - 1; i >= 0; i--)
            {
                this.RemoveButtonListener(ButtonList[i]);
            }
            // This empties the list held by UIRuntimeComponents too, since ButtonList is that same
            // object.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        public void AddButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                if (!ButtonList.Contains(mButton))
                    ButtonList.Add(mButton);
                // Dropping every listener first means repeated registration leaves exactly one
                // OnButtonClick handler.
                mButton.RemoveAllListeners();
                mButton.AddListener(OnButtonClick);
            }
        }

        // 移除按钮响应方法
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                // Clears the button's onClick listeners as a whole, not only OnButtonClick, before
                // dropping it from ButtonList.
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// Field binding is not done here; InitUi runs only through initView.
        /// </summary>
        protected void Awake()
        {
            RegisterEventHandler();
            RegisterButton();
        }

        protected void OnDestroy()
        {
            UnRegisterEventHandler();
            UnRegisterButton();
        }

        // events area

        public void RegisterEventHandler()
        {

        }

        public void UnRegisterEventHandler()
        {

        }

        public void InitView()
        {

        }

        /// <summary>
        /// Rebuilds the tab row from scratch: old tab buttons and the row's children are dropped,
        /// then m_itemBtn_GameObject is cloned once per reward in the order GetShowRewards returns
        /// them.
        /// </summary>
        public void SetData()
        {
            tabBtnList.Clear();
            GameCommon.DestroyAllChild(m_Buttons_RectTransform);
            // An empty reward list leaves the row empty and selects no tab.
            var rewardds = Singleton<UIDoushenReturnMgr>.Instance.GetShowRewards();
            for (int i = 0; i < rewardds.Count; i++)
            {
                var info = rewardds[i];
                GameObject item = GameObject.Instantiate(m_itemBtn_GameObject, m_Buttons_RectTransform);
                var itemComp = item.GetComponent<UIRuntimeComponents>();
                itemComp.Reset();
                // Each clone's own component list yields, in this order, icon, title, highlight
                // image and highlight text.
                var icon_MImage = itemComp.CurrentObject() as MImage;
                var title_Text = itemComp.CurrentObject() as MText;
                var light_MImage = itemComp.CurrentObject() as MImage;
                var light_Text = itemComp.CurrentObject() as MText;

                // Icon and title both come from the item config row keyed by info.itemId.
                GameCommon.LoadImageByItemId(icon_MImage, "item", info.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                GameCommon.SetTextByItemId(title_Text, "item", new[] { info.itemId, "noUnitName" });

                var mButton = item.GetComponent<MButton>();
                // paramObject carries the tab id that OnRewardButtonClick and InitRewardShow unbox
                // as int.
                mButton.paramObject = info.tabId;
                // Wired directly rather than through AddButtonListener, so tab buttons never enter
                // ButtonList and UnRegisterButton does not touch them.
                mButton.AddListener(OnRewardButtonClick);
                tabBtnList.Add(mButton);

                GameObjectEx.SetActiveEx(item, true);

                // Only tab 1 selects itself here; the other branches just preload assets and leave
                // visibility to OnRewardButtonClick. If no reward has tab id 1, no tab is selected
                // until InitRewardShow or a click.
                if (info.tabId == 1)
                {   // tab: paizhuo
                    light_Text.text = "牌桌";
                    paizhuoBtn = mButton;
                    // Because this runs mid-loop, the five panel groups are hidden before later
                    // tabs load their assets into them.
                    OnRewardButtonClick(mButton);

                    GameObjectEx.SetActiveEx(light_MImage.gameObject, true);
                    // The highlight art depends on the manager's current subject id; only this tab
                    // activates its highlight image here.
                    string path = $"Extend/Doushen/common/collect_img_table_{Singleton<UIDoushenReturnMgr>.Instance.GetSubjectId()}.png";
                    light_MImage.SetSprite(path, ImageSizeType.None, null, false);

                    GameCommon.LoadImageByItemId(m_paizhuo_MImage, "item", info.itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
                }
                else if (info.tabId == 9)
                {   // tab: hupaitexiao
                    light_Text.text = "胡牌特效";
                    // The loaded effect is moved 150 units down, then the enclosing UICanvas
                    // recomputes its ordering to include the new content.
                    GameCommon.LoadPrefabByItemId(m_hupaitexiaoRoot_RectTransform.transform, "item", info.itemId, "prefabPath", (go) =>
                    {
                        Vector3 localPosition = go.transform.localPosition;
                        go.transform.localPosition = new Vector3(localPosition.x, localPosition.y - 150, localPosition.z);
                        this.gameObject.GetComponentInParent<UICanvas>().ResetOrderArrayAfterInitView();
                    }, false);
                    // A fixed prefab under m_hupaiRoot shows the player's role art at child
                    // root/All/role/role, keyed by UserData.roleId; if that child is missing, the
                    // prefab is still shown.
                    GameCommon.LoadPrefab(m_hupaiRoot_RectTransform.transform, "EffPref/DDZ_PaiZuo_2024_jichu/DDZ_PaiZuo_2024_he.prefab", (obj) =>
                    {
                        var rolePicRoot = obj.transform.Find("root/All/role/role");
                        if (rolePicRoot != null)
                        {
                            GameCommon.LoadImageByItemId(rolePicRoot.GetComponent<Image>(), "role", UserData.Instance.roleId, "lihuiPic", null, ImageSizeType.NativeSizeScale);
                        }
                        GameObjectEx.SetActiveEx(obj, true);
                    }, false);
                }
                else if (info.tabId == 3)
                {   // tab: 头像框
                    light_Text.text = "头像框";
                    // All four seats show the current user's avatar, name and chips, so the frame
                    // is previewed on every seat.
                    m_touxiang1_MImage.SetSprite(UserData.Instance.purl, ImageSizeType.None, null, false);
                    m_touxiang2_MImage.SetSprite(UserData.Instance.purl, ImageSizeType.None, null, false);
                    m_touxiang3_MImage.SetSprite(UserData.Instance.purl, ImageSizeType.None, null, false);
                    m_touxiang4_MImage.SetSprite(UserData.Instance.purl, ImageSizeType.None, null, false);
                    // Only frame 1 loads from config; its completion callback copies the loaded
                    // sprite to frames 2 to 4 and resets their tint to white.
                    GameCommon.LoadImageByItemId(m_touxiangkuang1_MImage, "item", info.itemId, "imagePath", () =>
                    {
                        m_touxiangkuang2_MImage.sprite = m_touxiangkuang1_MImage.sprite;
                        m_touxiangkuang2_MImage.color = Color.white;
                        m_touxiangkuang3_MImage.sprite = m_touxiangkuang1_MImage.sprite;
                        m_touxiangkuang3_MImage.color = Color.white;
                        m_touxiangkuang4_MImage.sprite = m_touxiangkuang1_MImage.sprite;
                        m_touxiangkuang4_MImage.color = Color.white;
                    }, ImageSizeType.NativeSizeScale);
                    // Names go through ConvertLongStr2Short with a limit of 3, and showName is
                    // then reused for the formatted chip count.
                    string showName = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, 3);
                    m_username1_Text.text = showName;
                    m_username2_Text.text = showName;
                    m_username3_Text.text = showName;
                    m_username4_Text.text = showName;
                    showName = GameCommon.ConvertLongNum2DisplayStrNew(UserData.Instance.chip);
                    m_coin1_Text.text = showName;
                    m_coin2_Text.text = showName;
                    m_coin3_Text.text = showName;
                    m_coin4_Text.text = showName;
                }
                else if (info.tabId == 17)
                {   // tab: 牌背
                    light_Text.text = "牌背";
                    // The card back is resDir/back.png from the roomModelRes row for itemId; with
                    // no such row, the three backs keep their previous images.
                    if (Singleton<ConfigFormMgr>.Instance.TryGetConfigItem("roomModelRes", out BaseConfigItem table, info.itemId))
                    {
                        table.TryGetString(out string resDir, "resDir");
                        string path = $"{resDir}/back.png";
                        // Same pattern as the frames: one load, then the sprite is copied to the
                        // other two backs on completion.
                        GameCommon.LoadImage(m_paibei1_MImage, path, ImageSizeType.NativeSizeScale, () =>
                        {
                            m_paibei2_MImage.sprite = m_paibei1_MImage.sprite;
                            m_paibei2_MImage.color = Color.white;
                            m_paibei3_MImage.sprite = m_paibei1_MImage.sprite;
                            m_paibei3_MImage.color = Color.white;
                        });
                    }
                }
                else if (info.tabId == 2)
                {   // tab: 倒计时
                    light_Text.text = "闹钟";
                    // The clock prefab is scaled to 0.8 and the countdown text moved to last
                    // sibling so UGUI draws it above the prefab; its color is parsed from the
                    // reward's clockTextColor HTML string.
                    GameCommon.LoadPrefabByItemId(m_clock_GameObject.transform, "item", info.itemId, "prefabPath", (go) =>
                   {
                       // 调整大小
                       go.transform.localScale = Vector3.one * 0.8f;
                       m_clockTxt_Text.transform.SetAsLastSibling();
                       ColorUtility.TryParseHtmlString(info.clockTextColor, out Color textColor);
                       m_clockTxt_Text.color = textColor;
                   }, false);
                }
                else
                {   // tab: 表情
                    // Every tab id not matched above, unknown ones included, is treated as the
                    // emote tab.
                    light_Text.text = "表情";
                    // The emote prefab loads under seat 1 and is then cloned to seats 2 to 4; each
                    // copy with a SkeletonGraphic and at least one track has track 0's animation
                    // set again with looping on.
                    GameCommon.LoadPrefabByItemId(m_biaoqingRoot1_RectTransform.transform, "item", info.itemId, "prefabPath", (go) =>
                   {
                       var spineGraphic = go.GetComponentInChildren<SkeletonGraphic>();
                       if (spineGraphic != null && spineGraphic.AnimationState.Tracks.Count > 0)
                       {
                           var trackEntry = spineGraphic.AnimationState.Tracks.Items[0];
                           spineGraphic.AnimationState.SetAnimation(0, trackEntry.Animation, true);
                       }

                       // Each clone gets its own SetAnimation call, so every copy loops
                       // independently.
                       spineGraphic = GameObject.Instantiate(go, m_biaoqingRoot2_RectTransform).GetComponentInChildren<SkeletonGraphic>();
                       if (spineGraphic != null && spineGraphic.AnimationState.Tracks.Count > 0)
                       {
                           var trackEntry = spineGraphic.AnimationState.Tracks.Items[0];
                           spineGraphic.AnimationState.SetAnimation(0, trackEntry.Animation, true);
                       }

                       spineGraphic = GameObject.Instantiate(go, m_biaoqingRoot3_RectTransform).GetComponentInChildren<SkeletonGraphic>();
                       if (spineGraphic != null && spineGraphic.AnimationState.Tracks.Count > 0)
                       {
                           var trackEntry = spineGraphic.AnimationState.Tracks.Items[0];
                           spineGraphic.AnimationState.SetAnimation(0, trackEntry.Animation, true);
                       }

                       spineGraphic = GameObject.Instantiate(go, m_biaoqingRoot4_RectTransform).GetComponentInChildren<SkeletonGraphic>();
                       if (spineGraphic != null && spineGraphic.AnimationState.Tracks.Count > 0)
                       {
                           var trackEntry = spineGraphic.AnimationState.Tracks.Items[0];
                           spineGraphic.AnimationState.SetAnimation(0, trackEntry.Animation, true);
                       }
                   }, false);
                }
            }
        }

        /// <summary>
        /// Jumps to the tab for the reward at rewardIndex, which must be a valid index into
        /// GetShowRewards. Only buttons built by SetData are searched; the first with a matching
        /// tab id is clicked, and with no match nothing changes.
        /// </summary>
        public void InitRewardShow(int rewardIndex)
        {
            var rewardds = Singleton<UIDoushenReturnMgr>.Instance.GetShowRewards();
            int tabId = rewardds[rewardIndex].tabId;

            // 找到对应的 tab 按钮
            for (int i = 0; i < tabBtnList.Count; i++)
            {
                MButton mButton = tabBtnList[i];
                // The null check guards the unboxing cast, so buttons without a tab id are
                // skipped.
                if (mButton.paramObject != null && (int)mButton.paramObject == tabId)
                {
                    OnRewardButtonClick(mButton);
                    break;
                }
            }
        }

        /// <summary>
        /// Runs once per second under InvokeRepeating and shows the value before decrementing it.
        /// Trace: 30, 29, down to 0, then clockTime becomes -1, is reset to 30, and the next tick
        /// shows 30 again, a 31-tick cycle.
        /// </summary>
        private void clockTimeShow()
        {
            m_clockTxt_Text.text = clockTime.ToString();
            clockTime--;
            if (clockTime < 0)
            {
                clockTime = 30;
            }
        }

        /// <summary>
        /// Adds baseSortingOrder to every Canvas under go, inactive ones included, with
        /// pixelPerfect turned off, then adds the same offset to each Renderer under this view's
        /// own transform. Offsets accumulate: a canvas at 5 with base 100 becomes 105, and a second
        /// call makes it 205.
        /// </summary>
        public void ResetSortingOrder(GameObject go, int baseSortingOrder)
        {
            Canvas[] canvasArray = go.GetComponentsInChildren<Canvas>(true);
            if (canvasArray != null && canvasArray.Length != 0)
            {
                for (int i = 0; i < canvasArray.Length; i++)
                {
                    var canvas = canvasArray[i];
                    canvas.pixelPerfect = false;
                    canvas.sortingOrder = canvas.sortingOrder + baseSortingOrder;
                }
            }

            Renderer[] rendererArray = this.transform.GetComponentsInChildren<Renderer>(true);
            if (rendererArray != null && rendererArray.Length != 0)
            {
                for (int i = 0; i < rendererArray.Length; i++)
                {
                    rendererArray[i].sortingOrder += baseSortingOrder;
                }
            }
        }

        /// <summary>
        /// Switches the preview by setting the visibility of five groups and sending an analytics
        /// event tagged with the tab; m_paizhuo_MImage is never toggled here.
        /// </summary>
        public void OnRewardButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            if (mButton.HasBeenClicked())
                return;
            // paramObject must hold a boxed int; SetData sets it to the tab id on every tab button
            // it builds.
            var tabId = (int)mButton.paramObject;
            if (tabId == 1)
            {
                GameObjectEx.SetActiveEx(m_paibei_GameObject, false);
                GameObjectEx.SetActiveEx(m_touxiang_GameObject, false);
                GameObjectEx.SetActiveEx(m_hupaitexiao_GameObject, false);
                GameObjectEx.SetActiveEx(m_clock_GameObject, false);
                GameObjectEx.SetActiveEx(m_biaoqing_GameObject, false);
                // SetData also selects this tab while building; if the view's object is inactive
                // at that moment, no event is sent.
                if (this.gameObject.activeSelf)
                {
                    string[] track = new string[] { "card1", "paizhuo" };
                    GAManager.Instance.track(GAManager.EventType.game, "doushen_shouji_btn", track);
                }
            }
            else if (tabId == 9)
            {
                GameObjectEx.SetActiveEx(m_paibei_GameObject, false);
                GameObjectEx.SetActiveEx(m_touxiang_GameObject, false);
                GameObjectEx.SetActiveEx(m_hupaitexiao_GameObject, true);
                GameObjectEx.SetActiveEx(m_clock_GameObject, false);
                GameObjectEx.SetActiveEx(m_biaoqing_GameObject, false);

                // Cancelling first stops repeated clicks from stacking schedules; the replay
                // starts after 2 s, repeats every 2 s, and keeps running after a tab switch until
                // CloseView cancels it.
                CancelInvoke("ShowHupai");
                InvokeRepeating("ShowHupai", 2f, 2f);

                string[] track = new string[] { "card1", "hupai" };
                GAManager.Instance.track(GAManager.EventType.game, "doushen_shouji_btn", track);
            }
            else if (tabId == 3)
            {
                GameObjectEx.SetActiveEx(m_paibei_GameObject, false);
                GameObjectEx.SetActiveEx(m_touxiang_GameObject, true);
                GameObjectEx.SetActiveEx(m_hupaitexiao_GameObject, false);
                GameObjectEx.SetActiveEx(m_clock_GameObject, false);
                GameObjectEx.SetActiveEx(m_biaoqing_GameObject, false);

                string[] track = new string[] { "card1", "touxiangkuang" };
                GAManager.Instance.track(GAManager.EventType.game, "doushen_shouji_btn", track);
            }
            else if (tabId == 17)
            {
                GameObjectEx.SetActiveEx(m_paibei_GameObject, true);
                GameObjectEx.SetActiveEx(m_touxiang_GameObject, false);
                GameObjectEx.SetActiveEx(m_hupaitexiao_GameObject, false);
                GameObjectEx.SetActiveEx(m_clock_GameObject, false);
                GameObjectEx.SetActiveEx(m_biaoqing_GameObject, false);

                string[] track = new string[] { "card1", "paibei" };
                GAManager.Instance.track(GAManager.EventType.game, "doushen_shouji_btn", track);
            }
            else if (tabId == 2)
            {
                GameObjectEx.SetActiveEx(m_paibei_GameObject, false);
                GameObjectEx.SetActiveEx(m_touxiang_GameObject, false);
                GameObjectEx.SetActiveEx(m_hupaitexiao_GameObject, false);
                GameObjectEx.SetActiveEx(m_clock_GameObject, true);
                GameObjectEx.SetActiveEx(m_biaoqing_GameObject, false);

                // Restarts the countdown from 30, showing it at once and then every second.
                clockTime = 30;
                CancelInvoke("clockTimeShow");
                InvokeRepeating("clockTimeShow", 0f, 1f);

                string[] track = new string[] { "card1", "naozhong" };
                GAManager.Instance.track(GAManager.EventType.game, "doushen_shouji_btn", track);
            }
            else
            {
                // The emote tab also shows the avatar group, so emotes appear together with the
                // avatars.
                GameObjectEx.SetActiveEx(m_paibei_GameObject, false);
                GameObjectEx.SetActiveEx(m_touxiang_GameObject, true);
                GameObjectEx.SetActiveEx(m_hupaitexiao_GameObject, false);
                GameObjectEx.SetActiveEx(m_clock_GameObject, false);
                GameObjectEx.SetActiveEx(m_biaoqing_GameObject, true);

                string[] track = new string[] { "card1", "biaoqing" };
                GAManager.Instance.track(GAManager.EventType.game, "doushen_shouji_btn", track);
            }
        }

        private void ShowHupai()
        {
            // Turning each root off and on re-runs OnDisable/OnEnable on its children, restarting
            // whatever they start when enabled.
            GameObjectEx.SetActiveEx(m_hupaitexiaoRoot_RectTransform.gameObject, false);
            GameObjectEx.SetActiveEx(m_hupaitexiaoRoot_RectTransform.gameObject, true);
            GameObjectEx.SetActiveEx(m_hupaiRoot_RectTransform.gameObject, false);
            GameObjectEx.SetActiveEx(m_hupaiRoot_RectTransform.gameObject, true);
        }

        // buttons event area
        #region Buttons Event
        private List<MButton> ButtonList = new List<MButton>();
        /// <summary>
        /// Tab buttons built by SetData, kept apart from ButtonList and refilled on each SetData
        /// call.
        /// </summary>
        private List<MButton> tabBtnList = new List<MButton>();
        /// <summary>
        /// Countdown shown by clockTimeShow; set back to 30 whenever the clock tab is chosen.
        /// </summary>
        private int clockTime = 30;

        private enum MButtonEventID
        {
            /// <summary>
            /// Compared with MButton.eventID in OnButtonClick.
            /// </summary>
            _closeBtn = 1,
        }

        public void OnButtonClick(MButton mButton)
        {
            if (mButton == null)
                return;
            // 按钮在被点击后修改为交互过状态，不可在被点击。
            if (mButton.HasBeenClicked())
                return;
            // Only event id 1 is handled; other ids are ignored.
            var _id = mButton.eventID;
            switch (_id)
            {
                case (int)MButtonEventID._closeBtn:
                    this.CloseView();
                    break;
            }
        }
        #endregion // Buttons Event 

        public void CloseView()
        {
            // Hides the view instead of destroying it, then stops both repeating timers and
            // notifies listeners through EventCenter.
            gameObject.SetActiveEx(false);
            CancelInvoke("clockTimeShow");
            CancelInvoke("ShowHupai");
            EventCenter.Instance.SendEvent(UIEventType.UI_DOUSHEN_CLOSEPREVIEW);
        }
    }
}
