/*
 * Sequences the end-of-game pops for a GoFast table from GoFastManager.GoFastGameWin.
 * DealGoFastJiesuanPops clears and switches off PopWindMgr, queues an optional gold-effect pop, an
 * optional special settlement and always a final normal step, registers game-finish gifts, then
 * starts the queue. PlayShowJiesuan opens one queued entry per call, and the normal step turns the
 * pop switch back on. The seat helpers scan the first three seatInfo entries and feed the special
 * settlement data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DDZ.UI;
using DDZ;

namespace DDZ
{
public class GoFastJiesuanManager : MonoSingleton<GoFastJiesuanManager> 
{
    private DDZ.Table.TableCallGameWin gameWinData;

    public GoFastMianshuData pdkMianshuData;
    public GoFastBaopeiData pdkBaopeiData;
    private List<List<object>> listSeat = new List<List<object>>();
	
	/// <summary>
	/// Holds pending steps in the order they were queued; PlayShowJiesuan removes entries from the
	/// front.
	/// </summary>
	private Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();

	/// <summary>
	/// Resolve broke windows order -加载结算界面
	/// </summary>
	public void DealGoFastJiesuanPops()
	{
		gameWinData = MonoSingleton<GoFastManager>.Instance.GoFastGameWin;
		// The gift pops added below go into an emptied list while the switch is off, and only the
		// NORMAL_JIESUAN_POP step turns it on again.
		MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
		MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(false);
		
		// 添加新弹窗, 结算金币特效
		if (gameWinData.showEffects != null && gameWinData.showEffects.gold != null && !string.IsNullOrEmpty(gameWinData.showEffects.gold.name) 
            && gameWinData.showEffects.gold.name.Length > 0)
		{
			this.showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
		}
		

		// ?. yields null when specialSettlement is missing, and null == 1 is false, so no special
		// step is queued then.
		if (gameWinData.specialSettlement?.isShow == 1)
		{
			// Filled here, before PlayShowJiesuan can open UISpecialJiesuanView.
			SetSpecialJiesuanData();
			this.showList.Enqueue(JiesuanPopType.SPECIAL_JIESUAN);
		}
		
		// Always queued last, so it comes after any effect or special window.
		this.showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);

		
	    PochanMgr.Instance.partitionChip = gameWinData.partitionChip;
	    //结束结算开始时添加所有弹窗
	    MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameWinData, MonoSingleton<GoFastManager>.Instance.mySeatId);
	    LobbyMgr.Instance.IsNewUser = false;
		
		this.PlayShowJiesuan();
		// inGame is cleared only after the first step has been started.
		MonoSingleton<GoFastManager>.Instance.inGame = false;
		MonoSingleton<UITaskMgr>.Instance.SendGetTaskInfoMsg();
	}
	
	public void PlayShowJiesuan() {
		// An empty queue makes this do nothing; each call handles one entry, and only the default
		// case moves straight on to the next.
		if (this.showList.Count > 0) {
			var pop = this.showList.Dequeue();
			switch (pop) {
				case JiesuanPopType.EFFECT_GOLD_POP:
					DDZUIMgr.Instance.OpenWindow<UIJiesuanEffectGoldView>();
					break;
				case JiesuanPopType.SPECIAL_JIESUAN:
					DDZUIMgr.Instance.OpenWindow<UISpecialJiesuanView>();
					break;
				case JiesuanPopType.NORMAL_JIESUAN_POP:
					MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
					break;
				default:
					this.PlayShowJiesuan();
					break;
			}
		}
	}
	
	private void OpenJiesuanView()
	{
	}
	
	/// <summary>
	/// Is the petty game over?
	/// </summary>
	/// <returns><c>true</c> if any seat has pdkChuntian set; otherwise <c>false</c>.</returns>
	public bool IsGoFastQuanguan()
	{
		bool isGoFastQuanGuan = false;
		gameWinData = MonoSingleton<GoFastManager>.Instance.GoFastGameWin;
		// Scans exactly three seats; any seat with pdkChuntian 1 makes the result true.
		for (int i = 0; i < 3; i++) 
		{
			if (gameWinData.seatInfo[i].pdkChuntian == 1) 
			{
				isGoFastQuanGuan = true;
				break;
				
			}
		}
		return isGoFastQuanGuan;
	}
	
	/// <summary>
	/// Petty计算赔付账号ID
	/// </summary>
	/// <returns>The baopei seat identifier.</returns>
	public int BaopeiSeatId()
	{
		int baopeiSeatId = -1;
		gameWinData = MonoSingleton<GoFastManager>.Instance.GoFastGameWin;
		for (int i = 0; i < 3; i++)
		{
			// Returns a 1-based seat id: if seatInfo[1] is the first with pdkPunish 1, the result
			// is 2; -1 means no seat matched.
			if (gameWinData.seatInfo[i].pdkPunish == 1)
			{
				baopeiSeatId = i + 1;
				break;
			}
		}
		return baopeiSeatId;
	}
    #region 从DDZJiesuanMgr中提取过来的方法
    private void SetSpecialJiesuanData()
    {
        if (gameWinData.specialSettlement != null)
        {
            SpecialJiesuanMgr.Instance.diamondCount = gameWinData.specialSettlement.diamondCount;
            SpecialJiesuanMgr.Instance.roomId = gameWinData.specialSettlement.roomId;

            SpecialJiesuanMgr.Instance.product = new ProductInfo();
            SpecialJiesuanMgr.Instance.product.id = gameWinData.specialSettlement.id;
            SpecialJiesuanMgr.Instance.product.name = gameWinData.specialSettlement.name;
            SpecialJiesuanMgr.Instance.product.price = gameWinData.specialSettlement.price;
            SpecialJiesuanMgr.Instance.product.buy_type = gameWinData.specialSettlement.buy_type;
        }

        List<CardInfo> cardsinfo = new List<CardInfo>();
        for (int i = 0; i < gameWinData.outCards.Count; i++)
        {
            cardsinfo.Add(new CardInfo(gameWinData.outCards[i]));
        }
        SpecialJiesuanMgr.Instance.cards = CardCommon.GetCardListSorted(cardsinfo, false);
        SpecialJiesuanMgr.Instance.isDizhu = false;//农民
        SpecialJiesuanMgr.Instance.multiType = IsGoFastQuanguan() ? 2 : 0;//0:加倍,1:翻倍,2:追加

        // mySeatId is 1-based, so seat 3 reads baseScore[2]; the same offset indexes listSeat
        // below.
        SpecialJiesuanMgr.Instance.multiCount = gameWinData.baseScore[MonoSingleton<GoFastManager>.Instance.mySeatId - 1];

        // Rebuilt on each call from seat1 to seat3, so index 0 maps to seat 1; the reward is the
        // first value in this player's seat list, converted to long.
        listSeat = new List<List<object>>();
        listSeat.Add(gameWinData.seat1);
        listSeat.Add(gameWinData.seat2);
        listSeat.Add(gameWinData.seat3);
        SpecialJiesuanMgr.Instance.rewardCount = System.Convert.ToInt64(listSeat[MonoSingleton<GoFastManager>.Instance.mySeatId - 1][0]);
    }
    #endregion
}
}
