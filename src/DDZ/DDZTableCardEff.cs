/*
 * Drives the card-table effects for the local hand and the played-card areas. Under the selected
 * hand cards it lays out fire, lightning and long-card hint effects. It also plays an aircraft
 * idle and fly animation, title pop-ups that fly to a player's head, and entry tweens for cards
 * just played at each seat, with variants for several rule sets. initData stores the hand, fire
 * and effect parents, finds the aircraft parent and starts LoadRes, which loads each prefab in
 * turn into a field; the show methods instantiate those cached prefabs, so they depend on that
 * load having reached them. Layout math comes from the hand's GridLayoutGroup and scale. The
 * out-card methods share four per-seat anchors captured on first use, the aircraft methods send a
 * bloom event when the idle clip starts and the release when it is hidden, and a theme-change
 * event reloads only the aircraft prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;
using System.Linq;
using DDZ.UI;
using DDZ;
using Spine.Unity;
using Cinemachine;
using DDZ.PersonalInfo;
using YooAsset;
using UnityEngine.Rendering;
using Spine;
using QFramework;

namespace DDZ
{
	/// <summary>
	/// Reached as a MonoSingleton. Its state is the cached prefab fields, the three parent
	/// transforms stored by initData, the single reused aircraft Animator, and four nullable seat
	/// anchors shared by the ShowOutCardAni variants.
	/// </summary>
	public class DDZTableCardEff : MonoSingleton<DDZTableCardEff>
	{

		/// <summary>
		/// Seat keys matched by GetInitPos and GetPlayPos. A seatPos equal to none of them leaves
		/// every anchor untouched and makes GetPlayPos return Vector3.one.
		/// </summary>
		public const string selfS = "selfSeat";
		public const string leftS = "leftSeat";
		public const string rightS = "rightSeat";
		public const string oppositeS = "oppositeSeat";


		private Transform _myCardsEffTran; //我的牌特效父节点
		/// <summary>
		/// Every fire and lightning instance lives here. showZhaDanFire reuses the children and
		/// rewrites this transform's GridLayoutGroup spacing, while the Commom, TALVARIO and GoFast
		/// variants destroy the old children and place new ones by anchoredPosition.
		/// </summary>
		private Transform _myCardsFireTran; //我的牌火花父节点
		/// <summary>
		/// Hand parent. Its GridLayoutGroup cellSize and spacing, times localScale.x, give the card
		/// pitch that every effect layout uses, and initData looks for the FX anchor under its
		/// parent.
		/// </summary>
		private Transform _myCardsTran; //我的牌父节点

		/// <summary>
		/// Chosen in ShowFeiZhaTeXiao by long count: 3 picks _effPrefab3, 2 picks _effPrefab2, and
		/// any other count falls back to _effPrefab1.
		/// </summary>
		private GameObject _effPrefab1;
		private GameObject _effPrefab2;
		private GameObject _effPrefab3;
		/// <summary>
		/// Default fire. showZhaDanFire uses it, the XL branch uses it for four or fewer cards, and
		/// GoFast uses it for Common, Boom3 and unmatched bomb types.
		/// </summary>
		private GameObject _firePrefab;

		/// <summary>
		/// When ShowZhaDanFireCommom runs with isXL, purple covers five or six selected cards and
		/// green covers seven or more.
		/// </summary>
		private GameObject _purpleFirePrefab;
		private GameObject _greenFirePrefab;
		/// <summary>
		/// Lightning set for ShowZhaDanFireTALVARIO: exactly two cards use _blueLightningPrefab,
		/// exactly three use _greenLightningPrefab, and every other count uses
		/// _goldLightningPrefab.
		/// </summary>
		private GameObject _greenLightningPrefab;
		private GameObject _blueLightningPrefab;
		private GameObject _goldLightningPrefab;
		/// <summary>
		/// GoFast fire set keyed by bombType: 1 for SmallBombQK and NatureBomb, 2 for BigBombQK, 3
		/// for SmallBombHH and NaughtyBomb, 4 for BigBombHH.
		/// </summary>
		private GameObject _goFastfirePrefab1;  
		private GameObject _goFastfirePrefab2;
		private GameObject _goFastfirePrefab3;
		private GameObject _goFastfirePrefab4; 
		/// <summary>
		/// Instantiated under the seat's effect parent whenever a crush check passes, then removed
		/// by DestroyByTime after 2 seconds.
		/// </summary>
		private GameObject _crush2DeathPrefab;

		/// <summary>
		/// Loaded through a theme path key, so it is replaced when the theme changes.
		/// _aircraftAnimator is the live instance built from it.
		/// </summary>
		private GameObject _aircraftPrefab;
		private GameObject _lastRoundPrefab;

		/// <summary>
		/// Single reused aircraft instance. It is null until showAircraftStayAni first instantiates
		/// the prefab, afterwards only toggled active, and set back to null on theme change so the
		/// next stay call builds one from the reloaded prefab.
		/// </summary>
		private Animator _aircraftAnimator;

		/// <summary>
		/// Parent of the aircraft instance, found by path under the hand parent's parent in
		/// initData.
		/// </summary>
		private Transform _fxTran;

		/// <summary>
		/// Becomes true only after LoadRes has run its last load.
		/// </summary>
		private bool isinitfinsh = false;

		/// <summary>
		/// Seat anchors for the out-card effect parents. Each is captured once, from the effect
		/// parent's localPosition, before GetPlayPos moves it; without the cache a second play
		/// would read the already shifted position and add the seat offset again.
		/// </summary>
		private Vector3? _initPosSelf = null;
		private Vector3? _initPosLeft = null;
		private Vector3? _initPosRight = null;
		private Vector3? _initPosOpposite = null;

		// 龙王斗出牌相关资源
		private const string FEIZHA_PREFAB1 = "EffPref/DDZ_longwangdou_junei_tipai_effect_normal/DDZ_longwangdou_junei_tipai_effect_normal_01.prefab";
		/// <summary>
		/// Resource keys for LoadRes; each is loaded once and kept in its matching prefab field.
		/// </summary>
		private const string FEIZHA_PREFAB2 = "EffPref/DDZ_longwangdou_junei_tipai_effect_normal/DDZ_longwangdou_junei_tipai_effect_normal_02.prefab";
		private const string FEIZHA_PREFAB3 = "EffPref/DDZ_longwangdou_junei_tipai_effect_normal/DDZ_longwangdou_junei_tipai_effect_normal_03.prefab";
		private const string FIRE_PREFAB   = "EffPref/DDZ_XL_ShouPai_HuoYan/DDZ_XL_ShouPai_HuoYan.prefab";
		private const string PURPLEFIRE_PREFAB = "EffPref/DDZ_XL_ShouPai_HuoYan/DDZ_XL_ShouPai_HuoYan_02_purple.prefab"; 
		private const string GREENFIRE_PREFAB = "EffPref/DDZ_XL_ShouPai_HuoYan/DDZ_XL_ShouPai_HuoYan_03_green.prefab";
		private const string CRUSH2DEATH_PREFAB = "EffPref/DDZ_XL_PaiPai/DDZ_XL_PaiPai.prefab";
		private const string AIRCEAFT_PREFAB = "EffPref/DDZ_XL_FeiJi_new/DDZ_XL_FeiJi_new.prefab";
		private const string LASTROUND_PREFAB = "EffPref/DDZ_PaiZuo_Pai_End/DDZ_PaiZuo_Pai_End.prefab";
		private const string GOFAST_FIRE_01 = "EffPref/DDZ_XL_ShouPai_HuoYan/DDZ_biaodekuai_ShouPai_HuoYan_01.prefab";
		private const string GOFAST_FIRE_02 = "EffPref/DDZ_XL_ShouPai_HuoYan/DDZ_biaodekuai_ShouPai_HuoYan_02.prefab";
		private const string GOFAST_FIRE_03 = "EffPref/DDZ_XL_ShouPai_HuoYan/DDZ_biaodekuai_ShouPai_HuoYan_03.prefab";  
		private const string GOFAST_FIRE_04 = "EffPref/DDZ_XL_ShouPai_HuoYan/DDZ_biaodekuai_ShouPai_HuoYan_04.prefab";   
		/// <summary>
		/// These paths double as instance names: the TiPai load methods rename each instance to its
		/// path so that GetEffGObj can find it again by name.
		/// </summary>
		private string path1 = "EffPref/DDZ_2024_longpai_tipai/DDZ_2024_longpai_tipai1.prefab";
		private string path2 = "EffPref/DDZ_2024_longpai_tipai/DDZ_2024_longpai_tipai2.prefab";
		private string path3 = "EffPref/DDZ_2024_longpai_tipai/DDZ_2024_longpai_tipai3.prefab";
		private string path3Long = "EffPref/DDZ_2024_longpai_tipai/DDZ_longpai_tipai_long.prefab";
		private const string LIGHTNING_PREFAB_01 = "EffPref/DDZ_qiwangtie_shoupai_effect_shandian/DDZ_qiwangtie_shoupai_effect_shandian_01.prefab"; 
		private const string LIGHTNING_PREFAB_02 = "EffPref/DDZ_qiwangtie_shoupai_effect_shandian/DDZ_qiwangtie_shoupai_effect_shandian_02.prefab";
		private const string LIGHTNING_PREFAB_03 = "EffPref/DDZ_qiwangtie_shoupai_effect_shandian/DDZ_qiwangtie_shoupai_effect_shandian_03.prefab";
		/// <summary>
		/// Picked in ShowDesignationAni by designation.dynamicType 1 or 2 when the item config
		/// gives no prefab path.
		/// </summary>
		private const string DESIGNATION_PREFAB_1 = "Extend/Item/Prefab/Designation/DDZ_chenghao_C/DDZ_chenghao_C_tiangangxing.prefab";
		private const string DESIGNATION_PREFAB_2 = "Extend/Item/Prefab/Designation/DDZ_chenghao_C/DDZ_chenghao_C_dishaxing.prefab";
		private GameObject _longGObj1;
		private GameObject _longGObj2;
		private GameObject _longGObj3;
		private GameObject _longGObjLong;
		/// <summary>
		/// Honor title prefabs. When one is set, ShowDesignationAni_Honor instantiates it at once
		/// instead of loading by path.
		/// </summary>
		private GameObject _designationPrefab_Juji;
		private GameObject _designationPrefab_Cishan;
		private const string DESIGNATION_PREFAB_Juji = "";
		private const string DESIGNATION_PREFAB_Cishan = "";
		/// <summary>
		/// Must run before any effect call, because every method reads the stored parents and the
		/// prefabs that LoadRes fills. The FX anchor is found relative to myCardsTran.parent.
		/// Loading runs as a coroutine on this object, so it stops if the GameObject is
		/// deactivated, and a second call starts another load over the same fields.
		/// </summary>
		public void initData(Transform myCardsTran, Transform myCardsFireTran, Transform myCardsEffTran = null)
		{
			_myCardsTran = myCardsTran;
			_myCardsFireTran = myCardsFireTran;
			_myCardsEffTran = myCardsEffTran;
			this._fxTran = myCardsTran.parent.transform.Find("BottomParent/FxUiPos_My");
			StartCoroutine(LoadRes());
		}
		/// <summary>
		/// Registration follows the enabled state: the theme listener is added on each enable and
		/// removed on disable, so a disabled instance does not receive reloads.
		/// </summary>
		private void OnEnable()
		{
			OnAddListener();
		}  
		private void OnDisable()
		{
			OnRemoveListener();
		}
		private void OnAddListener()
		{
            EventCenter.Instance.Register(EventDefine16_ResChange.ResChange, ReLoadEffectForChangeTheme);
		}
		private void OnRemoveListener()
		{
            EventCenter.Instance.Unregister(EventDefine16_ResChange.ResChange, ReLoadEffectForChangeTheme);
		}
        /// <summary>
        /// Hides the aircraft before dropping the Animator reference. HideAircraftAni needs the
        /// live Animator to send the bloom release while an idle clip plays; clearing the field
        /// first would skip that -1 after a +1 was sent.
        /// </summary>
        private void ReLoadEffectForChangeTheme()
        {
            HideAircraftAni();
            _aircraftPrefab = null;
            _aircraftAnimator = null;
            StartCoroutine(ReLoadEffect());
        }
        /// <summary>
        /// Reloads only the aircraft prefab from the current theme key. The other prefabs use fixed
        /// paths and are kept as loaded.
        /// </summary>
        private IEnumerator ReLoadEffect()
        {
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(Singleton<ThemeMgr>.Instance.GetFullPathByKey("feijiReady"), typeof(GameObject), (pref) =>
            {
                _aircraftPrefab = pref as GameObject;
            }, false);
        }
		/// <summary>
		/// Loads prefabs strictly one after another, each yield waiting for the previous
		/// CoLoadAsync to finish. Each result is stored with an as-cast, so an asset that is not a
		/// GameObject becomes null. The first yield defers the work by one frame after initData.
		/// </summary>
		public IEnumerator LoadRes()
		{
			yield return null;

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(FEIZHA_PREFAB1, typeof(GameObject), (pref) =>
            {
                _effPrefab1 = pref as GameObject;
            }, false);

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(FEIZHA_PREFAB2, typeof(GameObject), (pref) =>
            {
                _effPrefab2 = pref as GameObject;
            }, false);

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(FEIZHA_PREFAB3, typeof(GameObject), (pref) =>
            {
                _effPrefab3 = pref as GameObject;
            }, false);

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(FIRE_PREFAB, typeof(GameObject), (pref) =>
            {
                _firePrefab = pref as GameObject;
            }, false);
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(PURPLEFIRE_PREFAB, typeof(GameObject), (pref) =>
            {
                _purpleFirePrefab = pref as GameObject;
            }, false);
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(GREENFIRE_PREFAB, typeof(GameObject), (pref) =>
            {
                _greenFirePrefab = pref as GameObject;
            }, false);
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(LIGHTNING_PREFAB_01, typeof(GameObject), (pref) =>
            {
                _greenLightningPrefab = pref as GameObject;
            }, false);
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(LIGHTNING_PREFAB_02, typeof(GameObject), (pref) =>
            {
                _blueLightningPrefab = pref as GameObject;
            }, false);
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(LIGHTNING_PREFAB_03, typeof(GameObject), (pref) =>
            {
                _goldLightningPrefab = pref as GameObject;
            }, false);
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(GOFAST_FIRE_01, typeof(GameObject), (pref) =>
            {
                _goFastfirePrefab1 = pref as GameObject;
            }, false);
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(GOFAST_FIRE_02, typeof(GameObject), (pref) =>
            {
                _goFastfirePrefab2 = pref as GameObject;
            }, false);
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(GOFAST_FIRE_03, typeof(GameObject), (pref) =>
            {
                _goFastfirePrefab3 = pref as GameObject;
            }, false);
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(GOFAST_FIRE_04, typeof(GameObject), (pref) =>
            {
                _goFastfirePrefab4 = pref as GameObject;
            }, false);
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CRUSH2DEATH_PREFAB, typeof(GameObject), (pref) =>
            {
                _crush2DeathPrefab = pref as GameObject;
            }, false);
			

			yield return null;
            // Uses the same theme-resolved key as ReLoadEffect, so the first load and a theme
            // reload resolve the aircraft the same way.
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(Singleton<ThemeMgr>.Instance.GetFullPathByKey("feijiReady"), typeof(GameObject), (pref) =>
            {
                _aircraftPrefab = pref as GameObject;
            }, false);
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(LASTROUND_PREFAB, typeof(GameObject), (pref) =>
            {
                _lastRoundPrefab = pref as GameObject;
            }, false); 

            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(path1, typeof(GameObject), (pref) =>
            {
                _longGObj1 = pref as GameObject;
            }, false);
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(path2, typeof(GameObject), (pref) =>
            {
                _longGObj2 = pref as GameObject;
            }, false);
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(path3, typeof(GameObject), (pref) =>
            {
                _longGObj3 = pref as GameObject;
            }, false);
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(path3Long, typeof(GameObject), (pref) =>
            {
                _longGObjLong = pref as GameObject;
            }, false);
			// Set after the final load, so it marks that the whole sequence ran, not that every
			// prefab was found.
			isinitfinsh = true;
		}
		/// <summary>
		/// Clears any fire and aircraft left from the previous selection first, so a selection that
		/// matches neither branch still leaves the hand clean. The three feiji types are tested
		/// before the numeric check, so they get the aircraft and no fire. For example, type 13
		/// with showFire false only hides.
		/// </summary>
		public void showTypeAni(int cardsType, Vector3 position, int selectCount, bool showFire = true)
		{
			HideFireEff();
			HideAircraftAni();
            if (cardsType == GameEnum.DDZCardsType.feiji3 || cardsType == GameEnum.DDZCardsType.feiji3dai2dan || cardsType == GameEnum.DDZCardsType.feiji3dai2duizi)
			{
				showAircraftStayAni();
			}

			else if (cardsType > 12 && showFire)
			{
				showZhaDanFire(position, selectCount);
			}
		}

		/// <summary>
		/// 显示飞机待机动画
		/// </summary>
        public void showAircraftStayAni()
        {
            // The first call builds the instance from the prefab under _fxTran and starts the idle
            // clip for the active theme at time 0. Nothing happens while the prefab is still
            // unloaded. The BLOOM_ENABLE +1 sent here matches the -1 that HideAircraftAni sends
            // while an idle clip plays.
            if (_aircraftAnimator == null )
            {
                if( _aircraftPrefab != null )
                {
                    var newGo = GameObject.Instantiate(_aircraftPrefab, this._fxTran);
                    newGo.transform.LocalNormalize();
                    _aircraftAnimator = newGo.transform.GetComponent<Animator>();
                    newGo.SetActive(true);
                    if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                    {
                        _aircraftAnimator.Play("DDZ_FeiJi_start", 0, 0f);
                    }
                    else
                    {
                        _aircraftAnimator.Play("DDZ_XL_FeiJi_daiji", 0, 0f);
                    }
                    EventCenter.Instance.SendEvent(EventDefine.BLOOM_ENABLE, 1);
                }


            }
            else
            {
                // Later calls send the bloom +1 only on a transition into idle. That happens when
                // the instance was hidden, or when it was visible on another clip such as the fly
                // clip, which HideAircraftAni does not count. Replaying while already idle sends
                // nothing.
                bool isNeedEvent = !_aircraftAnimator.gameObject.activeSelf;
                _aircraftAnimator.gameObject.SetActive(true);

                AnimatorClipInfo[] clipInfos = _aircraftAnimator.GetCurrentAnimatorClipInfo(0);
                if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                {
                    if (!isNeedEvent && clipInfos != null && clipInfos.Length > 0)
                    {
                        isNeedEvent = clipInfos[0].clip.name != "DDZ_FeiJi_start";
                    }
                    // A zero-length CrossFade switches to the idle state at once instead of
                    // blending from the current clip.
                    _aircraftAnimator.CrossFade("DDZ_FeiJi_start", 0f, 0);
                }
                else
                {
                    if (!isNeedEvent && clipInfos != null && clipInfos.Length > 0)
                    {
                        isNeedEvent = clipInfos[0].clip.name != "DDZ_XL_FeiJi_daiji";
                    }
                    _aircraftAnimator.CrossFade("DDZ_XL_FeiJi_daiji", 0f, 0);
                }
                
                if (isNeedEvent)
                    EventCenter.Instance.SendEvent(EventDefine.BLOOM_ENABLE, 1);
            }
        }
		/// <summary>
		/// Hides first, so an idle clip releases its bloom count, then reactivates the same
		/// instance and plays the fly clip from the start; the fly clip sends no bloom event. Does
		/// nothing until showAircraftStayAni has created the Animator.
		/// </summary>
		public void showAircraftGoAni()
		{
			if(_aircraftAnimator != null)
			{
				HideAircraftAni();
				_aircraftAnimator.gameObject.SetActive(true);
                if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                {
                    _aircraftAnimator.Play("DDZ_FeiJi_fly", 0, 0f);
                }
                else
                {
                    _aircraftAnimator.Play("DDZ_XL_FeiJi_fei", 0, 0f);
                }
				SoundMgr.Instance.PlayVoice(Singleton<ThemeMgr>.Instance.GetPathByName("voiceFeiji1"));
			}
		}
        public void HideAircraftAni()
        {
            // Acts only on a visible instance. The -1 is sent only while an idle clip is current
            // (start or Loop for theme resources, daiji otherwise), which matches the clips that
            // showAircraftStayAni sends +1 for. The instance is then deactivated whatever the
            // clip.
            if( _aircraftAnimator != null && _aircraftAnimator.gameObject.activeSelf )
            {
                var clipInfos = _aircraftAnimator.GetCurrentAnimatorClipInfo(0);

                if (clipInfos != null && clipInfos.Length > 0 )
                {
                    bool needEffect = false;
                    if (Singleton<ThemeMgr>.Instance.IsThemeTypeRes())
                    {
                        needEffect = clipInfos[0].clip.name == "DDZ_FeiJi_start" || clipInfos[0].clip.name == "DDZ_FeiJi_Loop";
                    }
                    else
                    {
                        needEffect = clipInfos[0].clip.name == "DDZ_XL_FeiJi_daiji";
                    }
                    if (needEffect)
                        EventCenter.Instance.SendEvent(EventDefine.BLOOM_ENABLE, -1);
                }
                _aircraftAnimator.gameObject.SetActive(false);
                
            }
        }
        /// <summary>
        /// 播放火花法（出牌时）
        /// </summary>
        /// <param name="position">当前选中牌节点的翻转Pivot坐标</param>
        /// <param name="selectCardsCount">当前选中的牌的数量</param>
        public void showZhaDanFire( Vector3 position, int selectCardsCount)
		{
			HideFireEff();

			// The target fire pitch and each particle scale with the screen ratio, while
			// startSpace stays in unscaled units.
			var ratioScale = GameCommon.GetScreenRatioScale();

			float space = 80 * ratioScale; //间距
			float startSpace = 50; //起始间距

			//牌的设计图大小
			Vector2 cardsCellSize = _myCardsTran.GetComponent<GridLayoutGroup>().cellSize;
			//牌的间距
			Vector2 cardsSpacing = _myCardsTran.GetComponent<GridLayoutGroup>().spacing;

			// The width of n cards is n cells plus n-1 gaps, then converted by the hand's x scale.
			float cardsWidth = (cardsCellSize.x + cardsSpacing.x) * (selectCardsCount - 1) + cardsCellSize.x;//total牌的长度
			cardsWidth *= _myCardsTran.localScale.x;//zoomIn牌的长度 

			double fireCount = System.Math.Ceiling(cardsWidth / space); //火花个数

			//火花大小
			Vector2 fireCellSize = _myCardsFireTran.GetComponent<GridLayoutGroup>().cellSize;
			//火花间距
			double fireSpace = (cardsWidth - startSpace - fireCount * fireCellSize.x) / (fireCount - 1);

			_myCardsFireTran.GetComponent<GridLayoutGroup>().spacing = new Vector2((float)fireSpace, 0);

			for (int i = 0; i < fireCount; i++)
			{

				// Existing children are reactivated in order and only the shortfall is
				// instantiated, so instances persist between calls. Children past fireCount stay
				// hidden from the opening HideFireEff.
				if (i < _myCardsFireTran.childCount)
				{
					var fireChild = _myCardsFireTran.GetChild(i).transform;
					_myCardsFireTran.GetChild(i).gameObject.SetActive(true);
				}
				else
				{
					var fireChild = GameObject.Instantiate(_firePrefab, _myCardsFireTran).transform;

					fireChild.LocalNormalize();

					var particle = fireChild.GetComponent<ParticleSystem>();
					if (particle != null && particle.transform != null)
					{
						particle.transform.localScale = Vector3.one * ratioScale;
					}
				}
			}

			// Takes the world position from the caller's pivot, then pins local y to -12 and z to
			// 0, so the row sits at a fixed height under the hand.
			_myCardsFireTran.position = position;
			_myCardsFireTran.localPosition = new Vector3(_myCardsFireTran.localPosition.x, -12, 0);
		}

		/// <summary>
		/// 根据选中的牌是否连续将牌分组，用于显示多个闪电爆炸特效
		/// </summary>
		/// <param name="selectCardsIndexes"></param>
		/// <returns></returns>
		private List<List<int>> SplitSelectCardsIndexes(List<int> selectCardsIndexes)
		{
			var result = new List<List<int>>();

			for (int i = 0; i < selectCardsIndexes.Count;)
			{
				var item = new List<int>();
				item.Add(selectCardsIndexes[i]);

				int j = i + 1;

				int last = selectCardsIndexes[i];
				for (; j < selectCardsIndexes.Count; j++)
				{
					if (selectCardsIndexes[j] > last + 3)
					{
						break;
					}
					else
					{
						item.Add(selectCardsIndexes[j]);
						last = selectCardsIndexes[j];
					}
				}

				result.Add(item);
				i = j;
			}

			return result;
		}

		/// <summary>
		/// 火花通用逻辑区分炸弹类型
		/// </summary>
		/// <param name="position"></param>
		/// <param name="selectCardsIndexes"></param>
		public void ShowZhaDanFireCommom(int selectCardCount, Vector3 position, List<List<int>> selectCardsIndexes, bool isXL = false)
		{
			HideFireEff();

			var ratioScale = GameCommon.GetScreenRatioScale();

			float space = 80 * ratioScale; //间距
			float startSpace = 35; //起始间距

			//牌的设计图大小
			Vector2 cardsCellSize = _myCardsTran.GetComponent<GridLayoutGroup>().cellSize;
			//牌的间距
			Vector2 cardsSpacing = _myCardsTran.GetComponent<GridLayoutGroup>().spacing;

			float cardsScale = _myCardsTran.localScale.x;//设计图只需乘个缩放系数

			float cellSpace = (cardsCellSize.x + cardsSpacing.x);//牌间距 


			_myCardsFireTran.position = position;

			int yIndex = 0;
			// Reference point for every offset: the first index of the first group becomes x = 0
			// on the fire parent.
			int minIndex = selectCardsIndexes[0][0];
			ClearFireEff();
			for (int listIndex = 0; listIndex < selectCardsIndexes.Count; listIndex++)
			{
				var itemList = selectCardsIndexes[listIndex];

				int curMinIndex = itemList[0];
				int curMaxIndex = itemList.Last() - itemList[0] + 1;

				double fireCount = System.Math.Floor(cardsScale * (cellSpace * (curMaxIndex - 1) + cardsCellSize.x) / space);//等效火的数量
				// The number of fires placed is the number of indexes in the group.
				fireCount = itemList.Count;

				// Group start in pixels. Example: with pitch 60 and scale 1, groups [0,1,2] and
				// [6,7] put the second group at (6-0)*60 = 360 and its fires at 360 and 420.
				float fireStartOffsetX = (curMinIndex - minIndex) * cellSpace * cardsScale; //火的相对位置

				for (int i = 0; i < fireCount; i++)
				{
					yIndex++;

					Transform fireChild = null;

					float fireSpace = cellSpace * cardsScale;//火距离间距

					// Fire i sits i pitches after the group start, so positions follow the count
					// of indexes rather than their values: a group [0,3] gets fires at 0 and one
					// pitch, not at 0 and three pitches.
					float firePosX = fireStartOffsetX + i * fireSpace;

					if (isXL)
					{
						// XL colour by total selected count: up to 4 gives normal fire, 5 or 6
						// purple, 7 and above green.
						if (selectCardCount <= 4)
						{
							fireChild = GameObject.Instantiate(_firePrefab, _myCardsFireTran).transform;
						}
						else if (selectCardCount >= 5 && selectCardCount <= 6)
						{
							fireChild = GameObject.Instantiate(_purpleFirePrefab, _myCardsFireTran).transform;
						}
						else
						{
							fireChild = GameObject.Instantiate(_greenFirePrefab, _myCardsFireTran).transform;
						}
					}
					else
					{
						fireChild = GameObject.Instantiate(_firePrefab, _myCardsFireTran).transform;
					}

					fireChild.LocalNormalize();

					var fireRect = fireChild.GetComponent<RectTransform>();
					// Anchoring to the parent's bottom-left with pivot x 0 makes
					// anchoredPosition.x the offset from the left edge; y is the fixed startSpace
					// of 35.
					fireRect.pivot = new Vector2(0f, 0.7f);
					fireRect.anchorMin = Vector2.zero;
					fireRect.anchorMax = Vector2.zero;

					fireRect.anchoredPosition = new Vector2(firePosX, startSpace);

					var particle = fireChild.GetComponent<ParticleSystem>();
					if (particle != null && particle.transform != null)
					{
						// Particle size follows the screen ratio, like the pitch.
						particle.transform.localScale = Vector3.one * ratioScale;
					}
				}
			}
		}
		/// <summary>
		/// 火花通用逻辑区分炸弹类型三带一闪电
		/// </summary>
		/// <param name="position"></param>
		/// <param name="selectCardsIndexes"></param>
		public void ShowZhaDanFireTALVARIO(int selectCardCount, Vector3 position, List<List<int>> selectCardsIndexes)
		{
			HideFireEff();

			var ratioScale = GameCommon.GetScreenRatioScale();

			float space = 80 * ratioScale; //间距
			float startSpace = 35; //起始间距

			//牌的设计图大小
			Vector2 cardsCellSize = _myCardsTran.GetComponent<GridLayoutGroup>().cellSize;
			//牌的间距
			Vector2 cardsSpacing = _myCardsTran.GetComponent<GridLayoutGroup>().spacing;

			float cardsScale = _myCardsTran.localScale.x;//设计图只需乘个缩放系数

			float cellSpace = (cardsCellSize.x + cardsSpacing.x);//牌间距 


			_myCardsFireTran.position = position;

			int yIndex = 0;
			int minIndex = selectCardsIndexes[0][0];
			ClearFireEff();
			for (int listIndex = 0; listIndex < selectCardsIndexes.Count; listIndex++)
			{
				var itemList = selectCardsIndexes[listIndex];

				int curMinIndex = itemList[0];
				int curMaxIndex = itemList.Last() - itemList[0] + 1;

				double fireCount = System.Math.Floor(cardsScale * (cellSpace * (curMaxIndex - 1) + cardsCellSize.x) / space);//等效火的数量
				fireCount = itemList.Count;

				float fireStartOffsetX = (curMinIndex - minIndex) * cellSpace * cardsScale; //火的相对位置

				for (int i = 0; i < fireCount; i++)
				{
					yIndex++;

					Transform fireChild = null;

					float fireSpace = cellSpace * cardsScale;//火距离间距

					float firePosX = fireStartOffsetX + i * fireSpace;


					//选中牌的数量 selectCardCount
					if (selectCardCount == 2)
					{
						fireChild = GameObject.Instantiate(_blueLightningPrefab, _myCardsFireTran).transform;
					}
					else if (selectCardCount == 3)
					{
						fireChild = GameObject.Instantiate(_greenLightningPrefab, _myCardsFireTran).transform;
					}
					else
					{
						fireChild = GameObject.Instantiate(_goldLightningPrefab, _myCardsFireTran).transform;
					}

					fireChild.LocalNormalize();

					var fireRect = fireChild.GetComponent<RectTransform>();
					fireRect.pivot = new Vector2(0f, 0.7f);
					fireRect.anchorMin = Vector2.zero;
					fireRect.anchorMax = Vector2.zero;

					fireRect.anchoredPosition = new Vector2(firePosX, startSpace);

					var particle = fireChild.GetComponent<ParticleSystem>();
					if (particle != null && particle.transform != null)
					{
						particle.transform.localScale = Vector3.one * ratioScale;
					}
				}
			}

		}
		/// <summary>
		/// 火花通用逻辑区分炸弹类型跑得快
		/// </summary>
		/// <param name="position"></param>
		/// <param name="selectCardsIndexes"></param>
		public void ShowZhaDanFireGoFast(int selectCardCount, Vector3 position, List<List<int>> selectCardsIndexes, int bombType)
		{
			var ratioScale = GameCommon.GetScreenRatioScale();

			float space = 80 * ratioScale; //间距
			float startSpace = 35; //起始间距

			//牌的设计图大小
			Vector2 cardsCellSize = _myCardsTran.GetComponent<GridLayoutGroup>().cellSize;
			//牌的间距
			Vector2 cardsSpacing = _myCardsTran.GetComponent<GridLayoutGroup>().spacing;

			float cardsScale = _myCardsTran.localScale.x;//设计图只需乘个缩放系数

			float cellSpace = (cardsCellSize.x + cardsSpacing.x);//牌间距 


			_myCardsFireTran.position = position;

			int yIndex = 0;
			int minIndex = selectCardsIndexes[0][0];
			ClearFireEff();
			for (int listIndex = 0; listIndex < selectCardsIndexes.Count; listIndex++)
			{
				var itemList = selectCardsIndexes[listIndex];

				int curMinIndex = itemList[0];
				int curMaxIndex = itemList.Last() - itemList[0] + 1;

				double fireCount = System.Math.Floor(cardsScale * (cellSpace * (curMaxIndex - 1) + cardsCellSize.x) / space);//等效火的数量
				fireCount = itemList.Count;

				float fireStartOffsetX = (curMinIndex - minIndex) * cellSpace * cardsScale; //火的相对位置

				for (int i = 0; i < fireCount; i++)
				{
					yIndex++;

					Transform fireChild = null;

					float fireSpace = cellSpace * cardsScale;//火距离间距

					float firePosX = fireStartOffsetX + i * fireSpace;
					// Common and Boom3 share the default fire, and any bombType not listed below
					// also falls back to it.
					if (bombType == GameEnum.GoFastBombsType.Common || bombType == GameEnum.GoFastBombsType.Boom3)
					{
						fireChild = GameObject.Instantiate(_firePrefab, _myCardsFireTran).transform;
					}
					else if (bombType == GameEnum.GoFastBombsType.SmallBombQK || bombType == GameEnum.GoFastBombsType.NatureBomb)
					{
						fireChild = GameObject.Instantiate(_goFastfirePrefab1, _myCardsFireTran).transform;
					}
                    else if (bombType == GameEnum.GoFastBombsType.BigBombQK)
                    {
                        fireChild = GameObject.Instantiate(_goFastfirePrefab2, _myCardsFireTran).transform;
                    }
                    else if (bombType == GameEnum.GoFastBombsType.SmallBombHH || bombType == GameEnum.GoFastBombsType.NaughtyBomb)
                    {
                        fireChild = GameObject.Instantiate(_goFastfirePrefab3, _myCardsFireTran).transform;
                    }
					else if (bombType == GameEnum.GoFastBombsType.BigBombHH)
                    {
                        fireChild = GameObject.Instantiate(_goFastfirePrefab4, _myCardsFireTran).transform;
                    }
					else
					{
						fireChild = GameObject.Instantiate(_firePrefab, _myCardsFireTran).transform;
					}

					fireChild.LocalNormalize();

					var fireRect = fireChild.GetComponent<RectTransform>();
					fireRect.pivot = new Vector2(0f, 0.7f);
					fireRect.anchorMin = Vector2.zero;
					fireRect.anchorMax = Vector2.zero;

					fireRect.anchoredPosition = new Vector2(firePosX, startSpace);

					var particle = fireChild.GetComponent<ParticleSystem>();
					if (particle != null && particle.transform != null)
					{
						particle.transform.localScale = Vector3.one * ratioScale;
					}
				}
			}

		}
		/// <summary>
		/// Deactivates without destroying, so showZhaDanFire can reuse the same children on its
		/// next call.
		/// </summary>
		public void HideFireEff( )
		{
			for (int i = _myCardsFireTran.childCount - 1; i >= 0; i--)
			{
				_myCardsFireTran.GetChild(i).gameObject.SetActive(false);
			}
		}
		/// <summary>
		/// Destroy is deferred until the end of the frame, so childCount still counts these objects
		/// for the rest of the current frame.
		/// </summary>
		public void ClearFireEff()
		{
			for( int i = _myCardsFireTran.childCount -1; i >= 0; i-- )
			{
				GameObject.Destroy(_myCardsFireTran.GetChild(i).gameObject);
			}
		}
		/// <summary>
		/// Chooses one entry effect for cards played at a seat, in priority order: the crush
		/// effect, then the five-card wave, then the last-round overlay plus the normal entry. diff
		/// is half a card pitch on the played-cards grid; GetPlayPos uses it to centre the effect
		/// for side seats.
		/// </summary>
		public void ShowOutCardAni(bool isLastRound, bool isBomb, Vector3 oldPosition, Transform OutCardsTran, Transform OutCardsEffTran, List<int> cards, string seatPos, bool isStreamLineAni =false )
		{
			// Stops tweens still running on the container from the previous play, so the new ones
			// start from fixed values.
			OutCardsTran.DOKill(false);
			GridLayoutGroup outGrid = OutCardsTran.GetComponent<GridLayoutGroup>();
			float diff = (float)0.5 * (outGrid.spacing.x + outGrid.cellSize.x);
			if (CheckCrush2Death(cards))
			{
				// Raises the cards above neighbouring canvases; outCardsCrush2DeathAni turns the
				// override off again after 0.5 seconds.
				OutCardsTran.GetComponent<Canvas>().overrideSorting = true;
				var crush2Death = GameObject.Instantiate(_crush2DeathPrefab, OutCardsEffTran);
				crush2Death.transform.LocalNormalize();
				// Captures the seat anchor before GetPlayPos moves the effect parent; swapping the
				// two calls would store the shifted position.
				GetInitPos(seatPos, OutCardsEffTran);
				crush2Death.AddComponent<DestroyByTime>().destroyTime = 2f;
				if (crush2Death != null)
				{
					crush2Death.GetComponent<Animator>().Play("DDZ_XL_PaiPai 1", 0, 0f);
				}
				OutCardsEffTran.localPosition = GetPlayPos(seatPos, cards.Count, diff);
				outCardsCrush2DeathAni(OutCardsTran);
				return;
			}
			if (cards.Count >= 5)
			{
				// Counts cards equal to the wang point value. Exactly five such cards skip the
				// wave and continue to the last-round and normal entry steps.
				int itemCountWang = cards.Count(x => x == GameEnum.DDZCardPointType.wang);

                if( itemCountWang != 5 )
                {
                    SoundMgr.Instance.PlayVoice("fapai2");
				    outFiveCards(OutCardsTran);
                    return;
				}
			}
			// Last-round overlay for a non-bomb play. The overlay is destroyed after 1 s and
			// sorting is restored at 1.1 s, once it is gone. The Transform test uses Unity's
			// destroyed-object check, so a container removed in the meantime is skipped.
			if (!isBomb && isLastRound)
			{
				OutCardsTran.GetComponent<Canvas>().overrideSorting = true;
                var lastRound = Instantiate(_lastRoundPrefab, OutCardsEffTran).transform;
				lastRound.gameObject.SetActive(true);
				GetInitPos(seatPos, OutCardsEffTran);
				OutCardsEffTran.localPosition = GetPlayPos(seatPos, cards.Count, diff);
                lastRound.gameObject.AddComponent<DestroyByTime>().destroyTime = 1f;
                GameCommon.DelayExecute(1.1f, (parms) =>
                {
                    if (OutCardsTran)
                    {
                        OutCardsTran.GetComponent<Canvas>().overrideSorting = false;
                    }
                });

			}
			// Reached for plays of fewer than five cards and for the five-wang case, with or
			// without the overlay.
			outCardsAni(OutCardsTran, oldPosition);
			SoundMgr.Instance.PlayVoice("putongchupai");
		}

		/// <summary>
		/// Variant with no crush effect: any play of five or more cards gets the wave, and the
		/// normal entry settles at oldOutTranScale instead of 1.
		/// </summary>
		public void ShowOutCardAniGuanEgg(bool isLastRound, bool isBomb, Vector3 oldPosition, Transform OutCardsTran, Transform OutCardsEffTran, List<int> cards, string seatPos, bool isStreamLineAni = false, float oldOutTranScale=1)
		{
			OutCardsTran.DOKill(false);
			GridLayoutGroup outGrid = OutCardsTran.GetComponent<GridLayoutGroup>();
			float diff = (float)0.5 * (outGrid.spacing.x + outGrid.cellSize.x);
			bool isCrush = CheckCrush2Death(cards);

			if (cards.Count >= 5)
			{
				SoundMgr.Instance.PlayVoice("fapai2");
				outFiveCards(OutCardsTran);
				return;
			}
			if (!isBomb && isLastRound)
			{
				OutCardsTran.GetComponent<Canvas>().overrideSorting = true;
				var lastRound = Instantiate(_lastRoundPrefab, OutCardsEffTran).transform;
				lastRound.gameObject.SetActive(true);
				GetInitPos(seatPos, OutCardsEffTran);
				OutCardsEffTran.localPosition = GetPlayPos(seatPos, cards.Count, diff);
				lastRound.gameObject.AddComponent<DestroyByTime>().destroyTime = 1f;
                GameCommon.DelayExecute(1.1f, (parms) =>
                {
                    if (OutCardsTran)
                    {
                        OutCardsTran.GetComponent<Canvas>().overrideSorting = false;
                    }
                });
            }
			outCardsAni(OutCardsTran, oldPosition, oldScale: oldOutTranScale);
			SoundMgr.Instance.PlayVoice("putongchupai");
		}

		/// <summary>
		/// Stores each seat's anchor only while it is still null, so only the first call per seat
		/// sets it for the life of this singleton.
		/// </summary>
		private void GetInitPos(string seatPos, Transform OutCardsEffTran)
		{
			switch (seatPos)
			{
				case selfS:
					_initPosSelf = _initPosSelf == null ? OutCardsEffTran.localPosition : _initPosSelf;
					break;
				case leftS:
					_initPosLeft = _initPosLeft == null ? OutCardsEffTran.localPosition : _initPosLeft;
					break;
				case rightS:
					_initPosRight = _initPosRight == null ? OutCardsEffTran.localPosition : _initPosRight;
					break;
				case oppositeS:
					_initPosOpposite = _initPosOpposite == null ? OutCardsEffTran.localPosition : _initPosOpposite;
					break;
			}
		}
		/// <summary>
		/// Left seats shift right and right seats shift left by diff per card beyond the first;
		/// self and opposite use the anchor unchanged. Example: diff 25 and 3 cards move a left
		/// anchor by +50 in x, and one card gives no shift. A matched seat whose anchor was never
		/// stored makes .Value throw, so GetInitPos must run first.
		/// </summary>
		private Vector3 GetPlayPos(string seatPos, int count, float diff)
		{
			Vector3? playPos = Vector3.one;
			switch (seatPos)
			{
				case selfS:
					playPos = _initPosSelf;
					break;
				case leftS:
					playPos = _initPosLeft + new Vector3(diff * ((count - 1)), 0, 0);
					break;
				case rightS:
					playPos = _initPosRight - new Vector3(diff * ((count - 1)), 0, 0);
					break;
				case oppositeS:
					playPos = _initPosOpposite;
					break;
			}
			return playPos.Value;
		}
		/// <summary>
		/// Wave entry driven by the container's children, not by the card list, and skipped below
		/// five children. All cards start at scale 0.6. The first grows to 1.6, then 1.2, then 1,
		/// over 0.133, 0.1 and 0.067 s.
		/// </summary>
		private void outFiveCards(Transform cardsT)
		{
			int childCount = cardsT.childCount;
			Transform[] cards = new Transform[childCount];
			CanvasGroup[] canvas = new CanvasGroup[childCount];
			if (childCount >= 5)
			{
				for (int i = 0; i < childCount; i++)
				{
					cards[i] = cardsT.GetChild(i);
					canvas[i] = cards[i].gameObject.TryAddComponent<CanvasGroup>();
					canvas[i].alpha = 1;
					cards[i].localScale = new UnityEngine.Vector3(0.6f, 0.6f, 0.6f);
				}
				cards[0].localScale = new UnityEngine.Vector3(0.6f, 0.6f, 0.6f);
				cards[0].DOScale(new UnityEngine.Vector3(1.6f, 1.6f, 1.6f), 0.08f / 0.6f).SetEase(Ease.OutQuad).onComplete = () =>
				{
					cards[0].DOScale(new UnityEngine.Vector3(1.2f, 1.2f, 1.2f), 0.06f / 0.6f).SetEase(Ease.OutQuad).onComplete = () =>
					{
						cards[0].DOScale(UnityEngine.Vector3.one, 0.04f / 0.6f).SetEase(Ease.OutQuad);
					};
				};
				DOTween.To(() => canvas[0].alpha,
					alpha => { canvas[0].alpha = alpha; },
					1, 0.04f / 0.6f);

				Sequence seqScale = DOTween.Sequence();
				Sequence seqAlpha = DOTween.Sequence();
				for (int i = 1; i < childCount; i++)
				{
					Transform currentT = cards[i];
					CanvasGroup currentCanvas = canvas[i];
					// Durations are base times divided by 0.6, stretching them by about 1.67. Card
					// i starts at 0.033*i s and goes to 1, then 1.6, then 1, each step 0.067 s.
					// The ripple runs in child order, and card 4 ends at about 0.33 s.
					seqScale.Insert(0.02f / 0.6f + (0.02f / 0.6f) * (i - 1), currentT.DOScale(UnityEngine.Vector3.one, 0.04f / 0.6f).SetEase(Ease.OutQuad));
					seqScale.Insert(0.06f / 0.6f + (0.02f / 0.6f) * (i - 1), currentT.DOScale(new UnityEngine.Vector3(1.6f, 1.6f, 1.6f), 0.04f / 0.6f).SetEase(Ease.OutQuad));
					seqScale.Insert(0.1f / 0.6f + (0.02f / 0.6f) * (i - 1), currentT.DOScale(UnityEngine.Vector3.one, 0.04f / 0.6f).SetEase(Ease.OutQuad));

					seqAlpha.Insert(0.02f / 0.6f + (0.02f / 0.6f) * (i - 1), DOTween.To(() => currentCanvas.alpha,
						alpha => { currentCanvas.alpha = alpha; },
						1, 0.04f / 0.6f).SetEase(Ease.OutQuad));
				}
			}
		}
		/// <summary>
		/// Four-card entry that returns unless the container has exactly four children. The
		/// container drops from scale 5 to 1 in 0.133 s, overshoots to 1.2, and settles at 1 by 0.3
		/// s; for the local seat it also rises 225 units into place over the first step.
		/// </summary>
		private void bombAni(bool isMySelf, Transform cardsT, Vector3 oldPosition)
		{
			if (cardsT.childCount != 4)
			{
				return;
			}
			if (isMySelf)
			{
				cardsT.localPosition = oldPosition - new Vector3(0, 225f, 0);
			}
			else
			{
				cardsT.localPosition = oldPosition;
			}
			cardsT.localScale = new UnityEngine.Vector3(5, 5, 5);
			if (isMySelf)
			{
				cardsT.DOLocalMove(oldPosition, 0.08f / 0.6f).SetEase(Ease.OutQuad);
			}
			Sequence seqBomb = DOTween.Sequence();
			seqBomb.Append(cardsT.DOScale(UnityEngine.Vector3.one, 0.08f / 0.6f));
			seqBomb.Append(cardsT.DOScale(new UnityEngine.Vector3(1.2f, 1.2f, 1.2f), 0.02f / 0.6f));
			seqBomb.Append(cardsT.DOScale(UnityEngine.Vector3.one, 0.06f / 0.6f));
			// The left pair (0, 1) turns by a positive z angle and the right pair (2, 3) by a
			// negative one. Outer cards 0 and 3 take up to 7.2 degrees, inner ones up to 3.
			for (int i = 0; i < 4; i++)
			{
				int dir = i < 2 ? -1 : 1;
				Vector3 appendScaleShu = Vector3.zero;
				if (isMySelf)
				{
					// Integer Random.Range excludes its maximum, so the local seat's random lift
					// is 0 to 11 units.
					appendScaleShu = new Vector3(0, UnityEngine.Random.Range(0, 12));
				}
				else
				{
					appendScaleShu = Vector3.zero;
				}
				Vector3 appendScaleRotate;
				if (i == 1 || i == 2)
				{
					appendScaleRotate = new Vector3(0, 0, UnityEngine.Random.Range(0f, 3f) * -dir);
				}
				else
				{
					appendScaleRotate = new Vector3(0, 0, UnityEngine.Random.Range(0f, 7.2f) * -dir);
				}
				Transform currentT = cardsT.GetChild(i).GetChild(0);
				if (isMySelf)
				{
					// A bottom-centre pivot makes the tilt swing around the card's base.
					currentT.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0f);
				}
				CanvasGroup currentcanvas = currentT.gameObject.TryAddComponent<CanvasGroup>();
				currentcanvas.alpha = 0;
				DOTween.To(() => currentcanvas.alpha,
						alpha => { currentcanvas.alpha = alpha; },
						1, 0.04f / 0.6f).SetEase(Ease.Linear);
				if (isMySelf)
				{
					Sequence seqAppendMove = DOTween.Sequence();
					// The lift and tilt wait 0.133 s, the length of the first scale step, so they
					// start once the cards have landed.
					seqAppendMove.AppendInterval(0.08f / 0.6f);
					seqAppendMove.Append(currentT.DOLocalMove(currentT.localPosition + appendScaleShu, 0.06f / 0.6f));
				}
				Sequence seqAppendRotate = DOTween.Sequence();
				seqAppendRotate.AppendInterval(0.08f / 0.6f);
				seqAppendRotate.Append(currentT.DORotate(appendScaleRotate, 0.06f / 0.6f));
 
			}
        }
        /// <summary>
        /// Normal entry. The cards start 80 units low, invisible and at scale 5, then in 0.067 s
        /// rise into place, fade in and shrink to oldScale. The scale then goes to 1.1 times
        /// oldScale and back, 0.033 s each, ending at 0.133 s.
        /// </summary>
        private void outCardsAni(Transform cardsT, Vector3 oldPosition, float oldScale = 1)
        {
            DOTween.Kill(cardsT, false);
            cardsT.localPosition = oldPosition - new Vector3(0, 80, 0);
            cardsT.DOLocalMove(oldPosition, 0.04f / 0.6f).SetEase(Ease.OutCirc);
            CanvasGroup canvasT = cardsT.gameObject.TryAddComponent<CanvasGroup>();
            canvasT.alpha = 0;
            DOTween.To(() => canvasT.alpha,
                    alpha => { canvasT.alpha = alpha; },
                    1, 0.04f / 0.6f).SetEase(Ease.OutCirc);
            cardsT.localScale = new UnityEngine.Vector3(5, 5, 5);
            Sequence seqScale = DOTween.Sequence();
            seqScale.Append(cardsT.DOScale(UnityEngine.Vector3.one * oldScale, 0.04f / 0.6f).SetEase(Ease.OutCirc));
            seqScale.Append(cardsT.DOScale(UnityEngine.Vector3.one * 1.1f * oldScale, 0.02f / 0.6f).SetEase(Ease.OutCirc));
            seqScale.Append(cardsT.DOScale(UnityEngine.Vector3.one * oldScale, 0.02f / 0.6f).SetEase(Ease.OutCirc));
        }
		/// <summary>
		/// Small pop: starts at scale 1.25 and fades in over 0.03 s, while it shrinks to 0.9 and
		/// returns to 1 in 0.05 s each.
		/// </summary>
		private void outCardsAni2(Transform cardsT)
		{
			float time1 = 0.05f;

			float second = 1.25f;

			cardsT.transform.localScale = new Vector3(second, second, second);

			CanvasGroup cg = CommonTools.GetOrAddComponent<CanvasGroup>(cardsT.gameObject);

			cg.alpha = 0;

			cg.DOFade(1, 0.03f);

			cardsT.DOScale(new Vector3(0.9f, 0.9f, 0.9f), time1).SetEase(Ease.InOutCubic).onComplete = () =>
			{
				cardsT.DOScale(Vector3.one, time1).SetEase(Ease.OutQuad).onComplete = () =>
				{

				};

			};
		}
		/// <summary>
		/// 闪电攻击
		/// </summary>
		/// <param name="cardsT"></param>
		private void outCardsCrush2DeathAni(Transform cardsT)
		{
			float scaleTime1st = 0.1f;
			float scaleTime2nd = 0.15f;
			float rotateTime = 0.1f;
			float scaleScale1st = 2.5f;

			Vector3 rotate1stV3 = new Vector3(0, 0, 35);

			for (int i = 0; i < cardsT.childCount; i++)
			{
				Transform cardT = cardsT.GetChild(i).transform;
				cardT.DOScale(new Vector3(scaleScale1st, scaleScale1st, scaleScale1st), scaleTime1st).SetEase(Ease.OutQuart).onComplete = () =>
				{
					cardT.DOScale(Vector3.one, scaleTime2nd).SetEase(Ease.OutBack).onComplete = () =>
					{
						SoundMgr.Instance.PlayVoice("play_cards");
                    };
					cardT.DOLocalRotate(Vector3.zero, rotateTime);
				};
				cardT.DOLocalRotate(rotate1stV3, scaleTime1st);
			}

			// At 0.35 s, the end of the longest per-card chain, scale and rotation are written
			// directly, so every card ends upright at scale 1 whatever state its tweens reached.
			GameCommon.DelayExecute(scaleTime1st * 2 + scaleTime2nd, (parms) =>
			{
				if (cardsT != null)
				{
					for (int i = 0; i < cardsT.childCount; i++)
					{
						Transform cardT = cardsT.GetChild(i).transform;
						cardT.localScale = Vector3.one;
						cardT.localRotation = Quaternion.Euler(0, 0, 0);
					}
				}
			});

			// Clears, at 0.5 s, the sorting override that the caller turned on.
			GameCommon.DelayExecute(scaleTime1st * 5, (parms) =>
			{
				if (cardsT)
				{
					cardsT.GetComponent<Canvas>().overrideSorting = false;
				}
			});

			// The optional child Panel jolts up 4 units in 0.035 s and returns in 0.1 s to the
			// height read when this ran.
			Transform panel = cardsT.transform.Find("Panel");
			if (panel != null)
			{
				float initPosY = panel.localPosition.y;
				float moveY = panel.localPosition.y + 4;

				panel.DOKill(false);
				panel.DOLocalMoveY(moveY, 0.035f, false).SetEase(Ease.Linear).onComplete = () =>
				{
					panel.DOLocalMoveY(initPosY, 0.1f, false).SetEase(Ease.Linear);
				};
			}

		}
		/// <summary>
		/// 出牌动效
		/// </summary>
		/// <param name="cardsT"></param>
		private IEnumerator outCardsStreamLineAni(Transform cardsT)
		{
			float time1 = 0.3f;
			float time2 = 0.2f;
			float scaleMin = 0.9f;
			float scaleMax = 1.5f;

			WaitForSeconds wait = new WaitForSeconds(0.01f);
			for (int i = 0; i < cardsT.childCount; i++)
			{
				Transform cardT = cardsT.GetChild(i).transform;
				// Adds a CanvasGroup when one is missing; alpha is not reset here, only faded
				// toward 1 for later cards.
				CanvasGroup cg = CommonTools.GetOrAddComponent<CanvasGroup>(cardT.gameObject);
				if (i == 0)
				{
					cardT.DOScale(new Vector3(scaleMin, scaleMin, scaleMin), time1).SetEase(Ease.OutQuart).onComplete = () =>
					{
						cardT.DOScale(new Vector3(scaleMax, scaleMax, scaleMax), time1).SetEase(Ease.OutQuad).onComplete = () =>
						{
							cardT.DOScale(Vector3.one, time2).SetEase(Ease.OutBack);
						};

					};
				}
				else
				{
					cardT.DOScale(new Vector3(scaleMax, scaleMax, scaleMax), time1).SetEase(Ease.OutQuart).onComplete = () =>
					{
						cg.DOFade(1, 0.03f);
						cardT.DOScale(Vector3.one, time2).SetEase(Ease.OutQuart);
					};
				}

				yield return wait;
			}
		}

		/// <summary>
		/// Shows a player's title over the table, then flies it to the head and pulses the head.
		/// With an item config entry, the prefab path comes from config. Otherwise dynamicType 1 or
		/// 2 selects a built-in prefab that is loaded asynchronously. Both routes end in onEnd,
		/// which needs trans assigned.
		/// </summary>
		public void ShowDesignationAni(Transform parentT, Vector3 startPos, Vector3 endPos, UserInfo userInf, Transform headT)
		{
			Vector3 headTScale = headT.localScale;
			Transform trans = null;
			bool IsNeedBloom = false;
			if (ConfigFormMgr.Instance.TryGetString("item", out string prefabPath, $"item:{userInf.designation.kindId}", "prefabPath"))
			{
                // kindId 18202 replaces the config path with a rank-based entry from
                // DarkCardsKingMgr's list, indexed through countAsLevel.
                if(userInf.designation.kindId == 18202)
                {
                    int index = MonoSingleton<DarkCardsKingMgr>.Instance.GetAnDouWangChengHaoIdxByRank(userInf.designation.countAsLevel);
                    prefabPath = MonoSingleton<DarkCardsKingMgr>.Instance.chenghaoPrefabPathList[index];
                }
				GameCommon.LoadPrefab(parentT, prefabPath, (go) =>
				{
					trans = go.transform;
					if (userInf.designation.kindId == 18202)
                    {
                        var diText = go.transform.Find("Image/mingci_Text/di_text").GetComponent<Text>();
                        var rankText = go.transform.Find("Image/mingci_Text/rank_Text").GetComponent<Text>();
						// Ranks 1 to 3 get fixed labels; every other rank uses the 第N名 form, so
						// rank 7 gives 第7名.
						string curName = $"第{userInf.designation.countAsLevel}名";
						if (userInf.designation.countAsLevel == 1)
						{
							curName = "冠军";
						}
						if (userInf.designation.countAsLevel == 2)
						{
							curName = "亚军";
						}
						if (userInf.designation.countAsLevel == 3)
						{
							curName = "季军";
						}
                        diText.text = curName;
                        rankText.text = curName;
						// Only kindId 18202 starts the ddz_chenghao_adw animator state on the
						// loaded object.
						go.GetComponent<Animator>().Play("ddz_chenghao_adw");
                    }
					ShowDesignationLevel(userInf, trans);
					onEnd();
				});
			}
			else
			{
				string prefabName = "";
				switch (userInf.designation.dynamicType)
				{
					case 1:
						prefabName = DESIGNATION_PREFAB_1;
						break;
					case 2:
						prefabName = DESIGNATION_PREFAB_2;
						break;
				}

				StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabName, typeof(GameObject), (pref) => 
				{
					// Stops when loading failed or parentT was destroyed during the load, so onEnd
					// does not run with trans still null on this route.
					if (pref == null || parentT == null)
					{
						return;
					}
					GameObject go = pref as GameObject;
					trans = GameObject.Instantiate(go, parentT).transform;
					onEnd();
				}, false));
			}

			// Plays the title's life: it holds for stayTime, then moves to endPos over 0.3 s.
			// During the move the root hops 25 up and back (0.23 + 0.07 s) while the title scales
			// to 1 and then 0 (0.14 + 0.16 s), so all three end together. The title is then
			// destroyed and the head pops.
			void onEnd()
			{
				if (IsNeedBloom)
				{
					EventCenter.Instance.SendEvent(EventDefine.BLOOM_ENABLE, 1);
				}

				Transform transRoot = trans.Find("root");

				float stayTime = 2f;
				// Hold time is 2 s by default, 1.5 s for types 1 and 2 (which also set the name
				// text), 2.5 s for 27 to 29, and 1.5 s for 20 to 23. The ranges do not overlap, so
				// the order of these checks does not matter.
				if (userInf.designation.dynamicType == 1 || userInf.designation.dynamicType == 2)
				{
					stayTime = 1.5f;
					trans.Find("root/node/Text").GetComponent<Text>().text = userInf.designation.displayName;
				}
				if (userInf.designation.dynamicType >= 27 && userInf.designation.dynamicType <= 29)
				{
					stayTime = 2.5f;
				}
				if(userInf.designation.dynamicType > 19 &&  userInf.designation.dynamicType < 24)
				{
					stayTime = 1.5f;
				}
				trans.gameObject.SetActive(true);
				trans.localPosition = startPos;
				// Built before the sequence and then joined to it, so they start with the move
				// after the hold, not immediately.
				Tween tween1 = transRoot.DOLocalMoveY(25f, 0.23f).SetEase(Ease.OutQuart).OnComplete(() =>
				{
					transRoot.DOLocalMoveY(0f, 0.07f).SetEase(Ease.InQuart);
				});
				Tween tween2 = trans.DOScale(1f, 0.14f).OnComplete(() =>
				{
					trans.DOScale(0f, 0.16f);
				});

				Sequence seq = DOTween.Sequence();
				seq.AppendInterval(stayTime);
				seq.Append(trans.DOLocalMove(endPos, 0.3f));
				seq.Join(tween1);
				seq.Join(tween2);
				seq.AppendCallback(() =>
				{
					if (IsNeedBloom)
					{
						EventCenter.Instance.SendEvent(EventDefine.BLOOM_ENABLE, -1);
					}
					GameObject.Destroy(trans.gameObject);
					// The head jumps to 1.2 times the scale read at call time, then eases to 0.9
					// times it and back to it.
					headT.localScale = headTScale * 1.2f;
				});
				seq.Append(headT.DOScale(headTScale * 0.9f, 0.117f));
				seq.Append(headT.DOScale(headTScale, 0.1f));
			}
		}
		/// <summary>
		/// Honor title: a cached prefab is instantiated at once when set, otherwise the prefab is
		/// loaded by path. honorType Detain selects the Juji pair and every other value the Cishan
		/// pair. The level label is set only on the loaded route, and action runs after the title
		/// is destroyed.
		/// </summary>
		public void ShowDesignationAni_Honor(Transform parentT, Vector3 startPos, Vector3 endPos, UserInfo userInf, Transform headT, int honorType, Action action = null)
		{
			Vector3 headTScale = headT.localScale;
			Transform trans = null;
			bool IsNeedBloom = false;

			string prefabName = "";
			GameObject buildPrefab = null;
			if (honorType == (int)VillageHonorType.Detain)
			{
				prefabName = DESIGNATION_PREFAB_Juji;
				buildPrefab = _designationPrefab_Juji;
			}
			else
			{
				prefabName = DESIGNATION_PREFAB_Cishan;
				buildPrefab = _designationPrefab_Cishan;
			}

			if (buildPrefab != null)
			{
				trans = GameObject.Instantiate(buildPrefab, parentT).transform;
			}

			if (trans == null)
            {
				StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabName, typeof(GameObject), (pref) =>
				{
					if (pref == null || parentT == null)
					{
						return;
					}
					GameObject go = pref as GameObject;
					trans = GameObject.Instantiate(go, parentT).transform;
					ShowDesignationLevel(userInf, trans);
					onEnd();
				}, false));
			}
            else
            {
				onEnd();
			}

			void onEnd()
			{
				if (IsNeedBloom)
				{
					EventCenter.Instance.SendEvent(EventDefine.BLOOM_ENABLE, 1);
				}

				trans.name = "ddz_chenghao_honor";

				Transform transRoot = trans;

				float stayTime = 2f;

				trans.gameObject.SetActive(true);
				trans.localPosition = startPos;

				// Simpler timeline than ShowDesignationAni: hold 2 s, move 0.3 s with no hop or
				// shrink, then destroy the title, run action, and pop the head from 1.2 to 0.9
				// times to its saved scale.
				Sequence seq = DOTween.Sequence();
				seq.AppendInterval(stayTime);
				seq.Append(trans.DOLocalMove(endPos, 0.3f));
				seq.AppendCallback(() =>
				{
					if (IsNeedBloom)
					{
						EventCenter.Instance.SendEvent(EventDefine.BLOOM_ENABLE, -1);
					}
					GameObject.Destroy(trans.gameObject);
					headT.localScale = headTScale * 1.2f;
					if (action != null)
                    {
						action();
                    }
				});
				seq.Append(headT.DOScale(headTScale * 0.9f, 0.117f));
				seq.Append(headT.DOScale(headTScale, 0.1f));
			}
		}
		/// <summary>
		/// Shows a level label only when count exceeds 1 and the prefab has root/txt_levelNum;
		/// count 3 gives 3级. With a count of 1, the label is left as the prefab has it.
		/// </summary>
		private void ShowDesignationLevel(UserInfo userInf, Transform parentT)
		{
			if (userInf.designation.count > 1)
			{
				var textLeveNum = parentT.Find("root/txt_levelNum");
				if (textLeveNum != null)
				{
					textLeveNum.gameObject.SetActive(true);
					textLeveNum.GetComponent<Text>().text = $"{userInf.designation.count}级";
				}
			}
		}

		#region 龙王闷出牌动效
		/// <summary>
		/// 龙王闷提示牌
		/// </summary>
		/// <param name="selectCards"></param>
		/// <param name="parentTran"></param>
		/// <param name="parentTranLong"></param>
		/// <param name="cardType"></param>
		public void TiPaiLongEff(List<int> selectCards,Transform parentTran,Transform parentTranLong,int cardType)
		{
			int longCount = DDZLongWangDouCardHelper.GetCardsLongCount(selectCards);
			HideTiPaiLongEff(parentTran);
			HideTiPaiLongEff(parentTranLong);
			if (longCount < 1)
                return;
			if (cardType <= 12)
			{
				return ;
			}
            switch (longCount)
            {
                case 1:
                    LoadTiPaiZhouBianEff(path1, _longGObj1, parentTran);
                    break;
                case 2:
                    LoadTiPaiZhouBianEff(path2, _longGObj2, parentTran);
                    break;
                case 3:
                    LoadTiPaiZhouBianEff(path3, _longGObj3, parentTran);
                    LoadTiPaiLongEff(path3Long, _longGObjLong, parentTranLong);
                    break;
                default:
                    break;
            }
		}
		/// <summary>
		/// Reuses an instance named after path. An active one is left alone, an inactive one is
		/// reactivated, and a missing one is instantiated from go and renamed to path, so repeated
		/// calls keep one instance per path under the parent. go is the cached prefab, which stays
		/// null until LoadRes reaches it.
		/// </summary>
		public void LoadTiPaiZhouBianEff(string path,GameObject go,Transform parentTran)
        {
			var t = GetEffGObj(path, parentTran);
			if (t != null && t.gameObject.activeSelf == true)
				return;
			if (t == null)
            {
				t = GameObject.Instantiate(go, parentTran).transform;	
				t.gameObject.name = path;
				t.gameObject.SetActive(true);
            }else
            {
				t.gameObject.SetActive(true);
			}
		}
		/// <summary>
		/// Same find-or-create rule as LoadTiPaiZhouBianEff, applied to the long-effect parent.
		/// </summary>
		public void LoadTiPaiLongEff(string path, GameObject go, Transform parentTran)
		{
			var t = GetEffGObj(path, parentTran);
			if (t != null && t.gameObject.activeSelf == true)
				return;
			if (t == null)
			{
				t = GameObject.Instantiate(go, parentTran).transform;
				t.gameObject.name = path;
				t.gameObject.SetActive(true);
			}
			else
			{
				t.gameObject.SetActive(true);
			}
		}
		/// <summary>
		/// Scans direct children for an exact name match and returns the first one, or null when
		/// none matches.
		/// </summary>
		public Transform GetEffGObj(string path, Transform parentTran)
        {
			Transform t = null;
            for (int i = 0; i < parentTran.childCount; i++)
            {
				var childT = parentTran.GetChild(i);
                if (path.Equals(childT.name))
                {
					t = childT;
					break;
				}
            }
			return t;
        }
		/// <summary>
		/// Deactivates each direct child through SetActiveEx; the instances stay for the load
		/// methods to reuse.
		/// </summary>
		public void HideTiPaiLongEff(Transform parentTran)
        {
            for (int i = 0; i < parentTran.childCount; i++)
            {
				parentTran.GetChild(i).gameObject.SetActiveEx(false);
            }
        }
		/// <summary>
		/// 显示飞机炸弹类型动效
		/// </summary>
		public void ShowFeiZhaTeXiao(int longCount, int selectCardCount, Vector3 position, List<List<int>> selectCardsIndexes, bool isXL = false)
		{
			HideFeiZhaEff();

			var ratioScale = GameCommon.GetScreenRatioScale();

			float space = 80 * ratioScale; //间距
			float startSpace = 26; //起始间距

			//牌的设计图大小
			Vector2 cardsCellSize = _myCardsTran.GetComponent<GridLayoutGroup>().cellSize;
			//牌的间距
			Vector2 cardsSpacing = _myCardsTran.GetComponent<GridLayoutGroup>().spacing;

			float cardsScale = _myCardsTran.localScale.x;//设计图只需乘个缩放系数

			float cellSpace = (cardsCellSize.x + cardsSpacing.x);//牌间距 


			_myCardsEffTran.position = position;

			int yIndex = 0;
			int minIndex = selectCardsIndexes[0][0];

			ClearFeiZhaEff();
			for (int listIndex = 0; listIndex < selectCardsIndexes.Count; listIndex++)
			{
				var itemList = selectCardsIndexes[listIndex];

				int curMinIndex = itemList[0];
				int curMaxIndex = itemList.Last() - itemList[0] + 1;

				double fireCount = System.Math.Floor(cardsScale * (cellSpace * (curMaxIndex - 1) + cardsCellSize.x) / space);//等效火的数量
				fireCount = itemList.Count;

				float fireStartOffsetX = (curMinIndex - minIndex) * cellSpace * cardsScale; //火的相对位置

				for (int i = 0; i < fireCount; i++)
				{
					yIndex++;

					Transform fireChild = null;

					float fireSpace = cellSpace * cardsScale;//火距离间距

					// Example: with pitch 60 and groups [3,4] and [9], minIndex is 3, so the
					// instances sit at 0, 60 and (9-3)*60 = 360.
					float firePosX = fireStartOffsetX + i * fireSpace;

					
					if(longCount == 3)
                    {
						fireChild = GameObject.Instantiate(_effPrefab3, _myCardsEffTran).transform;
					}else if(longCount == 2)
                    {
						fireChild = GameObject.Instantiate(_effPrefab2, _myCardsEffTran).transform;
					}
					else
                    {
						fireChild = GameObject.Instantiate(_effPrefab1, _myCardsEffTran).transform;
					}
					fireChild.LocalNormalize();

					var fireRect = fireChild.GetComponent<RectTransform>();
					fireRect.pivot = new Vector2(0f, 0.7f);
					fireRect.anchorMin = Vector2.zero;
					fireRect.anchorMax = Vector2.zero;

					fireRect.anchoredPosition = new Vector2(firePosX, startSpace);

					var particle = fireChild.GetComponent<ParticleSystem>();
					if (particle != null && particle.transform != null)
					{
						particle.transform.localScale = Vector3.one * ratioScale;
					}
				}
			}
		}
		/// <summary>
		/// Hides without destroying; ShowFeiZhaTeXiao calls this and then ClearFeiZhaEff, so old
		/// effects leave view at once.
		/// </summary>
		public void HideFeiZhaEff()
		{
			for (int i = _myCardsEffTran.childCount - 1; i >= 0; i--)
			{
				_myCardsEffTran.GetChild(i).gameObject.SetActive(false);
			}
		}
		public void ClearFeiZhaEff()
		{
			for (int i = _myCardsEffTran.childCount - 1; i >= 0; i--)
			{
				GameObject.Destroy(_myCardsEffTran.GetChild(i).gameObject);
			}
		}
		#endregion
		/// <summary>
		/// 闪电检测
		/// </summary>
		/// <param name="cards"></param>
		/// <returns></returns>
		private bool CheckCrush2Death(List<int> cards)
		{
			bool isCrush = false;
            int cardsType = DDZJDCardHelper.GetCardType(cards, out _, out _);
            int value = DDZJDCardHelperVersion2.GetCardsValue(cards, cardsType);
            switch (cardsType)
            {
                case GameEnum.DDZCardsType.single:
					if (value == GameEnum.DDZCardPointType.wang) 
                        isCrush = true;
					break;
                case GameEnum.DDZCardsType.pair:
                case GameEnum.DDZCardsType.three:
                case GameEnum.DDZCardsType.bomb3:
                case GameEnum.DDZCardsType.bomb4:
					if (value == GameEnum.DDZCardPointType.two) 
                        isCrush = true;
					break;
			    case GameEnum.DDZCardsType.feiji3dai2dan:
			    case GameEnum.DDZCardsType.feiji3dai2duizi:
				    if (value == GameEnum.DDZCardPointType.feijiStartTwo) 
                        isCrush = true;
                    break;
                case GameEnum.DDZCardsType.xl_natureBomb:
                    isCrush = true;
                    break;
			}
			return isCrush;
		}

		/// <summary>
		/// Takes the type from the caller. A single needs cards[0], and a pair needs cards[0] and
		/// cards[1]; a pair matches when either card has the CARD_7_POINT point.
		/// </summary>
		private bool CheckCrush2DeathTALVARIO(List<int> cards, int cardsType)
		{
			bool isCrush = false;
			switch (cardsType)
			{
				case GameEnum.DDZCardsType.single:
					if (TALVARIOCardAnalyser.GetPointOfCard(cards[0]) == TALVARIOCardAnalyser.CARD_7_POINT)
					{
						isCrush = true;
					}
					break;
				case GameEnum.DDZCardsType.pair:
					if (TALVARIOCardAnalyser.GetPointOfCard(cards[0]) == TALVARIOCardAnalyser.CARD_7_POINT || TALVARIOCardAnalyser.GetPointOfCard(cards[1]) == TALVARIOCardAnalyser.CARD_7_POINT)
					{
						isCrush = true;
					}
					break;
				case GameEnum.DDZCardsType.xl_natureBomb:
					isCrush = true;
					break;
			}
			return isCrush;
		}
		/// <summary>
		/// Same rule as the TALVARIO check, with CARD_2_POINT as the matching point.
		/// </summary>
		private bool CheckCrush2DeathGDY(List<int> cards, int cardsType)
		{
			bool isCrush = false;
			switch (cardsType)
			{
				case GameEnum.DDZCardsType.single:
					if (GDYCardAnalyser.GetPointOfCard(cards[0]) == GDYCardAnalyser.CARD_2_POINT)
					{
						isCrush = true;
					}
					break;
				case GameEnum.DDZCardsType.pair:
					if (GDYCardAnalyser.GetPointOfCard(cards[0]) == GDYCardAnalyser.CARD_2_POINT || GDYCardAnalyser.GetPointOfCard(cards[1]) == GDYCardAnalyser.CARD_2_POINT)
					{
						isCrush = true;
					}
					break;
				case GameEnum.DDZCardsType.xl_natureBomb:
					isCrush = true;
					break;
			}
			return isCrush;
		}

		/// <summary>
		/// Sets the container to OUT_CARD_SCALE first, so every branch starts from it, then follows
		/// ShowOutCardAni's priority with the type passed in. hasResponsed skips only the final
		/// normal entry and its voice; the crush, wave and overlay still play.
		/// </summary>
		public void ShowOutCardAniGDY(bool isLastRound, bool isBomb, Vector3 oldPosition, Transform OutCardsTran,
			Transform OutCardsEffTran, List<int> cards, string seatPos, bool isStreamLineAni = false, int outCardsType = 0, bool hasResponsed = false)
		{
			OutCardsTran.localScale = GDYManager.Instance.OUT_CARD_SCALE;
			OutCardsTran.DOKill(false);
			GridLayoutGroup outGrid = OutCardsTran.GetComponent<GridLayoutGroup>();
			float diff = (float)0.5 * (outGrid.spacing.x + outGrid.cellSize.x);

			//闪电出牌
			if (CheckCrush2DeathGDY(cards, outCardsType))
			{
				OutCardsTran.GetComponent<Canvas>().overrideSorting = true;
				var crush2Death = GameObject.Instantiate(_crush2DeathPrefab, OutCardsEffTran);
				crush2Death.transform.LocalNormalize();
				GetInitPos(seatPos, OutCardsEffTran);
				crush2Death.AddComponent<DestroyByTime>().destroyTime = 2f;
				if (crush2Death != null)
				{
					crush2Death.GetComponent<Animator>().Play("DDZ_XL_PaiPai 1", 0, 0f);
				}
				OutCardsEffTran.localPosition = GetPlayPos(seatPos, cards.Count, diff);
				outCardsCrush2DeathAniGDY(OutCardsTran);
				return;
			}

			//五张出牌
			if (cards.Count >= 5)
			{
				SoundMgr.Instance.PlayVoice("fapai2");
				outFiveCardsGDY(OutCardsTran);
				return;
			}

			//报单
			if (!isBomb && isLastRound)
			{
				OutCardsTran.GetComponent<Canvas>().overrideSorting = true;
				var lastRound = Instantiate(_lastRoundPrefab, OutCardsEffTran).transform;
				lastRound.gameObject.SetActive(true);
				GetInitPos(seatPos, OutCardsEffTran);
				OutCardsEffTran.localPosition = GetPlayPos(seatPos, cards.Count, diff);
				lastRound.gameObject.AddComponent<DestroyByTime>().destroyTime = 1f;
				GameCommon.DelayExecute(1.1f, (parms) =>
				{
					if (OutCardsTran)
					{
						OutCardsTran.GetComponent<Canvas>().overrideSorting = false;
					}
				});
			}
			if (!hasResponsed)
			{
				outCardsAniGDY(OutCardsTran, oldPosition);
				SoundMgr.Instance.PlayVoice("putongchupai");
			}
		}
		/// <summary>
		/// Same flow as ShowOutCardAniGDY, except the crush and overlay branches neither turn on
		/// overrideSorting nor schedule its reset; outCardsCrush2DeathAniGDY still sets it to false
		/// at 0.5 s.
		/// </summary>
		public void ShowOutCardAniGDY_XL(bool isLastRound, bool isBomb, Vector3 oldPosition, Transform OutCardsTran,
			Transform OutCardsEffTran, List<int> cards, string seatPos, bool isStreamLineAni = false, int outCardsType = 0, bool hasResponsed = false)
		{
			OutCardsTran.localScale = GDYManager.Instance.OUT_CARD_SCALE;

			OutCardsTran.DOKill(false);
			GridLayoutGroup outGrid = OutCardsTran.GetComponent<GridLayoutGroup>();
			float diff = (float)0.5 * (outGrid.spacing.x + outGrid.cellSize.x);

			//闪电出牌
			if (CheckCrush2DeathGDY(cards, outCardsType))
			{
				var crush2Death = GameObject.Instantiate(_crush2DeathPrefab, OutCardsEffTran);
				crush2Death.transform.LocalNormalize();
				GetInitPos(seatPos, OutCardsEffTran);
				crush2Death.AddComponent<DestroyByTime>().destroyTime = 2f;
				if (crush2Death != null)
				{
					crush2Death.GetComponent<Animator>().Play("DDZ_XL_PaiPai 1", 0, 0f);
				}
				OutCardsEffTran.localPosition = GetPlayPos(seatPos, cards.Count, diff);
				outCardsCrush2DeathAniGDY(OutCardsTran);
				return;
			}

			//五张出牌
			if (cards.Count >= 5)
			{
				SoundMgr.Instance.PlayVoice("fapai2");
				outFiveCardsGDY(OutCardsTran);
				return;
			}

			//报单
			if (!isBomb && isLastRound)
			{
				var lastRound = Instantiate(_lastRoundPrefab, OutCardsEffTran).transform;
				lastRound.gameObject.SetActive(true);
				GetInitPos(seatPos, OutCardsEffTran);
				OutCardsEffTran.localPosition = GetPlayPos(seatPos, cards.Count, diff);
				lastRound.gameObject.AddComponent<DestroyByTime>().destroyTime = 1f;
			}
			if (!hasResponsed)
			{
				outCardsAniGDY(OutCardsTran, oldPosition);
				SoundMgr.Instance.PlayVoice("putongchupai");
			}
		}

		/// <summary>
		/// Same timing as outCardsAni, with OUT_CARD_SCALE as the rest scale; the overshoot is a
		/// fixed 1.1 rather than a multiple of that scale.
		/// </summary>
		public void outCardsAniGDY(Transform cardsT, Vector3 oldPosition)
		{
			DOTween.Kill(cardsT, false);
			cardsT.localPosition = oldPosition - new Vector3(0, 80, 0);
			cardsT.DOLocalMove(oldPosition, 0.04f / 0.6f).SetEase(Ease.OutCirc);
			CanvasGroup canvasT = cardsT.gameObject.TryAddComponent<CanvasGroup>();
			canvasT.alpha = 0;
			DOTween.To(() => canvasT.alpha,
					alpha => { canvasT.alpha = alpha; },
					1, 0.04f / 0.6f).SetEase(Ease.OutCirc);
			cardsT.localScale = new UnityEngine.Vector3(5, 5, 5);
			Sequence seqScale = DOTween.Sequence();
			seqScale.Append(cardsT.DOScale(GDYManager.Instance.OUT_CARD_SCALE, 0.04f / 0.6f).SetEase(Ease.OutCirc));
			seqScale.Append(cardsT.DOScale(new UnityEngine.Vector3(1.1f, 1.1f, 1.1f), 0.02f / 0.6f).SetEase(Ease.OutCirc));
			seqScale.Append(cardsT.DOScale(GDYManager.Instance.OUT_CARD_SCALE, 0.02f / 0.6f).SetEase(Ease.OutCirc));
		}

		/// <summary>
		/// Same wave as outFiveCards, except the first card and each later card settle at
		/// OUT_CARD_SCALE instead of 1.
		/// </summary>
		private void outFiveCardsGDY(Transform cardsT)
		{
			int childCount = cardsT.childCount;
			Transform[] cards = new Transform[childCount];
			CanvasGroup[] canvas = new CanvasGroup[childCount];
			if (childCount >= 5)
			{
				for (int i = 0; i < childCount; i++)
				{
					cards[i] = cardsT.GetChild(i);
					canvas[i] = cards[i].gameObject.TryAddComponent<CanvasGroup>();
					canvas[i].alpha = 1;
					cards[i].localScale = new UnityEngine.Vector3(0.6f, 0.6f, 0.6f);
				}
				cards[0].localScale = new UnityEngine.Vector3(0.6f, 0.6f, 0.6f);
				cards[0].DOScale(new UnityEngine.Vector3(1.6f, 1.6f, 1.6f), 0.08f / 0.6f).SetEase(Ease.OutQuad).onComplete = () =>
				{
					cards[0].DOScale(new UnityEngine.Vector3(1.2f, 1.2f, 1.2f), 0.06f / 0.6f).SetEase(Ease.OutQuad).onComplete = () =>
					{
						cards[0].DOScale(GDYManager.Instance.OUT_CARD_SCALE, 0.04f / 0.6f).SetEase(Ease.OutQuad);
					};
				};
				DOTween.To(() => canvas[0].alpha,
					alpha => { canvas[0].alpha = alpha; },
					1, 0.04f / 0.6f);

				Sequence seqScale = DOTween.Sequence();
				Sequence seqAlpha = DOTween.Sequence();
				for (int i = 1; i < childCount; i++)
				{
					Transform currentT = cards[i];
					CanvasGroup currentCanvas = canvas[i];
					seqScale.Insert(0.02f / 0.6f + (0.02f / 0.6f) * (i - 1), currentT.DOScale(GDYManager.Instance.OUT_CARD_SCALE, 0.04f / 0.6f).SetEase(Ease.OutQuad));
					seqScale.Insert(0.06f / 0.6f + (0.02f / 0.6f) * (i - 1), currentT.DOScale(new UnityEngine.Vector3(1.6f, 1.6f, 1.6f), 0.04f / 0.6f).SetEase(Ease.OutQuad));
					seqScale.Insert(0.1f / 0.6f + (0.02f / 0.6f) * (i - 1), currentT.DOScale(GDYManager.Instance.OUT_CARD_SCALE, 0.04f / 0.6f).SetEase(Ease.OutQuad));

					seqAlpha.Insert(0.02f / 0.6f + (0.02f / 0.6f) * (i - 1), DOTween.To(() => currentCanvas.alpha,
						alpha => { currentCanvas.alpha = alpha; },
						1, 0.04f / 0.6f).SetEase(Ease.OutQuad));
				}
			}
		}

		/// <summary>
		/// Same crush motion as outCardsCrush2DeathAni. The container is reset to OUT_CARD_SCALE,
		/// and each card returns to OUT_CARD_SCALE both in its bounce and in the 0.35 s snap.
		/// </summary>
		private void outCardsCrush2DeathAniGDY(Transform cardsT)
		{
			cardsT.localScale = GDYManager.Instance.OUT_CARD_SCALE;
			float scaleTime1st = 0.1f;
			float scaleTime2nd = 0.15f;
			float rotateTime = 0.1f;
			float scaleScale1st = 2.5f;

			Vector3 rotate1stV3 = new Vector3(0, 0, 35);

			for (int i = 0; i < cardsT.childCount; i++)
			{
				Transform cardT = cardsT.GetChild(i).transform;
				cardT.DOScale(new Vector3(scaleScale1st, scaleScale1st, scaleScale1st), scaleTime1st).SetEase(Ease.OutQuart).onComplete = () =>
				{
					cardT.DOScale(GDYManager.Instance.OUT_CARD_SCALE, scaleTime2nd).SetEase(Ease.OutBack).onComplete = () =>
					{
						SoundMgr.Instance.PlayVoice("play_cards");
                    };
					cardT.DOLocalRotate(Vector3.zero, rotateTime);
				};
				cardT.DOLocalRotate(rotate1stV3, scaleTime1st);
			}

			GameCommon.DelayExecute(scaleTime1st * 2 + scaleTime2nd, (parms) =>
			{
				if (cardsT != null)
				{
					for (int i = 0; i < cardsT.childCount; i++)
					{
						Transform cardT = cardsT.GetChild(i).transform;
						cardT.localScale = GDYManager.Instance.OUT_CARD_SCALE;
						cardT.localRotation = Quaternion.Euler(0, 0, 0);
					}
				}
			});

			GameCommon.DelayExecute(scaleTime1st * 5, (parms) =>
			{
				if (cardsT)
				{
					cardsT.GetComponent<Canvas>().overrideSorting = false;
				}
			});
            
            Transform panel = cardsT.transform.Find("Panel");
            if (panel != null)
            {
                float initPosY = panel.localPosition.y;
                float moveY = panel.localPosition.y + 4;

                panel.DOKill(false);
                panel.DOLocalMoveY(moveY, 0.035f, false).SetEase(Ease.Linear).onComplete = () =>
                {
                    panel.DOLocalMoveY(initPosY, 0.1f, false).SetEase(Ease.Linear);
                };
            }
		}

		/// <summary>
		/// Like ShowOutCardAniGDY, with the TALVARIO scale and crush rule. In the crush branch, an
		/// optional chu7_anim object is shown, played from the start and hidden again after 1.1 s.
		/// </summary>
		public void ShowOutCardAniTALVARIO(bool isLastRound, bool isBomb, Vector3 oldPosition, Transform OutCardsTran,
			Transform OutCardsEffTran, List<int> cards, string seatPos, bool isStreamLineAni = false, int outCardsType = 0, Animator chu7_anim = null, bool hasResponsed = false)
		{
			OutCardsTran.localScale = TALVARIOManager.Instance.OUT_CARD_SCALE;
			OutCardsTran.DOKill(false);
			GridLayoutGroup outGrid = OutCardsTran.GetComponent<GridLayoutGroup>();
			float diff = (float)0.5 * (outGrid.spacing.x + outGrid.cellSize.x);

			//闪电出牌
			if (CheckCrush2DeathTALVARIO(cards, outCardsType))
			{
				OutCardsTran.GetComponent<Canvas>().overrideSorting = true;
				var crush2Death = GameObject.Instantiate(_crush2DeathPrefab, OutCardsEffTran);
				crush2Death.transform.LocalNormalize();
				GetInitPos(seatPos, OutCardsEffTran);
				crush2Death.AddComponent<DestroyByTime>().destroyTime = 2f;
				if (crush2Death != null)
				{
					crush2Death.GetComponent<Animator>().Play("DDZ_XL_PaiPai 1", 0, 0f);
				}
				OutCardsEffTran.localPosition = GetPlayPos(seatPos, cards.Count, diff);
				outCardsCrush2DeathAniTALVARIO(OutCardsTran);

				//闪电出牌
				if (chu7_anim)
				{
					chu7_anim.gameObject.SetActiveEx(true);
					chu7_anim.Play("DDZ_qiwangtie_chu7", 0, 0f);

					GameCommon.DelayExecute(1.1f, (parms) =>
					{
						chu7_anim.gameObject.SetActiveEx(false);
					});
				}
				return;
			}

			//五张出牌
			if (cards.Count >= 5)
			{
				SoundMgr.Instance.PlayVoice("fapai2");
				outFiveCardsTALVARIO(OutCardsTran);
				return;
			}

			//报单
			if (!isBomb && isLastRound)
			{
				OutCardsTran.GetComponent<Canvas>().overrideSorting = true;
				var lastRound = Instantiate(_lastRoundPrefab, OutCardsEffTran).transform;
				lastRound.gameObject.SetActive(true);
				GetInitPos(seatPos, OutCardsEffTran);
				OutCardsEffTran.localPosition = GetPlayPos(seatPos, cards.Count, diff);
				lastRound.gameObject.AddComponent<DestroyByTime>().destroyTime = 1f;
				GameCommon.DelayExecute(1.1f, (parms) =>
				{
					if (OutCardsTran)
					{
						OutCardsTran.GetComponent<Canvas>().overrideSorting = false;
					}
				});
			}
			if (!hasResponsed)
			{
				outCardsAniTALVARIO(OutCardsTran, oldPosition);
				SoundMgr.Instance.PlayVoice("putongchupai");
			}
		}

		/// <summary>
		/// Same entry as outCardsAniGDY, resting at TALVARIOManager's OUT_CARD_SCALE.
		/// </summary>
		public void outCardsAniTALVARIO(Transform cardsT, Vector3 oldPosition)
		{
			DOTween.Kill(cardsT, false);
			cardsT.localPosition = oldPosition - new Vector3(0, 80, 0);
			cardsT.DOLocalMove(oldPosition, 0.04f / 0.6f).SetEase(Ease.OutCirc);
			CanvasGroup canvasT = cardsT.gameObject.TryAddComponent<CanvasGroup>();
			canvasT.alpha = 0;
			DOTween.To(() => canvasT.alpha,
					alpha => { canvasT.alpha = alpha; },
					1, 0.04f / 0.6f).SetEase(Ease.OutCirc);
			cardsT.localScale = new UnityEngine.Vector3(5, 5, 5);
			Sequence seqScale = DOTween.Sequence();
			seqScale.Append(cardsT.DOScale(TALVARIOManager.Instance.OUT_CARD_SCALE, 0.04f / 0.6f).SetEase(Ease.OutCirc));
			seqScale.Append(cardsT.DOScale(new UnityEngine.Vector3(1.1f, 1.1f, 1.1f), 0.02f / 0.6f).SetEase(Ease.OutCirc));
			seqScale.Append(cardsT.DOScale(TALVARIOManager.Instance.OUT_CARD_SCALE, 0.02f / 0.6f).SetEase(Ease.OutCirc));
		}

		/// <summary>
		/// Same wave as outFiveCards, settling cards at TALVARIOManager's OUT_CARD_SCALE.
		/// </summary>
		private void outFiveCardsTALVARIO(Transform cardsT)
		{
			int childCount = cardsT.childCount;
			Transform[] cards = new Transform[childCount];
			CanvasGroup[] canvas = new CanvasGroup[childCount];
			if (childCount >= 5)
			{
				for (int i = 0; i < childCount; i++)
				{
					cards[i] = cardsT.GetChild(i);
					canvas[i] = cards[i].gameObject.TryAddComponent<CanvasGroup>();
					canvas[i].alpha = 1;
					cards[i].localScale = new UnityEngine.Vector3(0.6f, 0.6f, 0.6f);
				}
				cards[0].localScale = new UnityEngine.Vector3(0.6f, 0.6f, 0.6f);
				cards[0].DOScale(new UnityEngine.Vector3(1.6f, 1.6f, 1.6f), 0.08f / 0.6f).SetEase(Ease.OutQuad).onComplete = () =>
				{
					cards[0].DOScale(new UnityEngine.Vector3(1.2f, 1.2f, 1.2f), 0.06f / 0.6f).SetEase(Ease.OutQuad).onComplete = () =>
					{
						cards[0].DOScale(TALVARIOManager.Instance.OUT_CARD_SCALE, 0.04f / 0.6f).SetEase(Ease.OutQuad);
					};
				};
				DOTween.To(() => canvas[0].alpha,
					alpha => { canvas[0].alpha = alpha; },
					1, 0.04f / 0.6f);

				Sequence seqScale = DOTween.Sequence();
				Sequence seqAlpha = DOTween.Sequence();
				for (int i = 1; i < childCount; i++)
				{
					Transform currentT = cards[i];
					CanvasGroup currentCanvas = canvas[i];
					seqScale.Insert(0.02f / 0.6f + (0.02f / 0.6f) * (i - 1), currentT.DOScale(TALVARIOManager.Instance.OUT_CARD_SCALE, 0.04f / 0.6f).SetEase(Ease.OutQuad));
					seqScale.Insert(0.06f / 0.6f + (0.02f / 0.6f) * (i - 1), currentT.DOScale(new UnityEngine.Vector3(1.6f, 1.6f, 1.6f), 0.04f / 0.6f).SetEase(Ease.OutQuad));
					seqScale.Insert(0.1f / 0.6f + (0.02f / 0.6f) * (i - 1), currentT.DOScale(TALVARIOManager.Instance.OUT_CARD_SCALE, 0.04f / 0.6f).SetEase(Ease.OutQuad));

					seqAlpha.Insert(0.02f / 0.6f + (0.02f / 0.6f) * (i - 1), DOTween.To(() => currentCanvas.alpha,
						alpha => { currentCanvas.alpha = alpha; },
						1, 0.04f / 0.6f).SetEase(Ease.OutQuad));
				}
			}
		}

		/// <summary>
		/// Same crush motion and 0.35 s snap as outCardsCrush2DeathAniGDY, using TALVARIOManager's
		/// OUT_CARD_SCALE.
		/// </summary>
		private void outCardsCrush2DeathAniTALVARIO(Transform cardsT)
		{
			cardsT.localScale = TALVARIOManager.Instance.OUT_CARD_SCALE;
			float scaleTime1st = 0.1f;
			float scaleTime2nd = 0.15f;
			float rotateTime = 0.1f;
			float scaleScale1st = 2.5f;

			Vector3 rotate1stV3 = new Vector3(0, 0, 35);

			for (int i = 0; i < cardsT.childCount; i++)
			{
				Transform cardT = cardsT.GetChild(i).transform;
				cardT.DOScale(new Vector3(scaleScale1st, scaleScale1st, scaleScale1st), scaleTime1st).SetEase(Ease.OutQuart).onComplete = () =>
				{
					cardT.DOScale(TALVARIOManager.Instance.OUT_CARD_SCALE, scaleTime2nd).SetEase(Ease.OutBack).onComplete = () =>
                    {
						SoundMgr.Instance.PlayVoice("play_cards");
                    };
					cardT.DOLocalRotate(Vector3.zero, rotateTime);
				};
				cardT.DOLocalRotate(rotate1stV3, scaleTime1st);
			}

			GameCommon.DelayExecute(scaleTime1st * 2 + scaleTime2nd, (parms) =>
			{
				if (cardsT != null)
				{
					for (int i = 0; i < cardsT.childCount; i++)
					{
						Transform cardT = cardsT.GetChild(i).transform;
						cardT.localScale = TALVARIOManager.Instance.OUT_CARD_SCALE;
						cardT.localRotation = Quaternion.Euler(0, 0, 0);
					}
				}
			});

			GameCommon.DelayExecute(scaleTime1st * 5, (parms) =>
			{
				if (cardsT)
				{
					cardsT.GetComponent<Canvas>().overrideSorting = false;
				}
			});
            
            Transform panel = cardsT.transform.Find("Panel");
            if (panel != null)
            {
                float initPosY = panel.localPosition.y;
                float moveY = panel.localPosition.y + 4;

                panel.DOKill(false);
                panel.DOLocalMoveY(moveY, 0.035f, false).SetEase(Ease.Linear).onComplete = () =>
                {
                    panel.DOLocalMoveY(initPosY, 0.1f, false).SetEase(Ease.Linear);
                };
            }
		}
	}
}
