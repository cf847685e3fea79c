/*
 * Listens for the magic-smiles event and plays the matching emote animation between two seats at
 * the table. MagicExpression_Handler reads the pending send from
 * MagicSmilesMgr.Instance.tableSmiliesData, turns the sender and receiver seat ids into Define
 * seat positions through the converter for whichever table window is active, and hands them to
 * ShowSmilies, which picks a playback routine by the kind's string name. Most kinds go through
 * PlayMagicExpression: a flying prefab is loaded at the sender's anchor, and after a short delay a
 * hit prefab appears at the receiver's anchor, with a role animation and a sound. Ten-shot kinds
 * repeat this on a timer and end with a larger effect. Init must fill the sender and receiver
 * anchor dictionaries first, and the toPos field is shared scratch state that many of these
 * routines write and read back, including from delayed callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using UnityEngine;

namespace DDZ.UI
{

	public class MagicExpression : MonoBehaviour
	{
		/// <summary>
		/// Every prefab path below is PATH plus a folder and file name. The strings are both load
		/// paths for ResourceMgr and case labels in TenVfxLoad and ConfirmLoadPrefabName, so
		/// editing one constant also changes which case it matches.
		/// </summary>
		const string PATH = "EffPref/";
		//strPath

		//feiRose
		const string ROSE_FLY_PREFAB_PATH = PATH + "mofabiaoqingmeigui/biaoqing_meigui_fei.prefab";
		//hitVfx
		const string ROSE_HIT_PREFAB_PATH = PATH + "mofabiaoqingmeigui/biaoqing_meigui.prefab";
		//rose10VFX 
		const string ROSE_10_FINAL_PREFAB_PATH = PATH + "mofabiaoqingmeigui/biaoqing_meigui_10lian.prefab";

		//heartFly
		const string HEART_FLY_PREFAB_PATH = PATH + "mofabiaoqingbixin/biaoqing_bixin_fei.prefab";
		//hitVfx
		const string HEART_HIT1_PREFAB_PATH = PATH + "mofabiaoqingbixin/biaoqing_bixin.prefab";
		//hitVfx
		const string HEART_HIT2_PREFAB_PATH = PATH + "mofabiaoqingbixin/biaoqing_bixin_01.prefab";
		//heart10VFX 
		const string HEART_HIT_10_PREFAB_PATH = PATH + "mofabiaoqingbixin/biaoqing_bixin_10lian.prefab";

		//eggFly
		const string EGG_FLY_PREFAB_PATH = PATH + "mofabiaoqingjidan/biaoqing_jidan_fei.prefab";
		//hitVfx
		const string EGG_HIT_PREFAB_PATH = PATH + "mofabiaoqingjidan/biaoqing_jidan_zha.prefab";
		//egg10VFX 
		const string EGG_HIT_10_PREFAB_PATH = PATH + "mofabiaoqingjidan/biaoqing_jidan_zha_10_lian.prefab";

		//brickFly
		const string BRICK_FLY_PREFAB_PATH = PATH + "mofabiaoqingbanzhuan/baioqing_banzhuan_fei_01.prefab";
		const string BRICK_FLY_FLIP_PREFAB_PATH = PATH + "mofabiaoqingbanzhuan/baioqing_banzhuan_fei.prefab";
		//hitVfx
		const string BRICK_HIT_PREFAB_PATH = PATH + "mofabiaoqingbanzhuan/baioqing_banzhuan_zha_01.prefab";
		const string BRICK_HIT_FLIP_PREFAB_PATH = PATH + "mofabiaoqingbanzhuan/baioqing_banzhuan_zha.prefab";
		//brick10VFX 
		const string BRICK_HIT_10_PREFAB_PATH = PATH + "mofabiaoqingbanzhuan/baioqing_banzhuan_10lian_01.prefab";
		const string BRICK_HIT_10_FLIP_PREFAB_PATH = PATH + "mofabiaoqingbanzhuan/baioqing_banzhuan_10lian.prefab";

		//hammerFly
		const string HAMMER_FLY_PREFAB_PATH = PATH + "mofabiaoqingqichui/biaoqing_qichui_fei.prefab";
		const string HAMMER_FLY_FLIP_PREFAB_PATH = PATH + "mofabiaoqingqichui/biaoqing_qichui_fei_fan.prefab";
		//hitVfx
		const string HAMMER_HIT_PREFAB_PATH = PATH + "mofabiaoqingqichui/biaoqing_qichui_za.prefab";
		//hammer10VFX 
		const string HAMMER_HIT_10_PREFAB_PATH = PATH + "mofabiaoqingqichui/biaoqing_qichui_10lian.prefab";
		const string HAMMER_HIT_FLIP_PREFAB_PATH = PATH + "mofabiaoqingqichui/biaoqing_qichui_za_fan.prefab";
		const string HAMMER_HIT_10_FLIP_PREFAB_PATH = PATH + "mofabiaoqingqichui/biaoqing_qichui_10lian2.prefab";

		//bombFly
		const string BOMB_FLY_PREFAB_PATH = PATH + "mofabiaoqingzhadan/biaoqing_zhadan_fei.prefab";
		//hitVfx
		const string BOMB_HIT_PREFAB_PATH = PATH + "mofabiaoqingzhadan/biaoqing_zhadan_baozha.prefab";
		// 10Vfx 2020-06-02 add 
		const string BOMB_HIT_END_10_PREFAB_PATH = PATH + "mofabiaoqingzhadan/biaoqing_zhadan_10lian_face.prefab";

		//dabian zhenxiang fly 2020-07-10 add
		const string ZHENXIANG_FLY_PREFAB_PATH = PATH + "mofabiaoqingdabianzhenxiang/biaoqing_dabian_fei.prefab";
		//hitVfx
		const string ZHENXIANG_HIT_PREFAB_PATH = PATH + "mofabiaoqingdabianzhenxiang/biaoqing_dabian_zhenxiang.prefab";
		// 10Vfx 
		const string ZHENXIANG_HIT_10_PREFAB_PATH = PATH + "mofabiaoqingdabianzhenxiang/biaoqing_dabian_baozha_10lian.prefab";
		const string ZHENXIANG_HIT_END_10_PREFAB_PATH = PATH + "mofabiaoqingdabianzhenxiang/biaoqing_dabian_zhenxiang_10lian.prefab";

		//sabigiang
		const string SABIQIANG_LEFT = PATH + "mofabiaoqingsabiqiang/sabiqiang_R.prefab";
		const string SABIQIANG_RIGHT = PATH + "mofabiaoqingsabiqiang/sabiqiang_L.prefab";
		const string SABIQIANG_OPPOSITE = PATH + "mofabiaoqingsabiqiang/sabiqiang_O.prefab";
		const string SABIQIANG_ME = PATH + "mofabiaoqingsabiqiang/sabiqiang_one.prefab";
		const string SABIQIANG_10_FINAL = PATH + "mofabiaoqingsabiqiang/sabiqiang_10lian.prefab";

		//tuoxie
		const string TUOXIE_FLY_PREFAB_PATH = PATH + "mofabiaoqing_tuoxie/tuoxie_fly.prefab";
		//hitVfx
		const string TUOXIE_HIT_PREFAB_PATH = PATH + "mofabiaoqing_tuoxie/tuoxie_hit.prefab";

		//daocha
		const string DAOCHA_FLY_PREFAB_PATH = PATH + "mofabiaoqing_daocha/daocha_fly.prefab";
		//hitVfx
		const string DAOCHA_HIT_PREFAB_PATH = PATH + "mofabiaoqing_daocha/daocha_hit.prefab";

		const string DAOCHA_HIT_FLIP_PREFAB_PATH = PATH + "mofabiaoqing_daocha/daocha_hit_flip.prefab";
		//pingdiguo
		const string PINGDIGUO_FLY_PREFAB_PATH = PATH + "mofabiaoqing_pingdiguo/pingdiguo_fly.prefab";

		const string PINGDIGUO_FLY_FLIP_PREFAB_PATH = PATH + "mofabiaoqing_pingdiguo/pingdiguo_fly_flip.prefab";
		//hitVfx
		const string PINGDIGUO_HIT_PREFAB_PATH = PATH + "mofabiaoqing_pingdiguo/pingdiguo_hit.prefab";

		const string PINGDIGUO_HIT_FLIP_PREFAB_PATH = PATH + "mofabiaoqing_pingdiguo/pingdiguo_hit_flip.prefab";
		//poshui
		const string POSHUI_FLY_PREFAB_PATH = PATH + "mofabiaoqing_poshui/poshui_fly.prefab";
		//hitVfx
		const string POSHUI_HIT_PREFAB_PATH = PATH + "mofabiaoqing_poshui/poshui_hit.prefab";

		const string POSHUI_HIT_FLIP_PREFAB_PATH = PATH + "mofabiaoqing_poshui/poshui_hit_flip.prefab";
		//tietiao
		const string TIETIAO_FLY_PREFAB_PATH = PATH + "mofabiaoqing_tietiao/tietiao_fly.prefab";
		//hitVfx
		const string TIETIAO_HIT_PREFAB_PATH = PATH + "mofabiaoqing_tietiao/tietiao_hit.prefab";

		//zhuoji
		const string ZHUOJI_FLY_PREFAB_PATH = PATH + "mofabiaoqing_zhuoji/zhuoji_fly.prefab";
		//hitVfx
		const string ZHUOJI_HIT_PREFAB_PATH = PATH + "mofabiaoqing_zhuoji/zhuoji_hit.prefab";

		//facaile
		const string FACAILE_FLY_PREFAB_PATH = PATH + "mofabiaoqing_facaile/facaile_fly.prefab";
		//hitVfx
		const string FACAILE_HIT_PREFAB_PATH = PATH + "mofabiaoqing_facaile/facaile_hit.prefab";

		//bomb rain
		const string ZHADANYU_HIT_PREFAB_PATH = PATH + "mofabiaoqingzhadanyu/zhadanyu.prefab";
		const string HUOJIANYU_HIT_PREFAB_PATH = PATH + "mofabiaoqingzhadanyu/huojianyu.prefab";

		//taiqiu-zhunxing
		const string TAIQIU_END_PREFAB_PATH = PATH + "mofabiaoqing_Black8/Black8_end.prefab";
		const string TAIQIU_FLY_PREFAB_PATH = PATH + "mofabiaoqing_Black8/Black8_fly.prefab";
		const string TAIQIU_START_PREFAB_PATH = PATH + "mofabiaoqing_Black8/Black8_start.prefab";
		//longju
		const string LONGJU_PREFAB_PATH = PATH + "mofabiaoqing_LongJu/LongJu.prefab";
		//kadingche
		const string KADINGCHE_PREFAB_PATH = PATH + "mofabiaoqing_KaDingChe/KaDingChe.prefab";
		//qingwa
		const string QingWa_PREFAB_PATH = PATH + "mofabiaoqing_QingWa/QingWa.prefab";

		/// <summary>
		/// Sender anchors keyed by the Define seat constants MY_POS, LEFT_POS, RIGHT_POS and
		/// OPPOSITE_POS. Only Init fills this dictionary, and an entry is null when Init received
		/// null for that seat.
		/// </summary>
		Dictionary<int, Transform> _dicSrcPosition = new Dictionary<int, Transform>();
		/// <summary>
		/// Receiver anchors, keyed the same way. Several routines check both ContainsKey and null
		/// before reading an entry, while WaitTimeForHitVfx, PlayEffectInSpine and
		/// PlayBombRocketRain index it directly.
		/// </summary>
		Dictionary<int, Transform> _dicDestPosition = new Dictionary<int, Transform>();
		/// <summary>
		/// Delays passed to PlayAni_DestRoleWithDelay. The receiver's role reacts 0.8 after a
		/// single send, and 1.8 after a ten-shot burst or a coin-gun load.
		/// </summary>
		const float DELAY_SINGLE_EXPRESS = 0.8f;
		const float DELAY_10_EXPRESS = 1.8f;

		/// <summary>
		/// Shared target position. Most routines set it from a receiver anchor, and others then
		/// nudge or read it, some inside callbacks that run later. Its value at any moment belongs
		/// to whichever call last wrote it.
		/// </summary>
		Vector3 toPos;

		/// <summary>
		/// For each fly path, the value of the ten-shot countdown at which the closing effect is
		/// scheduled. The countdown starts at 10 and drops by one after each throw, so 7 fires
		/// after the third throw and 0 after the tenth. A path missing from this table gets 0 from
		/// TryGetValue.
		/// </summary>
		readonly Dictionary<string, int> TenVfxStartList = new Dictionary<string, int>()
		{
			{ ROSE_FLY_PREFAB_PATH, 0 },
			{ EGG_FLY_PREFAB_PATH, 7 },
			{ BRICK_FLY_PREFAB_PATH, 7 },
			{ HEART_FLY_PREFAB_PATH, 7 },
			{ HAMMER_FLY_PREFAB_PATH, 7 },
			{ BOMB_FLY_PREFAB_PATH, 0 },
			{ ZHENXIANG_FLY_PREFAB_PATH, 0 },
		};

		/// <summary>
		/// Registration follows the component's lifetime: Awake subscribes and OnDestroy
		/// unsubscribes, so a destroyed component stops receiving the event.
		/// </summary>
		void Awake()
		{
			RegisterEvent();
		}

		void OnDestroy()
		{
			UnregisterEvent();
		}

		void RegisterEvent()
		{
			// MagicExpression_Handler takes no arguments. The details of each send are read from
			// MagicSmilesMgr at the moment the event fires.
			EventCenter.Instance.Register(GameMagicSmilesType.MAGIC_SMILES, MagicExpression_Handler);
		}

		void UnregisterEvent()
		{
			EventCenter.Instance.Unregister(GameMagicSmilesType.MAGIC_SMILES, MagicExpression_Handler);
		}

		/// <summary>
		/// 初始化位置Transform相关
		/// </summary>
		public void Init(Transform mySendPos = null, Transform leftSendPos = null,
			Transform rightSendPos = null, Transform oppoSendPos = null,
			Transform myGetPos = null, Transform leftGetPos = null, Transform rightGetPos = null,
			Transform oppoGetPos = null)
		{
			// The anchors are written only when mySendPos is given. The other seven arguments are
			// stored exactly as passed, null included, so a three-seat table can leave the
			// opposite anchors null. A call with no arguments changes nothing.
			if (mySendPos != null)
			{
				_dicSrcPosition[Define.MY_POS] = mySendPos;
				_dicSrcPosition[Define.LEFT_POS] = leftSendPos;
				_dicSrcPosition[Define.OPPOSITE_POS] = oppoSendPos;
				_dicSrcPosition[Define.RIGHT_POS] = rightSendPos;

				_dicDestPosition[Define.MY_POS] = myGetPos;
				_dicDestPosition[Define.LEFT_POS] = leftGetPos;
				_dicDestPosition[Define.OPPOSITE_POS] = oppoGetPos;
				_dicDestPosition[Define.RIGHT_POS] = rightGetPos;
			}
		}

		/// <summary>
		/// 获取指定的发出起始点Transform
		/// </summary>
		public Transform GetSrcPosition(int seatPosition)
		{
			// Throws KeyNotFoundException if Init never stored this seat.
			return _dicSrcPosition[seatPosition];
		}

		/// <summary>
		/// 获取指定的接受点Transform
		/// </summary>
		public Transform GetDestPosition(int seatPosition)
		{
			// Same lookup rule, applied to the receiver dictionary.
			return _dicDestPosition[seatPosition];
		}

		void HideCD(Transform parent, string type)
		{
			// Deactivates the child at Buttom/<type>/cdBg under parent. If that path does not
			// exist, Find returns null and the gameObject access throws.
			parent.Find(string.Format("Buttom/{0}/cdBg", type)).gameObject.SetActive(false);
		}

		void MagicExpression_Handler()
		{
			// The windows are checked in this fixed order and only the first active one is used,
			// so if two were active at once the earlier branch would win. When none is active the
			// event is ignored. Every branch passes the same kindId and directCost; only the seat
			// converter differs.
			if (DDZUIMgr.Instance.GetWindowActive<UITableRun>())
			{
				// Both seat ids go through the same converter, and an id that matches no seat
				// becomes -1.
				int fromSp = GetPDKSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetPDKSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableJD>())
			{
				int fromSp = GetJDSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetJDSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableWuWangZha>())
			{
				int fromSp = GetWuWangZhaSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetWuWangZhaSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_DoubleLandlord>())
			{
				int fromSp = GetDLJDSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetDLJDSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UIFriendTableJD>())
			{
				int fromSp = GetFriendJDSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetFriendJDSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableTDLZ>())
			{
				int fromSp = GetTDLZSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetTDLZSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableErdou>())
			{
				int fromSp = GetErDouSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetErDouSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableNormal4>())
			{//伴伴4人        
				int fromSp = GetNormal4SeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetNormal4SeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableMatchJD>())
			{//比赛                                    
				int fromSp = GetMatchSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetMatchSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableXL>())
			{//七星牌
				int fromSp = GetQiXingPaiSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetQiXingPaiSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableBigBang>())
			{//斗地主大爆炸
				int fromSp = GetBigBangSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetBigBangSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY>())
			{
				int fromSp = GetGDYSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetGDYSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableTALVARIO>())
			{
				int fromSp = GetTALVARIOSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetTALVARIOSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableGDY_XL>())
			{
				int fromSp = GetGDY_XLSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetGDY_XLSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableGuanEgg>())
			{
				int fromSp = GetGuanEggSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetGuanEggSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableSuperGuanEgg>())
			{
				int fromSp = GetSuperGuanEggSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetSuperGuanEggSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch>())
			{
				int fromSp = GetFansMatchJDSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetFansMatchJDSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableJD_FansMatch310>())
			{
				int fromSp = GetFansMatchJDSeatPositionBySeatId310(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetFansMatchJDSeatPositionBySeatId310(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFast>())
			{
				int fromSp = GetGoFastSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetGoFastSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableGoFastChip>())
			{
				int fromSp = GetGoFastChipSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetGoFastChipSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableDarkCard>())
			{
				int fromSp = GetDarkCardChipSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetDarkCardChipSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
			else if (DDZUIMgr.Instance.GetWindowActive<UITableLongWangDou>())
			{
				int fromSp = GetLongWangDouSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.fromSeatId);
				int toSp = GetLongWangDouSeatPositionBySeatId(MagicSmilesMgr.Instance.tableSmiliesData.toSeatId);
				ShowSmilies(fromSp, toSp, MagicSmilesMgr.Instance.tableSmiliesData.kindId, MagicSmilesMgr.Instance.tableSmiliesData.directCost);
			}
		}

		//转化七星牌的座位ID
		int GetQiXingPaiSeatPositionBySeatId(int seatId)
		{
			// Each converter compares the id against the mode manager's seat ids in the order my,
			// left, right, then opposite where the mode has one. It returns the first match as a
			// Define seat constant.
			if (seatId == XLManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == XLManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == XLManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			else if (seatId == XLManager.Instance.upSeatId)
			{
				return Define.OPPOSITE_POS;
			}
			// -1 marks an id that is on no known seat. Later code treats a -1 sender as an outside
			// observer and a -1 receiver as a seat with no anchor.
			return -1;
		}

		//转化跑得快的座位ID
		int GetPDKSeatPositionBySeatId(int seatId)
		{
			// Three-seat mode has no opposite check, so any id other than these three maps to -1.
			if (seatId == PaodekuaiManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == PaodekuaiManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == PaodekuaiManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			return -1;
		}

		//转化经典场的座位ID
		int GetJDSeatPositionBySeatId(int seatId)
		{
			if (seatId == JingdianManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == JingdianManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == JingdianManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			return -1;
		}

		//转化无王炸 的座位ID
		int GetWuWangZhaSeatPositionBySeatId(int seatId)
		{
			if (seatId == WuWangZhaManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == WuWangZhaManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == WuWangZhaManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			return -1;
		}

		//斗地主经典场位置转化
		int GetDLJDSeatPositionBySeatId(int seatId)
		{
			if (seatId == DLJingdianManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == DLJingdianManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == DLJingdianManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			return -1;
		}

		//转化比赛的座位ID
		int GetMatchSeatPositionBySeatId(int seatId)
		{
			if (seatId == MatchTableManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == MatchTableManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == MatchTableManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			return -1;
		}

		//转化斗地主大爆炸的座位ID
		int GetBigBangSeatPositionBySeatId(int seatId)
		{
			// Four-seat mode, so the opposite seat is included.
			if (seatId == DDZBigBangManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == DDZBigBangManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == DDZBigBangManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			else if (seatId == DDZBigBangManager.Instance.oppositeSeatId)
			{
				return Define.OPPOSITE_POS;
			}
			return -1;
		}

		//转化GDY座位ID
		int GetGDYSeatPositionBySeatId(int seatId)
		{
			if (seatId == GDYManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == GDYManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == GDYManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			else if (seatId == GDYManager.Instance.oppositeSeatId)
			{
				return Define.OPPOSITE_POS;
			}
			return -1;
		}

		//转化三级跳的座位ID
		int GetTALVARIOSeatPositionBySeatId(int seatId)
		{
			if (seatId == TALVARIOManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == TALVARIOManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == TALVARIOManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			else if (seatId == TALVARIOManager.Instance.oppositeSeatId)
			{
				return Define.OPPOSITE_POS;
			}
			return -1;
		}

		//转化GoFast座位ID
		int GetGoFastSeatPositionBySeatId(int seatId)
		{
			if (seatId == GoFastManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == GoFastManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == GoFastManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			else if (seatId == GoFastManager.Instance.oppositeSeatId)
			{
				return Define.OPPOSITE_POS;
			}
			return -1;
		}

		//转化GoFastChip座位ID
		int GetGoFastChipSeatPositionBySeatId(int seatId)
		{
			if (seatId == GoFastChipManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == GoFastChipManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == GoFastChipManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			else if (seatId == GoFastChipManager.Instance.oppositeSeatId)
			{
				return Define.OPPOSITE_POS;
			}
			return -1;
		}

		//转化抢庄牌九座位ID
		int GetDarkCardChipSeatPositionBySeatId(int seatId)
		{
			if (seatId == DarkCardManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == DarkCardManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == DarkCardManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			else if (seatId == DarkCardManager.Instance.oppositeSeatId)
			{
				return Define.OPPOSITE_POS;
			}
			return -1;
		}

		//转化龙王斗的座位ID
		int GetLongWangDouSeatPositionBySeatId(int seatId)
		{
			if (seatId == LWDManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == LWDManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == LWDManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			return -1;
		}

		//转化GDY座位ID
		int GetGDY_XLSeatPositionBySeatId(int seatId)
		{
			if (seatId == GDYManager_XL.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == GDYManager_XL.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == GDYManager_XL.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			else if (seatId == GDYManager_XL.Instance.oppositeSeatId)
			{
				return Define.OPPOSITE_POS;
			}
			return -1;
		}

		//转化亮冠蛋的座位ID
		int GetGuanEggSeatPositionBySeatId(int seatId)
		{
			if (seatId == DDZGuanEggManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == DDZGuanEggManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == DDZGuanEggManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			else if (seatId == DDZGuanEggManager.Instance.oppositeSeatId)
			{
				return Define.OPPOSITE_POS;
			}
			return -1;
		}

		//转化超级斗地主的座位ID
		int GetSuperGuanEggSeatPositionBySeatId(int seatId)
		{
			if (seatId == DDZSuperGuanEggManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == DDZSuperGuanEggManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == DDZSuperGuanEggManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			else if (seatId == DDZSuperGuanEggManager.Instance.oppositeSeatId)
			{
				return Define.OPPOSITE_POS;
			}
			return -1;
		}

		//转化粉丝比赛经典场位置转化
		int GetFansMatchJDSeatPositionBySeatId(int seatId)
		{
			if (seatId == FansMatchJDManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == FansMatchJDManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == FansMatchJDManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			return -1;
		}
		
		int GetFansMatchJDSeatPositionBySeatId310(int seatId)
		{
			if (seatId == FansMatchJDManager310.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == FansMatchJDManager310.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == FansMatchJDManager310.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			return -1;
		}

		//转化伴伴4人的座位ID
		int GetNormal4SeatPositionBySeatId(int seatId)
		{
			if (seatId == Normal4Manager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == Normal4Manager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == Normal4Manager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			else if (seatId == Normal4Manager.Instance.oppositeSeatId)
			{
				return Define.OPPOSITE_POS;
			}
			return -1;
		}

		//转化亲友圈场位置转化
		int GetFriendJDSeatPositionBySeatId(int seatId)
		{
			if (seatId == FriendJingdianManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == FriendJingdianManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == FriendJingdianManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			return -1;
		}

		//转化天地癞子的座位ID
		int GetTDLZSeatPositionBySeatId(int seatId)
		{
			if (seatId == TiandilaiziManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == TiandilaiziManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			else if (seatId == TiandilaiziManager.Instance.rightSeatId)
			{
				return Define.RIGHT_POS;
			}
			return -1;
		}

		//转化二斗地主跑得快的座位ID
		int GetErDouSeatPositionBySeatId(int seatId)
		{
			// Two-player mode maps only my seat and the left seat; any other id yields -1.
			if (seatId == ErDouManager.Instance.mySeatId)
			{
				return Define.MY_POS;
			}
			else if (seatId == ErDouManager.Instance.leftSeatId)
			{
				return Define.LEFT_POS;
			}
			return -1;
		}

		/// <summary>
		/// 发魔法表情
		/// </summary>
		void ShowSmilies(int from, int to, int kindId, int cost)
		{
			// Unknown kind ids stop here with a warning. Because of this guard, the direct
			// dictionary lookups further down, in PlayAni_DestRoleWithDelay, ShowSingleSend and
			// the other routines, only run for registered kinds.
			if (!PersonalInfoMgr.Instance.kindIdToMagicExpression.ContainsKey(kindId))
			{
				Debug.LogWarning("未找到对应kindId" + kindId);
				return;
			}

			// The dispatch key is the kind's string name, not its numeric id. A name with no case
			// falls through to default, and no prefab, sound or role animation is played.
			string smilesType = PersonalInfoMgr.Instance.kindIdToMagicExpression[kindId];
			switch (smilesType)
			{
				//魔法表情玫瑰
				case "flower":
					// The four paths are normal fly, normal hit, flipped fly and flipped hit. The
					// flipped ones are used when the receiver is the left seat or me. Rose passes
					// the same pair twice, so every receiver sees the same prefabs.
					PlayMagicExpression(ROSE_FLY_PREFAB_PATH, ROSE_HIT_PREFAB_PATH, ROSE_FLY_PREFAB_PATH, ROSE_HIT_PREFAB_PATH, from, to);
					break;
				//魔法表情鸡蛋
				case "egg":
					PlayMagicExpression(EGG_FLY_PREFAB_PATH, EGG_HIT_PREFAB_PATH, EGG_FLY_PREFAB_PATH, EGG_HIT_PREFAB_PATH, from, to);
					break;
				//魔法表情板砖
				case "brick":
					// Brick has dedicated flipped prefabs. A send to left or me uses
					// BRICK_FLY_FLIP and BRICK_HIT_FLIP, and a send to right or opposite uses the
					// plain ones.
					PlayMagicExpression(BRICK_FLY_PREFAB_PATH, BRICK_HIT_PREFAB_PATH, BRICK_FLY_FLIP_PREFAB_PATH,
						BRICK_HIT_FLIP_PREFAB_PATH, from, to);
					break;
				//魔法表情爱心
				case "fingerHeart":
					PlayMagicExpression(HEART_FLY_PREFAB_PATH, HEART_HIT1_PREFAB_PATH, HEART_FLY_PREFAB_PATH, HEART_HIT1_PREFAB_PATH, from, to);
					break;
				//魔法表情榔头
				case "hammer":
					PlayMagicExpression(HAMMER_FLY_PREFAB_PATH, HAMMER_HIT_PREFAB_PATH, HAMMER_FLY_FLIP_PREFAB_PATH, HAMMER_HIT_FLIP_PREFAB_PATH,
						from, to);
					break;
				//魔法表情炸弹
				case "bomb":
					// Bomb also passes hit10 and end paths. Its ten-shot form therefore uses
					// BOMB_HIT on every throw and BOMB_HIT_END_10 at the end. needlmh is false for
					// its fly loads and for the closing effect.
					PlayMagicExpression(BOMB_FLY_PREFAB_PATH, BOMB_HIT_PREFAB_PATH,
						BOMB_FLY_PREFAB_PATH, BOMB_HIT_PREFAB_PATH, from, to, BOMB_HIT_PREFAB_PATH, BOMB_HIT_END_10_PREFAB_PATH, false);
					break;
				//魔法表情大便珍香
				case "Pinkpoop":
					// Pinkpoop has separate ten-shot hit and end prefabs. Because it passes a
					// hit10 path, its ten-shot form never reaches TenVfxLoad.
					PlayMagicExpression(ZHENXIANG_FLY_PREFAB_PATH, ZHENXIANG_HIT_PREFAB_PATH,
						ZHENXIANG_FLY_PREFAB_PATH, ZHENXIANG_HIT_PREFAB_PATH, from, to, ZHENXIANG_HIT_10_PREFAB_PATH, ZHENXIANG_HIT_END_10_PREFAB_PATH);
					break;
				//魔法表情撒币枪
				case "Coingun":
					// The coin gun has no flying stage. It plays one prefab chosen by receiver
					// seat and by directCost.
					PlayFx_SaBiQiang(to);
					break;
				//魔法表情刀叉
				case "daocha":
					// The file named daocha_hit_flip goes in the plain hit slot and daocha_hit in
					// the flipped slot. A send to left or me therefore shows daocha_hit, and a
					// send to right or opposite shows daocha_hit_flip. poshui's hit and
					// pingdiguo's fly and hit use the same arrangement.
					PlayMagicExpression(DAOCHA_FLY_PREFAB_PATH, DAOCHA_HIT_FLIP_PREFAB_PATH,
						DAOCHA_FLY_PREFAB_PATH, DAOCHA_HIT_PREFAB_PATH, from, to);
					break;
				//魔法表情平底锅
				case "pingdiguo":
					PlayMagicExpression(PINGDIGUO_FLY_FLIP_PREFAB_PATH, PINGDIGUO_HIT_FLIP_PREFAB_PATH,
						PINGDIGUO_FLY_PREFAB_PATH, PINGDIGUO_HIT_PREFAB_PATH, from, to);
					break;
				//魔法表情啄击
				case "zhuoji":
					PlayMagicExpression(ZHUOJI_FLY_PREFAB_PATH, ZHUOJI_HIT_PREFAB_PATH,
						ZHUOJI_FLY_PREFAB_PATH, ZHUOJI_HIT_PREFAB_PATH, from, to);
					break;
				//魔法表情泼水
				case "poshui":
					PlayMagicExpression(POSHUI_FLY_PREFAB_PATH, POSHUI_HIT_FLIP_PREFAB_PATH,
						POSHUI_FLY_PREFAB_PATH, POSHUI_HIT_PREFAB_PATH, from, to);
					break;
				//魔法表情贴条
				case "tietiao":
					PlayMagicExpression(TIETIAO_FLY_PREFAB_PATH, TIETIAO_HIT_PREFAB_PATH,
						TIETIAO_FLY_PREFAB_PATH, TIETIAO_HIT_PREFAB_PATH, from, to);
					break;
				//魔法表情脱鞋
				case "tuoxie":
					PlayMagicExpression(TUOXIE_FLY_PREFAB_PATH, TUOXIE_HIT_PREFAB_PATH,
						TUOXIE_FLY_PREFAB_PATH, TUOXIE_HIT_PREFAB_PATH, from, to);
					break;
				//魔法表情发财了
				case "facaile":
					PlayMagicExpression(FACAILE_FLY_PREFAB_PATH, FACAILE_HIT_PREFAB_PATH,
						FACAILE_FLY_PREFAB_PATH, FACAILE_HIT_PREFAB_PATH, from, to);
					break;
				//魔法表情炸弹雨
				case "zhadanyu":
					// Both rain kinds share the bomb_yu voice and differ only in the rain prefab.
					SoundMgr.Instance.PlayVoice("bomb_yu");
					PlayBombRocketRain(to, ZHADANYU_HIT_PREFAB_PATH);
					break;
				//魔法表情火箭雨
				case "huojianyu":
					SoundMgr.Instance.PlayVoice("bomb_yu");
					PlayBombRocketRain(to, HUOJIANYU_HIT_PREFAB_PATH);
					break;
				//魔法表情台球
				case "taiqiu":
					// Taiqiu, longju, kadingche and qingwa take (to, from) in that order, the
					// reverse of PlayMagicExpression.
					PlayTaiQiu(to, from, TAIQIU_START_PREFAB_PATH);
					break;
				//魔法表情龙舟
				case "longju":
					PlayLongJu(to, from, LONGJU_PREFAB_PATH);
					break;
				case "kadingche":
					PlayKaDingChe(to, from, KADINGCHE_PREFAB_PATH);
					break;
				case "qingwa":
					PlayQingWa(to, from, QingWa_PREFAB_PATH);
					break;
				default:
					break;
			}
		}

		void TenVfxLoad(string prePrefabPath, int toSp)
		{
			// Picks the ten-shot closing effect for the five fly paths that have one. Any other
			// path, a daocha ten-shot for example, gets no closing effect. The first path argument
			// is used for receivers on the left or me, the second for right and opposite.
			switch (prePrefabPath)
			{
				case ROSE_FLY_PREFAB_PATH:
					// Rose and heart play one impact sound. Egg, brick and hammer instead ask
					// SpecialTenVFX for a roll of ten sounds.
					SpecialTenVFX(toSp, ROSE_10_FINAL_PREFAB_PATH, ROSE_10_FINAL_PREFAB_PATH, true);
					break;
				case EGG_FLY_PREFAB_PATH:
					SpecialTenVFX(toSp, EGG_HIT_10_PREFAB_PATH, EGG_HIT_10_PREFAB_PATH, false, true);
					break;
				case BRICK_FLY_PREFAB_PATH:
					SpecialTenVFX(toSp, BRICK_HIT_10_FLIP_PREFAB_PATH, BRICK_HIT_10_PREFAB_PATH, false, true);
					break;
				case HEART_FLY_PREFAB_PATH:
					SpecialTenVFX(toSp, HEART_HIT_10_PREFAB_PATH, HEART_HIT_10_PREFAB_PATH, true);
					break;
				case HAMMER_FLY_PREFAB_PATH:
					SpecialTenVFX(toSp, HAMMER_HIT_10_FLIP_PREFAB_PATH, HAMMER_HIT_10_PREFAB_PATH, false, true);
					break;
				default:
					break;
			}
		}

		//为不同方位而做的VFX替换+播放方法
		void SpecialTenVFX(int to, string LeftVfxPath, string RightVfxPath, bool delayLoadSound, bool tenVfxSound = false)
		{
			// Sound is handled first, then placement. delayLoadSound takes precedence when both
			// flags are true.
			if (delayLoadSound)
			{
				PlayMagicSounds();
			}
			else if (tenVfxSound)
			{
				int throwNum = 10;
				// Clears anything pending under PLAY_TEN_VFX, the same key PlayMagicExpression
				// uses for its throws. It then schedules PlayMagicSounds with an interval argument
				// of 0.085 and a count of 10. throwNum is passed by value, so the decrement inside
				// the delegate does not change that count.
				EventCenter.Instance.RemoveTimerEvent(GameCommonOther.PLAY_TEN_VFX);
				EventCenter.Instance.SendTimerHandlerEvent(GameCommonOther.PLAY_TEN_VFX, delegate
				  {
					  throwNum--;
					  PlayMagicSounds();
				  }, 0.085f, throwNum);
			}

			// Position tweaks for particular prefab and receiver pairs, matched on the raw values
			// 1003 and 1002 of to. They shift toPos as it stands before the anchor lookup below.
			if (LeftVfxPath == BRICK_HIT_10_FLIP_PREFAB_PATH && to == 1003)
			{
				toPos = new Vector3(toPos.x - 1f, toPos.y, toPos.z);
			}

			if (LeftVfxPath == EGG_HIT_10_PREFAB_PATH && to == 1002)
			{
				toPos = new Vector3(toPos.x + 0.3f, toPos.y + 0.6f, toPos.z);
			}

			if (RightVfxPath == EGG_HIT_10_PREFAB_PATH && to == 1003)
			{
				toPos = new Vector3(toPos.x - 0.3f, toPos.y + 0.6f, toPos.z);
			}

			QDebug.Log("位置：" + to + "  坐标: " + toPos);
			// Left and me receivers take LeftVfxPath; right and opposite take RightVfxPath. When
			// the receiver has a non-null anchor, toPos is replaced by its position. Otherwise the
			// effect is shown at whatever toPos already holds.
			if (to == Define.LEFT_POS || to == Define.MY_POS)
			{
				if (_dicDestPosition.ContainsKey(to) && _dicDestPosition[to] != null)
				{
					toPos = _dicDestPosition[to].position;
				}
				ShowVfx(LeftVfxPath, toPos);
			}
			else
			{
				if (_dicDestPosition.ContainsKey(to) && _dicDestPosition[to] != null)
				{
					toPos = _dicDestPosition[to].position;
				}
				ShowVfx(RightVfxPath, toPos);
			}
		}

		#region other

		//总特效播放
		void PlayMagicExpression(string prePrefabPath, string prefabPath, string prePrefabPathFlip, string prefabPathFlip, int from, int to,
			string hit10prefabPath = "", string end10hitPrefabPath = "", bool needlmh = true)
		{
			//handWithRoleDelay
			if (!PersonalInfoMgr.Instance.CheckKindIdIsTen(MagicSmilesMgr.Instance.tableSmiliesData.kindId))
			{
				// The single-or-ten decision reads the kind from the shared table data, not from
				// the arguments. This call must therefore run while tableSmiliesData still
				// describes this send.
				PlayAni_DestRoleWithDelay(to, DELAY_SINGLE_EXPRESS);
				ShowSingleSend(prePrefabPath, prefabPath, from, to, prePrefabPathFlip, prefabPathFlip, needlmh);
			}
			else//10Express
			{
				// Ten-shot path: the receiver's role reacts after 1.8, and EventCenter's timer
				// drives the throws.
				PlayAni_DestRoleWithDelay(to, DELAY_10_EXPRESS);
				int throwNum = 10;
				int startVfx = 0;
				// startVfx stays 0 when the fly path is absent from TenVfxStartList, so the
				// closing effect then waits for the last throw.
				TenVfxStartList.TryGetValue(prePrefabPath, out startVfx);
				// The delegate captures throwNum and decrements it on every tick, while the call
				// itself receives 10 as its count and 0.1 as its interval. The closing effect is
				// scheduled once, on the tick where the decremented throwNum equals startVfx. For
				// example, hammer has startVfx 7, so its closing effect is scheduled after the
				// third throw and runs 0.5 later.
				EventCenter.Instance.SendTimerHandlerEvent(GameCommonOther.PLAY_TEN_VFX, delegate
				{
					// Kinds that supply hit10prefabPath (bomb, Pinkpoop) send every throw with
					// that hit and with no flipped variants, then show end10hitPrefabPath at the
					// receiver's anchor. The other kinds reuse the single-send prefabs and finish
					// through TenVfxLoad.
					if (hit10prefabPath != "")
					{
						ShowSingleSend(prePrefabPath, hit10prefabPath, from, to, "", "", needlmh);
						throwNum--;
						if (throwNum == startVfx)
						{
							CoroutineMgr.Instance.WaitTime(0.5f, true, delegate
							{
								// The closing effect is skipped when the receiver has no anchor or
								// a null one.
								if (_dicDestPosition.ContainsKey(to) && _dicDestPosition[to] != null)
								{
									toPos = _dicDestPosition[to].position;
									ShowVfx(end10hitPrefabPath, toPos, needlmh);
								}
							});
						}
					}
					else
					{
						// Without a hit10 path, each throw is an ordinary single send with its
						// flipped variants. 0.5 after the startVfx throw, TenVfxLoad adds the
						// seat-specific closing effect.
						ShowSingleSend(prePrefabPath, prefabPath, from, to, prePrefabPathFlip, prefabPathFlip, needlmh);
						throwNum--;
						if (throwNum == startVfx)
						{
							CoroutineMgr.Instance.WaitTime(0.5f, true, delegate
							{
								TenVfxLoad(prePrefabPath, to);
							});
						}
					}
				}, 0.1f, throwNum);
			}
		}

		//单或者多Express额外动作 delay
		void PlayAni_DestRoleWithDelay(int seatPosition, float delay)
		{
			// Indexes the kind map directly, so it relies on ShowSmilies having already rejected
			// unknown kinds.
			bool isPositive = GameCommon.IsPositiveMagicEmoji(PersonalInfoMgr.Instance.kindIdToMagicExpression[
				MagicSmilesMgr.Instance.tableSmiliesData.kindId]);
			// The run-fast table has its own role controller and is driven by a coroutine. Every
			// other table queues an animation name through TableQueueExeMgr.
			if (DDZUIMgr.Instance.GetWindowActive<UITableRun>())
			{
				StartCoroutine(PdkPlayRole(isPositive, seatPosition, delay));
			}
			else
			{
				// mofa_zx is used for positive emotes and mofa_fx for negative ones, as decided by
				// GameCommon.IsPositiveMagicEmoji.
				string animName = isPositive ? "mofa_zx" : "mofa_fx";
				object[] objs = new object[2] { seatPosition, animName };
				// The seat and the animation name reach Callback_PlayAni as a two-element object
				// array. The order, seat then name, must match the casts there.
				TableQueueExeMgr.Instance.AddNonAutoRemoveQueueWithDelay(delay, Callback_PlayAni, objs);
			}
		}

		//pdk角色动画播放方法
		IEnumerator PdkPlayRole(bool isPositive, int seatPosition, float delay)
		{
			// Waits for the delay, then resolves the seat to a PDK role position and plays the
			// positive or negative animation on it.
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(delay);
			PDKRolePos pdkRolePos = PDKRoleCotrl.Instance.JugdeSeatPos(seatPosition);
			PDKRoleCotrl.Instance.PlayMagicRoleAnim(isPositive, pdkRolePos);
		}

		void ShowSingleSend(string loadPrePath, string loadVfxPrePath, int from, int to,
			string loadPrePathFlip = "", string loadVfxPrePathFlip = "", bool needlmh = true)
		{
			// One send runs in this order: the launch sound, a guard, the start position, the fly
			// prefab, and then a timed hit stage in WaitTimeForHitVfx.
			string smiliesType = PersonalInfoMgr.Instance.kindIdToMagicExpression[
				MagicSmilesMgr.Instance.tableSmiliesData.kindId];

			PlaySound(smiliesType);

			// Stops if the receiver has no anchor, or if the sender has no anchor and is not -1; a
			// -1 sender is let through. The launch sound above has already played by this point.
			if ((!_dicSrcPosition.ContainsKey(from) && from != -1) || !_dicDestPosition.ContainsKey(to))
			{
				return;
			}

			Vector3 fromPos = new Vector3(0, _dicSrcPosition[Define.MY_POS].position.y,
				_dicSrcPosition[Define.MY_POS].position.z);
			if (_dicSrcPosition.ContainsKey(from) && from != -1)
			{
				fromPos = _dicSrcPosition[from].position;
			}

			// Applies the heart-specific adjustment to the shared toPos.
			ResetVfxPosFromStart(loadPrePath, to);

			// Builds the object name. For example, a send from me to left with the rose fly path
			// gives MeToLeftMeiGui.
			StringBuilder preLoadPrefabName = FromToStr(from, to, loadPrePath);

			// A left or me receiver gets the flipped fly prefab when one was given, otherwise the
			// plain one. Right and opposite receivers always get the plain one.
			if (to == Define.LEFT_POS || to == Define.MY_POS)
			{
				loadPrePathFlip = loadPrePathFlip == "" ? loadPrePath : loadPrePathFlip;
				Sender2Recver(loadPrePathFlip, fromPos, preLoadPrefabName.ToString(), false, needlmh);
			}
			else
			{
				Sender2Recver(loadPrePath, fromPos, preLoadPrefabName.ToString(), false, needlmh);
			}

			// Time from launch to hit is 1.3 for rose, 0.667 for tuoxie and 0.5 for everything
			// else.
			float delay = loadPrePath == ROSE_FLY_PREFAB_PATH ? 1.3f : 0.5f;
			if (loadPrePath == TUOXIE_FLY_PREFAB_PATH)
			{
				delay = 0.667f;
			}

			// For left and me receivers, loadPrePathFlip has already been defaulted by this point.
			// The final argument is fixed at true, so the hit stage always loads with needlmh
			// true, whatever this method was given.
			StartCoroutine(WaitTimeForHitVfx(delay, loadPrePath, loadVfxPrePath, smiliesType, to, loadPrePathFlip, loadVfxPrePathFlip, true));
		}

		IEnumerator WaitTimeForHitVfx(float delay, string loadPrePath, string loadVfxPrePath, string smiliesType, int to,
			string loadPrePathFlip, string loadVfxPrePathFlip, bool needlmh = true)
		{
			yield return WaitForTimeMgr.Instance.GetWaitForSeconds(delay);
			// The hit effect and its sound appear only for free sends (directCost 0). The bomb and
			// zhenxiang fly paths are the exception and always get them. A paid send of any other
			// kind shows only the flying stage.
			if (MagicSmilesMgr.Instance.tableSmiliesData.directCost == 0 || loadPrePath == BOMB_FLY_PREFAB_PATH
			|| loadPrePath == ZHENXIANG_FLY_PREFAB_PATH)
			{
				if (to == Define.LEFT_POS || to == Define.MY_POS)
				{
					// Left and me receivers use the flipped hit if one was given. At this point
					// toPos is reset from the receiver's anchor.
					loadVfxPrePathFlip = loadVfxPrePathFlip == "" ? loadVfxPrePath : loadVfxPrePathFlip;
					toPos = _dicDestPosition[to].position;
					ShowVfx(loadVfxPrePathFlip, toPos, needlmh);
				}
				else
				{
					toPos = _dicDestPosition[to].position;
					ShowVfx(loadVfxPrePath, toPos, needlmh);
				}
				// Bomb's sound already played at launch through PlaySound, so it is not repeated
				// here.
				if (smiliesType != "bomb")
				{
					PlayMagicSounds();
				}
			}
		}

		//角色动画队列的回调
		void Callback_PlayAni(QueueExecution queueExecution, object[] callbackParams)
		{
			int seatPosition = (int)callbackParams[0];
			string animName = (string)callbackParams[1];

			// The item was added through AddNonAutoRemoveQueueWithDelay, and this call moves the
			// table queue on to its next item.
			queueExecution.ExecuteNextQueueItemManually();
		}

		//手动拼接表情prefab名字
		StringBuilder FromToStr(int fromSp, int toSp, string loadPrePathStr)
		{
			StringBuilder preLoadPrefabName = new StringBuilder();
			string pf = "";
			string to = "";
			// Seats map to Me, Left, Right and Opposite, and a -1 sender becomes Ob. Any other
			// value leaves that part of the name empty.
			switch (fromSp)
			{
				case Define.MY_POS: pf = "Me"; break;
				case Define.LEFT_POS: pf = "Left"; break;
				case Define.RIGHT_POS: pf = "Right"; break;
				case Define.OPPOSITE_POS: pf = "Opposite"; break;
				case -1:
					pf = "Ob"; break;
			}

			switch (toSp)
			{
				case Define.MY_POS: to = "Me"; break;
				case Define.LEFT_POS: to = "Left"; break;
				case Define.RIGHT_POS: to = "Right"; break;
				case Define.OPPOSITE_POS: to = "Opposite"; break;
			}
			// The suffix comes from ConfirmLoadPrefabName, which returns null for unlisted paths.
			// Append adds nothing for null, so a daocha send from left to right is named
			// LeftToRight.
			preLoadPrefabName.Append(pf).Append("To").Append(to).Append(ConfirmLoadPrefabName(loadPrePathStr));
			return preLoadPrefabName;
		}

		void PlaySound(string smiliesType)
		{
			// Only bomb sounds at launch. The other kinds sound at impact, in WaitTimeForHitVfx or
			// the ten-shot helpers.
			if (smiliesType == "bomb")
			{
				PlayMagicSounds();
			}
		}

		void ResetVfxPosFromStart(string loadPrePath, int to)
		{
			//飞吻特殊处理下, 相对双手位置y值调高一些
			if (loadPrePath == HEART_FLY_PREFAB_PATH)
			{
				// Applies to the heart fly path only and shifts toPos by receiver. Right moves 1.5
				// left and 1.5 down, left and opposite move 1.5 down, and me keeps the same
				// values.
				if (to == Define.MY_POS)
				{
					toPos = new Vector3(toPos.x, toPos.y, toPos.z);
				}
				else if (to == Define.RIGHT_POS)
				{
					toPos = new Vector3(toPos.x - 1.5f, toPos.y - 1.5f, toPos.z);
				}
				else if (to == Define.LEFT_POS)
				{
					toPos = new Vector3(toPos.x, toPos.y - 1.5f, toPos.z);
				}
				else if (to == Define.OPPOSITE_POS)
				{
					toPos = new Vector3(toPos.x, toPos.y - 1.5f, toPos.z);
				}
			}
		}

		void ShowVfx(string loadVfxPrePath, Vector3 showPos, bool needlmh = true)
		{
			// The parent is captured now. If this component is destroyed before the async load
			// finishes, Unity's null check on preParent fails and nothing is created.
			Transform preParent = this.transform;
			ResourceMgr.Instance.LoadAsync(loadVfxPrePath, typeof(GameObject), delegate (UnityEngine.Object loadPrefab)
			{
				if (loadPrefab != null && preParent != null)
				{
					GameObject gameObject = Instantiate(loadPrefab as GameObject, preParent);
					gameObject.transform.position = showPos;
					// Each hit effect gets a DestroyByTime with destroyTime 3.
					gameObject.AddComponent<DestroyByTime>().destroyTime = 3;
				}
			}, needlmh);
		}


		/// <summary>
		/// Same as the overload above, but it also sets rotation and takes the DestroyByTime
		/// lifetime as lifeTime. PlayTaiQiu uses it for its aimed start effect.
		/// </summary>
		void ShowVfx(string loadVfxPrePath, Vector3 showPos, Quaternion rotation, float lifeTime = 3, bool needlmh = true)
		{
			Transform preParent = this.transform;
			ResourceMgr.Instance.LoadAsync(loadVfxPrePath, typeof(GameObject), delegate (UnityEngine.Object loadPrefab)
			{
				if (loadPrefab != null && preParent != null)
				{
					GameObject gameObject = Instantiate(loadPrefab as GameObject, preParent);
					gameObject.transform.position = showPos;
					gameObject.transform.rotation = rotation;
					gameObject.AddComponent<DestroyByTime>().destroyTime = lifeTime;
				}
			}, needlmh);
		}

		void Sender2Recver(string effPath, Vector3 from, string smilePrefabName, bool flip = false, bool needlmh = true)
		{
			// Creates the flying prefab at the sender position. Its parent is the scene layer,
			// looked up in DDZUIMgr.layers by the SceneLayer name when the load finishes, not this
			// component.
			ResourceMgr.Instance.LoadAsync(effPath, typeof(GameObject), delegate (UnityEngine.Object pre)
			{
				if (pre != null)
				{
					GameObject gameObject = Instantiate(pre as GameObject, DDZUIMgr.Instance.layers[UILayers.SceneLayer.Name]
						.transform);
					gameObject.transform.position = from;
					// Names from FromToStr carry no format placeholders, so Format returns them
					// unchanged, for example MeToLeftMeiGui.
					gameObject.name = string.Format(smilePrefabName, ConfirmLoadPrefabName(effPath));
				}
			}, needlmh);
		}

		string ConfirmLoadPrefabName(string loadPath)
		{
			// Only these seven fly paths have a short name; every other path returns null.
			switch (loadPath)
			{
				case ROSE_FLY_PREFAB_PATH:
					return "MeiGui";
				case BOMB_FLY_PREFAB_PATH:
					return "ZhaDan";
				case BRICK_FLY_PREFAB_PATH:
					return "BanZhuan";
				case EGG_FLY_PREFAB_PATH:
					return "JiDan";
				case HEART_FLY_PREFAB_PATH:
					return "BiXin";
				case HAMMER_FLY_PREFAB_PATH:
					return "QiChui";
				case ZHENXIANG_FLY_PREFAB_PATH:
					return "ZhenXiang";
			}
			return null;
		}

		void ScaleChange(string effpath, GameObject smilePrefab)
		{
			// Two-step pop tweens. Each one grows to a size and then settles to three quarters of
			// it: 120 to 90 for bomb fly and brick hit, 36 to 27 for egg hit, and 0.42 to 0.315
			// for rose fly. Other paths are left unscaled.
			if (effpath == BOMB_FLY_PREFAB_PATH || effpath == BRICK_HIT_PREFAB_PATH)
			{
				// The settle tween is chained through onComplete, so it starts only after the 0.3
				// growth finishes.
				smilePrefab.transform.DOScale(new Vector3(120, 120, 120), 0.3f).onComplete += delegate
				{
					smilePrefab.transform.DOScale(new Vector3(90, 90, 90), 0.2f);
				};
			}
			else if (effpath == EGG_HIT_PREFAB_PATH)
			{
				smilePrefab.transform.DOScale(new Vector3(36, 36, 36), 0.3f).onComplete += delegate
				{
					smilePrefab.transform.DOScale(new Vector3(27, 27, 27), 0.2f);
				};
			}
			else if (effpath == ROSE_FLY_PREFAB_PATH)
			{
				smilePrefab.transform.DOScale(new Vector3(0.42f, 0.42f, 0.42f), 0.48f).onComplete += delegate
				{
					smilePrefab.transform.DOScale(new Vector3(0.315f, 0.315f, 0.315f), 0.32f);
				};
			}
		}

		//播放音效
		void PlayMagicSounds()
		{
			// Reads the kind from the shared table data each time it runs. A timed callback
			// therefore plays the sound of whichever send is current at that moment, which may be
			// later than the send that scheduled it.
			if (PersonalInfoMgr.Instance.kindIdToMagicExpression.ContainsKey(MagicSmilesMgr.Instance.tableSmiliesData.kindId))
			{
				string smiliesType = PersonalInfoMgr.Instance.kindIdToMagicExpression[MagicSmilesMgr.Instance.tableSmiliesData.kindId];
				switch (smiliesType)
				{
					case "flower":
					case "egg":
					case "brick":
					case "bomb":
					case "fingerHeart":
					case "Pinkpoop":
					case "hammer":
					case "daocha":
					case "pingdiguo":
					case "zhuoji":
					case "poshui":
					case "tietiao":
					case "tuoxie":
					case "facaile":
						// The voice name is ie_ plus the kind, so egg plays ie_egg. Kinds not
						// listed, such as Coingun or the rain kinds, play nothing here.
						SoundMgr.Instance.PlayVoice("ie_" + smiliesType);
						break;
				}
			}
		}
		#endregion

		//发射撒币枪
		void PlayFx_SaBiQiang(int to)
		{
			// Paid sends (directCost above 0) use the ten-shot prefab for any receiver and last 5.
			// Free sends pick a prefab by receiver seat and last 3.
			string path = "";
			float DURATION = 3f;
			//10连
			if (MagicSmilesMgr.Instance.tableSmiliesData.directCost > 0)
			{
				path = SABIQIANG_10_FINAL;
				SoundMgr.Instance.PlayVoice("ie_Coingun_ten");
				DURATION = 5F;
			}
			else
			{
				if (to == Define.MY_POS)
				{
					path = SABIQIANG_ME;
					SoundMgr.Instance.PlayVoice("ie_Coingun");
				}
				else if (to == Define.LEFT_POS)
				{
					path = SABIQIANG_LEFT;
					SoundMgr.Instance.PlayVoice("ie_Coingun");
				}
				else if (to == Define.RIGHT_POS)
				{
					path = SABIQIANG_RIGHT;
					SoundMgr.Instance.PlayVoice("ie_Coingun");
				}
				else if (to == Define.OPPOSITE_POS)
				{
					path = SABIQIANG_OPPOSITE;
					SoundMgr.Instance.PlayVoice("ie_Coingun");
				}
				DURATION = 3f;
			}

			// On a free send, a receiver of -1 leaves path empty, so no prefab loads and no sound
			// plays.
			if (!string.IsNullOrEmpty(path))
			{
				ResourceMgr.Instance.LoadAsync(path, typeof(GameObject), delegate (UnityEngine.Object loadPrefab)
				{
					// The role animation is queued from inside the load callback, with the 1.8
					// delay for both paid and free sends.
					PlayAni_DestRoleWithDelay(to, DELAY_10_EXPRESS);
					GameObject SmilePrefab = loadPrefab as GameObject;
					// The prefab is instantiated without a parent and removed after DURATION
					// through CoroutineMgr, not through DestroyByTime.
					GameObject SmileVFXPrefab = GameObject.Instantiate(SmilePrefab);
					MonoSingleton<CoroutineMgr>.Instance.WaitTime(DURATION, true,  
						delegate
						{
							GameObject.Destroy(SmileVFXPrefab);
						});
				}, true);
			}
		}

		//fx in spine
		void PlayEffectInSpine(int to, string loadVfxPrePath, string loadVfxPrePathFlip = "")
		{
			// Only the right seat uses the flipped path here. The effect appears at the receiver's
			// anchor, followed by the kind's sound.
			if (to == Define.RIGHT_POS)
			{
				loadVfxPrePath = loadVfxPrePathFlip == "" ? loadVfxPrePath : loadVfxPrePathFlip;
			}
			toPos = _dicDestPosition[to].position;
			ShowVfx(loadVfxPrePath, toPos);
			PlayMagicSounds();
		}

		//轰炸雨
		void PlayBombRocketRain(int to, string loadVfxPrePath)
		{
			// toPos is set from the anchor here, and the delayed lambda below reads the field
			// again when it runs.
			toPos = _dicDestPosition[to].position;
			// The rain is placed at x 0 and y 0 with the receiver's z, and is loaded with needlmh
			// false.
			ShowVfx(loadVfxPrePath, new Vector3(0, 0, toPos.z), false);
			// After a delay argument of 1, the bomb ten-shot end effect appears at the receiver.
			GameCommon.DelayExecute(1, (object[] obj) =>
			{
				ShowVfx(BOMB_HIT_END_10_PREFAB_PATH, toPos);
			}, null);
		}

		//太球 
		void PlayTaiQiu(int to, int from, string loadVfxPrePath)
		{
			#region 求目标位置
			// When to has no non-null anchor, toPos keeps its previous value, and the guard below
			// decides whether to continue.
			if (_dicDestPosition.ContainsKey(to) && _dicDestPosition[to] != null)
			{
				toPos = _dicDestPosition[to].position;
			}
			// targetPos copies toPos at this moment. The flying ball therefore still heads here
			// even if toPos is rewritten before it launches.
			Vector3 targetPos = toPos;
			#endregion

			#region 进入太球动画的判断
			if ((!_dicSrcPosition.ContainsKey(from) && from != -1) ||
				!_dicDestPosition.ContainsKey(to))
			{
				return;
			}
			#endregion

			#region 求太球出发点

			Vector3 fromPos = Vector3.zero;
			// Start points are offset from the sender anchor: me moves 2 right and 2 up, left
			// moves 1 right, right moves 1 left, and opposite moves 1 down. The -1 branch is
			// reached only if -1 is itself a key; otherwise fromPos stays at the origin.
			if (_dicSrcPosition.ContainsKey(from))
			{
				fromPos = (from == -1) ? new Vector3(_dicSrcPosition[Define.MY_POS].position.x + 2,
					_dicSrcPosition[Define.MY_POS].position.y + 2, _dicSrcPosition[Define.MY_POS].position.z) :
					(from == Define.MY_POS
					? new Vector3(_dicSrcPosition[from].position.x + 2, _dicSrcPosition[from].position.y + 2,
						_dicSrcPosition[from].position.z)
					: from == Define.LEFT_POS
						? new Vector3(_dicSrcPosition[from].position.x + 1, _dicSrcPosition[from].position.y,
							_dicSrcPosition[from].position.z)
						: from == Define.RIGHT_POS
							? new Vector3(_dicSrcPosition[from].position.x - 1, _dicSrcPosition[from].position.y,
								_dicSrcPosition[from].position.z)
							: from == Define.OPPOSITE_POS
								? new Vector3(_dicSrcPosition[from].position.x, _dicSrcPosition[from].position.y - 1,
									_dicSrcPosition[from].position.z)
								: Vector3.zero);
			}
			#endregion

			#region 求旋转
			Vector3 vecDirNormal = toPos - fromPos;
			// Atan2 gives the direction's angle from +x, and subtracting 90 measures it from +y
			// instead. A target straight to the right gives 0 - 90 = -90, and a target straight up
			// gives 0.
			float angle = Mathf.Atan2(vecDirNormal.y, vecDirNormal.x) * Mathf.Rad2Deg - 90;
			Quaternion rotation = Quaternion.Euler(0, 0, angle);
			#endregion

			#region 太球特效
			// The start effect lives 3, is aimed with that rotation and loads with needlmh false.
			ShowVfx(loadVfxPrePath, fromPos, rotation, lifeTime: 3, needlmh: false);
			#endregion

			#region 音效
			SoundMgr.Instance.PlayVoice("taiqiu_hei8");
			#endregion
			float DURATION = 1.95f; //特效总耗时
			// After 1.95 the ball itself is launched. The kind name is read inside this callback,
			// from the table data current at that time.
			MonoSingleton<CoroutineMgr>.Instance.WaitTime(DURATION, false, delegate
			{
				#region 发送
				string smiliesType = PersonalInfoMgr.Instance.kindIdToMagicExpression[MagicSmilesMgr.Instance.tableSmiliesData.kindId];

				PlaySound(smiliesType);
				float delayTime = 0.2f;

				Transform preParent = this.transform;
				ResourceMgr.Instance.LoadAsync(TAIQIU_FLY_PREFAB_PATH,
					typeof(GameObject),
					delegate (UnityEngine.Object loadPrefab)
					{
						// preParent is tested through Unity's bool conversion, so a destroyed
						// parent skips the spawn.
						if (loadPrefab != null && preParent)
						{
							// The ball flies from fromPos to targetPos over 0.2 with OutQuad
							// easing and is destroyed after the same 0.2. It is then moved to
							// first place among this object's children.
							GameObject fly = Instantiate(loadPrefab as GameObject, preParent);

							// 1.自身旋转方向，不要更改
							fly.transform.position = fromPos;
							fly.transform.rotation = rotation;

							// 2.自创销毁方法
							fly.AddComponent<DestroyByTime>().destroyTime = delayTime;

							// 3.自定义飞向目标的动画
							fly.transform.DOMove(targetPos, delayTime).SetEase(Ease.OutQuad);

							// 4.设为首个子节点
							fly.transform.SetAsFirstSibling();
						}
					}, false);

				// The end effect goes through the shared hit stage after the same 0.2 flight time.
				// TAIQIU_FLY is neither the bomb nor the zhenxiang path, so the end effect appears
				// only when directCost is 0.
				StartCoroutine(WaitTimeForHitVfx(delayTime, TAIQIU_FLY_PREFAB_PATH, TAIQIU_END_PREFAB_PATH, smiliesType, to, "", "", true));
				#endregion
			});
		}

		//龙舟
		void PlayLongJu(int to, int from, string loadVfxPrePath)
		{
			#region 求目标位置
			if (_dicDestPosition.ContainsKey(to) && _dicDestPosition[to] != null)
			{
				toPos = _dicDestPosition[to].position;
			}
			#endregion

			#region 进入龙舟动画的判断
			if ((!_dicSrcPosition.ContainsKey(from) && from != -1) ||
				!_dicDestPosition.ContainsKey(to))
			{
				return;
			}
			#endregion

			#region 求龙舟的原位置
			// Same start rule as ShowSingleSend: the sender's anchor, or for a -1 sender x 0 at my
			// own anchor's y and z.
			Vector3 fromPos = new Vector3(0, _dicSrcPosition[Define.MY_POS].position.y, _dicSrcPosition[Define.MY_POS].position.z);
			if (_dicSrcPosition.ContainsKey(from) && from != -1)
			{
				fromPos = _dicSrcPosition[from].position;
			}
			#endregion

			#region 音频播放
			SoundMgr.Instance.PlayVoice("audio_mofabiaoqing_longju");
			#endregion

			#region 求方向
			//目标点减去自己坐标就是所需要的方向向量
			Vector3 vecDirNormal = (toPos - fromPos).normalized;

			// 基准方向使用一个已知值
			Vector3 vecDirNormalBase = Vector3.right;
			// 若方向相反，将方向改变一下极小值即可
			if (vecDirNormal + vecDirNormalBase == Vector3.zero)
			{
				// The angle is acos of the dot product with +x, signed by z of the normalized
				// cross product. Straight up gives +90 and straight down gives -90. A target
				// exactly to the left would make the cross product zero and the angle 0, so y is
				// nudged. The cross z then becomes +1, and with the dot clamped to -0.99999 the
				// angle comes out near 179.74. Unity's Vector3 == compares approximately.
				vecDirNormal.y += 0.0001f;
			}
			// 求向量夹角，实际结果仅 z 轴有意义，x 和 y 轴会固定为 0，
			// 但依然不可使用欧拉角，因角度超过 180 时会变化
			float angleDeg = Mathf.Acos(Mathf.Max(-0.99999f, Vector3.Dot(vecDirNormalBase, vecDirNormal))) * Mathf.Rad2Deg * Vector3.Cross(vecDirNormalBase, vecDirNormal).normalized.z;
			
			// 自定义均归一化的四元数角度
			Quaternion rotation = Quaternion.Euler(0, 0, angleDeg);
			#endregion

			#region 实例化
			// The prefab is spawned under this object at the sender. zhunxing_root is placed on
			// the target, and qiang_root is rotated by the angle above.
			Transform preParent = this.transform;
			ResourceMgr.Instance.LoadAsync(
				loadVfxPrePath,
				typeof(GameObject),
				delegate (UnityEngine.Object loadPrefab)
				{
					if (loadPrefab != null && preParent)
					{
						GameObject fly = Instantiate(loadPrefab as GameObject, preParent);
						// Both children are looked up by fixed path. A prefab without
						// root/qiang_root or root/zhunxing_root would throw on the lines below.
						Transform qiangRoot = fly.transform.Find("root/qiang_root");
						Transform zhunxingRoot = fly.transform.Find("root/zhunxing_root");
						// 1.自身位置
						fly.transform.position = fromPos;
						// 2.自创销毁方法
						fly.AddComponent<DestroyByTime>().destroyTime = 2.55f;    // 实际播放时间是 2.55 秒
						// 3.设为首个子节点
						fly.transform.SetAsFirstSibling();

						// 准星位置
						zhunxingRoot.transform.position = toPos;

						// 转换坐标系
						toPos = qiangRoot.transform.InverseTransformPoint(toPos);
						// These assignments write the class field toPos, which afterwards holds a
						// point in qiang_root's local space rather than a world position. Both
						// points are converted before the rotation is applied, so the comparison
						// below uses the prefab's own orientation.
						fromPos = qiangRoot.transform.InverseTransformPoint(fromPos);
						// 采用欧拉角来确定飞行方向
						qiangRoot.transform.rotation = rotation;
						// 飞行方向反转
						if (toPos.x < fromPos.x)
						{
							// When the target lies to the left in that local space, qiang_root's
							// local y scale is negated.
							qiangRoot.transform.localScale = new Vector3(qiangRoot.transform.localScale.x, qiangRoot.transform.localScale.y * -1f, qiangRoot.transform.localScale.z);
						}
					}
				}
				, false
			);
			#endregion
		}

		//咔丁车
		void PlayKaDingChe(int to, int from, string loadVfxPrePath)
		{
			#region 求目标位置
			if (_dicDestPosition.ContainsKey(to) && _dicDestPosition[to] != null)
			{
				toPos = _dicDestPosition[to].position;
			}
			#endregion

			#region 进入咔丁车动画的判断
			if ((!_dicSrcPosition.ContainsKey(from) && from != -1) ||
				!_dicDestPosition.ContainsKey(to))
			{
				return;
			}
			#endregion

			#region 求起始位置
			Vector3 fromPos = new Vector3(0, _dicSrcPosition[Define.MY_POS].position.y, _dicSrcPosition[Define.MY_POS].position.z);
			if (_dicSrcPosition.ContainsKey(from) && from != -1)
			{
				fromPos = _dicSrcPosition[from].position;
			}
			#endregion

			#region 音频播放
			SoundMgr.Instance.PlayVoice("audio_mofabiaoqing_kadingche");
			#endregion

			#region 实例化
			Transform preParent = this.transform;

			// Same signed-angle method as PlayLongJu, but measured from +y. A target straight to
			// the right gives acos(0) = 90, signed by cross(up, right).z = -1, so the angle is
			// -90.
			Vector3 vecDirNormal = (toPos - fromPos).normalized;
			Vector3 vecDirNormalBase = Vector3.up;
			// 求向量夹角，实际结果仅 z 轴有意义，x 和 y 轴会固定为 0，
			// 但依然不可使用欧拉角，因角度超过 180 时会变化
			float angleDeg = Mathf.Acos(Vector3.Dot(vecDirNormalBase, vecDirNormal)) * Mathf.Rad2Deg * Vector3.Cross(vecDirNormalBase, vecDirNormal).normalized.z;

			// 自定义均归一化的四元数角度
			Quaternion rotation = Quaternion.Euler(0, 0, angleDeg);
			// Only the root child is rotated and moved. The outer object stays at the sender and
			// is destroyed after 2.7.
			ResourceMgr.Instance.LoadAsync(
				loadVfxPrePath,
				typeof(GameObject),
				delegate (UnityEngine.Object loadPrefab)
				{
					if (loadPrefab != null && preParent)
					{
						GameObject fly = Instantiate(loadPrefab as GameObject, preParent);
						// root waits 0.2666667 and then moves over 0.733333, so it reaches the
						// receiver about 1.0 after spawning. Its target is the toPos field as it
						// stands when the load completes, not when this method ran.
						Transform root = fly.transform.Find("root");
						// 自身位置
						fly.transform.position = fromPos;
						// 自创销毁方法
						fly.AddComponent<DestroyByTime>().destroyTime = 2.7f;    // 实际播放时间是 2.7 秒
						// 设为首个子节点
						fly.transform.SetAsFirstSibling();

						// 卡片自身旋转
						root.transform.rotation = rotation;

						// 卡片移动
						root.transform.DOMove(toPos, 0.733333f).SetDelay(0.2666667f);
					}
				}
				, false
			);
			#endregion
		}

		//呱呱
		void PlayQingWa(int to, int from, string loadVfxPrePath)
		{
			#region 求目标位置
			if (_dicDestPosition.ContainsKey(to) && _dicDestPosition[to] != null)
			{
				toPos = _dicDestPosition[to].position;
			}
			#endregion

			#region 进入呱呱动画的判断
			if ((!_dicSrcPosition.ContainsKey(from) && from != -1) ||
				!_dicDestPosition.ContainsKey(to))
			{
				return;
			}
			#endregion

			#region 求起始位置
			Vector3 fromPos = new Vector3(0, _dicSrcPosition[Define.MY_POS].position.y, _dicSrcPosition[Define.MY_POS].position.z);
			if (_dicSrcPosition.ContainsKey(from) && from != -1)
			{
				fromPos = _dicSrcPosition[from].position;
			}
			#endregion

			#region 音频播放
			SoundMgr.Instance.PlayVoice("audio_mofabiaoqing_qingwa");
			#endregion

			#region 实例化
			// Only a right-seat receiver mirrors the frog, by negating the outer object's x scale.
			bool flip = to == Define.RIGHT_POS;
			Transform preParent = this.transform;
			ResourceMgr.Instance.LoadAsync(
				loadVfxPrePath,
				typeof(GameObject),
				delegate (UnityEngine.Object loadPrefab)
				{
					if (loadPrefab != null && preParent)
					{
						GameObject fly = Instantiate(loadPrefab as GameObject, preParent);
						// 自身方向+是否翻转
						fly.transform.localScale = new Vector3(fly.transform.localScale.x * (flip ? -1 : 1), fly.transform.localScale.y, fly.transform.localScale.z);

						// root moves over 0.4666667 to the toPos field as it stands when the load
						// completes. The whole object is removed after 2.51.
						Transform root = fly.transform.Find("root");
						fly.transform.position = fromPos;
						// 自创销毁方法
						fly.AddComponent<DestroyByTime>().destroyTime = 2.51f;    // 实际播放时间是 2.51 秒
						// 设为首个子节点
						fly.transform.SetAsFirstSibling();

						// 移动
						root.transform.DOMove(toPos, 0.4666667f);
					}
				}
				, false
			);
			#endregion
		}
	}
}
