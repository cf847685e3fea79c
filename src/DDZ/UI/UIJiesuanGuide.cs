/*
 * Holds two parts: UIJiesuanGuide, a guide popup whose pictures and skip target come from
 * GameGuideRewardMgr.guideInfo.skipTo, and GeneralRewardUtil, static helpers for reward names,
 * grey materials, time and number text, and image loading. The popup takes its widgets from
 * UIRuntimeComponents in a fixed order and builds its pictures and button handlers in Awake. It
 * sends a window event on every enable. The skip button sends a tap event, opens the second-level
 * hall that matches skipTo, clears the push list and closes, while the close button only closes.
 * Closing sends UI_PUSH_WINDOW_CLOSED only when the window was active.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace DDZ.UI
{
    public class UIJiesuanGuide : UIAniBaseView
    {
        public UISoundButton m_close_UISoundButton;
        public UISoundButton m_skipTo_UISoundButton;
        public Image m_title_Image;
        public Image m_right_Image;
        public RawImage m_left_RawImage;

        public override void initView()
        {
            base.initView();
            InitUi();
        }
        public void InitUi()
        {
           // After Reset, successive CurrentObject calls fill different fields, so the fields are
           // matched to objects only by the order of these five lines. Reordering them would give
           // null or mismatched fields after the as casts.
           var view_controller = gameObject.GetComponent<UIRuntimeComponents>();
           view_controller.Reset();
           m_close_UISoundButton = view_controller.CurrentObject() as UISoundButton;
           m_skipTo_UISoundButton = view_controller.CurrentObject() as UISoundButton;
           m_title_Image = view_controller.CurrentObject() as Image;
           m_right_Image = view_controller.CurrentObject() as Image;
           m_left_RawImage = view_controller.CurrentObject() as RawImage;
        }
        protected override void Awake()
        {
            base.Awake();
            // InitView uses both button fields, so they must already hold their components when
            // Awake reaches this call.
            InitView();
        }

        public void RegisterEventHandler()
        {
        }

        public void UnRegisterEventHandler()
        {
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            // SetView runs on every enable, so each showing sends one window event.
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }
        public void InitView()
        {
            UpdateImg();

            // The tap event needs guide info, but the hall switch, the push list clearing and the
            // close run either way. Without info, GotoRoomView returns without doing anything.
            m_skipTo_UISoundButton.AddListener(()=>{
				GameCommon.ColorDebug("tester say 跳转到指定二级大厅", null);
				GuideInfo info = MonoSingleton<GameGuideRewardMgr>.Instance.guideInfo;
                if (info != null)
                {
				    // The array holds key/value pairs in turn. card3 records which window was open
				    // at the tap, as reported by GetSceneName.
				    string[] args = new string[] {
						"card1",info.skipTo,
						"card2","",
						"card3",GetSceneName()
					};
					MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,"playGuide_btn",args);
                    // autoOpen is set only together with the tap event, that is, only when guide
                    // info exists.
                    MonoSingleton<GameGuideRewardMgr>.Instance.autoOpen = true;
                }
				GotoRoomView ();
				Singleton<PushWindowMgr>.Instance.ClearPushList();
				CloseView();
			}, true, true);

			m_close_UISoundButton.AddListener(()=>{
				CloseView();
			}, true, false);
        }

        public void SetView(){
			GuideInfo info = MonoSingleton<GameGuideRewardMgr>.Instance.guideInfo;
			if(info != null){
				string[] args = new string[] {
					"card1",info.skipTo,
					"card2",""
				};
				MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game,"playGuide_window",args);
			}
		}
        
        private void UpdateImg(){
            GuideInfo info = MonoSingleton<GameGuideRewardMgr>.Instance.guideInfo;
            // Without guide info, no picture is requested and the images keep whatever the prefab
            // holds.
            if (info == null) return;
            string strType = info.skipTo;
			// All three paths are built from skipTo. For example, combo_bomb gives
			// title_combo_bomb.png, guide_combo_bomb.png and tip_combo_bomb.png in the same
			// folder. The left picture loads as a Texture for the RawImage, and the other two load
			// as Sprites.
			string strTitle = "UI/Atlas/gameGuideReward/title_" + strType + ".png";
			string strLeft = "UI/Atlas/gameGuideReward/guide_" + strType + ".png";
			string strRight = "UI/Atlas/gameGuideReward/tip_" + strType + ".png";
			MonoSingleton<ResourceMgr>.Instance.LoadAsync(strTitle, typeof(Sprite), (obj)=>{
				// A missing asset leaves its image unchanged. The three loads finish
				// independently, in no fixed order.
				if(obj == null)
					return;
				m_title_Image.sprite                    = obj as Sprite;
				m_title_Image.SetNativeSize();
			}, true, false);
			GameCommon.ColorDebug("tester say strLeft:" + strLeft, null);
			MonoSingleton<ResourceMgr>.Instance.LoadAsync(strLeft, typeof(Texture), (obj)=>{
				GameCommon.ColorDebug("tester say obj == null:" + (obj == null).ToString(), null);
				if(obj == null)
					return;
				m_left_RawImage.texture                    = obj as Texture;
				m_left_RawImage.SetNativeSize();
				GameCommon.ColorDebug("tester say m_left_Image set ok", null);
			}, true, false);
			MonoSingleton<ResourceMgr>.Instance.LoadAsync(strRight, typeof(Sprite), (obj)=>{
				if(obj == null)
					return;
				m_right_Image.sprite                    = obj as Sprite;
				m_right_Image.SetNativeSize();
			}, true, false);
        }

        private void GotoRoomView(){
			GuideInfo guideInfo = MonoSingleton<GameGuideRewardMgr>.Instance.guideInfo;
			if (guideInfo == null)
				return;
			// This flag is set for any guide info, even when skipTo matches none of the cases
			// below and no hall is opened.
			MonoSingleton<GameGuideRewardMgr>.Instance.needShowAcitivityWindow = true;
			string strType = guideInfo.skipTo;
			// Each known skipTo sets a preset mode number and opens the hall of the same name.
			// Only combo_bomb also requests the pop window list for the sub hall.
			switch (strType) {
			case "combo_bomb":
				HallInfo.Instance.roomList.selectModeInit = 11;
				MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("combo_bomb");
				Singleton<PushWindowMgr>.Instance.RequestPopWndList(PushOnSpecilWinows.PSW_DDZ_SUB_HALL, "combo_bomb");
				break;
			case "gandengyan":
				HallInfo.Instance.roomList.selectModeInit = 13;
				MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("gandengyan");
				break;
			case "xueliubabao":
				HallInfo.Instance.roomList.selectModeInit = 9;
				MonoSingleton<SecondaryHallMgr>.Instance.OpenSecondaryHall("xueliubabao");
				break;
			}
		}

		private void CloseView(){
			// Because of this check, a repeated call, or a call after the window was closed
			// elsewhere, sends no second closed event.
			if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIJiesuanGuide>()) {
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIJiesuanGuide>(true,null);
				EventCenter.Instance.SendEvent(UIEventType.UI_PUSH_WINDOW_CLOSED);
			}
		}
        
		private string GetSceneName() {
			string sceneName = "";
			// If both windows are active, the second hall takes priority over the welfare lobby.
			// Anything else is reported as end.
			if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UISecondaryHallView>()) {
				sceneName = "second_hall";
			} else if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<WelfareLobby>()) {
				sceneName = "welfare";
			} else {
				sceneName = "end";
			}
			return sceneName;
		}
    }


    public static class GeneralRewardUtil{
		private const string PATH_AS_SHADER_GREY		= "Shader/UIEffectShaders/talnotia_ui_gray.shader";

		/// <summary>
		/// Ids outside this list, and a null id, return an empty string.
		/// </summary>
		public static string GetDescByItemId(string itemId){
			switch (itemId) {
			case "user:chip":
				return "金币";
			case "user:coupon":
				return "福卡";
			case "item:1311":
				return "钻石";
			case "item:2003":
				return "记牌器(天)";
			case "item:1490":
				return "记牌器(局)";
			case "item:1487":
				return "超级加倍";
			case "item:13652":
				return "金砖";
			case "item:13787":
				return "圣诞狂欢闹钟";
			case "item:13791":
				return "圣诞气泡";
			case "item:13789":
				return "圣诞头像框";
			case "item:13786":
				return "奇迹圣诞(天)";
			case "item:6666":
				return "星豆";
			default:
				return "";
			}
		}

		public static void SetGreyMaterial(Image image, bool grey, System.Action callback = null){
			// When grey is true, the shader loads asynchronously and a new material built from it
			// is applied. The callback then runs only if the shader loaded. When grey is false,
			// the material is removed and the callback runs at once.
			if (grey) {
			MonoSingleton<ResourceMgr>.Instance.LoadAsyncShader(PATH_AS_SHADER_GREY, "Talnotia UI/Gray", typeof(Shader),
				delegate(Object shad2) {
					if (null != shad2) {
						Material mat = new Material(shad2 as Shader);
						mat.shader = shad2 as Shader;
						if (image != null) {
							image.material = mat;
						}
						if (callback != null) {
							callback();
						}
					}
				});
			} else {
				image.material = null;
				if (callback != null) {
					callback();
				}
			}
		}

		public static string TransSecondToReadable(int seconds){
			System.Text.StringBuilder sbTime = new System.Text.StringBuilder();
			// Minutes are padded to two digits but not capped at 59. For example, 125 gives 02:05
			// and 6000 gives 100:00.
			int minute = seconds / 60;
			int second = seconds % 60;
			if (minute < 10) {
				sbTime.Append("0");
			}
			sbTime.Append(minute);
			sbTime.Append(":");
			if (second < 10) {
				sbTime.Append("0");
			}
			sbTime.Append(second);
			return sbTime.ToString();
		}

		public static string TransSecondToMinSec(int seconds){
			System.Text.StringBuilder sbTime = new System.Text.StringBuilder();
			// Zero parts are left out. For example, 125 gives 2分5秒, 60 gives 1分, and 0 gives an
			// empty string.
			int minute = seconds / 60;
			int second = seconds % 60;
			if (minute > 0) {
				sbTime.Append(minute);
				sbTime.Append("分");
			}
			if (second > 0) {
				sbTime.Append(second);
				sbTime.Append("秒");
			}
			return sbTime.ToString();
		}

		// 加载本地图片，并设置图片大小为原始大小；imgPath是local resource目录下相对于localResource的相对路径
		public static void LoadLocalImage(string imgPath, Image image){
			RectTransform rt = image.GetComponent<RectTransform>();
			// The rect stays collapsed to 0 by 0 until the sprite arrives and SetNativeSize sizes
			// it. If the Image was destroyed in the meantime, the load callback does nothing.
			rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0);
			rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
			MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite),
				delegate(Object imgSp) {
					if (null != image) {
						image.sprite = (Sprite)imgSp;
						image.SetNativeSize();
					}
			}, true, false);
		}

		// 加载远程图片为原始大小
		public static void LoadRemoteImageNativeSize(string picUrl, RawImage image, System.Action callback = null){
			RectTransform rt = image.GetComponent<RectTransform>();
			rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0);
			rt.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0);
			// Only the URL and the size mode are handed to URLRawImage. Downloading and sizing are
			// left to that component.
			image.GetComponent<URLRawImage>().ImgUrl = picUrl;
			image.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
		}

		// 千分位每3位区分为一大段，超过3个字符则必然用逗号分开
		public static string TransNumToUSFormat(int num){
			// Zero needs its own case because the loop below would produce no groups for it.
			if (num == 0) {
				return "0";
			}
			System.Text.StringBuilder sbNum = new System.Text.StringBuilder();
			List<int> comaNumList = new List<int>();
			// Groups of three digits are collected most significant first, so 1002003 gives 1, 2,
			// 3. A negative number skips this loop and yields an empty string.
			while (num > 0) {
				comaNumList.Insert(0, num % 1000);
				num = num / 1000;
			}
			for (int i = 0; i < comaNumList.Count; i++) {
				// 第一个字符后如果还存在逗号均补零
				if (comaNumList[i] < 10 && i != 0) {
					sbNum.Append("00");
				} else if (comaNumList[i] < 100 && i != 0) {
					sbNum.Append("0");
				}
				sbNum.Append(comaNumList[i]);
				if (i != comaNumList.Count - 1) {
					sbNum.Append(",");
				}
			}
			return sbNum.ToString();
		}

	}
}
