/*
 * Shows the detail screen for one role: its quality, name, level, fragment progress, skill rows
 * and effect previews, and the actions to level up, jump to the store or replay its video. Awake
 * reads the role from UIRoleDetailMgr, saves the 3D scene's current role, stage, background and
 * position, and swaps in this role. It then hooks the buttons and three EventCenter events.
 * Widgets on the view and on its list items are fetched from UIRuntimeComponents by position after
 * Reset, so each fetch order must match the component's slot order. Clicking an effect opens a
 * preview panel that plays that effect, and closing the view restores the saved 3D scene.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 角色详情
    /// </summary>
    public class UIRoleDetailView : UIBaseView
    {
        #region 全局变量

        /// <summary>
        /// Bound by InitUi in slot order rather than by name, so the order of these assignments is
        /// what ties each field to its object.
        /// </summary>
        public GameObject m_ContentRoot_GameObject;
        public Image m_qualityTag_Image;
        public Text m_roleName_Text;
        public MText m_level_MText;
        public MScrollView m_skillList_MScrollView;
        public GameObject m_skillItem_GameObject;
        public MScrollView m_effectList_MScrollView;
        public GameObject m_effecItem_GameObject;
        public GameObject m_splinter_GameObject;
        public Slider m_splinterSlider_Slider;
        public MText m_splinter_MText;
        public Image m_pieceIconBg_Image;
        public MImage m_pieceIcon_MImage;
        public GameObject m_levelUpBtn_GameObject;
        public GameObject m_jumpBtn1_GameObject;
        public GameObject m_jumpBtn2_GameObject;
        public GameObject m_playVideoBtn_GameObject;
        public GameObject m_effectPreView_GameObject;
        public GameObject m_preViewBg_GameObject;
        public GameObject m_jiesuan_GameObject;
        public MImage m_jiesuan_bg_MImage;
        public MScrollView m_btnList_MScrollView;
         
        public GameObject m_btnItem_GameObject;
        public GameObject m_levelMax_GameObject;
        public GameObject m_logo_GameObject;
        public GameObject m_levelUp_GameObject;
        /// <summary>
        /// Values are compared with MButton.eventID in OnButtonClick, so each number must match the
        /// eventID set on the matching button.
        /// </summary>
        private enum MButtonEventID
        {
            _closeBtn = 1,
            _ruleBtn = 2,
            jumpBtn2 = 3,
            levelUpBtn = 4,
            jumpBtn1 = 5,
            playVideoBtn = 6,
            _closeEffectPreViewBtn = 7,
        }
        /// <summary>
        /// Killed and cleared in closeView before the 3D scene is restored.
        /// </summary>
        private Tween initTween;
        /// <summary>
        /// Replaced by refreshInfo whenever the detail result is refreshed, so later clicks and
        /// previews use the latest role.
        /// </summary>
        private string roleItemId;
        /// <summary>
        /// The role, stage, background and position fields below hold the 3D scene as it was before
        /// this view changed it, so closeView can put it back.
        /// </summary>
        private bool roleActive;
        private string lastRoleItemId;
        private string lastStagePath;
        private string lastBGPath;
        /// <summary>
        /// Read back in closeView, where 0 means left, 1 means center and 2 means right; any other
        /// value leaves the role where it is.
        /// </summary>
        private int roleLocation;
        /// <summary>
        /// After RegisterButton this is the component's own list object, not a copy, so clearing it
        /// also empties UIRuntimeComponents.ButtonList.
        /// </summary>
        private List<MButton> ButtonList = new List<MButton>();
        #endregion

        #region 父类扩展方法

        /// <summary>
        /// Only binds the serialized widgets. Role data and listeners are set up in Awake.
        /// </summary>
        public override void initView()
        {
            base.initView();
            InitUi();
         

        }

        /// <summary>
        /// CurrentObject returns the next stored slot after Reset, and each result is cast with
        /// `as`. If a slot is reordered or has the wrong type, the field is silently set to null
        /// and fails later, when it is first used.
        /// </summary>
        public void InitUi()
        {
            // Reset rewinds the slot cursor, so the first CurrentObject call returns the content
            // root.
            var com = this.gameObject.GetComponent<UIRuntimeComponents>();
            com.Reset();
            this.m_ContentRoot_GameObject = com.CurrentObject() as GameObject;
            this.m_qualityTag_Image = com.CurrentObject() as Image;
            this.m_roleName_Text = com.CurrentObject() as Text;
            this.m_level_MText = com.CurrentObject() as MText;
            this.m_skillList_MScrollView = com.CurrentObject() as MScrollView;
            this.m_skillItem_GameObject = com.CurrentObject() as GameObject;
            this.m_effectList_MScrollView = com.CurrentObject() as MScrollView;
            this.m_effecItem_GameObject = com.CurrentObject() as GameObject;
            this.m_splinter_GameObject = com.CurrentObject() as GameObject;
            this.m_splinterSlider_Slider = com.CurrentObject() as Slider;
            this.m_splinter_MText = com.CurrentObject() as MText;
            this.m_pieceIconBg_Image = com.CurrentObject() as Image;
            this.m_pieceIcon_MImage = com.CurrentObject() as MImage;
            this.m_levelUpBtn_GameObject = com.CurrentObject() as GameObject;
            this.m_jumpBtn1_GameObject = com.CurrentObject() as GameObject;
            this.m_jumpBtn2_GameObject = com.CurrentObject() as GameObject;
            this.m_playVideoBtn_GameObject = com.CurrentObject() as GameObject;
            this.m_effectPreView_GameObject = com.CurrentObject() as GameObject;
            this.m_preViewBg_GameObject = com.CurrentObject() as GameObject;
            this.m_jiesuan_GameObject = com.CurrentObject() as GameObject;
            this.m_jiesuan_bg_MImage = com.CurrentObject() as MImage;
            this.m_btnList_MScrollView = com.CurrentObject() as MScrollView;
            this.m_btnItem_GameObject = com.CurrentObject() as GameObject;
            this.m_levelMax_GameObject = com.CurrentObject() as GameObject;
            this.m_logo_GameObject = com.CurrentObject() as GameObject;
            this.m_levelUp_GameObject = com.CurrentObject() as GameObject;


        }

        /// <summary>
        /// Takes the component's button list as its own, then walks it backwards. Each button has
        /// its listeners replaced with OnButtonClick.
        /// </summary>
        private void RegisterButton()
        {
            UIRuntimeComponents com = this.gameObject.GetComponent<UIRuntimeComponents>();
            ButtonList = com.ButtonList;
            // Contains is always true here because the list is the component's own list, so
            // AddButtonListener only rewires the listener and never grows the list.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                AddButtonListener(mButton);
            }
        }

        private void UnRegisterButton()
        {
            // Runs backwards because RemoveButtonListener removes each button from this same list.
            // A forward loop would skip every other entry.
            for (int i = ButtonList.Count - 1; i >= 0; --i)
            {
                MButton mButton = ButtonList[i];
                RemoveButtonListener(mButton);
            }
            // ButtonList points to the component's own list, so this also clears the list on
            // UIRuntimeComponents.
            ButtonList.Clear();
            ButtonList.TrimExcess();
        }

        /// <summary>
        /// Clears every listener before adding OnButtonClick, so calling this twice on the same
        /// button still leaves one handler.
        /// </summary>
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

        /// <summary>
        /// Clears the onClick event directly and drops the button from ButtonList.
        /// </summary>
        public void RemoveButtonListener(MButton mButton)
        {
            if (mButton != null)
            {
                mButton.onClick.RemoveAllListeners();
                ButtonList.Remove(mButton);
            }
        }

        /// <summary>
        /// InitView runs before the buttons and events are hooked. It already calls refreshInfo
        /// once, so the first frame is filled without waiting for UI_ROLEDETAIL_INFO.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            InitView();
            RegisterButton();
            RegisterEventHandler();
        }


        /// <summary>
        /// The info event refreshes the whole panel, the level-up event opens the level-up popup,
        /// and the resize event repositions the buttons. Each must be unregistered with the same
        /// delegate.
        /// </summary>
        public void RegisterEventHandler()
        {
            EventCenter.Instance.Register(UIEventType.UI_ROLEDETAIL_INFO, refreshInfo);
            EventCenter.Instance.Register(UIEventType.UI_ROLEDETAIL_LEVELUP, levelUp);
            EventCenter.Instance.Register(UIEventType.UI_VIEWRESIZE_UPDATE, ScreenAdjust);
        }

        public void UnRegisterEventHandler()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_ROLEDETAIL_INFO, refreshInfo);
            EventCenter.Instance.Unregister(UIEventType.UI_ROLEDETAIL_LEVELUP, levelUp);
            EventCenter.Instance.Unregister(UIEventType.UI_VIEWRESIZE_UPDATE, ScreenAdjust);
        }
        /// <summary>
        /// RevertShowView undoes the HideShowView call in InitView before the buttons and event
        /// handlers are released.
        /// </summary>
        protected override void OnDestroy()
        {
            DDZUIMgr.Instance.RevertShowView();
            base.OnDestroy();
            UnRegisterButton();
            UnRegisterEventHandler();
        }


        #endregion
        #region 自定义方法
        /// <summary>
        /// Snapshots the current 3D role, stage, background and position before anything changes
        /// them, so closeView can restore that state. Then it hides the other views, shows this
        /// role, and fills the panel.
        /// </summary>
        public void InitView()
        {
            roleItemId = UIRoleDetailMgr.Instance.RoleDetailResult.roleInfo.roleItemId;
            roleActive = DDZ3DMgr.Instance.GetCurrRoleActive();
            lastRoleItemId = DDZ3DMgr.Instance.GetCurrRoleItemId();
            lastStagePath = DDZ3DMgr.Instance.GetCurrStagePath();
            lastBGPath = DDZ3DMgr.Instance.GetCurrBGPath();
            roleLocation = DDZ3DMgr.Instance.GetRoleLocation();
            // The two types passed here are the views kept visible while the others are hidden,
            // and RevertShowView in OnDestroy brings the hidden ones back.
            DDZUIMgr.Instance.HideShowView(typeof(UIRoleDetailView), typeof(UIRoleEffectShowCommon));
            DDZ3DMgr.Instance.RoleInLeft(false,0.2f );
            DDZ3DMgr.Instance.ShowRole();
            // ScreenAdjust runs inside the load callback because it needs the new role's position,
            // which only exists once ChangeRole has finished.
            DDZ3DMgr.Instance.ChangeRole(roleItemId, delegate ()
            {
                DDZ3DMgr.Instance.PlayShow(true);
                ScreenAdjust();
            });
            GameCommon.ChangeStageAndBGByRoleItemId(roleItemId);
            refreshInfo();
            initLevelUpView();
            checkPlayVideo();
        }
        /// <summary>
        /// 检查是否播放视频
        /// </summary>
        private void checkPlayVideo()
        {
            // Plays the role video automatically the first time the screen opens on a given day,
            // with the day stored in PlayerPrefs as year-month-day without zero padding.
            DateTime now = DateTime.Now;
            string dateStr = string.Format("{0}-{1}-{2}", now.Year, now.Month, now.Day);
            var roleAnimeDateStr = PlayerPrefs.GetString("UIRoleDetailView_video");
            // The marker is written even when the channel check skips playback. On that channel
            // the auto-play is skipped all day, and the play button still works.
            if (roleAnimeDateStr != dateStr)
            {
                if (!AppInfoManager.Instance.GetChannelName().Equals("TUYOOZB"))
                {
                    GameCommon.PlayVideoByRoleItemId(roleItemId);
                }
                PlayerPrefs.SetString("UIRoleDetailView_video", dateStr);
            }
        }

		/// <summary>
		/// Lines up the second jump button and the fragment box under the 3D role. The 0.1 second
		/// delay gives RoleInLeft's move time to begin before the role's position is read.
		/// </summary>
		public void ScreenAdjust()
		{
			GameCommon.DelayCallBack(.1f, delegate 
			{
				DDZ3DMgr.Instance.RoleInLeft(false, 0.2f);
				Vector3 rolePosition = DDZ3DMgr.Instance.GetRolePosition();
				// The role's world point goes to screen space through the 3D camera, then back to
				// world space through the UI camera, so both cameras must be set up when this
				// runs.
				Vector3 worldPosition = DDZ3DMgr.Instance.Get3dCamera().WorldToScreenPoint(rolePosition);
				worldPosition = MonoSingleton<DDZUIMgr>.Instance.uicamera.ScreenToWorldPoint(worldPosition);
				Vector3 jumpBtnPosition = m_jumpBtn2_GameObject.transform.position;
				// Only x comes from the role, and the button keeps its own y and z. The fragment
				// box is then given that same point, so it shares the button's y and z too.
				worldPosition = new Vector3(worldPosition.x, jumpBtnPosition.y, jumpBtnPosition.z);
				m_jumpBtn2_GameObject.transform.position = worldPosition;
				m_splinter_GameObject.transform.position = worldPosition;
			});
		}

        /// <summary>
        /// 初始化升级界面
        /// </summary>
        private void initLevelUpView()
        {
            // Walks the level-up panel's slots in a fixed order: close button, item content,
            // quality image, item name, quality background. levelUp relies on this order and reads
            // the sixth slot.
            var com = this.m_levelUp_GameObject.GetComponent<UIRuntimeComponents>();
            com.Reset();
            MButton closeBtn = com.CurrentObject() as MButton;
            RectTransform itemContent = com.CurrentObject() as RectTransform;
            MImage qualityImage = com.CurrentObject() as MImage;
            Text itemName_Text = com.CurrentObject() as Text;
            Image qualityBG_Image = com.CurrentObject() as Image;

            // Runs once per Awake, so the close listener is added only once. levelUp shows the
            // panel, and this listener hides it.
            closeBtn.AddListener(closeLevelUpView);

            int grade = 0;
            //品质设置
            if (Singleton<ConfigFormMgr>.Instance.TryGetInt("role", out grade, roleItemId, "grade"))
            {
                string qualityPath = string.Format("UI/Atlas/comment/baglevel_{0}.png", grade);
                GameCommon.LoadImage(qualityBG_Image, qualityPath);
            }
            GameCommon.SetTextByItemId(itemName_Text, "item", roleItemId, "name");
            string prefabPath;
            //获取角色的预设
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item",
                out prefabPath, roleItemId, "prefabPath"))
            {
                // Loads the UI variant of the item prefab, which sits next to it with a _UI
                // suffix. For example, Role/A.prefab becomes Role/A_UI.prefab.
                prefabPath = prefabPath.Replace(".prefab", "_UI.prefab");
                GameCommon.LoadPrefab(itemContent, prefabPath, (go) =>
                {
                    // Puts the loaded model above the other canvas children so it is not drawn
                    // behind the panel. If there is no UICanvas, the call is skipped.
                    this.GetComponent<UICanvas>()?.SetAddGameObjectOrderByMax(go);
                });
            }
        }

        /// <summary>
        /// 关闭升级页面
        /// </summary>
        /// <param name="mButton"></param>
        private void closeLevelUpView(MButton mButton)
        {
            // Only hides the popup, so the level shown by refreshInfo on the main panel is left as
            // it was.
            this.m_levelUp_GameObject.SetActiveEx(false);
        }

        /// <summary>
        /// 升级
        /// </summary>
        /// <param name="newLevel">升级后的等级</param>
        private void levelUp(int newLevel)
        {
            // The level-up panel's slots are walked in the same order as in initLevelUpView. The
            // discarded calls skip the close button, item content, quality image, item name and
            // quality background, so that the MText lands on the sixth slot.
            var com = m_levelUp_GameObject.GetComponent<UIRuntimeComponents>();
            com.Reset();
            com.CurrentObject();
            com.CurrentObject();
            com.CurrentObject();
            com.CurrentObject();
            com.CurrentObject();
            MText level_MText = com.CurrentObject() as MText;
            level_MText.text = newLevel.ToString();
            m_levelUp_GameObject.SetActiveEx(true);
        }

        /// <summary>
        /// 刷新所有信息
        /// </summary>
        private void refreshInfo()
        {
            // Reads everything from the manager's latest result rather than from a parameter. That
            // lets the UI_ROLEDETAIL_INFO event, which passes no data, trigger a full redraw.
            RoleInfo roleInfo = UIRoleDetailMgr.Instance.RoleDetailResult.roleInfo;
            roleItemId = roleInfo.roleItemId;

            int grade = 0;
            //品质设置
            if (Singleton<ConfigFormMgr>.Instance.TryGetInt("role", out grade, roleInfo.roleItemId, "grade"))
            {
                string qualityPath = string.Format("UI/Atlas/comment/baglevel_{0}.png", grade);
                GameCommon.LoadImage(m_qualityTag_Image, qualityPath);
            }
            GameCommon.SetTextByItemId(m_roleName_Text, "item", roleInfo.roleItemId, "name");
            //如果展示碎片
            if (roleInfo.showPiece)
            {
                GameCommon.LoadImageByItemId(m_pieceIcon_MImage, "item", roleInfo.pieceItemId, "imagePath");
                // The float multiply makes this a float division, so 3 of 10 pieces gives a slider
                // value of 0.3 rather than an integer 0.
                m_splinterSlider_Slider.value = roleInfo.pieceCount * 1.0f / roleInfo.pieceNeed;
                m_splinter_MText.text = string.Format("{0}/{1}", roleInfo.pieceCount, roleInfo.pieceNeed);
                m_jumpBtn2_GameObject.SetActiveEx(false);
                m_splinter_GameObject.SetActiveEx(true);
            }
            else
            {
                // Outside fragment mode, the second jump button appears only for state 2, the same
                // state that shows the first jump button below.
                if (roleInfo.buttonState == 2)
                {
                    m_jumpBtn2_GameObject.SetActiveEx(true);
                }
                else
                {
                    m_jumpBtn2_GameObject.SetActiveEx(false);
                }
                //不显示碎片框
                m_splinter_GameObject.SetActiveEx(false);
            }
            //1不可操作
            if (roleInfo.buttonState == 1)
            {
                m_levelUpBtn_GameObject.SetActiveEx(false);
                m_jumpBtn1_GameObject.SetActiveEx(false);
            }
            //2跳转按钮
            else if (roleInfo.buttonState == 2)
            {
                m_levelUpBtn_GameObject.SetActiveEx(false);
                m_jumpBtn1_GameObject.SetActiveEx(true);
            }
            //3可升级
            else if (roleInfo.buttonState == 3)
            {
                m_levelUpBtn_GameObject.SetActiveEx(true);
                m_jumpBtn1_GameObject.SetActiveEx(false);
            }
            m_level_MText.text = roleInfo.level.ToString();
            m_levelMax_GameObject.SetActiveEx(roleInfo.isMaxLevel);
            // Each list gets its item template and an item count. The callbacks fill items by
            // itemIndex, so the counts must match the income and effects lists in the current
            // result.
            m_skillList_MScrollView.InitForLoop(m_skillItem_GameObject, 1, roleInfo.skill.income.Count, refreshSkillItem);
            m_effectList_MScrollView.InitForLoop(m_effecItem_GameObject, 3, roleInfo.skill.effects.Count, refreshEffectItem);
        }
		#region 技能
		/// <summary>
		/// 刷新技能
		/// </summary>
		private void refreshSkillItem(MScrollView.ItemInfo itemInfo)
		{
			// Item slots in order: selected background, unselected background, level label,
			// description text, and the description's RectTransform.
			var com = itemInfo.itemGO.GetComponent<UIRuntimeComponents>();
			com.Reset();
			GameObject qu1_selectBG_GameObject = com.CurrentObject() as GameObject;
			GameObject qu1_unselectBG_GameObject = com.CurrentObject() as GameObject;
			MText qu1_numStr_MText = com.CurrentObject() as MText;
			MText qu1_skillDesc_MText = com.CurrentObject() as MText;
			RectTransform skillDescTr = com.CurrentObject() as RectTransform;

			SkillIncomeInfo info = UIRoleDetailMgr.Instance.RoleDetailResult.roleInfo.skill.income[itemInfo.itemIndex];


			qu1_unselectBG_GameObject.SetActiveEx(!info.isHave);
			qu1_numStr_MText.text = $"等级{info.level}";
			string skillNameStr = info.name;
            // For an owned role, only the row whose index plus one equals the role's level is
            // highlighted. For example, at level 3 the row at index 2 gets the bright colors and
            // the selected background, and the other rows are greyed.
            if (UIRoleDetailMgr.Instance.RoleDetailResult.roleInfo.haveRole)
            {
                skillDescTr.anchoredPosition = Vector2.zero;
                if (UIRoleDetailMgr.Instance.RoleDetailResult.roleInfo.level == itemInfo.itemIndex + 1)
                {
                    qu1_numStr_MText.color = new Color(0.9764706f, 0.6862745f, 0.1254902f);
                    qu1_skillDesc_MText.color = new Color(0.9843137f, 0.93333334f, 0.19607843f);
                    qu1_selectBG_GameObject.SetActiveEx(true);
                }
                else
                {
                    //等级未变的数据需要置灰
                    Color unlevelColor;
                    ColorUtility.TryParseHtmlString("#666666", out unlevelColor);
                    qu1_numStr_MText.color = unlevelColor;
                    qu1_skillDesc_MText.color = unlevelColor;
                    // The skill name holds rich-text color codes, so this swaps one color code for
                    // another to dim the colored part along with the grey text.
                    skillNameStr = skillNameStr.Replace("#1BDB31", "#0c540d");
                    qu1_selectBG_GameObject.SetActiveEx(false);
                }
                qu1_numStr_MText.gameObject.SetActiveEx(true);
            }
            else
            {
                // For a role the player does not own, the level label is hidden and the
                // description moves 60 units left to fill its space. Every row uses the bright
                // colors.
                skillDescTr.anchoredPosition = new Vector2(-60, 0);
                qu1_numStr_MText.color = new Color(0.9764706f, 0.6862745f, 0.1254902f);
                qu1_skillDesc_MText.color = new Color(0.9843137f, 0.93333334f, 0.19607843f);
                qu1_selectBG_GameObject.SetActiveEx(false);
                qu1_numStr_MText.gameObject.SetActiveEx(false);
            }

            qu1_skillDesc_MText.text = skillNameStr;
        }

        #endregion

        #region 特效预览
        /// <summary>
        /// 刷新特效信息
        /// </summary>
        /// <param name="itemInfo"></param>
        private void refreshEffectItem(MScrollView.ItemInfo itemInfo)
        {
            // Item slots in order: icon, locked background, tips text, owned marker, effect name.
            var com = itemInfo.itemGO.GetComponent<UIRuntimeComponents>();
            com.Reset();
            MImage icon_MImage = com.CurrentObject() as MImage;
            GameObject qu1_bg_GameObject = com.CurrentObject() as GameObject;
            MText qu1_tips_MText = com.CurrentObject() as MText;

            GameObject qu2_selsectedDirGameObject = com.CurrentObject() as GameObject;
            MText qu2_effectName_MText = com.CurrentObject() as MText;

            SkillEffectsInfo info = UIRoleDetailMgr.Instance.RoleDetailResult.roleInfo.skill.effects[itemInfo.itemIndex];

            string roleTag = "";
            //资源IP设置
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("role", out roleTag, roleItemId, "roleTag"))
            {
                // The icon path is built from the role's roleTag and the effect type. If the role
                // has no roleTag, the icon is left unchanged.
                string iconPath = "Extend/RoleEffectImage/" + roleTag + "/" + info.type + "_icon.png";
                icon_MImage.SetSprite(iconPath);
            }
            qu2_selsectedDirGameObject.SetActiveEx(info.isHave);
            qu2_effectName_MText.text = info.name;
            qu1_bg_GameObject.SetActiveEx(!info.isHave);
            qu1_tips_MText.text = info.tips;
            var mButton = itemInfo.itemGO.GetComponent<MButton>();
            // The payload here is the effect type string, which showPreView reads back with `as
            // string`. Preview buttons store the whole SkillEffectsInfo instead.
            mButton.paramObject = info.type;
            mButton.AddListener(showPreView);
        }

        /// <summary>
        /// 预览信息
        /// </summary>
        /// <param name="mButton"></param>
        private void showPreView(MButton mButton)
        {
            // The clicked type is stored so that refreshEffectItemPreView can pick out the
            // matching button below, play it, and scroll to it.
            clickEfectType = mButton.paramObject as string;
            int count = UIRoleDetailMgr.Instance.RoleDetailResult.roleInfo.skill.effects.Count;
            // Hides every child, then reuses existing children by index and instantiates only the
            // ones missing. After this, children 0 to count-1 are active, and any extra children
            // stay hidden.
            GameCommon.HideAllChild(m_btnList_MScrollView.content);
            for (int i = 0; i < count; ++i)
            {
                GameObject itemGO = null;
                if (i < m_btnList_MScrollView.content.childCount)
                {
                    itemGO = m_btnList_MScrollView.content.GetChild(i).gameObject;
                }
                else
                {
                    itemGO = GameObject.Instantiate(m_btnItem_GameObject, m_btnList_MScrollView.content);
                }
                itemGO.SetActiveEx(true);
            }

            // Runs as a second pass so that every child up to count exists before GetChild(i) is
            // called.
            for (int i = 0; i < count; ++i)
            {
                GameObject itemGO = m_btnList_MScrollView.content.GetChild(i).gameObject;
                SkillEffectsInfo info = UIRoleDetailMgr.Instance.RoleDetailResult.roleInfo.skill.effects[i];
                refreshEffectItemPreView(itemGO, info, i);
            }
            this.m_ContentRoot_GameObject.SetActiveEx(false);
            this.m_effectPreView_GameObject.SetActiveEx(true);

            // The analytics event is built as key/value pairs: card1 names the action and card2
            // carries the role id.
            var p = new string[] { "card1", "zhuanshutexiao", "card2", roleItemId };
            GAManager.Instance.track(GAManager.EventType.game, "jijia_xiangqing", p);
        }
        /// <summary>
        /// Preview button slots in order: icon, name text, marker, tips text. The button's payload
        /// is the whole SkillEffectsInfo, which showRffect reads.
        /// </summary>
        private void refreshEffectItemPreView(GameObject itemGO, SkillEffectsInfo info, int index)
        {
            var com = itemGO.GetComponent<UIRuntimeComponents>();
            com.Reset();
            MImage icon_MImage = com.CurrentObject() as MImage;
            MText qu1_effectName_MText = com.CurrentObject() as MText;

            GameObject qu1_selsectedDirGameObject = com.CurrentObject() as GameObject;
            MText qu2_effectName_MText = com.CurrentObject() as MText;

            string roleTag = "";
            //资源IP设置
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("role", out roleTag, roleItemId, "roleTag"))
            {
                string iconPath = "Extend/RoleEffectImage/" + roleTag + "/" + info.type + "_icon.png";
                icon_MImage.SetSprite(iconPath);
            }
            qu1_effectName_MText.text = info.name;
            qu1_selsectedDirGameObject.SetActiveEx(!info.isHave);
            qu2_effectName_MText.text = info.tips;
            MButton mButton = itemGO.GetComponent<MButton>();
            mButton.paramObject = info;
            mButton.AddListener(showRffect);
            //如果通过这种方式点击就需要滚动
            if (info.type == clickEfectType)
            {
                showRffect(mButton);
                int count = UIRoleDetailMgr.Instance.RoleDetailResult.roleInfo.skill.effects.Count;
                // The denominator is float because rect.width is float, so the division is not
                // truncated. For example, index 2, count 5 and width 488 give 488 / (1220 - 488),
                // about 0.667. The result is then clamped to the range 0 to 1.
                float normalizedPosition = (index * 244) / (244 * count - this.m_btnList_MScrollView.GetComponent<RectTransform>().rect.width);
                if (normalizedPosition < 0)
                {
                    normalizedPosition = 0;
                }
                else if (normalizedPosition > 1)
                {
                    normalizedPosition = 1;
                }
                this.m_btnList_MScrollView.DOHorizontalNormalizedPos(normalizedPosition, 0.2f);
            }

        }
        /// <summary>
        /// Kept so that closing the preview can call CancelClicked on it, which lets the same
        /// effect be played again next time.
        /// </summary>
        private MButton currPreviewButton;
        string clickEfectType = "";
        /// <summary>
        /// Each call first resets the preview to its default layout: background and logo shown,
        /// settlement panel hidden. Then the effect type decides what to change and which role
        /// effect to play. An unknown type keeps the default layout and plays nothing.
        /// </summary>
        private void showRffect(MButton mButton)
        {
            if (mButton == null)
            {
                return;
            }
            // A button already marked as clicked is ignored. The mark is cleared in the
            // close-preview branch of OnButtonClick.
            if (mButton.HasBeenClicked())
            {
                return;
            }
            this.currPreviewButton = mButton;
            SkillEffectsInfo info = mButton.paramObject as SkillEffectsInfo;
            clickEfectType = info.type;
            m_preViewBg_GameObject.SetActiveEx(true);
            m_logo_GameObject.SetActiveEx(true);
            m_jiesuan_GameObject.SetActiveEx(false);

            // The matching effect hides the background and logo and centers the role. No role
            // effect is played for this type.
            if (info.type == SkillEffectType.effects_matching)
            {
                m_preViewBg_GameObject.SetActiveEx(false);
                m_logo_GameObject.SetActiveEx(false);
                DDZ3DMgr.Instance.RoleInCenter(true);
            }
            else if (info.type == SkillEffectType.effects_gameWin)
            {
                // The game-win effect shows the settlement panel in place of the background and
                // logo, and moves the role to the left.
                m_preViewBg_GameObject.SetActiveEx(false);
                m_logo_GameObject.SetActiveEx(false);
                m_jiesuan_GameObject.SetActiveEx(true);

                DDZ3DMgr.Instance.RoleInLeft(true,0.2f );
            }
            else if (info.type == SkillEffectType.effects_defaultAll)
            {
                // The default effects differ only in the last argument passed to ShowRoleEffect: 1
                // for this one, 0 for the plain default and 2 for kaihu.
                RoleEffectManager.Instance.ShowRoleEffect(roleItemId, "killAct", 1);
            }
         
            else if (info.type == SkillEffectType.effects_default)
            {
                RoleEffectManager.Instance.ShowRoleEffect(roleItemId, "killAct", 0);
            }
            else if (info.type == SkillEffectType.effects_kaihu)
            {
                RoleEffectManager.Instance.ShowRoleEffect(roleItemId, "killAct", 2);
            }
          
            else if (info.type == SkillEffectType.effects_tips)
            {
                //播放提示
                RoleEffectManager.Instance.ShowRoleEffect(roleItemId, "tipsAct", 1);
            }

            else if (info.type == SkillEffectType.effects_darkCards)
            {
                RoleEffectManager.Instance.ShowRoleEffect(roleItemId, "baojiAct", 2);
            }
        }
        #endregion
        /// <summary>
        /// One handler serves every registered button and dispatches on eventID. HasBeenClicked
        /// filters out repeated clicks before the switch.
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
            switch (mButton.eventID)
            {
                case (int)MButtonEventID._closeBtn:
                    // The hide event is sent before closeView, so listeners run while the 3D scene
                    // is still showing this role.
                    EventCenter.Instance.SendEvent(UIEventType.UI_JIJIACHOUJIANG_HIDE_COMMONGOBJ);
                    closeView();
                    break;
                case (int)MButtonEventID._ruleBtn:
                    ActivityCollectionMgr.Instance.OpenRuleView("jueseXiangqing");
                    break;
                case (int)MButtonEventID.jumpBtn2:
                    // The window is closed before the store opens, and the store is opened only if
                    // it is not already active, so it is never opened twice.
                    closeView();
                    if (!DDZUIMgr.Instance.GetWindowActive<UIStoreDecoration>())
                    {
                        DecorationMgr.Instance.OpenStoreDecorationView();
                    }
                    var p22 = new string[] { "card1", "jijia_mibao", "card2", roleItemId };
                    GAManager.Instance.track(GAManager.EventType.game, "jijia_xiangqing", p22);
                    break;
                case (int)MButtonEventID.levelUpBtn:
                    // Only sends the request. The panel updates later, when UI_ROLEDETAIL_INFO and
                    // UI_ROLEDETAIL_LEVELUP arrive.
                    UIRoleDetailMgr.Instance.SendReqLevelUp(roleItemId);
                    break;
                case (int)MButtonEventID.jumpBtn1:
                    closeView();
                    if (!DDZUIMgr.Instance.GetWindowActive<UIStoreDecoration>())
                    {
                        DecorationMgr.Instance.OpenStoreDecorationView();
                    }
                    var p2 = new string[] { "card1", "jijia_mibao", "card2", roleItemId };
                    GAManager.Instance.track(GAManager.EventType.game, "jijia_xiangqing", p2);
                    break;
                case (int)MButtonEventID.playVideoBtn:
                    GameCommon.PlayVideoByRoleItemId(roleItemId);
                    var p = new string[] { "card1", "donghua", "card2", roleItemId };
                    GAManager.Instance.track(GAManager.EventType.game, "jijia_xiangqing", p);
                    break;
                case (int)MButtonEventID._closeEffectPreViewBtn:
                    // Stops all role effects, clears the clicked mark on the last preview button,
                    // returns to the main content, and moves the role back to the left.
                    EventCenter.Instance.SendEvent(UIEventType.UI_STOPALL_ROLE_EFFECT);
                    currPreviewButton?.CancelClicked();
                    this.m_ContentRoot_GameObject.SetActiveEx(true);
                    this.m_effectPreView_GameObject.SetActiveEx(false);
                    DDZ3DMgr.Instance.RoleInLeft(true,0.2f );
                    break;
            }
        }

        /// <summary>
        /// Puts back the role, stage, background, position and visibility saved in InitView. Role
        /// effects are then cleared and the window is closed through DDZUIMgr, and the rest of the
        /// cleanup runs in OnDestroy.
        /// </summary>
        private void closeView()
        {
            initTween?.Kill();
            initTween = null;
            DDZ3DMgr.Instance.ChangeRole(lastRoleItemId);
            DDZ3DMgr.Instance.ChangeStage(lastStagePath);
            DDZ3DMgr.Instance.ChangeBG(lastBGPath);
            // Position codes: 0 is left with no animation time, 2 is right, 1 is center. Other
            // codes leave the role where it is.
            if (roleLocation == 0)
            {
                DDZ3DMgr.Instance.RoleInLeft(true, 0);
            }
            else if (roleLocation == 2)
            {
                DDZ3DMgr.Instance.RoleInRight(true);
            }
            else if (roleLocation == 1)
            {
                DDZ3DMgr.Instance.RoleInCenter(true);
            }

            // Matches the role's visibility to its state when the view opened, so a role that was
            // hidden before stays hidden.
            if (roleActive)
            {

                DDZ3DMgr.Instance.ShowRole();
            }
            else
            {
                DDZ3DMgr.Instance.HideRole();
            }

            EventCenter.Instance.SendEvent(UIEventType.UI_CLEAR_ROLE_EFFECT);
            DDZUIMgr.Instance.CloseWindow<UIRoleDetailView>();
        }
        #endregion
    }
}
