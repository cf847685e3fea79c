/*
 * Two Unity UI behaviours live here. The first draws a seven-day newcomer sign-in window from the
 * result cached on UISignInForFreshMgr. It refreshes when enabled and whenever
 * SIGN_IN_FOR_FRESH_WND fires, updating per-day backgrounds, day labels, claimed marks, reward
 * pictures, the sign button and the activity period. Reward pictures use a local sprite when one
 * resolves for the item, otherwise a URL set on a URLRawImage. The second is a task row bound by
 * index to NewcomerGuideActMgr.Instance.taskInfo.tasks: it shows progress and up to three rewards,
 * asks the manager to claim, and marks itself claimed when the matching single-reward event
 * arrives.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using UniFramework.Event;
using System.Linq;
using Coffee.UIEffects;
using Newtonsoft.Json.Linq;
using UnityEngine.EventSystems;

namespace DDZ.UI
{
	public class UISignInForFreshView : UIAniBaseView
	{
		private const string PATH_AS_SHADER_GREY = "Shader/UIEffectShaders/talnotia_ui_gray.shader";
		private const string PATH_GO_BUTTON = "ContentRoot/Buttons/";
		/// <summary>
		/// Filled once by initVars with item0 to item6, so list index i is the slot for day i+1;
		/// every Set* helper indexes into it.
		/// </summary>
		private List<GameObject> rewardGoList = new List<GameObject>();
		/// <summary>
		/// Snapshot taken at each UpdateData; every helper below reads it, so they may only run
		/// after UpdateData's null check passes.
		/// </summary>
		private NewSignInListResult newSignInListResult;
		
		public override void initView()
		{
			base.initView();
			initVars();
			RegisterBtnClickEvent();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			RegisterEventHandler();
			// Refreshing here means a reopened window shows the manager's current data at once,
			// without waiting for the next event.
			UpdateData();
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			UnRegisterEventHandler();
		}
		
		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		private void initVars()
		{
			var itemStr = "ContentRoot/RewardList/item";
			// The layout is assumed to hold exactly seven slots; a missing itemN makes Find return
			// null and the .gameObject access throw during initView.
			for (int i = 0; i < 7; ++i)
			{
				var itemObj = transform.Find(itemStr + i);
				rewardGoList.Add(itemObj.gameObject);
			}
		}

		private void RegisterBtnClickEvent()
		{
			GetButtonByName("btn_x").onClick.AddListener(() => 
			{
				SoundMgr.Instance.PlayVoice("btn_click_negative");
				UISignInForFreshMgr.Instance.CloseWindow();
				// CHECK_SIGNINFRESH_FINISHED is sent only when the push window manager reports
				// "popwnd.newSignIn" in its push list.
				if (Singleton<PushWindowMgr>.Instance.WindowInPushList("popwnd.newSignIn"))
				{
					EventCenter.Instance.SendEvent(PUSH_EVENT.CHECK_SIGNINFRESH_FINISHED);
				}
			});
		}
		
		private void RegisterEventHandler()
		{
			// Unregistering first keeps the handler from being added twice if OnEnable runs again
			// without a matching OnDisable.
			EventCenter.Instance.Unregister(Dialog.WndEvent.SIGN_IN_FOR_FRESH_WND, UpdateData);
			EventCenter.Instance.Register(Dialog.WndEvent.SIGN_IN_FOR_FRESH_WND, UpdateData);
		}
		
		private void UnRegisterEventHandler()
		{
			EventCenter.Instance.Unregister(Dialog.WndEvent.SIGN_IN_FOR_FRESH_WND, UpdateData);
		}
		
		private void UpdateData()
		{
			newSignInListResult = UISignInForFreshMgr.Instance.newSignInListResult;
			// On a null result or list nothing is redrawn, so the slots keep whatever they showed
			// before.
			if (newSignInListResult == null || newSignInListResult.signInList == null)
			{
				Debug.Log("UISignInForFreshView.UpdateData the result is null");
				return;
			}
			UpdateRewardItem();
			SetSignButton();
			SetSignValidPeriod();
		}

		private void UpdateRewardItem()
		{
			for (var i = 0; i < newSignInListResult.signInList.Count; i++)
			{
				// More entries than slots logs an error and stops; fewer entries leaves the later
				// slots' pictures and counts untouched.
				if (i >= rewardGoList.Count)
				{
					QDebug.LogError("UISignInForFreshView.UpdateRewardItem too few reward item gameObject");
					return;
				}
				// These three helpers each sweep every slot on their own rather than slot i.
				SetRewradBg();
				SetDay();
				SetRewardMask();
				var picUrl = "";
				var desc = "";
				var avatarInfo = newSignInListResult.signInList[i].avatarReward;
				// An avatar reward takes precedence and shows its own desc. Otherwise the first
				// item reward is shown as "x" plus its count, for example "x5", so such entries
				// need at least one reward or rewards[0] throws.
				if (avatarInfo != null && avatarInfo.Count > 0)
				{
					picUrl = avatarInfo[0].pic;
					desc = avatarInfo[0].desc;
					SetRewardItem(i, picUrl, desc);
				}
				else
				{
					picUrl = newSignInListResult.signInList[i].rewards[0].pic;
					desc = "x" + newSignInListResult.signInList[i].rewards[0].count.ToString();
					SetRewardItem(i, picUrl, desc, newSignInListResult.signInList[i].rewards[0]);
				}
			}
		}

		private void SetRewradBg()
		{
			for (int i = 0; i < rewardGoList.Count; ++i)
			{
				var imgPath = "UI/Atlas/signInNew/forFresh/group2c.png";
				// Only when today is still unclaimed, the slot at index signInDays (the next day
				// to claim) gets the highlighted background; with signInDays = 2 that is item2,
				// day 3. Once claimed, every slot uses the default.
				if (!newSignInListResult._todayChecked && i == newSignInListResult.signInDays)
				{
					imgPath = "UI/Atlas/signInNew/forFresh/group2_2.png";
				}
				var bg = rewardGoList[i].transform.Find("bg").GetComponent<Image>();
				LoadLocalImage(imgPath, bg);
			}
		}

		private void SetDay()
		{
			var tipStr = "第{0}天";
			for (int i = 0; i < rewardGoList.Count; ++i)
			{
				var tip = rewardGoList[i].transform.Find("txt_day").GetComponent<Text>();
				// Slot 0 is labelled with day 1, slot 6 with day 7.
				tip.text = string.Format(tipStr, (i + 1));
			}
		}

		private void SetRewardMask()
		{
			for (int i = 0; i < rewardGoList.Count; ++i)
			{
				var maskGO = rewardGoList[i].transform.Find("img_mask").gameObject;
				// Slots below signInDays count as signed: signInDays = 3 shows the mask and got
				// marker on item0 to item2.
				maskGO.SetActive(i < newSignInListResult.signInDays);
				var gotGO = rewardGoList[i].transform.Find("img_got").gameObject;
				gotGO.SetActive(i < newSignInListResult.signInDays);
			}
		}

		private void SetRewardItem(int index, string picUrl, string desc, SignInForFreshReward2 itemData = null)
		{
			var rewardCountText = rewardGoList[index].transform.Find("txt_count").GetComponent<Text>();
			rewardCountText.text = desc;
			// The seventh-day slot, index 6, gets font size 20 while the others get 28.
			rewardCountText.fontSize = index == 6 ? 20 : 28;
			// itemData is passed only for item rewards, so avatar rewards always load from the web
			// picture.
			if (itemData != null)
			{
				LoadItemPicFromLocalOrWebForNewSignInForFresh(rewardGoList[index], itemData, index);
				return;
			}
			WebPicDownload(rewardGoList[index], picUrl, index);
		}

		private void LoadItemPicFromLocalOrWebForNewSignInForFresh(GameObject rewardGO, SignInForFreshReward2 itemData, int index)
		{
			//本地道具
			var path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.itemId, itemData.count);
			// An empty path means no local picture is mapped for this item and count, so the
			// reward's web pic is used instead.
			if (path != "")
			{
				MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (imgSp) =>
				{
					// The load finishes asynchronously, so the slot is checked again; a sprite
					// that fails to load also falls back to the web picture.
					if ((null != rewardGO))
					{
						if (null != imgSp)
						{
							var localPicImg = rewardGO.transform.Find("local_reward_pic").GetComponent<Image>();
							localPicImg.sprite = imgSp as Sprite;
							localPicImg.SetNativeSize();
						}
						else
						{
							Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + path);
							WebPicDownload(rewardGO, itemData.pic, index);
						}
					}
				});
			}
			else
			{
				Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + path);
				WebPicDownload(rewardGO, itemData.pic, index);
			}
		}
		
		private void WebPicDownload(GameObject rewardGO, string webPic, int index)
		{
			// Web pictures go to the "pic" RawImage, while local sprites go to the separate
			// "local_reward_pic" Image.
			var pic = rewardGO.transform.Find("pic").GetComponent<RawImage>();
			(pic).GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0f);
			(pic).GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 0f);
			(pic).GetComponent<URLRawImage>().ImgUrl = webPic;
			(pic).GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSizeScale;
		}

		private void SetRewardAni(int index)
		{
			var aniAnimator = rewardGoList[index].transform.Find("img_reward").GetComponent<Animator>();
			if (null != aniAnimator)
			{
				// The img_reward animator runs only for slots not yet signed: with signInDays = 3,
				// slots 3 to 6 animate.
				aniAnimator.enabled = index >= newSignInListResult.signInDays;
			}
		}
		
		private void SetSignButton()
		{
			var btn = GetButtonByName("btn_sign");
			// SetSignButton runs on every refresh, so old listeners are cleared first; otherwise
			// each refresh would stack another handler and one tap would send several claim
			// requests.
			btn.onClick.RemoveAllListeners();
			var strImgPath = "UI/Atlas/signInNew/forFresh/got.png";
			// Unclaimed today: the button gets the claim listener, the "get" label and no grey
			// material. Claimed: no listener, the "got" label and grey.
			if (!newSignInListResult._todayChecked)
			{
				btn.onClick.AddListener(() =>
				{
					SoundMgr.Instance.PlayVoice("btn_click_positive");
					UISignInForFreshMgr.Instance.SendMsgNewSignInRewards();
					Singleton<PushWindowMgr>.Instance.WindowInPushList("popwnd.newSignIn");
				});
				strImgPath = "UI/Atlas/signInNew/forFresh/get.png";
			}
			SetGreyMaterial(btn.GetComponent<Image>(), newSignInListResult._todayChecked);
			LoadLocalImage(strImgPath, btn.GetComponent<Transform>().Find("img_desc").GetComponent<Image>());
		}
		
		private void SetSignValidPeriod()
		{
			try
			{
				var time = new StringBuilder();
				time.Append("活动时间:");
				// A failed TryParse does not throw; sTime stays DateTime.MinValue. The end is
				// start plus 14 days in seconds (1,209,600).
				DateTime.TryParse(newSignInListResult.createTimeStr, out var sTime);
				var nowTimeStamp = UISignInForFreshMgr.Instance.GetTimeStamp(sTime);
				var eTimeStamp = nowTimeStamp + (14 * 24 * 60 * 60);
				var eTime = UISignInForFreshMgr.Instance.GetDateTime(eTimeStamp.ToString());
				// The year is written on both sides only when the 14-day span crosses into a new
				// year; otherwise only month and day are shown.
				if (sTime.Year != eTime.Year)
				{
					time.Append(sTime.Year);
					time.Append("年");
				}
				
				time.Append(sTime.Month);
				time.Append("月");
				time.Append(sTime.Day);
				time.Append("日");
				time.Append("~");
				if (sTime.Year != eTime.Year)
				{
					time.Append(eTime.Year);
					time.Append("年");
				}
				time.Append(eTime.Month);
				time.Append("月");
				time.Append(eTime.Day);
				time.Append("日");
				transform.Find("ContentRoot/Desc/txt_time").GetComponent<Text>().text = time.ToString();
			}
			catch (Exception e)
			{
				// Catches exceptions from the manager's time conversions or from a missing
				// txt_time text.
				QDebug.LogError("UISignInForFreshView.SetSignValidPeriod time format error, err=" + e.Message);
			}
		}
		
		private void LoadLocalImage(string imgPath, Image image)
		{
			// The callback assigns the result even when it is null, and when two loads target the
			// same Image, whichever finishes last decides the sprite.
			MonoSingleton<ResourceMgr>.Instance.LoadAsync(imgPath, typeof(Sprite), (imgSp) =>
			{
				image.sprite = imgSp as Sprite;
				image.SetNativeSize();
			});
		}
		
		private void SetGreyMaterial(Image image, bool grey)
		{
			if (grey)
			{
				// The grey path is asynchronous and builds a new Material on each call; the
				// non-grey path clears the material immediately.
				MonoSingleton<ResourceMgr>.Instance.LoadAsyncShader(PATH_AS_SHADER_GREY, "Sprites/Gray", typeof(Shader), (shad2) =>
				{
					if (null != shad2)
					{
						var mat = new Material(shad2 as Shader);
						mat.shader = shad2 as Shader;
						image.material = mat;
					}
				});
				return;
			}
			image.material = null;
		}

		private Button GetButtonByName(string btnName)
		{
			// Every button this view uses is looked up under ContentRoot/Buttons/.
			return transform.Find(PATH_GO_BUTTON + btnName).GetComponent<Button>();
		}
	}
		
	public class NewcomerGuideActSpecialTaskItem : DDZMonoBehaviour
	{
		private Text desc;
		private Text progressTxt;
		private Slider progress;
		private GameObject reward1;
		private Image icon1;
		private Text num1;
		private GameObject reward2;
		private Image icon2;
		private Text num2;
		private UISoundButton btnClaim;
		private UISoundButton btnGoto;
		private GameObject imgGot;
		private GameObject reward3;
		private Image icon3;
		private Text num3;

		/// <summary>
		/// Index into the manager's taskInfo.tasks, set by SetData. Each handler and click lambda
		/// reads the list entry at event time, not a copy taken at binding.
		/// </summary>
		private int taskIndex;

		void Awake()
		{
			// The CurrentObject calls must follow the same order as the objects listed on the
			// prefab's UIRuntimeComponents; a mismatch turns the as-casts into nulls.
			var uicomponents = this.gameObject.GetComponent<UIRuntimeComponents>();
			uicomponents.Reset();
			desc = uicomponents.CurrentObject() as Text;
			progressTxt = uicomponents.CurrentObject() as Text;
			progress = uicomponents.CurrentObject() as Slider;
			reward1 = uicomponents.CurrentObject() as GameObject;
			icon1 = uicomponents.CurrentObject() as Image;
			num1 = uicomponents.CurrentObject() as Text;
			reward2 = uicomponents.CurrentObject() as GameObject;
			icon2 = uicomponents.CurrentObject() as Image;
			num2 = uicomponents.CurrentObject() as Text;
			btnClaim = uicomponents.CurrentObject() as UISoundButton;
			btnClaim.AddListener(OnbtnClaimClicked, true, true);
			btnGoto = uicomponents.CurrentObject() as UISoundButton;
			btnGoto.AddListener(OnbtnGotoClicked, true, true);
			imgGot = uicomponents.CurrentObject() as GameObject;
			reward3 = uicomponents.CurrentObject() as GameObject;
			icon3 = uicomponents.CurrentObject() as Image;
			num3 = uicomponents.CurrentObject() as Text;
			// Each click resolves the reward by fixed position, so reward3 maps to rewards[2],
			// which is visible only when there are more than two rewards.
			EventTriggerListener.GetListener(reward1).onPointerClick += (go, e) => { OnRewardClicked(Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[0].itemId, go.transform.position); };
			EventTriggerListener.GetListener(reward2).onPointerClick += (go, e) => { OnRewardClicked(Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[1].itemId, go.transform.position); };
			EventTriggerListener.GetListener(reward3).onPointerClick += (go, e) => { OnRewardClicked(Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex].rewards[2].itemId, go.transform.position); };
		}

		private void OnEnable()
		{
			// Registered only while enabled, so a hidden row ignores single-reward results.
			EventCenter.Instance.Register(EventEnum.NEWCOMER_GUIDE_ACT_TASK_SINGLEREWARD, OnTaskReward);
		}
		
		private void OnDisable()
		{
			EventCenter.Instance.Unregister(EventEnum.NEWCOMER_GUIDE_ACT_TASK_SINGLEREWARD, OnTaskReward);
		} 
		
		void OnDestroy()
		{
		}

		public void SetData(int index)
		{
			this.taskIndex = index;
			SetView();
		}

		private void SetView()
		{
			NewcomerGuideActTask data = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
			desc.text = data.desc;
			progressTxt.text = "(" + GameCommon.ConvertLongNum2DisplayStrStore(data.progress) + "/" + GameCommon.ConvertLongNum2DisplayStrStore(data.totalProgress) + ")";
			// With progress 3 of 10 the text reads "(3/10)" and the slider 0.3. The float cast
			// keeps integer division from giving 0, and a totalProgress of 0 yields Infinity or
			// NaN.
			progress.value = data.progress / (float)data.totalProgress;
			// With null rewards the three reward objects keep their previous visibility and
			// content.
			if (data.rewards != null)
			{
				reward1.SetActiveEx(data.rewards.Count > 0);
				reward2.SetActiveEx(data.rewards.Count > 1);
				reward3.SetActiveEx(data.rewards.Count > 2);
				if (data.rewards.Count > 0)
				{
					GameCommon.LoadImageByItemId(icon1, "item", data.rewards[0].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
					num1.text = GameCommon.ConvertLongNum2DisplayStrStore(data.rewards[0].count);
				}
				if (data.rewards.Count > 1)
				{
					GameCommon.LoadImageByItemId(icon2, "item", data.rewards[1].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
					num2.text = GameCommon.ConvertLongNum2DisplayStrStore(data.rewards[1].count);
				}
				if (data.rewards.Count > 2)
				{
					GameCommon.LoadImageByItemId(icon3, "item", data.rewards[2].itemId, "imagePath", null, ImageSizeType.NativeSizeScale);
					num3.text = GameCommon.ConvertLongNum2DisplayStrStore(data.rewards[2].count);
				}
			}
			//1:领取
			btnGoto.gameObject.SetActiveEx(data.state == 0);
			// State 0 shows goto, 1 shows claim, 2 shows the got mark; any other value hides all
			// three.
			btnClaim.gameObject.SetActiveEx(data.state == 1);
			imgGot.SetActiveEx(data.state == 2);
		}

		private void OnTaskReward(object obj)
		{
			NewcomerGuideActTaskSingleReward data = obj as NewcomerGuideActTaskSingleReward;
			NewcomerGuideActTask taskData = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
			// Every enabled row receives this event; only the row whose taskId and subTaskId both
			// match reacts. A payload of another type makes data null and throws here.
			if (data.taskId == taskData.taskId && data.subTaskId == taskData.subTaskId)
			{
				ShowReward();
				// The row switches to claimed locally, without waiting for the task's state to be
				// refreshed.
				btnClaim.gameObject.SetActiveEx(false);
				imgGot.SetActiveEx(true);
			}
		}


		private void ShowReward()
		{
			NewcomerGuideActTask taskData = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
			UIRewardPopupsMgr.Instance.OpenWindowNormal(taskData.rewards,
				() =>
				{
					UIRewardPopupsMgr.Instance.CloseWindowNormal();
				});
			// The refresh event is sent as soon as the popup opens, not when it is closed.
			EventCenter.Instance.SendEvent(EventEnum.NEWCOMER_GUIDE_REFRESH_TASK_PROGRESS);
		}

		private void OnbtnClaimClicked()
		{
			NewcomerGuideActTask taskData = Singleton<NewcomerGuideActMgr>.Instance.taskInfo.tasks[taskIndex];
			// This only sends the request; the row changes when
			// NEWCOMER_GUIDE_ACT_TASK_SINGLEREWARD comes back to OnTaskReward.
			Singleton<NewcomerGuideActMgr>.Instance.ReqNewcomerGuideActTaskSingleReward(taskData.taskId, taskData.subTaskId);
		}

		private void OnRewardClicked(string itemId, Vector3 pos)
		{
			// The payload carries the reward's itemId and the clicked object's world position for
			// whoever handles NEWCOMER_GUIDE_TASK_REWARD_CLICKED.
			NewcomerGuideActTaskItem.EventData data = new NewcomerGuideActTaskItem.EventData();
			data.itemId = itemId;
			data.pos = pos;
			EventCenter.Instance.SendEvent(EventEnum.NEWCOMER_GUIDE_TASK_REWARD_CLICKED, data);
		}

		private void OnbtnGotoClicked()
		{
		}
	}
}
