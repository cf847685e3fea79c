/*
 * Animates a player's title and medal display, plus a protect panel, inside the object this
 * component sits on. Init must run first: it resolves every child by path into fields and wires
 * two buttons. Medals show in one of two modes: at most seven in total as separate slot objects
 * under "number", or more as a count text under "number2". HuiZhangShowType picks the mode and
 * HuizhangShowBase fills slots. ChangeTitleAddWin and ChangeTitleReduceLose choose a sequence from
 * the last and current title numbers and medal counts, step through slots on one shared timer
 * event, then hand over to coroutines that rebuild the display for the new title. Effects load
 * asynchronously and are parented under fixed names so HuiZhangClear and TitleStatusClear can find
 * and destroy them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace DDZ.UI
{
	public class XLJiesuanUserTitle : MonoBehaviour
	{
		/// <summary>
		/// Every lookup is a fixed path, so a renamed child makes Find return null and the
		/// GetComponent or gameObject access after it throws. The title, name text, effects,
		/// protect marker and both medal parents sit under "combineShow/User", while the streak
		/// object and protect group sit directly under this transform. No other method re-resolves
		/// these fields, so this must run before any of them.
		/// </summary>
		public void Init()
		{
			this.contentRoot = base.transform;
			Transform transform = base.transform.Find("combineShow/User");
			this.userTitleBg = transform.transform.Find("title").GetComponent<Image>();
			this.userTitleName = transform.transform.Find("title/name").GetComponent<Image>();
			this.userNameText = transform.transform.Find("txt_name").GetComponent<Text>();
			this.userTitleUpVfx = transform.transform.Find("titleUpVfx").gameObject;
			this.userTitleUpBg = this.userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01").GetComponent<Image>();
			this.userTitleUpName = this.userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
			this.newUserTitleUpBg = this.userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02").GetComponent<Image>();
			this.newUserTitleUpName = this.userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();
			this.newUserTitleMask = this.userTitleUpVfx.transform.Find("TouXianUp/UI_TouXian_02/UI_TouXianMing_Mask").GetComponent<Image>();
			this.userTitleDownVfx = transform.transform.Find("titleDownVfx").gameObject;
			this.userTitleDownBg = this.userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01").GetComponent<Image>();
			this.userTitleDownName = this.userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_01/UI_TouXianMing_01").GetComponent<Image>();
			this.newUserTitleDownBg = this.userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02").GetComponent<Image>();
			this.newUserTitleDownName = this.userTitleDownVfx.transform.Find("TouXianDown/UI_TouXian_02/UI_TouXianMing_02").GetComponent<Image>();
			this.userTitleBaohu = transform.transform.Find("title_baohu").gameObject;
			this.userTitleLiansheng = base.transform.Find("titleLianMelverix").gameObject;
			this.userTitleLianshengNum = this.userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/lianshengNum").GetComponent<Text>();
			this.userTitleProtectTrans = base.transform.Find("baoLianMelverix");
			this.userTitleProtectTip = this.userTitleProtectTrans.Find("protect_bg").gameObject;
			this.userTitleProtectTipTitle = this.userTitleProtectTip.transform.Find("title").GetComponent<Text>();
			this.userTitleProtectTipBtn = this.userTitleProtectTip.transform.Find("protect_btn").GetComponent<Button>();
			this.userTitleProtectTipBtnTitle = this.userTitleProtectTip.transform.Find("protect_btn/Text").GetComponent<Text>();
			this.userTitleProtectDes = this.userTitleProtectTrans.Find("protect_success").gameObject;
			this.userTitleProtectDesInfo = this.userTitleProtectDes.transform.Find("des").gameObject;
			this.userTitleProtectTimes = this.userTitleProtectDes.transform.Find("times").GetComponent<Text>();
			this.userTitleProtectCost = this.userTitleProtectTip.transform.Find("diamond/cost").GetComponent<Text>();
			this.userTitleProtectDesBtn = this.userTitleProtectDes.transform.Find("des_btn").GetComponent<Button>();
			this.huizhangParent = transform.transform.Find("number");
			this.huizhangParent2 = transform.transform.Find("number2");
			this.huizhang2Num = this.huizhangParent2.Find("huizhangnum").GetComponent<Text>();
			this.icon_up = this.huizhangParent2.Find("icon/up").gameObject;
			this.icon_down = this.huizhangParent2.Find("icon/down").gameObject;
			// Slots are taken in child order, so a slot's list index is the medal position that
			// the fill and effect methods address.
			this.huizhang = new List<GameObject>();
			for (int i = 0; i < this.huizhangParent.childCount; i++)
			{
				this.huizhang.Add(this.huizhangParent.GetChild(i).gameObject);
			}
			// Toggles the detail object under the protect-success panel.
			GameCommon.RegisterButtonClickEvent(this.userTitleProtectDesBtn, new UnityEngine.Events.UnityAction<Button>(this.OnClickBtnDesInfo), true, true);
			GameCommon.RegisterButtonClickEvent(this.userTitleProtectTipBtn, new UnityEngine.Events.UnityAction<Button>(this.OnClickBtnProtect), true, true);
		}

		/// <summary>
		/// Flips the detail object on each click, so a second click hides what the first showed.
		/// </summary>
		private void OnClickBtnDesInfo(Button btn)
		{
			this.userTitleProtectDesInfo.gameObject.SetActive(!this.userTitleProtectDesInfo.gameObject.activeSelf);
		}

		/// <summary>
		/// Reads leftTimes from UserTitleMgr's keep-win-streak result, so that info must be set
		/// before the call. It then swaps the two protect panels the opposite way to
		/// ProtectLianShengOptionJudgeShow.
		/// </summary>
		public void KeepWinStreakShow()
		{
			this.userTitleProtectTimes.text = string.Format("还可保连胜{0}次", Singleton<UserTitleMgr>.Instance.userTitleKeepWinStreakInfo.keepResult.leftTimes);
			this.userTitleProtectTip.SetActive(false);
			this.userTitleProtectDes.SetActive(true);
		}

		private void OnClickBtnProtect(Button btn)
		{
		}

		private void LianShengBannerJudgeShow()
		{
		}

		private void AutoProtectBannerJudgeShow()
		{
		}

		private void ProtectLianShengOptionJudgeShow()
		{
			this.userTitleProtectTip.SetActive(true);
			this.userTitleProtectDes.SetActive(false);
		}

		public void BeforeXunZhangShow()
		{
			this.LianShengBannerJudgeShow();
		}

		/// <summary>
		/// A coroutine, so callers must start it with StartCoroutine. It waits 0.2 seconds before
		/// the medal sound, the medal animation and the button timing in AfterXunZhangShow begin.
		/// </summary>
		public IEnumerator XunZhangeChange()
		{
			yield return new WaitForSeconds(0.2f);
			this.XunZhangShow();
			yield break;
		}

		private void XunZhangShow()
		{
			this.XunZhangChangeShow();
			base.StartCoroutine(this.AfterXunZhangShow(false));
		}

		/// <summary>
		/// Sets the wait before the buttons event. flag is always true, so the wait is 3.5 seconds
		/// when toEnd is false (as XunZhangShow passes) and 0.5 seconds when it is true.
		/// </summary>
		private IEnumerator AfterXunZhangShow(bool toEnd = false)
		{
			bool flag = true;
			float num = 0.5f;
			if (!toEnd)
			{
				num = (flag ? 3.5f : 1.5f);
			}
			// With no first-reach reward info, the event is sent only when protectLevelVideoShow
			// is false; otherwise this coroutine sends nothing. With reward info it always sends,
			// after an extra 0.1 seconds, for example 3.5 + 0.1 = 3.6 seconds.
			if (Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo == null)
			{
				if (!Singleton<UserTitleMgr>.Instance.protectLevelVideoShow)
				{
					yield return WaitForTimeMgr.Instance.GetWaitForSeconds(num);
					EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_SHOW_BTNS);
				}
			}
			else
			{
				yield return WaitForTimeMgr.Instance.GetWaitForSeconds(num);
				yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
				EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_SHOW_BTNS);
			}
			yield break;
		}

		private void XunZhangChangeShow()
		{
			SoundMgr.Instance.PlayVoice("effect_medal_upgrade", null);
			// Fixed arguments trace as follows: title 5 < 6, last total 6 ≤ 7, and 4 of 6 filled.
			// Two timer steps fill slots 4 and 5, and then AddLess7 rebuilds for 5 slots with 2
			// medals.
			this.ChangeTitleAddWin(5, 6, 4, 6, 5, 2);
		}

		/// <summary>
		/// Only totalMedals picks the mode. In slot mode, isResult picks nowTotalMedals or
		/// lastTotalMedals as the number of visible slots, and lastMedals slots are filled. For
		/// example, 5, 5, 6, 3 with isResult true shows slots 0 to 4 with 0 to 2 filled. In count
		/// mode the text comes from UserData, not from these arguments.
		/// </summary>
		public void HuiZhangShowType(int totalMedals, int nowTotalMedals, int lastTotalMedals, int lastMedals, bool isResult, bool isTitleChange = false)
		{
			// Guards against a call before Init, which leaves these fields null; the call then
			// does nothing.
			if (this.huizhangParent == null || this.huizhangParent2 == null || this.huizhang2Num == null)
			{
				return;
			}
			if (totalMedals <= 7)
			{
				this.huizhangParent2.gameObject.SetActive(false);
				this.huizhangParent.gameObject.SetActive(true);
				if (isResult)
				{
					this.HuizhangShowBase(nowTotalMedals, lastMedals, isTitleChange);
				}
				else
				{
					// When isResult is false, isTitleChange is ignored and the previous title's
					// slot count is drawn.
					this.HuizhangShowBase(lastTotalMedals, lastMedals, false);
				}
			}
			else
			{
				this.huizhangParent.gameObject.SetActive(false);
				this.huizhangParent2.gameObject.SetActive(true);
				this.huizhang2Num.text = string.Format("{0}/{1}", UserData.Instance.userTitleInfo.medals, UserData.Instance.userTitleInfo.totalMedals);
				this.icon_up.SetActive(false);
				this.icon_down.SetActive(false);
			}
		}

		/// <summary>
		/// Slots from index totalMedals up are hidden, and a count above the list length just shows
		/// every slot. On a title change, every visible slot is emptied and its "huizhangvfx" child
		/// is destroyed, so new-title fills start clean. Otherwise the first lastMedals slots are
		/// filled; for example 6 and 4 shows six slots with four filled.
		/// </summary>
		private void HuizhangShowBase(int totalMedals, int lastMedals, bool isTitleChange = false)
		{
			for (int i = 0; i < this.huizhang.Count; i++)
			{
				if (i < totalMedals)
				{
					if (isTitleChange)
					{
						this.huizhang[i].gameObject.SetActive(true);
						this.huizhang[i].transform.Find("huizhang").gameObject.SetActive(false);
						// Find returns only the first child of that name, so one pass removes one
						// effect per slot.
						if (this.huizhang[i].transform.Find("huizhangvfx") != null)
						{
							UnityEngine.Object.Destroy(this.huizhang[i].transform.Find("huizhangvfx").gameObject);
						}
					}
					else
					{
						this.huizhang[i].gameObject.SetActive(true);
						if (i < lastMedals)
						{
							this.huizhang[i].transform.Find("huizhang").gameObject.SetActive(true);
						}
						else
						{
							this.huizhang[i].transform.Find("huizhang").gameObject.SetActive(false);
						}
					}
				}
				else
				{
					this.huizhang[i].gameObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// The sound plays before the null check, so it plays even when the load fails. The
		/// instance is named "huizhangvfx" so HuizhangShowBase and HuiZhangClear can find it. An
		/// addPosIndex outside huizhang throws inside the callback.
		/// </summary>
		private void HuiZhangAddAni(int addPosIndex)
		{
			MonoSingleton<ResourceMgr>.Instance.LoadAsync(this.LOAD_ADD_HUIZHANG_VFX, typeof(GameObject), delegate(UnityEngine.Object loadPrefab)
			{
				SoundMgr.Instance.PlayVoice("medal_win", null);
				if (loadPrefab == null)
				{
					return;
				}
				GameObject gameObject = loadPrefab as GameObject;
				if (gameObject != null && this.huizhang[addPosIndex] != null)
				{
					GameObject gameObject2 = UnityEngine.Object.Instantiate<GameObject>(gameObject, this.huizhang[addPosIndex].transform).gameObject;
					gameObject2.name = "huizhangvfx";
				}
			}, false, false);
		}

		/// <summary>
		/// Count-mode counterpart: the effect goes under "number2/huizhang". Here the sound plays
		/// only after every check passes, unlike HuiZhangAddAni.
		/// </summary>
		private void HuiZhangAddAniOnce()
		{
			MonoSingleton<ResourceMgr>.Instance.LoadAsync(this.LOAD_ADD_HUIZHANG_VFX, typeof(GameObject), delegate(UnityEngine.Object loadPrefab)
			{
				if (loadPrefab == null || this.huizhangParent2 == null || this.huizhangParent2.Find("huizhang") == null)
				{
					return;
				}
				SoundMgr.Instance.PlayVoice("medal_win", null);
				GameObject gameObject = loadPrefab as GameObject;
				if (gameObject != null)
				{
					UnityEngine.Object.Instantiate<GameObject>(gameObject, this.huizhangParent2.Find("huizhang")).name = "huizhangvfx";
				}
			}, false, false);
		}

		/// <summary>
		/// Places the down effect, named "huizhangvfxDown", on the slot and hides that slot's fill,
		/// so each step empties one medal.
		/// </summary>
		private void HuiZhangReduceAni(int addPosIndex)
		{
			MonoSingleton<ResourceMgr>.Instance.LoadAsync(this.LOAD_REDUCE_HUIZHANG_VFX, typeof(GameObject), delegate(UnityEngine.Object loadPrefab)
			{
				SoundMgr.Instance.PlayVoice("medal_lose", null);
				if (loadPrefab == null || this.huizhang[addPosIndex].transform == null)
				{
					return;
				}
				UnityEngine.Object.Instantiate<GameObject>(loadPrefab as GameObject, this.huizhang[addPosIndex].transform).name = "huizhangvfxDown";
				if (this.huizhang[addPosIndex].transform.Find("huizhang") != null)
				{
					this.huizhang[addPosIndex].transform.Find("huizhang").gameObject.SetActive(false);
				}
			}, false, false);
		}

		/// <summary>
		/// Count-mode counterpart of HuiZhangReduceAni. It only adds the effect and hides nothing,
		/// since count mode has no per-slot fill.
		/// </summary>
		private void HuiZhangReduceAniOnce()
		{
			MonoSingleton<ResourceMgr>.Instance.LoadAsync(this.LOAD_REDUCE_HUIZHANG_VFX, typeof(GameObject), delegate(UnityEngine.Object loadPrefab)
			{
				if (loadPrefab == null || this.huizhangParent2 == null || this.huizhangParent2.Find("huizhang") == null)
				{
					return;
				}
				SoundMgr.Instance.PlayVoice("medal_lose", null);
				UnityEngine.Object.Instantiate<GameObject>(loadPrefab as GameObject, this.huizhangParent2.Find("huizhang")).name = "huizhangvfxDown";
			}, false, false);
		}

		/// <summary>
		/// Removes effects left by earlier add or remove sequences in both modes. Unity's Destroy
		/// takes effect at the end of the frame, so Find can still return these children later in
		/// the same frame.
		/// </summary>
		private void HuiZhangClear()
		{
			for (int i = 0; i < this.huizhang.Count; i++)
			{
				if (this.huizhang[i].transform.Find("huizhangvfx") != null)
				{
					UnityEngine.Object.Destroy(this.huizhang[i].transform.Find("huizhangvfx").gameObject);
				}
				if (this.huizhang[i].transform.Find("huizhangvfxDown") != null)
				{
					UnityEngine.Object.Destroy(this.huizhang[i].transform.Find("huizhangvfxDown").gameObject);
				}
			}
			if (this.huizhangParent2.Find("huizhang/huizhangvfxDown") != null)
			{
				UnityEngine.Object.Destroy(this.huizhangParent2.Find("huizhang/huizhangvfxDown").gameObject);
			}
			if (this.huizhangParent2.Find("huizhang/huizhangvfx") != null)
			{
				UnityEngine.Object.Destroy(this.huizhangParent2.Find("huizhang/huizhangvfx").gameObject);
			}
		}

		/// <summary>
		/// The callback casts with as, so a loaded object that is not a Sprite clears the image
		/// before SetNativeSize resizes it.
		/// </summary>
		private void SetTitleImageLoad(string path, Image image)
		{
			MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), delegate(UnityEngine.Object obj)
			{
				image.sprite = (obj as Sprite);
				image.SetNativeSize();
			}, true, false);
		}

		/// <summary>
		/// Puts the panel back to its idle state before another result is shown. It needs an
		/// Animator on contentRoot, because GetComponent returning null would throw on SetBool.
		/// </summary>
		public void TitleStatusClear()
		{
			this.contentRoot.GetComponent<Animator>().SetBool("win", false);
			this.userTitleBaohu.gameObject.SetActive(false);
			this.userTitleLiansheng.gameObject.SetActive(false);
			this.HuiZhangClear();
			this.userTitleUpVfx.gameObject.SetActive(false);
			this.userTitleDownVfx.gameObject.SetActive(false);
			this.userTitleBg.color = Color.white;
			this.userTitleName.color = Color.white;
			this.userTitleBg.gameObject.SetActive(false);
			this.userTitleProtectTrans.gameObject.SetActive(false);
			this.userTitleProtectDes.SetActive(false);
			this.userTitleProtectTip.SetActive(false);
		}

		public void TestHide()
		{
			// Sets the name text from UserData.userName, passed through ConvertLongStr2Short with
			// 4.
			this.userNameText.text = GameCommon.ConvertLongStr2Short(UserData.Instance.userName, 4);
		}

		/// <summary>
		/// Same event as AfterXunZhangShow, sent after a fixed 0.1 second wait.
		/// </summary>
		private IEnumerator WaitForShowJiesuanBtn()
		{
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.1f);
			EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_JD_JIESUAN_SHOW_BTNS);
			yield break;
		}

		/// <summary>
		/// Title rise with last slots not all full: fills the remaining last-title slots first,
		/// then rebuilds. Last slots already full: rebuilds at once, in slot or count mode
		/// depending on nowTotalMedals. Same or lower title: animates only the gain. Above seven
		/// last medals, count mode shows the change through its text.
		/// </summary>
		private void ChangeTitleAddWin(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals)
		{
			if (lastNameNum < nowNameNum)
			{
				if (lastTotalMedals <= 7)
				{
					if (lastMedals != lastTotalMedals)
					{
						// Example: 6 slots with 4 filled gives addNum 2 and baseNum 4, so the
						// steps fill slots 4 and 5.
						int addNum = lastTotalMedals - lastMedals;
						int baseNum = lastMedals;
						// Every medal sequence in this class uses this one event type, and each
						// calls RemoveTimerEvent on it before SendTimerHandlerEvent.
						EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
						EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate()
						{
							this.HuiZhangAddAni(baseNum);
							baseNum++;
							addNum--;
							// baseNum reaches lastTotalMedals only after addNum steps have run, so
							// the rebuild starts once, after the last fill.
							if (baseNum == lastTotalMedals)
							{
								base.StartCoroutine(this.AddLess7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
							}
						}, 0.2f, addNum);
						return;
					}
					if (nowTotalMedals <= 7)
					{
						base.StartCoroutine(this.AddLess7Up(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
						return;
					}
					// Switches to count mode, since nowTotalMedals is above seven, and passes
					// isTitleChange true before the count animation starts.
					this.HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
					base.StartCoroutine(this.AddLess7UpChangeLevel(lastMedals, nowTotalMedals, nowMedals));
					return;
				}
				else
				{
					this.HuiZhangAddAniOnce();
					base.StartCoroutine(this.AddMore7(nowTotalMedals, nowMedals));
				}
			}
			else if (lastTotalMedals <= 7)
			{
				// Shows the current slot count with the previous lastMedals filled, so the steps
				// below add only the gain. For example, 2 to 4 medals animates slots 2 and 3.
				this.HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, false);
				if (lastMedals < nowMedals)
				{
					int addNum = nowMedals - lastMedals;
					int baseNum = lastMedals;
					EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
					EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate()
					{
						this.HuiZhangAddAni(baseNum);
						baseNum++;
						addNum--;
					}, 0.2f, addNum);
				}
			}
			else
			{
				this.HuiZhangAddAniOnce();
				base.StartCoroutine(this.AddMore7ChangeLevel(nowTotalMedals, nowMedals));
			}
		}

		/// <summary>
		/// After the last old slot fills, it waits 0.5 seconds, hides the title background, and
		/// waits 1.5 more. It then empties the new title's slots and fills nowMedals of them from
		/// slot 0. Above seven it shows the count text at 0 and then at nowMedals after 0.5
		/// seconds.
		/// </summary>
		private IEnumerator AddLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
		{
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
			this.userTitleBg.gameObject.SetActive(false);
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
			this.HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
			// Run after HuiZhangShowType so every new slot shows empty, including those past
			// lastMedals that HuiZhangShowType alone would leave as they were.
			this.HuizhangShowBase(nowTotalMedals, 0, false);
			if (nowTotalMedals <= 7)
			{
				int addNewNum = nowMedals;
				int baseNewNum = 0;
				// Equivalent to nowMedals != 0, so a new title with no medals gets no timer.
				if (addNewNum - baseNewNum != 0)
				{
					EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
					EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate()
					{
						this.HuiZhangAddAni(baseNewNum);
						baseNewNum++;
						addNewNum--;
					}, 0.2f, addNewNum);
				}
			}
			else
			{
				if (nowMedals > 0)
				{
					this.HuiZhangAddAniOnce();
				}
				// The same Text Init stores in huizhang2Num. Unity rich text colours only the
				// current count.
				this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", 0, nowTotalMedals);
				yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
				this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
			}
			yield break;
		}

		/// <summary>
		/// Used when the last title's slots were already full. It rebuilds at once and waits 1.5
		/// seconds only when there are medals to add.
		/// </summary>
		private IEnumerator AddLess7Up(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
		{
			this.HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
			int addNewNum = nowMedals;
			int baseNewNum = 0;
			if (addNewNum - baseNewNum != 0)
			{
				yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1.5f);
				EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
				EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate()
				{
					this.HuiZhangAddAni(baseNewNum);
					baseNewNum++;
					addNewNum--;
				}, 0.2f, addNewNum);
			}
			yield break;
		}

		/// <summary>
		/// Count-mode entry after a title rise: the text shows 0 of the new total, then nowMedals
		/// after 0.5 seconds.
		/// </summary>
		private IEnumerator AddLess7UpChangeLevel(int lastMedals, int nowTotalMedals, int nowMedals)
		{
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
			this.HuiZhangAddAniOnce();
			this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", 0, nowTotalMedals);
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
			this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
			yield break;
		}

		/// <summary>
		/// Used when the last title was already in count mode. It hides the title background at the
		/// same moment the text jumps to the new count.
		/// </summary>
		private IEnumerator AddMore7(int nowTotalMedals, int nowMedals)
		{
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
			this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", 0, nowTotalMedals);
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
			this.userTitleBg.gameObject.SetActive(false);
			this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
			yield break;
		}

		/// <summary>
		/// Same-title gain in count mode. It only updates the text after 0.3 seconds, while
		/// HuiZhangAddAniOnce plays the effect.
		/// </summary>
		private IEnumerator AddMore7ChangeLevel(int nowTotalMedals, int nowMedals)
		{
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
			this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
			yield break;
		}

		/// <summary>
		/// Mirror of ChangeTitleAddWin for a drop. On a title fall, old slots empty from the top
		/// down, and then the new title's slots are drawn and emptied from the top down to
		/// nowMedals.
		/// </summary>
		private void ChangeTitleReduceLose(int lastNameNum, int lastTotalMedals, int lastMedals, int nowNameNum, int nowTotalMedals, int nowMedals)
		{
			if (lastNameNum > nowNameNum)
			{
				if (lastTotalMedals <= 7)
				{
					if (lastMedals != 0)
					{
						// Example: lastMedals 3 gives steps on slots 2, 1 and 0. After the third
						// step baseNum is -1, which starts ReduceLess7 once.
						int reduceNum = lastMedals;
						int baseNum = lastMedals - 1;
						EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
						EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate()
						{
							this.HuiZhangReduceAni(baseNum);
							baseNum--;
							reduceNum--;
							if (baseNum < 0)
							{
								base.StartCoroutine(this.ReduceLess7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
							}
						}, 0.2f, reduceNum);
						return;
					}
					// With no old medals to remove, it goes straight to the new title's layout.
					this.userTitleBg.gameObject.SetActive(false);
					this.HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
					// Example: new total 5 with 3 medals gives reduceNewNum 2, with steps on slots
					// 4 and 3.
					int reduceNewNum = nowTotalMedals - nowMedals;
					int baseNewNum = nowTotalMedals - 1;
					EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
					EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate()
					{
						this.HuiZhangReduceAni(baseNewNum);
						baseNewNum--;
						reduceNewNum--;
					}, 0.2f, reduceNewNum);
					return;
				}
				else
				{
					this.userTitleBg.gameObject.SetActive(false);
					base.StartCoroutine(this.ReduceMore7(lastTotalMedals, lastMedals, nowTotalMedals, nowMedals));
				}
			}
			else
			{
				this.HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, false);
				// Same title: remove from slot lastMedals - 1 downward, until nowMedals slots are
				// left. Above seven medals the count mode shows the drop instead.
				if (nowTotalMedals > 7)
				{
					if (lastMedals > nowMedals)
					{
						this.HuiZhangReduceAniOnce();
					}
					base.StartCoroutine(this.ReduceChangeLevelMore7(nowTotalMedals, nowMedals));
				}
				else if (lastMedals > nowMedals)
				{
					// Example: 5 down to 3 gives reduceNum 2 and baseNum 4, with steps on slots 4
					// and 3.
					int reduceNum = lastMedals - nowMedals;
					int baseNum = lastMedals - 1;
					EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
					EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate()
					{
						this.HuiZhangReduceAni(baseNum);
						baseNum--;
						reduceNum--;
					}, 0.2f, reduceNum);
				}
			}
		}

		/// <summary>
		/// Waits 1 second after the old slots empty, then draws the new title and runs the same
		/// top-down removal as the lastMedals 0 branch.
		/// </summary>
		private IEnumerator ReduceLess7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
		{
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
			this.userTitleBg.gameObject.SetActive(false);
			this.HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
			int reduceNewNum = nowTotalMedals - nowMedals;
			int baseNewNum = nowTotalMedals - 1;
			EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
			EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate()
			{
				this.HuiZhangReduceAni(baseNewNum);
				baseNewNum--;
				reduceNewNum--;
			}, 0.2f, reduceNewNum);
			yield break;
		}

		/// <summary>
		/// After 1 second, it either runs the slot removal for a new total of seven or less, or
		/// shows the count text full and then at nowMedals 0.3 seconds later.
		/// </summary>
		private IEnumerator ReduceMore7(int lastTotalMedals, int lastMedals, int nowTotalMedals, int nowMedals)
		{
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(1f);
			if (nowTotalMedals <= 7)
			{
				this.HuiZhangShowType(nowTotalMedals, nowTotalMedals, lastTotalMedals, lastMedals, true, true);
				int reduceNewNum = nowTotalMedals - nowMedals;
				int baseNewNum = nowTotalMedals - 1;
				EventCenter.Instance.RemoveTimerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG);
				EventCenter.Instance.SendTimerHandlerEvent(UIEventType.UI_TABLE_JIESUAN_WINFOW_SHOW_RESULT_HUIZHANG, delegate()
				{
					this.HuiZhangReduceAni(baseNewNum);
					baseNewNum--;
					reduceNewNum--;
				}, 0.2f, reduceNewNum);
			}
			else
			{
				this.HuiZhangReduceAniOnce();
				this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowTotalMedals, nowTotalMedals);
				yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.3f);
				this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
			}
			yield break;
		}

		/// <summary>
		/// Same-title loss in count mode: only the text changes, after 0.5 seconds.
		/// </summary>
		private IEnumerator ReduceChangeLevelMore7(int nowTotalMedals, int nowMedals)
		{
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(0.5f);
			this.huizhangParent2.Find("huizhangnum").GetComponent<Text>().text = string.Format("<color=#D34007>{0}</color>/{1}", nowMedals, nowTotalMedals);
			yield break;
		}

		/// <summary>
		/// Opens the offer panel and fills its title, button caption and cost text from fixed
		/// numbers, for example "x5" as the cost.
		/// </summary>
		public void SetProtectLianSheng()
		{
			this.userTitleProtectTip.SetActive(true);
			this.userTitleProtectDes.SetActive(false);
			this.userTitleProtectTipTitle.text = string.Format("{0}连胜以上可得额外勋章", 3);
			this.userTitleProtectTipBtnTitle.text = string.Format("保持{0}连胜", 1);
			this.userTitleProtectCost.text = string.Format("x{0}", 5);
		}

		public void JiesuanInitTitle()
		{
			// Hides the same object Init stores in userTitleLianshengNum.
			this.userTitleLiansheng.transform.Find("UI_LianMelverix_01/des/lianshengNum").gameObject.SetActive(false);
		}

		/// <summary>
		/// Clearing the reward info makes the next AfterXunZhangShow take the branch without the
		/// reward, where protectLevelVideoShow decides whether buttons are shown.
		/// </summary>
		protected void CloseRewardWindow()
		{
			Singleton<UserTitleMgr>.Instance.userTitleFirstReachRewardInfo = null;
			UIRewardPopupsMgr.Instance.CloseWindow2();
		}

		/// <summary>
		/// Shared by HuiZhangAddAni and HuiZhangAddAniOnce.
		/// </summary>
		private readonly string LOAD_ADD_HUIZHANG_VFX = "EffPref/jiesuanEff/J_Xunzhang_Up.prefab";

		/// <summary>
		/// Shared by both remove-effect methods.
		/// </summary>
		private readonly string LOAD_REDUCE_HUIZHANG_VFX = "EffPref/jiesuanEff/J_XunZhang_Down.prefab";

		private const int testUser_titleNameNum = 5;

		private const int testWinDataTitle = 6;

		private const bool testIsWin = true;

		private const bool testWinDataWinStreakExtraMedals = false;

		private const int testWinDataChuntianNum = 1;

		private const int testUser_totalMedals = 6;

		private const int testUser_medals = 4;

		private const int testWinDataTotalMedals = 5;

		private const int testUser_titleBgNum = 3;

		private const bool testKeepWin = false;

		private const bool testWinDataProtected = true;

		private const int testWinData_medals = 2;

		private const int test_winStreakBeforeLose = 1;

		private const int testKeeyCostCount = 5;

		private const int test_winStreakForMoreReward = 3;

		private const int testWindata_winStreak = 2;

		private Image userTitleBg;

		private Image userTitleName;

		private Text userNameText;

		private GameObject userTitleUpVfx;

		private Image userTitleUpBg;

		private Image userTitleUpName;

		private Image newUserTitleUpBg;

		private Image newUserTitleUpName;

		private Image newUserTitleMask;

		private GameObject userTitleDownVfx;

		private Image userTitleDownBg;

		private Image userTitleDownName;

		private Image newUserTitleDownBg;

		private Image newUserTitleDownName;

		private GameObject userTitleBaohu;

		private GameObject userTitleLiansheng;

		private Text userTitleLianshengNum;

		private Transform userTitleProtectTrans;

		private GameObject userTitleProtectTip;

		private Text userTitleProtectTipTitle;

		private Button userTitleProtectTipBtn;

		private Text userTitleProtectTipBtnTitle;

		private GameObject userTitleProtectDes;

		private Text userTitleProtectTimes;

		private GameObject userTitleProtectDesInfo;

		private Text userTitleProtectCost;

		private Button userTitleProtectDesBtn;

		/// <summary>
		/// Parent of the slot-mode medal objects. Each child's "huizhang" child is the fill that
		/// gets shown or hidden.
		/// </summary>
		private Transform huizhangParent;

		/// <summary>
		/// Count-mode parent. Its "huizhang" child hosts the count effects, and "huizhangnum" is
		/// the count text.
		/// </summary>
		private Transform huizhangParent2;

		private Text huizhang2Num;

		private GameObject icon_up;

		private GameObject icon_down;

		/// <summary>
		/// Built once in Init; empty if "number" has no children, in which case slot mode draws
		/// nothing.
		/// </summary>
		private List<GameObject> huizhang;

		/// <summary>
		/// Root whose Animator TitleStatusClear resets.
		/// </summary>
		private Transform contentRoot;
	}
}
