/*
 * Drives a character's animation and sound from per-role config: the Play* methods fill a shared
 * currentActData with candidate action keys, voice names and background-sound names looked up
 * under roleId, then PlayCurrentAction picks one at random and plays it on every collected
 * Animator. LateUpdate then decides, from the clip the first animator is playing and the data's
 * LoopGapTime, whether to replay the action, wait out a gap, or end a one-shot and restore the
 * snapshot kept in baseActData. InitConfigData must run first, since most Play* methods do nothing
 * while roleId is empty. Pointer handlers let the user spin the model by dragging and trigger an
 * interaction by clicking.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ {
	[DisallowMultipleComponent]
	public class RoleController : DDZMonoBehaviour, IPointerClickHandler, IDragHandler, IEndDragHandler, IPointerDownHandler
	{
		private List<Animator> animators;

		/// <summary>
		/// Maps action keys such as "IdleA" to clip names from the first animator's controller. A
		/// later clip matching the same key replaces the earlier one.
		/// </summary>
		private Dictionary<string, string> actionToMotion = new Dictionary<string, string>();

		private RoleActionData currentActData;

		private RoleActionData baseActData;

		private string roleId;

		/// <summary>
		/// 按下时，向左右拖动，进行的判断是否为晕倒
		/// </summary>
		private Vector2 dizzyState = Vector2.zero;

		private bool onEnablePlayShow;

		/// <summary>
		/// Builds the animator list and clip map before any Play* call can need them.
		/// </summary>
		public void Awake() 
		{
			InitAnimator();
		}

		private void OnEnable()
		{
			// The flag makes the next enable play the show action once, as a one-shot (gap -1),
			// then clears itself.
			if(onEnablePlayShow)
			{
				onEnablePlayShow = false;
				PlayShow(-1f);
			}
		}

		public void PlayShowOnceOnEnable()
		{
			onEnablePlayShow = true;
		}

		private void InitAnimator()
		{
			// Runs only once; later calls from InitConfigData keep the first result.
			if(animators == null)
			{
				animators = new List<Animator>();
				Animator anim = gameObject.GetComponent<Animator>();
				// An Animator on this object is used alone; otherwise only direct children are
				// searched, not deeper descendants.
				if(anim != null)
					animators.Add(anim);
				else
				{
					for(int i = 0; i < transform.childCount; ++i)
					{
						anim = transform.GetChild(i).GetComponent<Animator>();
						if(anim != null)
							animators.Add(anim);
					}
				}

				if(animators.Count > 0)
				{
					// Only the first animator's clips are mapped, so all animators are assumed to
					// share clip naming.
					RuntimeAnimatorController ragatorController = animators[0].runtimeAnimatorController;
					for(int j = 0; j < ragatorController.animationClips.Length; ++j)
					{
						AnimationClip ragatorControllerClip = ragatorController.animationClips[j];
						string clipName = ragatorControllerClip.name.ToLower();
						// Order matters because of substring tests: "role_idlea" maps to IdleA
						// only, since the plain "idle" test comes later, and "win01_loop" maps to
						// Win_01 rather than Win.
						if(clipName.Contains("idlea"))
							actionToMotion["IdleA"] = ragatorControllerClip.name;
						else if(clipName.Contains("idleb"))
							actionToMotion["IdleB"] = ragatorControllerClip.name;
						else if(clipName.Contains("idlec"))
							actionToMotion["IdleC"] = ragatorControllerClip.name;
						else if(clipName.Contains("idle"))
							actionToMotion["Idle"] = ragatorControllerClip.name;
						else if(clipName.Contains("attack"))
							actionToMotion["Attack"] = ragatorControllerClip.name;
						else if(clipName.Contains("dizzy"))
							actionToMotion["Dizzy"] = ragatorControllerClip.name;
						else if(clipName.Contains("win_01"))
							actionToMotion["Win_01"] = ragatorControllerClip.name;
						else if(clipName.Contains("win01"))
							actionToMotion["Win_01"] = ragatorControllerClip.name;
						else if(clipName.Contains("win"))
							actionToMotion["Win"] = ragatorControllerClip.name;
						else if(clipName.Contains("lose"))
							actionToMotion["Lose"] = ragatorControllerClip.name;
						else if(clipName.Contains("show"))
							actionToMotion["Show"] = ragatorControllerClip.name;
						else if(clipName.Contains("walk"))
							actionToMotion["Walk"] = ragatorControllerClip.name;
					}
				}
			}
		}

		public void InitConfigData(string rId, bool autoPlay = true)
		{
			roleId = rId;
			InitAnimator();
			// Relax is set up with a 6-second gap and saved as the base to return to after
			// one-shots, but is not played here; LateUpdate starts it once the gap has been
			// counted.
			if(autoPlay)
			{
				InitRelax(6f);
				SetCurrentActionDataToBase();
			}
		}

		public void SetCurrentActionDataToBase()
		{
			// Copies the current action set into baseActData, allocating it on first use, so
			// RecoverBaseActData can restore it later.
			if(currentActData != null)
			{
				if(baseActData == null)
					baseActData = RoleActionData.GetData(currentActData.LoopGapTime);
				baseActData.CopyDataFrom(currentActData);
			}
		}

		public void SetParamBool(string paramName, bool value)
		{
			// Needs InitAnimator to have run, which Awake ensures.
			for(int i = 0; i < animators.Count; ++i)
			{
				animators[i].SetBool(paramName, value);
			}
		}

		public void PlayIdle()
		{
			InitCurrentActData("idleAct", 0.0f, null, null);
			PlayCurrentAction();
		}

		private void InitRelax(float loopGapTime, bool playAudio = true)
		{
			// With no roleId the call leaves currentActData as it was.
			if(!string.IsNullOrEmpty(roleId))
				InitCurrentActData("relaxAct", loopGapTime, playAudio ? "relaxVoi" : null, "relaxBg");
		}

		public void PlayRelax(float loopGapTime, bool playAudio = true)
		{
			InitRelax(loopGapTime, playAudio);
			PlayCurrentAction();
		}

		public void PlayInteraction(float loopGapTime, bool playAudio = true)
		{
			if(!string.IsNullOrEmpty(roleId))
			{
				InitCurrentActData("interAct", loopGapTime, playAudio ? "interVoi" : null, "interBg");
				PlayCurrentAction();
			}
		}

		/// <summary>
		/// 获胜时候播放
		/// </summary>
		public void PlayWin(float loopGapTime = 0, bool playAudio = true)
		{
			if(!string.IsNullOrEmpty(roleId))
			{
				InitCurrentActData("winAct", loopGapTime, playAudio ? "winVoi" : null, "winBg");
				PlayCurrentAction();
			}
		}

		/// <summary>
		/// 失败时候播放
		/// </summary>
		public void PlayLose(float loopGapTime, bool playAudio = true)
		{
			if(!string.IsNullOrEmpty(roleId))
			{
				InitCurrentActData("loseAct", loopGapTime, playAudio ? "loseVoi" : null, "loseBg");
				PlayCurrentAction();
			}
		}

		public void PlayDizzy(float loopGapTime, bool playAudio = true)
		{
		}

		public void PlayShow(float loopGapTime = 0, bool playAudio = true)
		{
			if(!string.IsNullOrEmpty(roleId))
			{
				InitCurrentActData("showAct", loopGapTime, playAudio ? "showVoi" : null, "showBg");
				// When the config lists no show actions for this role, the interaction action is
				// played instead, refilling currentActData.
				if(currentActData.RandomActionNames == null || currentActData.RandomActionNames.Count <= 0)
					PlayInteraction(loopGapTime, playAudio);
				else
					PlayCurrentAction();
			}
		}

		public void PlayHu(float loopGapTime, bool playAudio = true)
		{
			if(!string.IsNullOrEmpty(roleId))
			{
				InitCurrentActData("kaihuAct", loopGapTime, playAudio ? "kaihuVoi" : null, "kaihuBg");
				PlayCurrentAction();
			}
		}

		public void PlayWalk(float loopGapTime, bool playAudio = true)
		{
			if(!string.IsNullOrEmpty(roleId))
			{
				// Walk skips config lookup and adds the "Walk" key directly, so no voice or
				// background sound is queued.
				if(currentActData == null)
					currentActData = RoleActionData.GetData(loopGapTime);
				else
					currentActData.ResetData(loopGapTime);
				currentActData.RandomActionNames.Add("Walk");
				PlayCurrentAction();
			}
		}

		public void PlayAttack(float loopGapTime, bool playAudio = true)
		{
			if(!string.IsNullOrEmpty(roleId))
			{
				InitCurrentActData("attackAct", loopGapTime, playAudio ? "attackVoi" : null, "attackBg");
				PlayCurrentAction();
			}
		}

		/// <summary>
		/// 不能在Update里面做动作间隔时间计数，因为播放动作后在执行OnEnable，会导致zeroActiveCount加2.
		/// </summary>
		private void LateUpdate()
		{
			if( currentActData == null)
				return;
			if(animators == null || animators.Count <= 0)
				return;
			
			if (!IsScaleVisible())
				return;


			if(currentActData != null)
			{
				string clipName = GetPlayingClipName();
				// A negative gap marks a one-shot: as soon as the first animator's clip differs
				// from the chosen motion, the data is freed and the base action set comes back (or
				// none, if no base was saved).
				if(currentActData.LoopGapTime < 0)
				{
					if(clipName != currentActData.MotionName)
					{
						RoleActionData.Free(currentActData);
						currentActData = null;
						RecoverBaseActData();
					}
				}
				else if(currentActData.LoopGapTime == 0.0f)
				{
					// A zero gap replays a new random action whenever the playing clip is no
					// longer the chosen one.
					if(clipName != currentActData.MotionName)
						PlayCurrentAction();
				}
				else
				{
					if(clipName != currentActData.MotionName)
					{
						// A positive gap counts time only while another clip plays; with
						// LoopGapTime 6, the next action starts after 6 seconds of such frames.
						currentActData.CountGapTime += Time.deltaTime;
						if(currentActData.CountGapTime >= currentActData.LoopGapTime)
							PlayCurrentAction();
					}
				}
			}
		}

		private bool IsScaleVisible()
		{
			// Objects hidden by zero scale, as TransformActiveMgr does, fail this test, so their
			// timers pause.
			if (transform.lossyScale.x <= 0.0001f || transform.lossyScale.y <= 0.0001f || transform.lossyScale.z <= 0.0001f)
				return false;
			return true;
		}

		/// <summary>
		/// Reuses the existing data object when there is one, then appends each config list found
		/// under roleId; a missing key or a null list leaves that list empty.
		/// </summary>
		private void InitCurrentActData(string itemKey, float loopGapTime, string audioKey, string audioBgKey)
		{
			if(currentActData == null)
				currentActData = RoleActionData.GetData(loopGapTime);
			else
				currentActData.ResetData(loopGapTime);
			string[] actions;
			if (!string.IsNullOrEmpty(itemKey) && ConfigFormMgr.Instance.TryGetObject<string[]>("role", out actions, roleId, itemKey) && actions != null)
			{
				currentActData.RandomActionNames.AddRange(actions);
			}
			string[] audios;
			if (!string.IsNullOrEmpty(audioKey) && ConfigFormMgr.Instance.TryGetObject<string[]>("role", out audios, roleId, audioKey) && audios != null)
			{
				currentActData.RandomAudioNames.AddRange(audios);
			}

			string[] audioBgs;
			if (!string.IsNullOrEmpty(audioBgKey) && ConfigFormMgr.Instance.TryGetObject<string[]>("role", out audioBgs, roleId, audioBgKey) && audioBgs != null)
			{
				currentActData.RandomAudioBGNames.AddRange(audioBgs);
			}
		}

		private void PlayCurrentAction()
		{
			if(gameObject == null || !gameObject.activeInHierarchy)
				return;
			// The gap counter restarts at every play, so LateUpdate measures the gap from this
			// moment.
			currentActData.CountGapTime = 0.0f;
			if(currentActData.RandomActionNames.Count > 0)
			{
				int randomIndex = UnityEngine.Random.Range(0, currentActData.RandomActionNames.Count);
				string actName = currentActData.RandomActionNames[randomIndex];
				if(actionToMotion.ContainsKey(actName))
				{
					currentActData.MotionName = actionToMotion[actName];

					// The action key, not the clip name, is passed to Animator.Play, while
					// MotionName holds the clip name that LateUpdate compares against.
					PlayAction(actName);


					if(currentActData.RandomAudioNames.Count > 0)
					{
						int randomIndex2 = UnityEngine.Random.Range(0, currentActData.RandomAudioNames.Count);
						var audioName = currentActData.RandomAudioNames[randomIndex2];
						SoundMgr.Instance.PlayRoleVoice(audioName);
						QDebug.LogError("播放角色语音:" + audioName);
					}

					// 播放动作的背景声
					if(currentActData.RandomAudioBGNames.Count > randomIndex )
					{
						var timbre = currentActData.RandomAudioBGNames[randomIndex];
						if(!string.IsNullOrEmpty(timbre))
						{
							SoundMgr.Instance.PlayWavVoice(timbre);
							QDebug.LogError("播放动作背景音:" + timbre);
						}
					}
				}
				else
				{
					// MotionName keeps its earlier value here, and no sound plays.
					QDebug.LogError("Can not find action:" + actName);
				}
			}
		}

		private void PlayAction(string actName)
		{
			for(int i = 0; i < animators.Count; ++i)
				animators[i].Play(actName);
		}

		private string GetPlayingClipName()
		{
			// Reads layer 0 of the first animator only; during a blend the first entry of the clip
			// info is taken. Returns an empty string when no clip info exists.
			AnimatorClipInfo[] clipInfos = animators[0].GetCurrentAnimatorClipInfo(0);
			if(clipInfos != null && clipInfos.Length > 0)
				return clipInfos[0].clip.name;
			return string.Empty;
		}

		private bool PlayingClipNameIsIdle()
		{
			string clipName = GetPlayingClipName();
			// Case-insensitive suffix test: "Role_Idle" counts as idle while "Role_IdleA" does
			// not.
			if(clipName.ToLower().EndsWith("idle"))
				return true;
			return false;
		}

		private void RecoverBaseActData()
		{
			if(baseActData != null)
			{
				if(currentActData != null)
				{
					RoleActionData.Free(currentActData);
					currentActData = null;
				}
				// A fresh data object is filled from the base, so later changes to the current set
				// leave baseActData untouched.
				currentActData = RoleActionData.GetData(baseActData.LoopGapTime);
				currentActData.CopyDataFrom(baseActData);
			}
		}

		// 点击发音
		public void OnPointerClick(PointerEventData eventData)
		{
			// A tap that is not part of a drag, on a parented model showing an idle clip, plays a
			// one-shot interaction.
			if(!eventData.dragging && transform.parent != null && PlayingClipNameIsIdle())
				PlayInteraction(-1f);
		}

		public void OnDrag(PointerEventData eventData)
		{
			// 左右拖动，会调整方向
			float angleY = -eventData.delta.x * 0.7f;
			// Each pixel of horizontal drag turns the model 0.7 degrees about world up; a
			// 100-pixel drag to the right turns it -70 degrees.
			transform.Rotate(Vector3.up, angleY, Space.World);

			// A single drag event moving more than 360 pixels sets one flag per direction; the
			// flags stay set across drags until both have been seen.
			if (eventData.delta.x > 360)
			{
				dizzyState.x = 1;
			}
			
			if (eventData.delta.x < -360)
			{
				dizzyState.y = 1;
			}

			if (dizzyState.x > 0 && dizzyState.y > 0)
			{
				// Both directions seen triggers Dizzy directly on the animators, bypassing
				// currentActData, and the flags reset.
				PlayAction("Dizzy");
				dizzyState = Vector2.zero;
			}
		}

		public void OnEndDrag(PointerEventData eventData)
		{
			// The rotation tweens back to zero local rotation over 0.35 seconds.
			transform.DOLocalRotate(Vector3.zero, 0.35f);
		}

		public void OnPointerDown(PointerEventData eventData)
		{
		}
	}
}
