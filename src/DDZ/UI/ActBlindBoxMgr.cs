/*
 * Holds the blind-box state that the blind-box views share, and talks to the server for it. Init
 * registers handlers for the "dizhu" and "product" modules. Each response is routed by action
 * name, stored in a public field, and announced through EventCenter so that views such as
 * ActBlindBoxMain can read it again. The request methods fill a send package whose module and
 * action names match the handler cases. The manager also keeps the camera and light that a view
 * hands it, so other code can adjust depth and lighting without holding those references.
 */
using System.Collections.Generic;
using UnityEngine;
using DDZ;
using DDZ.UI;

//盲盒数据格式
//dizhu/blindBoxInfo Get
public class BlindBoxInfoResult : BaseMessageResult
{
	public string blindBoxType; //盲盒类型
	public int blindBoxItemCount; //剩余盲盒数量
	/// <summary>
	/// Indices of opened boxes; BlindBoxOpenHandler appends new ones without creating duplicates.
	/// </summary>
	public List<int> openIndex; //已经开启了的盲盒ID
	public List<string> rolesAlreadyGot; //已获得的角色
	public string showRoleItemId; //本次展示角色
	public int getBigRewardsNeed; //获取8、10、14超级大奖还需盲盒数
	public RewardPreview rewardsPreview; //盲盒内奖励预览
	public string bgPicturePath; //盲盒开奖背景图片
	public string roleFromDesc; //角色来源描述
	public string roleFromSubTitle; //角色来源标题
	public string roleFromBgCover; //背景蒙版
	public Dictionary<string, string> effectAni; //开启特效
	public string showRoleTips; //角色显示提示
	public string iconPath; //盲盒UI
	public string btnColor; //盲盒UI
	public string labelColor; //盲盒UI
	public string colorOutLine; //盲盒UI
	/// <summary>
	/// Converted to 1 or 0 and passed on with UIOpenBlindBoxRefresh.
	/// </summary>
	public bool refresh; //是否刷新
	public bool showFullImage;
}
//dizhu/blindBoxOpen Get
public class BlindBoxOpenResult : BaseMessageResult
{
	public int index; //开启的盲盒
	public List<BlindBoxRewardInfo> rewards; //获得的奖励
	public int itemCount; //奖励物品数量
	public int getBigRewardsNeed; //获取8、10、14超级大奖还需盲盒数
}
//dizhu/blindBoxInfo Get//dizhu/blindBoxOpen Get
public class RewardPreview
{
	public List<BlindBoxRewardInfo> role; //盲盒内宇航员
	public List<BlindBoxRewardInfo> other; //盲盒内其他道具
}
public class BlindBoxRewardInfo
{
	public string itemId; //奖励ID
	public int count; //奖励数量
	public int mailId; //物品ID
	/// <summary>
	/// A value of 1 marks a hidden-style reward, which the preview shows with a fixed label and no
	/// portrait.
	/// </summary>
	public int isHide; //是否是隐藏款
}
public class BlindBoxProductInfo
{
	public string name;
	public string desc;
	public string icon;
	public string itemCount;
	public int blindBoxCount;
	public string tag;
	public string highlight_id;
	public int price;
	public int discount_price;
	public int delivery_diamond;
	public int if_discount;
}

namespace DDZ.UI
{
	public class ActBlindBoxMgr : MonoSingleton<ActBlindBoxMgr>
	{
		#region 配置盲盒格数	
		public int allBoxCount = 15;
		#endregion

		#region 数据
		private Light _light;
		private Camera _mangheCamera;

		/// <summary>
		/// The theme the player has selected, set only through SetBlindBoxThemeType. It can differ
		/// from blindBoxInfoResult.blindBoxType, and ActBlindBoxMain compares the two before
		/// loading the draw UI.
		/// </summary>
		private string curBlindBoxThemeType;//盲盒类型

		public BlindBoxInfoResult blindBoxInfoResult; //盲盒信息
		public BlindBoxOpenResult blindBoxOpenResult; //开盲盒信息
		public CommonProductInfoPackageResult blindBoxProductResult; //商品详情

		/// <summary>
		/// Updated from each info response according to its type, so the latest featured role of
		/// each type is kept.
		/// </summary>
		public string supremeRoleId; //至尊款宇航员ID
		public string legendRoleId; //传说款宇航员ID
		#endregion

		protected override void Init()
		{
			RegisterEvent();
			RegisterMsg();
		}

		/// <summary>
		/// Undoes Init in reverse order.
		/// </summary>
		public void Destroy()
		{
			UnRegisterMsg();
			UnRegisterEvent();
		}

		protected override void RegisterMsg()
		{
			QMsgService.Instance.RegisterMsg("dizhu", BlindBoxInfoMsgRspHandler);
			QMsgService.Instance.RegisterMsg("product", BlindBoxProductMsgRspHandler);
		}

		protected override void UnRegisterMsg()
		{
			QMsgService.Instance.UnregisterMsg("dizhu", BlindBoxInfoMsgRspHandler);
			QMsgService.Instance.UnregisterMsg("product", BlindBoxProductMsgRspHandler);
		}

		public void RegisterEvent()
		{
		}
		public void UnRegisterEvent()
		{
		}

		private void BlindBoxInfoMsgRspHandler(TMsgBody netpackage)
		{
			// Responses with no parsed body are dropped, as are actions other than the two handled
			// here.
			if (netpackage.registerObj == null)
				return;

			switch (netpackage.ActionName)
			{
				case "blindBoxInfo":
					{
						BlindBoxInfoHandler(netpackage);
						break;
					}
				case "blindBoxOpen":
					{
						BlindBoxOpenHandler(netpackage);
						break;
					}
				default:
					break;
			}
		}

		private void BlindBoxProductMsgRspHandler(TMsgBody netpackage)
		{
			if (netpackage.registerObj == null)
				return;

			switch (netpackage.ActionName)
			{
				case "info":
					{
						BlindBoxProductHandler(netpackage);
						break;
					}
				default:
					break;
			}
		}

		private void BlindBoxInfoHandler(TMsgBody netpackage)
		{
			BlindBoxInfoResult pInfo = (netpackage.registerObj as BlindBoxInfoPackage).result;
			if (pInfo == null)
			{
				return;
			}
			// On a server error only a tip is shown, and the previously stored info stays in
			// place.
			if (!string.IsNullOrEmpty(pInfo.errMsg))
			{
				GameCommon.ShowTips(pInfo.errMsg);
				return;
			}
			blindBoxInfoResult = pInfo;
			// ActBlindBoxMain redraws its theme and role only when this value is 1.
			int refresh = pInfo.refresh ? 1 : 0;

			if (blindBoxInfoResult.blindBoxType == "supreme")
			{
				supremeRoleId = blindBoxInfoResult.showRoleItemId;
			}
			else if (blindBoxInfoResult.blindBoxType == "legend")
			{
				legendRoleId = blindBoxInfoResult.showRoleItemId;
			}
			//发送事件 UIOpenBlindBoxRefresh刷新界面
			EventCenter.Instance.SendEvent(EventIds.EventCommon.UIOpenBlindBoxRefresh, refresh);
			// Each successful response sends three events: refresh, item count change, and theme
			// type.
			EventCenter.Instance.SendEvent(EventIds.EventCommon.BlindBoxItemCountChanged);
			EventCenter.Instance.SendEvent(EventIds.EventCommon.BlindBoxThemeTypeChanged, blindBoxInfoResult.blindBoxType);
		}

		private void BlindBoxOpenHandler(TMsgBody netpackage)
		{
			BlindBoxOpenResult pInfo = (netpackage.registerObj as BlindBoxOpenPackage).result;
			if (pInfo == null)
			{
				return;
			}
			if (!string.IsNullOrEmpty(pInfo.errMsg))
			{
				GameCommon.ShowTips(pInfo.errMsg);
				return;
			}
			blindBoxOpenResult = pInfo;
			int openIndex = blindBoxOpenResult.index;
			// Needs blindBoxInfoResult and its openIndex list from an earlier info response. An
			// index that is already present is not added again.
			if (blindBoxInfoResult.openIndex.IndexOf(openIndex) == -1)
			{
				blindBoxInfoResult.openIndex.Add(openIndex);
			}
			// The remaining-box count is not touched here; RefreshBlindBoxItemCount applies count
			// changes.
			blindBoxInfoResult.getBigRewardsNeed = blindBoxOpenResult.getBigRewardsNeed;
			//尽量简单点，不发送更新角色list的事件，UI端进行处理
			EventCenter.Instance.SendEvent(EventIds.EventCommon.UIReceiveBoxRewardsCallback);
		}

		private void BlindBoxProductHandler(TMsgBody netpackage)
		{
			CommonProductInfoPackageResult pInfo = (netpackage.registerObj as CommonProductInfoPackage).result;
			if (pInfo == null)
			{
				return;
			}
			// Stored for the buy panel, which is told through NotifyActBlindBoxBuyPanel.
			blindBoxProductResult = pInfo;
			EventCenter.Instance.SendEvent(EventIds.EventCommon.NotifyActBlindBoxBuyPanel);
		}

		/// <summary>
		/// Applies a signed change to the remaining boxes and clamps the result at zero: 2 with -3
		/// gives -1, which is stored as 0. The change event is sent even when the value is clamped.
		/// Nothing happens before the first info response.
		/// </summary>
		public void RefreshBlindBoxItemCount(int count)
		{
			if (blindBoxInfoResult == null)
			{
				return;
			}
			blindBoxInfoResult.blindBoxItemCount += count;
			if (blindBoxInfoResult.blindBoxItemCount < 0)
			{
				blindBoxInfoResult.blindBoxItemCount = 0;
			}
			EventCenter.Instance.SendEvent(EventIds.EventCommon.BlindBoxItemCountChanged);
		}

		public string GetBlindBoxThemeType()
		{
			return curBlindBoxThemeType;
		}

		public void SetBlindBoxThemeType(string themeType)
		{
			// Null or empty input is ignored and the previous theme is kept.
			if (string.IsNullOrEmpty(themeType))
			{
				return;
			}
			curBlindBoxThemeType = themeType;
		}

		/// <summary>
		/// A null camera is ignored and the previous one is kept.
		/// </summary>
		public void SetCamera(Camera camera)
		{
			if (camera == null)
			{
				return;
			}
			_mangheCamera = camera;
		}

		public void ResetMangheCameraDepth()
		{
			if (_mangheCamera != null)
			{
				// 2 is the resting depth. ChangeMangheCameraDepth defaults to 4, the value
				// ActBlindBoxMain uses while the draw UI opens.
				_mangheCamera.depth = 2f;
			}
		}

		public void ChangeMangheCameraDepth(int depth = 4)
		{
			if (_mangheCamera != null)
			{
				_mangheCamera.depth = depth;
			}
		}

		public Camera GetCamera()
		{
			return _mangheCamera;
		}

		public Light GetLight()
		{
			return _light;
		}

		public void SetLight(Light curLight)
		{
			if (curLight == null)
			{
				return;
			}
			_light = curLight;
		}

		public void SetLightAngle(float x, float y, float z)
		{
			if (_light == null)
			{
				return;
			}
			// Needs SetLight to have run first; ActBlindBoxMain calls SetLight and then this.
			_light.transform.localRotation = Quaternion.Euler(x, y, z);
		}

		#region 网络请求
		public void SendReqBlindBoxInfo(string blindBoxType, bool refresh = false)
		{
			// The reply arrives in BlindBoxInfoMsgRspHandler under the same "dizhu" and
			// "blindBoxInfo" names.
			BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<BlindBoxInfoActionVo>("dizhu", "blindBoxInfo");

			BlindBoxInfoActionVo param = sendPackage.@params as BlindBoxInfoActionVo;
			param.blindBoxType = blindBoxType;
			param.refresh = refresh;

			QMsgService.Instance.SendMsg(sendPackage);
		}

		public void SendReqProductInfo(string productId)
		{
			// Answered through BlindBoxProductMsgRspHandler with action "info".
			BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<BlindBoxProductInfoActionVo>("product", "info");

			BlindBoxProductInfoActionVo param = sendPackage.@params as BlindBoxProductInfoActionVo;
			param.productId = productId;

			QMsgService.Instance.SendMsg(sendPackage);
		}

		public void SendReqOpenBlindBox(string blindBoxType, int index)
		{
			// The result arrives as "blindBoxOpen" and BlindBoxOpenHandler merges it into
			// blindBoxInfoResult.
			BaseNetSendPackage sendPackage = QMessageTools.GetBaseSendPackage<BlindBoxOpenActionVo>("dizhu", "blindBoxOpen");

			BlindBoxOpenActionVo param = sendPackage.@params as BlindBoxOpenActionVo;
			param.blindBoxType = blindBoxType;
			param.index = index;

			QMsgService.Instance.SendMsg(sendPackage);
		}
		#endregion
	}
}
