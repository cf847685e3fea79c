/*
 * Drives the guide table view: it cycles hint selections over the player's cards, sets the table
 * up when enabled and loads card and effect resources, and shows the card pile count and table
 * score. Effects are loaded once into bbEffectDict, keyed by path or by per-seat name. Each loaded
 * effect is instantiated hidden under EffectPool and has its sorting orders rebased. CloseEffect,
 * SetBombStandBy, SetBombBoom and LoadEffectFromPool then show and hide these shared instances,
 * and each one adjusts playingEffectCount whenever it changes an object's active state. Update
 * does nothing until LoadRes has set isinitfinsh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QFramework;
using Spine.Unity;
using UnityEngine.Timeline;

namespace DDZ.UI
{
	public partial class GuideUITableTALVARIO : UITableBaseView
	{
		//重写出牌选择功能 
		private void TipCards()
		{
			// Every card is deselected first, so each call leaves at most one hint group selected.
			foreach (var card in mycardslist)
			{
				card.SetSelected(false, true);
			}
			// tipCard holds hint groups of card numbers, and tipIndex walks through them. With 3
			// groups, calls select groups 0, 1 and 2. A fourth call only resets tipIndex to 0 and
			// leaves everything deselected, and a fifth call selects group 0 again.
			if (tipCard.Count > 0 && tipIndex < tipCard.Count)
			{
				foreach (var nums in tipCard[tipIndex])
				{
					// For each number, this picks the first active card with that number that is
					// not yet selected, so a group holding two 5s selects two different 5 cards. A
					// number with no free matching card selects nothing.
					for (int i = 0; i < mycardslist.Count; i++)
					{
						if (mycardslist[i].cardnum == nums && mycardslist[i].gameObject.activeSelf&&!mycardslist[i].IsSelected())
						{
							mycardslist[i].SetSelected(true, true);
							break;
						}
					}
				}
				tipIndex++;
			}
			else if(tipCard.Count > 0 && tipIndex == tipCard.Count)
			{
				tipIndex = 0;
			}
		}


        #region override
        /// <summary>
        /// Sets up layout, audio and managers whenever the view is enabled, and starts the resource
        /// loads as coroutines. Those loads finish on later frames, so nothing later in this method
        /// can rely on prefabs being loaded.
        /// </summary>
        protected override void OnEnable()
		{
			base.OnEnable();
			gameObject.TryAddComponent<UIViewResize>();
			// The view's left offset becomes the x of tiaofuObj, which keeps it aligned with the
			// left edge after resizing; its y is fixed at 145.
			var startPos = transform.GetComponent<RectTransform>().offsetMin.x;
			bottomCom.tiaofuObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(startPos, 145f);
			transform.Find("BottomBg").GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, 62f);
			RealNameVerifiedMgr.Instance.NewPlayerTimeLimitedTipInTable();
			SoundMgr.Instance.PlayBGAudio("bgm_table", false, true);
			StartCoroutine(LoadRes());
			StartCoroutine(DDZTableCardEff.Instance.LoadRes());
			ScenesMgr.Instance.closeBlur(false);
			DDZTableCardEff.Instance.initData(myCardsTran, myCardsFireTran);
			UITaskMgr.Instance.SendGetTaskInfoMsg();
            TableManager.Instance.CurPlayMode = "gandengyan";
			DDZUIMgr.Instance.CloseWindow<UISniperAnchorPopView>();
			// The matching radar opens only when a match result with a positive streamerId exists.
			if (SniperAnchorMgr.Instance.supeiResult != null && SniperAnchorMgr.Instance.supeiResult.streamerId > 0)
				DDZUIMgr.Instance.OpenWindow<UISniperAnchorMatchingRadarView>();
			if (SniperAnchorMgr.Instance.matchRadarMissInfo != null && SniperAnchorMgr.Instance.matchRadarMissInfo.miss)
				DDZUIMgr.Instance.OpenWindow<UISniperAnchorRadarView>();
			// The miss info is cleared after use, so the miss radar opens at most once per
			// recorded miss.
			SniperAnchorMgr.Instance.matchRadarMissInfo = null;
		}

        /// <summary>
        /// Loads both card prefabs and then sets isinitfinsh, which lets Update start handling
        /// messages. It then loads the effect camera, the post-process object, the two spine
        /// objects and chu7_anim, and finally starts effect preloading without waiting for it.
        /// </summary>
        IEnumerator LoadRes()
		{
			yield return null;
			yield return ResourceMgr.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), (pref) =>
			{
				_cardPrefab = pref as GameObject;
			});
			yield return null;
			yield return ResourceMgr.Instance.CoLoadAsync(CARD_PREFAB_M, typeof(GameObject), (pref) =>
			{
				_cardPrefab_M = pref as GameObject;
			});
			isinitfinsh = true;
			canNext = true;

			var cameraTrans = transform.Find("Camera");
			yield return ResourceMgr.Instance.CoLoadAsync("UI/Prefabs/Common/XueLiu/EffectCamera.prefab", typeof(GameObject), (pref) =>
			{
				_effectCameraObj = Instantiate(pref as GameObject, cameraTrans);
				_effectCamera = _effectCameraObj.GetComponent<Camera>();
				// The effect counter is reset when the effect camera is created.
				playingEffectCount = 0;
				// Places the effect camera at the UI camera's position so effects render from the
				// same viewpoint.
				_effectCamera.transform.position = DDZUIMgr.Instance.uicamera.transform.position;
			});
			yield return ResourceMgr.Instance.CoLoadAsync("EffPref/common/XLPostProcess.prefab", typeof(GameObject), (pref) =>
			{
				var obj = Instantiate(pref as GameObject, cameraTrans);
			});
			yield return ResourceMgr.Instance.CoLoadAsync("EffPref/table_talvario_spine/ddz_qiwangtie_dizhu_spine.prefab", typeof(GameObject), (pref) =>
			{
				var go = Instantiate(pref as GameObject, transform);
				// The prefab must have a child named "ske" carrying a SkeletonGraphic; it stays
				// hidden until used.
				tieDizhuSpine = go.transform.Find("ske").GetComponent<SkeletonGraphic>();
				tieDizhuSpine.gameObject.SetActiveEx(false);
			});
			yield return ResourceMgr.Instance.CoLoadAsync("EffPref/table_talvario_spine/ddz_qiwangtie_konglong_spine.prefab", typeof(GameObject), (pref) =>
			{
				var go = Instantiate(pref as GameObject, transform);
				tieKongLongSpine = go.transform.Find("ske").GetComponent<SkeletonGraphic>();
				tieKongLongSpine.gameObject.SetActiveEx(false);
			});
			yield return ResourceMgr.Instance.CoLoadAsync("EffPref/DDZ_qiwangtie_chu7/DDZ_qiwangtie_chu7.prefab", typeof(GameObject), (pref) =>
			{
				chu7_anim = Instantiate(pref as GameObject, transform);
				chu7_anim.SetActiveEx(false);
			});
			StartCoroutine(PreLoadAllEffect());
		}

        #endregion
        /// <summary>
        /// Caches references under CardPile and hides the pile together with the fire and low and
        /// high lightning objects. scoreLightningCollect is not hidden here; SetTableScore switches
        /// it.
        /// </summary>
        private void InitCardNum()
		{
			cardNumObj = transform.Find("CardPile").gameObject;
			cardNumText = cardNumObj.transform.Find("BlueBack/CardCount").GetComponent<Text>();
			highScore = cardNumObj.transform.Find("ScoreRoot/highScore").gameObject;
			cardNumObj.SetActive(false);
			scoreText = cardNumObj.transform.Find("ScoreRoot/scoreTxt").GetComponent<Text>();
			scoreEff = cardNumObj.transform.Find("ScoreRoot/_collectEffect1_GameObject").gameObject;
			scoreHuoyan = cardNumObj.transform.Find("ScoreRoot/DDZ_XL_ShouPai_HuoYan").gameObject;
			scoreLightningLow = cardNumObj.transform.Find("ScoreRoot/TALVARIO_Lightning_Low").gameObject;
			scoreLightningHigh = cardNumObj.transform.Find("ScoreRoot/TALVARIO_Lightning_High").gameObject;
			scoreLightningCollect = cardNumObj.transform.Find("ScoreRoot/TALVARIO_Lightning_Collect").gameObject;
			scoreHuoyan.SetActiveEx(false);
			scoreLightningLow.SetActiveEx(false);
			scoreLightningHigh.SetActiveEx(false);
		}
		/// <summary>
		/// The pile is activated on first use, and the count text is rewritten on every call.
		/// </summary>
		public void ShowCardNum(int num)
		{

			if (!cardNumObj.activeSelf)
			{
				cardNumObj.SetActive(true);
			}
			cardNumText.text = num.ToString();
		}
		void CloseCardNum()
		{
			if (cardNumObj.activeSelf)
			{
				cardNumObj.SetActive(false);
			}
		}
		/// <summary>
		/// An addScore of -1 leaves everything unchanged. A positive addScore adds to the running
		/// curTableScore and ignores score; any other value replaces curTableScore with score.
		/// Example: with curTableScore 80 and addScore 30 the total becomes 110, so high lightning
		/// turns on and low lightning turns off.
		/// </summary>
		public void SetTableScore(long score, bool showScoreEff = false, int addScore = 0)
		{
			if (addScore == -1) return;

			if (addScore > 0)
			{
				curTableScore = curTableScore + addScore;
				scoreText.text = GameCommon.ConvertLongNum2DisplayStr(curTableScore);
			}
			else
			{
				curTableScore = score;
				scoreText.text = GameCommon.ConvertLongNum2DisplayStr(score);
			}
			if (showScoreEff)
			{
				// Pulses the score text to 1.5x over 0.1s, and a sequence scales it back after a
				// 0.1s interval.
				scoreText.transform.DOScale(Vector3.one * 1.5f, 0.1f);
				var sequen = DOTween.Sequence();
				sequen.AppendInterval(0.1f);
				sequen.AppendCallback(() =>
				{
					scoreText.transform.DOScale(Vector3.one, 0.1f);
				});
			}
			// This tests the score argument, not the running total. The collect lightning
			// therefore flashes for 1.5s on any call whose score is not 1, including calls that
			// add.
			if (score != 1)
			{
				scoreLightningCollect.SetActiveEx(true);
				GameCommon.DelayExecute(1.5f, (para) =>
				{
					scoreLightningCollect.SetActiveEx(false);
				}, null);
			}
			// Thresholds on curTableScore: [1,100) shows low lightning, [100,1000) shows high
			// lightning, and 1000 or more shows fire, highScore and the fire border. A total below
			// 1 shows none of these.
			scoreHuoyan.SetActiveEx(curTableScore >= 1000);
			highScore.SetActiveEx(curTableScore >= 1000);
			if (curTableScore < 100 && curTableScore >= 1)
			{
				scoreLightningLow.SetActiveEx(true);
			}
			else
			{
				scoreLightningLow.SetActiveEx(false);
			}
			if (curTableScore < 1000 && curTableScore >= 100)
			{
				scoreLightningHigh.SetActiveEx(true);
			}
			else
			{
				scoreLightningHigh.SetActiveEx(false);
			}
			if (curTableScore >= 1000)
			{
				ShowFirebiankuangEffect();
			}
			else
			{
				CloseEffect(FIRE_BIANKUANG_EFFECT);
			}
		}
		/// <summary>
		/// Runs only once per view. It exits at once if the dictionary already has entries, but an
		/// existing empty dictionary lets it run again. One load request is issued per frame, and
		/// callback fires after the last request is issued; the shown code does not wait for
		/// LoadEff's callbacks.
		/// </summary>
		public IEnumerator PreLoadAllEffect(System.Action callback = null)
		{
			if (null == bbEffectDict)
				bbEffectDict = new Dictionary<string, GameObject>();
			else if (bbEffectDict.Count > 0)
				yield break;

			effectPoolTrans = transform.Find("EffectPool");
			effectPoolBombStandbyTrans = effectPoolTrans.Find("BombParent");
			effectPoolBombStandbyTransLeft = effectPoolTrans.Find("BombParentLeft");
			effectPoolBombStandbyTransTop = effectPoolTrans.Find("BombParentTop");
			effectPoolBombStandbyTransRight = effectPoolTrans.Find("BombParentRight");

			// Puts the effect pool's canvas on the "Effect" sorting layer.
			effectPoolTrans.GetComponent<Canvas>().sortingLayerName = "Effect";

			yield return null;
			// Bomb "use" effects go under BombParent and are shifted by bombOthersStandbyLoc.
			PreLoadOneEffect("DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_01.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);
			yield return null;
			PreLoadOneEffect("DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_02.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);
			yield return null;
			PreLoadOneEffect("DDZ_qiwangtie_konglong_yaokongqi/DDZ_qiwangtie_konglong_yaokongqi_use_03.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);
			yield return null;
			PreLoadOneEffect("DDZ_gandengyan_zhadan_4/gandengyan_zhadan_04_01_use.prefab", effectPoolBombStandbyTrans, bombOthersStandbyLoc);
			yield return null;
			PreLoadOneEffect("DDZ_cltx_3xingzha/DDZ_cltx_3xingzha.prefab", effectPoolTrans, Vector3.zero);
			yield return null;
			PreLoadOneEffect("DDZ_cltx_wangzha/DDZ_cltx_wangzha.prefab", effectPoolTrans, Vector3.zero);
			yield return null;
			PreLoadOneEffect("DDZ_cltx_4xingzha/DDZ_cltx_4xingzha.prefab", effectPoolTrans, Vector3.zero);
			yield return null;
			PreLoadOneEffect("DDZ_cltx_xingjian/DDZ_7wangtieitietie_Xingjian_boom_3D.prefab", effectPoolTrans, Vector3.zero);
			yield return null;
			PreLoadOneEffect(QIAO_ZHUO_ZI_PREFAB, effectPoolTrans, Vector3.zero);
			yield return null;
			PreLoadOneEffect(SHOU_CHU_PREFAB, effectPoolTrans, Vector3.zero);
			yield return null;
			PreLoadOneEffect(JUE_SHA_PREFAB, effectPoolTrans, Vector3.zero);
			yield return null;
			PreLoadOneEffect(FIRE_BIANKUANG_EFFECT, effectPoolTrans, Vector3.zero);
			yield return null;
			PreLoadOneEffect(CITIE_EFFECT, effectPoolTrans, Vector3.zero);
			yield return null;
			callback?.Invoke();
		}

		/// <summary>
		/// Instantiates a hidden copy under parentTrans, adds offset to its local position rather
		/// than replacing it, rebases its sorting orders and registers it under path.
		/// Dictionary.Add throws if that key is already present, so each key may be registered only
		/// once.
		/// </summary>
		void _initEff(string path, GameObject prefabGo, Transform parentTrans, Vector3 offset = default(Vector3))
		{
			var go = GameObject.Instantiate(prefabGo, parentTrans);
			if (null == go)
				return;

			go.SetActiveEx(false);

			RectTransform rectTran = go.GetComponent<RectTransform>();
			if (rectTran)
			{
				rectTran.localPosition += offset;
			}

			Set3DeffectLayer(go.transform, path);

			if (bbEffectDict != null)
				bbEffectDict.Add(path, go);
		}
		/// <summary>
		/// After loading, alias replaces path as the dictionary key. GUAN_MEN_PREFAB and
		/// QIAO_ZHUO_ZI_PREFAB are each instantiated four times from the one loaded prefab, once
		/// per seat key (my, right, opposite, left). Loads that return null, or that arrive with no
		/// effect pool, are dropped.
		/// </summary>
		public void PreLoadOneEffect(string path, Transform parentTrans, Vector3 offset = default(Vector3), string alias = null)
		{
			MonoSingleton<ResourceMgr>.Instance.LoadEff<GameObject>(path, (go) =>
			{
				if (null == go || null == effectPoolTrans)
				{
					return;
				}

				if (alias != null)
					path = alias;

				if (path == GUAN_MEN_PREFAB)
				{
					List<string> prefabNameList = new List<string>();
					prefabNameList.Add(GUAN_MEN_PREFAB_MY);
					prefabNameList.Add(GUAN_MEN_PREFAB_RIGHT);
					prefabNameList.Add(GUAN_MEN_PREFAB_OPPOSITE);
					prefabNameList.Add(GUAN_MEN_PREFAB_LEFT);

					foreach (var name in prefabNameList)
					{
						_initEff(name, go, parentTrans, offset);
					}
				}
				else if (path == QIAO_ZHUO_ZI_PREFAB)
				{
					List<string> prefabNameList = new List<string>();
					prefabNameList.Add(QIAO_ZHUO_ZI_PREFAB_MY);
					prefabNameList.Add(QIAO_ZHUO_ZI_PREFAB_RIGHT);
					prefabNameList.Add(QIAO_ZHUO_ZI_PREFAB_OPPOSITE);
					prefabNameList.Add(QIAO_ZHUO_ZI_PREFAB_LEFT);

					foreach (var name in prefabNameList)
					{
						_initEff(name, go, parentTrans, offset);
					}
				}
				else
				{
					_initEff(path, go, parentTrans, offset);
				}
			});
		}
		/// <summary>
		/// Rebases an effect's sorting orders so its lowest enabled order becomes 10. The first
		/// pass finds the minimum among enabled particle renderers, canvases, mesh renderers and
		/// skinned mesh renderers, starting from 10000. It also moves objects to LayerUI, except in
		/// the four 3D bomb effects.
		/// </summary>
		public void Set3DeffectLayer(Transform parent, string path)
		{
			var trans = parent.GetComponentsInChildren<Transform>(true);
			int maxlayerOrder = 10000;
			foreach (var tran in trans)
			{
				var ps = tran.GetComponent<ParticleSystem>();
				if (ps != null)
				{
					var _renderer = ps.GetComponent<Renderer>();
					// A particle system with a disabled renderer skips the whole loop body,
					// including the layer change.
					if (!_renderer.enabled)
						continue;
					var layerOrder = _renderer.sortingOrder;
					if (layerOrder < maxlayerOrder)
					{
						maxlayerOrder = layerOrder;
						continue;
					}
				}
				var _canvas = tran.GetComponent<Canvas>();
				if (_canvas != null && _canvas.enabled)
				{
					var layerOrder = _canvas.sortingOrder;
					if (layerOrder < maxlayerOrder)
					{
						maxlayerOrder = layerOrder;
						continue;
					}
				}
				var _mesh = tran.GetComponent<MeshRenderer>();
				if (_mesh != null && _mesh.enabled)
				{
					var layerOrder = _mesh.sortingOrder;
					if (layerOrder < maxlayerOrder)
					{
						maxlayerOrder = layerOrder;
						continue;
					}
				}
				var _skinmesh = tran.GetComponent<SkinnedMeshRenderer>();
				if (_skinmesh != null)
				{
					var layerOrder = _skinmesh.sortingOrder;
					if (layerOrder < maxlayerOrder)
					{
						maxlayerOrder = layerOrder;
						continue;
					}
				}

				if (path != "DDZ_cltx_3xingzha/DDZ_cltx_3xingzha.prefab" && path != "DDZ_cltx_4xingzha/DDZ_cltx_4xingzha.prefab"
					&& path != "DDZ_cltx_wangzha/DDZ_cltx_wangzha.prefab" && path != "DDZ_cltx_xingjian/DDZ_7wangtieitietie_Xingjian_boom_3D.prefab")
				{
					tran.gameObject.layer = LayerUI;
				}
			}
			// Subtracts the minimum. Example: orders 5, 8 and 12 give a minimum of 5 and become 0,
			// 3 and 7.
			foreach (var tran in trans)
			{
				var ps = tran.GetComponent<ParticleSystem>();
				if (ps != null)
				{
					var _renderer = ps.GetComponent<Renderer>();
					if (_renderer.enabled)
					{
						_renderer.sortingOrder -= maxlayerOrder;
						continue;
					}
				}
				var _canvas = tran.GetComponent<Canvas>();
				if (_canvas != null && _canvas.enabled)
				{
					_canvas.sortingOrder -= maxlayerOrder;
					continue;
				}
				var _mesh = tran.GetComponent<MeshRenderer>();
				if (_mesh != null && _mesh.enabled)
				{
					_mesh.sortingOrder -= maxlayerOrder;
					continue;
				}
				var _skinmesh = tran.GetComponent<SkinnedMeshRenderer>();
				if (_skinmesh != null && _skinmesh.enabled)
				{
					_skinmesh.sortingOrder -= maxlayerOrder;
					continue;
				}
			}
			// Adds 10, so the example becomes 10, 13 and 17. Any enabled Renderer counts here, and
			// a canvas is raised only on a transform that has no enabled renderer.
			foreach (var tran in trans)
			{
				var _renderer = tran.GetComponent<Renderer>();
				if (_renderer != null && _renderer.enabled)
				{
					_renderer.sortingOrder += 10;
					continue;
				}
				var _canvas = tran.GetComponent<Canvas>();
				if (_canvas != null && _canvas.enabled)
				{
					_canvas.sortingOrder += 10;
					continue;
				}
			}
		}
		/// <summary>
		/// Decrements the counter only when the effect is active, so repeated calls do not count
		/// twice. Unknown names are ignored.
		/// </summary>
		public void CloseEffect(string effName)
		{
			GameObject obj;
			if (bbEffectDict != null && bbEffectDict.TryGetValue(effName, out obj))
			{
				if (obj.activeSelf)
				{
					playingEffectCount--;
					obj.SetActive(false);
				}
			}
		}
		/// <summary>
		/// Acts only when the requested state differs from the current one, which keeps
		/// playingEffectCount balanced. It requires bbEffectDict to exist. Shown effects are placed
		/// at bombLevel1StandbyLoc or bombOthersStandbyLoc, depending on BombLevel1StandbyNames.
		/// </summary>
		public void SetBombStandBy(bool isShow, string fxName)
		{
			GameObject obj;
			if (bbEffectDict.TryGetValue(fxName, out obj) && obj.activeSelf != isShow)
			{
				if (isShow)
				{
					RectTransform rectTran = obj.GetComponent<RectTransform>();
					if (rectTran)
					{
						if (BombLevel1StandbyNames.Contains(fxName))
							rectTran.localPosition = bombLevel1StandbyLoc;
						else
							rectTran.localPosition = bombOthersStandbyLoc;
					}

					obj.SetActive(isShow);
					playingEffectCount++;
				}
				else
				{
					obj.SetActive(isShow);
					playingEffectCount--;
				}
			}
		}
		/// <summary>
		/// With needFly set, the use effect plays its end state for flyTime and is then hidden.
		/// ShatterCards then starts, and the boom effect shows for boomTime at the point given by
		/// boomParent and boomLocalPos.
		/// </summary>
		public IEnumerator SetBombBoom(string fxNameUse, string fxNameBoom, Transform flyStartParent, Vector3 flyStartLocalPos, bool needFly, float flyTime, bool isMe,
			Transform boomParent, Vector3 boomLocalPos, float boomTime)
		{
			GameObject obj;
			if (needFly)
			{
				if (bbEffectDict.TryGetValue(fxNameUse, out obj))
				{
					Transform fxTran = obj.transform;
					if (!obj.activeSelf)
					{
						playingEffectCount++;
						obj.SetActive(true);
					}
					var fxAnimator = obj.GetComponent<Animator>();
					fxAnimator.Play("DDZ_qiwangtie_konglong_yaokongqi_use_end");
					yield return new WaitForSeconds(flyTime);
					obj.SetActive(false);
					var backPos = fxTran.position;
					fxTran.position = backPos;
					playingEffectCount--;
				}
			}
			StartCoroutine(ShatterCards());
			GameObject objBoom;
			if (bbEffectDict.TryGetValue(fxNameBoom, out objBoom))
			{
				Transform fxTran = objBoom.transform;
				// Parenting to the target, setting the local position and then reparenting to the
				// pool keeps the world position, because SetParent keeps it by default. The effect
				// therefore appears at the target's spot while staying inside the pool hierarchy.
				fxTran.SetParent(boomParent);
				fxTran.localPosition = boomLocalPos;
				fxTran.SetParent(effectPoolTrans);
				playingEffectCount++;
				objBoom.SetActive(true);

				yield return new WaitForSeconds(boomTime);
				objBoom.SetActive(false);
				playingEffectCount--;
			}
		}
		/// <summary>
		/// If the effect is already active, it is hidden and the call ends, which acts as a toggle.
		/// BOMB_ARROW_PREFAB is the exception and restarts instead. Otherwise the effect is
		/// positioned, waits for delay, is flipped or scaled, has its animation chosen from name
		/// and cardNum, and is hidden after time.
		/// </summary>
		public IEnumerator LoadEffectFromPool(string name, float time = 3.0f, Transform parentTrans = null, float delay = 0.0f,
			Vector3 localPosition = new Vector3(), bool isLast = false, bool isfanzhuan = false, int cardNum = 0)
		{
			if (bbEffectDict.ContainsKey(name))
			{
				GameObject obj = bbEffectDict[name];
				if (obj.activeSelf)
				{
					if (name == BOMB_ARROW_PREFAB)
					{
						playingEffectCount--;
						obj.SetActive(false);
					}
					else
					{
						playingEffectCount--;
						obj.SetActive(false);
						yield break;
					}
				}
				// These named effects override the time argument with fixed durations.
				if (name.Contains("DDZ_bigbang_HuLi/DDZ_bigbang_HuLi.prefab"))
				{
					time = 2.7f;
				}
				else if (name.Contains("DDZ_PaiXing_Lang/DDZ_PaiXing_Lang.prefab"))
				{
					time = 2.5f;
				}
				else if (name.Contains("DDZ_bigbang_BaiHu/DDZ_bigbang_BaiHu.prefab"))
				{
					time = 2.4f;
				}
				else if (name.Contains("DDZ_bigbang_Long/DDZ_bigbang_Long.prefab"))
				{
					time = 3.0f;
				}
				else if (name.Contains("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
				{
					time = 2.8f;
				}
				Transform fxTran = obj.transform;
				// Uses the same parent, position and reparent step as SetBombBoom; without
				// parentTrans the previous position is kept.
				if (parentTrans != null)
				{
					fxTran.SetParent(parentTrans);
					fxTran.localPosition = localPosition;
					fxTran.SetParent(effectPoolTrans);
				}
				if (isLast)
					fxTran.SetAsLastSibling();
				yield return new WaitForSeconds(delay);
				if (name == "ZhadanEff/BombBlast.prefab")
				{
					var animation = obj.GetComponent<Animation>();
					// BombBlast plays "zhadanBlast1" when cardNum is 0 and "zhadanBlast"
					// otherwise.
					if (cardNum == 0)
					{
						animation.clip = animation.GetClip("zhadanBlast1");
					}
					else
					{
						animation.clip = animation.GetClip("zhadanBlast");
					}
				}
				if (isfanzhuan)
					fxTran.localScale = new Vector3(-1, 1, 1);
				else
					fxTran.localScale = new Vector3(Mathf.Abs(fxTran.localScale.x), fxTran.localScale.y, fxTran.localScale.z);
				if (GuanMenPrefabNames.Contains(name))
				{
					fxTran.localScale = new Vector3(1.6f, 1.6f, 1);
				}
				playingEffectCount++;
				obj.SetActive(true);
				var anim_spine = obj.GetComponent<SkeletonGraphic>();
				if (anim_spine != null)
				{

					if (name == N_XING_ZHA_PREFAB)
					{
						// A cardNum from 3 to 10 picks a clip such as "5xing". Other values set no
						// animation.
						if (cardNum >= 3 && cardNum <= 10)
						{
							string acttion = string.Format("{0}xing", cardNum);
							anim_spine.AnimationState.SetAnimation(0, acttion, false);
						}
					}
					else if (GuanMenPrefabNames.Contains(name))
					{
						string act;
						// A cardNum of 3 plays "quanguan"; every other value plays "guanmen".
						if (cardNum == 3)
						{
							act = "quanguan";
						}
						else
						{
							act = "guanmen";
						}
						anim_spine.AnimationState.SetAnimation(0, act, false);
					}
					else if (QiaoZhuoZiPrefabNames.Contains(name))
					{
						string act;
						// cardNum picks the clip by seat: 1 gives "xia", 2 "you", 3 "shang", and
						// any other value "zuo". The branches that follow use the same mapping.
						if (cardNum == 1)
						{
							act = "xia";
						}
						else if (cardNum == 2)
						{
							act = "you";
						}
						else if (cardNum == 3)
						{
							act = "shang";
						}
						else
						{
							act = "zuo";
						}
						anim_spine.AnimationState.SetAnimation(0, act, false);
					}
					else if (name == SHOU_CHU_PREFAB)
					{
						string act;
						if (cardNum == 1)
						{
							act = "bottom";
						}
						else if (cardNum == 2)
						{
							act = "right";
						}
						else if (cardNum == 3)
						{
							act = "top";
						}
						else
						{
							act = "left";
						}
						anim_spine.AnimationState.SetAnimation(0, act, false);
					}
					else if (name == BOMB_ARROW_PREFAB)
					{
						string act;
						if (cardNum == 1)
						{
							act = "arrow_bottom";
						}
						else if (cardNum == 2)
						{
							act = "arrow_right";
						}
						else if (cardNum == 3)
						{
							act = "arrow_top";
						}
						else
						{
							act = "arrow_left";
						}
						// The arrow animation loops, and the check after the wait leaves the arrow
						// shown, so it stays until another call hides it.
						anim_spine.AnimationState.SetAnimation(0, act, true);
					}
					else if (GameCommon.IsPadScreen() && name.Equals("DDZ_bigbang_FengHuang/DDZ_bigbang_FengHuang.prefab"))
					{
						// On pad screens this effect plays its second animation; the final
						// fallback plays the first.
						anim_spine.AnimationState.SetAnimation(0, anim_spine.SkeletonData.Animations.Items[1], false);
					}
					else
					{
						anim_spine.AnimationState.SetAnimation(0, anim_spine.SkeletonData.Animations.Items[0], false);
					}
				}
				else
				{
					SkeletonAnimation anim_spine_ske = obj.GetComponent<SkeletonAnimation>();
					if (anim_spine_ske != null)
					{
						// The SkeletonAnimation path resets the local position to zero, overriding
						// any positioning done earlier.
						obj.transform.localPosition = Vector3.zero;
						var setitemList = anim_spine_ske.skeleton.Data.Animations;
						// A skeleton with exactly one animation plays that one. Otherwise the
						// first animation whose name contains "pad" plays on pad screens, or the
						// first without "pad" on other screens. If none matches, nothing plays.
						if (setitemList.Count == 1)
						{
							var actionName = "";
							foreach (var item in setitemList)
							{
								actionName = item.Name;
							}
							anim_spine_ske.AnimationState.SetAnimation(0, actionName, false);
						}
						else
						{
							var deviceName = GameCommon.IsPadScreen() ? "pad_ani" : "normal_ani";
							foreach (var item in setitemList)
							{
								var itemDevice = item.Name.Contains("pad") ? "pad_ani" : "normal_ani";
								if (itemDevice.Equals(deviceName))
								{
									anim_spine_ske.AnimationState.SetAnimation(0, item.Name, false);
									break;
								}
							}
						}
					}
				}
				yield return new WaitForSeconds(time);
				// Checking activeSelf avoids decrementing again when something else has already
				// hidden the effect.
				if (name != BOMB_ARROW_PREFAB && obj.activeSelf)
				{
					playingEffectCount--;
					obj.SetActive(false);
				}
			}
			else
			{
				// Names that are not in the pool only log an error.
				Debug.LogError("no effect!");
			}
		}

		/// <summary>
		/// Messages are handled only after LoadRes has loaded both card prefabs.
		/// </summary>
		private void Update()
		{
			if (isinitfinsh)
			{
				HandleMessage();
			}
		}
	}
}
