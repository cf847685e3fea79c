/*
 * Plays card-table effects: end-of-round coin flights from losing to winning seats, bomb and
 * rocket visuals with their voices and screen shakes, and bomb standby prompts. Awake publishes
 * the component through the static Instance and, when the UITableRun window is active, loads one
 * hidden coin-fly template that every coin flight reuses. Seat transforms must be registered
 * through SetDicResultGoldFlyParent and SetDicResultGoldFlyDest before PlayFx_ResultGoldFly runs,
 * because ResultGoldFly reads them by key. Most effects are loaded asynchronously, parented under
 * a given transform and removed later by a DestroyByTime component.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using System.Collections;
using DDZ.UI;
using MJ;
using DG.Tweening;

namespace DDZ
{

	public class GoFastTableFxCtrl : MonoBehaviour
	{
        #region 静态变量

        /// <summary>
        /// Set in Awake, so the most recently awakened component is the one other code reaches.
        /// </summary>
        public static GoFastTableFxCtrl Instance;
		const string RESULT_GOLD_FLY_PREFAB = "EffPref/DDZ_gandengyan20_jinbidui5/DDZ_jinbi_fly_particle.prefab";

        #endregion

        #region 成员变量
        Transform _tableViewTrans;
		Transform _fxResultGoldFlyPrefab;
		/// <summary>
		/// Per-seat transforms that coin flights start from and land on, keyed by seat position;
		/// ResultGoldFly first moves them onto the matching entries of _dicResultGoldFlyDest.
		/// </summary>
		Dictionary<int, Transform> _dicResultGoldFlyParent = new Dictionary<int, Transform>();
		Dictionary<int, Transform> _dicResultGoldFlyDest = new Dictionary<int, Transform>();
		/// <summary>
		/// The six standby prompt prefabs; PlayGoFastBombStandbyFx hides all of them before showing
		/// one, so at most one prompt is visible at a time.
		/// </summary>
		List<string> bombStandbyFxNameList = new List<string> { "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_5_zi.prefab", "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_6_zi.prefab", "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_7_zi.prefab", "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_8_zi.prefab", "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_3W_zi.prefab", "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_4W_zi.prefab" };
		/// <summary>
		/// Every use checks this for null first, so all effects routed through the UI view are
		/// skipped when it is not assigned.
		/// </summary>
		public UITableGoFast _uiTableGoFast;
		#endregion

		Vector3 GOLD_FLY_SCALE = new Vector3(.4f, .4f, .4f);   // 金币飞行的缩放
		const float EXPLODE_DURATION = 0.3f;				  // 炸弹爆炸时间间隔
		const float FLY_DURATION = 0.8f;					  // 金币飞行时间间隔
		const float RANDOM_RANGE = 80f;						  // 金币飞行偏移范围

		void Awake()
		{
			Instance = this;
			_tableViewTrans = transform;
			// Needs _tableViewTrans set on the line above, because the load callback parents the
			// template under a child of it.
			InitResultGoldFly();
		}

		/// <summary>
		/// Coin flights run only while the UITableRun window is active; both the template load and
		/// PlayFx_ResultGoldFly check this.
		/// </summary>
		bool ResultGoldFlyEnabled() {
			return DDZUIMgr.Instance.GetWindowActive<UITableRun>();
		}

		void InitResultGoldFly() {
			if (ResultGoldFlyEnabled()) {
				if (null == _fxResultGoldFlyPrefab) {
					// The loaded prefab is instantiated once, hidden and kept as the template
					// passed to TableManager.TableGoldFly; the callback returns early if loading
					// failed or this component's transform is gone.
					ResourceMgr.Instance.LoadAsync(RESULT_GOLD_FLY_PREFAB, typeof(GameObject), (pref) => {
						if (pref == null || _tableViewTrans == null) {
							return;
						}
						Transform trans = ((GameObject)Instantiate(pref)).transform;
						trans.SetParent(_tableViewTrans.Find("BottomParent/Fxcoin"));
						trans.gameObject.SetActive(false);
						_fxResultGoldFlyPrefab = trans;
						// TableGoldFly is added to the template and initialised here, so copies
						// made from it already carry the component.
						_fxResultGoldFlyPrefab.gameObject.AddComponent<TableGoldFly>().InitUi();
					});
				}
			}
		}

		public void SetDicResultGoldFlyParent(int seatPosition, Transform parent) {
			_dicResultGoldFlyParent[seatPosition] = parent;
		}

		public void SetDicResultGoldFlyDest(int seatPosition, Transform parent) {
			_dicResultGoldFlyDest[seatPosition] = parent;
		}

		/// <param name="path">Path.</param>
		/// <param name="tran">Transform.</param>
		/// <param name="destroyTime">Destroy time.</param>
		/// <param name="isfanzhuan">If set to <c>true</c> isfanzhuan.</param>
		public void PlayFx_HML(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false) {
			// Unlike PlayFx, there is no guard for an empty path or null parent, no offset, and
			// true is passed as the loader's last argument.
			ResourceMgr.Instance.LoadEff<GameObject>(path, (go) => {

				Transform tempTran = Instantiate(go, tran).transform;
				tempTran.gameObject.SetActive(true);
				//直接Destroy有时候会闪烁所以给一个时长
				tempTran.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
				if (isfanzhuan)
				{
					// Mirrors the effect horizontally by replacing the whole local scale, so any
					// scale the prefab had is lost.
					tempTran.localScale = new Vector3(-1f, 1f, 1f);
				}
			}, true);
		}

		#region 玩家输赢金币飞行特效
		public void PlayFx_ResultGoldFly(Dictionary<int, long> dicChangeChip) {
			if (ResultGoldFlyEnabled()) {
				ResultGoldFly(dicChangeChip);
			}
		}

		void ResultGoldFly(Dictionary<int, long> dicChangeChip) {
			// These three indexers throw KeyNotFoundException unless the parent and destination
			// for ROLE_MYSELF, ROLE_RIGHT and ROLE_LEFT were all registered first.
			_dicResultGoldFlyParent[(int)eTableSeatPosition.ROLE_MYSELF].position = _dicResultGoldFlyDest[(int)eTableSeatPosition.ROLE_MYSELF].position;
			_dicResultGoldFlyParent[(int)eTableSeatPosition.ROLE_RIGHT].position = _dicResultGoldFlyDest[(int)eTableSeatPosition.ROLE_RIGHT].position;
			_dicResultGoldFlyParent[(int)eTableSeatPosition.ROLE_LEFT].position = _dicResultGoldFlyDest[(int)eTableSeatPosition.ROLE_LEFT].position;


			Dictionary<int, bool> dicWin = GoFastManager.Instance.DicWin;
            List<int> loseSeats = new List<int>();
            List<int> winSeats = new List<int>();

            // Splits seats by the win flags from GoFastManager; seats missing from DicWin take
            // part in no flight.
            foreach (var seatPosition in dicWin.Keys)
			{
				if(dicWin[seatPosition])
				{
					winSeats.Add(seatPosition);
				}
				else
				{
					loseSeats.Add(seatPosition);
				}
			}

			// Every loser sends coins to every winner, each flight carrying the loser's full
			// amount: one loser and two winners give two flights of the same value. dicChangeChip
			// must hold a key for every losing seat or the lookup throws.
			for (int i = 0; i < loseSeats.Count; i++)
			{
				int loseSeat = loseSeats[i];
				for (int j = 0; j < winSeats.Count; j++)
				{
					int winSeat = winSeats[j];
					long changeChip = dicChangeChip[loseSeat];
                    EachPlayerGoldFly(loseSeat, winSeat, changeChip);
					Debug.LogWarning("fromSeatPosition---------->>" +loseSeat + "---------->>toSeatPosition"+ winSeat);
				}
			}

			SoundMgr.Instance.PlayVoice("win_coin");

			// Winner highlights start 1.6 seconds later, once the coin flights have had time to
			// land.
			StartCoroutine(CoPlayFx_GoldSwipeLight(winSeats));
		}

		void EachPlayerGoldFly(int fromSeatPosition, int toSeatPosition, long changeChip) {
			// A losing seat without a registered parent is skipped; a winner without one is passed
			// as a null destination.
			if (!_dicResultGoldFlyParent.ContainsKey(fromSeatPosition)) {
				return;
			}
			var fromParent = _dicResultGoldFlyParent[fromSeatPosition];
			Transform toParent = null;


			if(_dicResultGoldFlyParent.ContainsKey(toSeatPosition))
			{
				toParent = _dicResultGoldFlyParent[toSeatPosition];
			}

			// The shared template may still be null if its async load has not finished.
			TableManager.Instance.TableGoldFly(_fxResultGoldFlyPrefab , fromParent, toParent, changeChip, GoFastManager.Instance.tableInfo.config.winCoinLimit);
		}
		#endregion

		/// <summary>
		/// 播放UI特效
		/// </summary>
		FxLoader PlayUiFx(string fxName, float duration, Vector3 pos) {
			// The callback reparents the effect into the scene UI layer, resets its local
			// transform, then sets the world position last so the reset does not overwrite it.
			return FxMgr.Instance.CreateFx(fxName, duration, true,
									   (FxLoader fxLoader, object o) => {
										   Transform tran = fxLoader.transRoot;
										   tran.SetParent(DDZUIMgr.Instance.layers[UILayers.SceneLayer.Name].transform);
										   tran.LocalNormalize();
										   tran.position = pos;
									   });
		}


		void DestroyFx_GoldFly() {
			if (null != _fxResultGoldFlyPrefab) {
				// Destroys the hidden coin-fly template; coin flights started later get a
				// destroyed template.
				Destroy(_fxResultGoldFlyPrefab.gameObject);
			}
		}

		IEnumerator CoPlayFx_GoldSwipeLight(List<int> listWin)
		{
			float delayeTime = 1.6f;
			// Uses a wait object from WaitForTimeMgr, whereas GetBombShowEnd creates a new
			// WaitForSeconds each time.
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(delayeTime);

			for (int i = 0; i < listWin.Count; ++i)
			{
				int seatPosition = listWin[i];
				// Seats without a registered parent transform get no highlight.
				if (		_dicResultGoldFlyParent.ContainsKey(seatPosition)
						)
				{
					Transform tran = _dicResultGoldFlyParent[seatPosition];
					PlayUiFx("juesepaiwei/jinbixijie_01.prefab", 1f, tran.position);
				}
			}
		}

		

		public void PlayGoFastBombStandbyFx(bool isShow,int bombType)
		{
            // Hides all six prompts first so that switching bomb type or hiding never leaves an
            // old prompt on screen.
            for (var i = 0; i < bombStandbyFxNameList.Count; i++)
            {
				string temString = bombStandbyFxNameList[i];
                if (_uiTableGoFast != null)
                {
					_uiTableGoFast.SetBombStandBy(false,temString);
				}
				
			}

			if (isShow)
			{
				string temString ="";
				// Maps each bomb card type to its prompt: CT_DOUBLE_THREE shows the 5 prompt,
				// CT_CONTINUE_THREE the 6 prompt, CT_CONTINUE_FOUR the 7, CT_THREE_CONTINUE_FOUR
				// the 8, CT_THREE the 3W and CT_COUPLE_CONTINUE_FOUR the 4W.
				if (bombType == (int)MJ.CardHelper.CardType.CT_DOUBLE_THREE)
				{
					temString = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_5_zi.prefab";
				}
				else if (bombType == (int)MJ.CardHelper.CardType.CT_CONTINUE_THREE)
				{
					temString = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_6_zi.prefab";
				} 
				else if (bombType == (int)MJ.CardHelper.CardType.CT_CONTINUE_FOUR)
				{
					temString = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_7_zi.prefab";
				}
				else if (bombType == (int)MJ.CardHelper.CardType.CT_THREE_CONTINUE_FOUR)
				{
					temString= "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_8_zi.prefab";
				}
				else if (bombType == (int)MJ.CardHelper.CardType.CT_THREE)
				{
					temString = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_3W_zi.prefab";
				}
				else if (bombType == (int)MJ.CardHelper.CardType.CT_COUPLE_CONTINUE_FOUR)
				{
					temString = "DDZ_biaodekuai_game_paitip_effect/DDZ_game_bdk_paitip_4W_zi.prefab";
				}
				
				if (_uiTableGoFast != null)
				{
					_uiTableGoFast.SetBombStandBy(true, temString);
				}
			}
		}


		#region 玩家出牌、走马、听牌、炸弹特效(飚得快相关)
		/// <summary>
		/// 播放关门特效
		/// </summary>
		/// <param name="posTran">Position tran.</param>
		/// <param name="seatIndex">Seat index.</param>
		public void PlayFx_PlayGuanMen(Transform posTran, int seatIndex)
		{
			// All four seats play the same 1.33-second prefab; seats 2 and 4 shift it down by 160
			// units, seat 1 passes 1 as the last argument where the others pass 0, and any other
			// seat index plays nothing.
			if (seatIndex == 1)
			{
				if (_uiTableGoFast != null)
				{
					StartCoroutine(
						_uiTableGoFast.LoadEffectFromPool("DDZ_GDY/guanmen/TableGuanMenEffect.prefab", 1.33f, posTran, 0, Vector3.zero, false, false, 1)
					);
				}
			}
			else if (seatIndex == 2)
			{
				if (_uiTableGoFast != null)
				{

					StartCoroutine(
						_uiTableGoFast.LoadEffectFromPool("DDZ_GDY/guanmen/TableGuanMenEffect.prefab", 1.33f, posTran, 0, new Vector3(0, -160, 0), false, false, 0)
					);
				}
			}
			else if (seatIndex == 3)
			{
				if (_uiTableGoFast != null)
				{

					StartCoroutine(
						_uiTableGoFast.LoadEffectFromPool("DDZ_GDY/guanmen/TableGuanMenEffect.prefab", 1.33f, posTran, 0, Vector3.zero, false, false, 0)
					);
				}
			}
			else if (seatIndex == 4)
			{
				if (_uiTableGoFast != null)
				{
					StartCoroutine(
						_uiTableGoFast.LoadEffectFromPool("DDZ_GDY/guanmen/TableGuanMenEffect.prefab", 1.33f, posTran, 0, new Vector3(0, -160, 0), false, false, 0)
					);
				}
			}
		}
		#region 飚得快的炸弹处理

		public void PlayFx_PlayCardBomb2D(int seatPosition, Transform pos)
		{

			// 判断是否是本玩家
			if (GameCommon.IsMySeatPosition(seatPosition))
			{
				// 自家的炸弹  播放  自家炸弹飞到我屁股后面的特效
				GoFastManager.Instance.PlayFx("ZhadanEff/BombFlyOff_B.prefab", pos, 3f);
				// Each seat direction plays its own fly-off prefab for 3 seconds plus the shared
				// 1.2-second blast; a seat matching no direction still gets the shake and the end
				// event.
				GoFastManager.Instance.PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f);

			}

			// 二号玩家
			else if (GameCommon.IsLeftSeatPosition(seatPosition))
			{
				GoFastManager.Instance.PlayFx("ZhadanEff/BombFlyOff_L.prefab", pos, 3f);
				GoFastManager.Instance.PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f);
			}
			else if (GameCommon.IsRightSeatPosition(seatPosition))
			{
				GoFastManager.Instance.PlayFx("ZhadanEff/BombFlyOff_R.prefab", pos, 3f);
				GoFastManager.Instance.PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f);
			}
			else if (GameCommon.IsOppositeSeatPosition(seatPosition))
			{
				GoFastManager.Instance.PlayFx("ZhadanEff/BombFlyOff_T.prefab", pos, 3f);
				GoFastManager.Instance.PlayFx("ZhadanEff/BombBlast.prefab", pos, 1.2f);
			}

			ShakeForCardBomb();

			// The end event waits the same 1.2 seconds as the blast effect.
			StartCoroutine(GetBombShowEnd(1.2f));
		}

		void ShakeForCardBomb()
		{
			if (DDZUIMgr.Instance.GetWindowActive<UITableRun>())
			{
				UITableRun tableViewUI = DDZUIMgr.Instance.GetWindowView<UITableRun>();
				if (null != tableViewUI)
				{
					// Assigning the clip makes the following Play() run the "Shake" clip on the
					// UITableRun view's Animation.
					tableViewUI.GetComponent<Animation>().clip = tableViewUI.GetComponent<Animation>().GetClip("Shake");
					tableViewUI.GetComponent<Animation>().Play();
				}
			}
		}

		// 炸弹特效延时结束
		IEnumerator GetBombShowEnd(float effEndTime)
		{
			yield return new WaitForSeconds(effEndTime);
			// BEFORE_SHOW_BULLET_EFF is sent only if BFGetBulletMgr has a reward effect waiting,
			// after the bomb effect's time has passed.
			if (BFGetBulletMgr.Instance.showBulletRewardGetEff)
			{
				EventCenter.Instance.SendEvent(EventDefine.BEFORE_SHOW_BULLET_EFF);
			}
		}

		// 3D炸弹特效(这里的动画播放时间比特效播放时间长  特效播放完以后久保持最后一张图不动  提高特效的真实感)
		public void PlayFx_PlayCardBom3D(int outBombType, string fxNameUse, int gender)
		{
			string effPath = "";
			float posX = 0;
			float posY = 0;
			string voiceStr = "";
			string voiceStr2 = "";
			string voicePath = "male";
			// Gender only picks the folder part of the second voice name: a female player dropping
			// CT_CONTINUE_FOUR hears "table_voice_female_dbz_6".
			if (gender == (int)Gender.Female)
			{
				voicePath = "female";
			}

			// Each bomb type sets an effect prefab, two numbers handed to SetBombBoom as its
			// fourth and sixth arguments, a shared bomb sound and a gendered voice.
			if (outBombType == (int)MJ.CardHelper.CardType.CT_DOUBLE_THREE)
			{
				effPath = "DDZ_biaodekuai_hupai_01_saiche/DDZ_biaodekuai_hupai_01_saiche_5X.prefab";
				posX = 1f;
				posY = 1.83f;
				voiceStr = "goFast_bomb_1";
				voiceStr2 = string.Format("table_voice_{0}_dbz_3", voicePath);
			}
			else if (outBombType == (int)MJ.CardHelper.CardType.CT_CONTINUE_THREE)
			{
				effPath = "DDZ_biaodekuai_hupai_01_saiche/DDZ_biaodekuai_hupai_01_saiche_6x.prefab";
				posX = 1f;
				posY = 1.83f;
				voiceStr = "goFast_bomb_1";
				voiceStr2 = string.Format("table_voice_{0}_dbz_5", voicePath);
			}
			else if (outBombType == (int)MJ.CardHelper.CardType.CT_CONTINUE_FOUR)
			{
				effPath = "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_7X.prefab";
				posX = 1f;
				posY = 4.5f;
				voiceStr = "goFast_bomb_3";
				voiceStr2 = string.Format("table_voice_{0}_dbz_6", voicePath);
			}

			else if (outBombType == (int)MJ.CardHelper.CardType.CT_THREE_CONTINUE_FOUR)
			{
				effPath = "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_8X.prefab";
				posX = 1.333f;
				posY = 4.5f;
				voiceStr = "goFast_bomb_3";
				voiceStr2 = string.Format("table_voice_{0}_dbz_10", voicePath);
			}
			else if (outBombType == (int)MJ.CardHelper.CardType.CT_THREE)
			{
				effPath = "DDZ_biaodekuai_hupai_02_saiche/DDZ_biaodekuai_hupai_02_saiche_3W.prefab";
				posX = 1.333f;
				posY = 4f;
				voiceStr = "goFast_bomb_2";
				voiceStr2 = string.Format("table_voice_{0}_wuwangzha_4", voicePath);
			}
			else if (outBombType == (int)MJ.CardHelper.CardType.CT_COUPLE_CONTINUE_FOUR)
			{
				effPath = "DDZ_biaodekuai_hupai_03_saiche/DDZ_biaodekuai_hupai_03_saiche_4W.prefab";
				posX = 1.333f;
				posY = 4.5f;
				voiceStr = "goFast_bomb_3";
				voiceStr2 = string.Format("table_voice_{0}_wuwangzha_6", voicePath);
			}

			// Both voices are played only when the UI view exists, together with the effect.
			if (_uiTableGoFast != null)
			{
				SoundMgr.Instance.PlayVoice(voiceStr);
				SoundMgr.Instance.PlayVoice(voiceStr2);
				StartCoroutine(_uiTableGoFast.SetBombBoom(fxNameUse, effPath, false, posX, new Vector3(0f, 0f, 0f), posY));
			}

		}
		#endregion
		#region 飚得快的王炸

		/// <summary>
		/// 播放王炸特效(2D)
		/// </summary>
		/// <param name="pathPos">Path position.</param>
		/// <param name="bombPos">Bomb position.</param>
		/// <param name="isMyself">If set to <c>true</c> is myself.</param>
		public void New_PlayFx_PlayCardRocket2D(Transform pathPos, Transform bombPos,bool isMyself = false)
		{	
			SoundMgr.Instance.PlayVoice (Singleton<ThemeMgr>.Instance.GetPathByName("voiceWangzha2")); 

			// The own player's rocket first plays a take-off effect shifted 100 units along x,
			// then the blast 0.4 seconds later; other players' rockets go straight to the blast.
			if (isMyself)
			{
				// IS_PLAY_ROCKET_TO_CLOSE_GPS is sent with 1 now and -1 when the sequence ends:
				// after 2.3 seconds (0.4 + 1.9) for the own player and 1.9 seconds for others.
				EventCenter.Instance.SendEvent (EventDefine.IS_PLAY_ROCKET_TO_CLOSE_GPS, 1);
				PlayFx( Singleton<ThemeMgr>.Instance.GetPathByName("rocketTakeOff") , pathPos, 3f ,false, new UnityEngine.Vector3(100f,0f,0f));
				Sequence rocketSeq = DOTween.Sequence ();
				rocketSeq.AppendInterval (0.4f);
				rocketSeq.AppendCallback (() =>
				{
					PlayFx( Singleton<ThemeMgr>.Instance.GetPathByName("rocketBlast") , bombPos, 3f );
				});
				rocketSeq.AppendInterval (1.9f);
				rocketSeq.AppendCallback (() =>
				{
					EventCenter.Instance.SendEvent (EventDefine.IS_PLAY_ROCKET_TO_CLOSE_GPS, -1);

				});
			}
			else
			{
				EventCenter.Instance.SendEvent (EventDefine.IS_PLAY_ROCKET_TO_CLOSE_GPS, 1);
				Sequence rocketSeq = DOTween.Sequence ();
				rocketSeq.AppendCallback (() =>
				{
					PlayFx( Singleton<ThemeMgr>.Instance.GetPathByName("rocketBlast") , bombPos, 3f );
				});
				rocketSeq.AppendInterval (1.9f);
				rocketSeq.AppendCallback (() =>
				{
					EventCenter.Instance.SendEvent (EventDefine.IS_PLAY_ROCKET_TO_CLOSE_GPS, -1);
				});
			}


			// This shake targets the UITableGoFast window, unlike the bomb shake that targets
			// UITableRun.
			ShakeForCardRocket();

			StartCoroutine(GetBombShowEnd(1.5f));				
		}


		/// <summary>
		/// 播放特效
		/// </summary>
		/// <param name="path">Path.</param>
		/// <param name="tran">Transform.</param>
		/// <param name="destroyTime">Destroy time.</param>
		/// <param name="isfanzhuan">If set to <c>true</c> isfanzhuan.</param>
		public void PlayFx(string path, Transform tran, float destroyTime = 3f, bool isfanzhuan = false,Vector3 offset = default)
		{
			// Returns without loading when the path is empty or the parent is null.
			if(string.IsNullOrEmpty(path) || tran == null)
			{
				return;
			}
			ResourceMgr.Instance.LoadEff<GameObject>(path, (go)=> {

				Transform tempTran = Instantiate(go, tran).transform;
				tempTran.gameObject.SetActive(true);
				//直接Destroy有时候会闪烁所以给一个时长
				tempTran.gameObject.AddComponent<DestroyByTime>().destroyTime = destroyTime;
				// The offset is added only to a RectTransform's local position, so effects without
				// one ignore it.
				RectTransform temRect = tempTran.GetComponent<RectTransform>();
				if(temRect)
				{
					temRect.localPosition += offset;
				}
				if (isfanzhuan)
				{
					tempTran.localScale = new Vector3(-1f, 1f, 1f);
				}
			}, false);
		}

		void ShakeForCardRocket()
		{
			if (DDZUIMgr.Instance.GetWindowActive<UITableGoFast>())
			{
				UITableGoFast tableViewUIGoFast = DDZUIMgr.Instance.GetWindowView<UITableGoFast>();
				if (null != tableViewUIGoFast)
				{
					// Plays the "ShakeForRocket" clip by making it the Animation's default clip
					// before Play().
					tableViewUIGoFast.GetComponent<Animation>().clip = tableViewUIGoFast.GetComponent<Animation>().GetClip("ShakeForRocket");
					tableViewUIGoFast.GetComponent<Animation>().Play();
				}
			}
		}
		#endregion
		#endregion

	}


}
