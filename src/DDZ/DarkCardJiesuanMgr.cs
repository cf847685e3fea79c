/*
 * Runs the end-of-game result popups for the dark-card mode as a singleton component.
 * HandlePlayOverWindow queues an optional gold-effect popup and then the normal result popup. A
 * coroutine waits one second, then PlayShowJiesuan takes the first entry and the two competition
 * managers check their results. Each PlayShowJiesuan call uses up one queue entry, so after a
 * gold-effect popup the normal result popup only opens when PlayShowJiesuan is called again.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.UI;
using UnityEngine;

namespace DDZ
{
    public class DarkCardJiesuanMgr : UIJiesuanFourMgr
    {
        private static DarkCardJiesuanMgr m_Instance;
        public static  DarkCardJiesuanMgr Instance
        {
            get
            {
                // Reuses an instance already in the scene. Otherwise it creates one under a
                // GameObject named Boot, creating Boot and marking it DontDestroyOnLoad if none is
                // found.
                if (m_Instance == null)
                {
                    m_Instance = FindObjectOfType(typeof(DarkCardJiesuanMgr)) as DarkCardJiesuanMgr;
                    if (m_Instance == null)
                    {
                        var go = new GameObject(typeof(DarkCardJiesuanMgr).Name);
                        m_Instance = go.AddComponent<DarkCardJiesuanMgr>();
                        GameObject bootObj = GameObject.Find("Boot");
                        if (bootObj == null) {
                            bootObj = new GameObject("Boot");
                            DontDestroyOnLoad(bootObj);
                        }
                        if (bootObj != null) {
                            go.transform.parent = bootObj.transform;
                        }
                    }
                }
                return m_Instance;
            }
        }
        
        /// <summary>
        /// Popups still to show, in order. HandlePlayOverWindow does not clear this queue, so
        /// entries left from an earlier call stay ahead of the new ones.
        /// </summary>
        private Queue<JiesuanPopType> showList = new Queue<JiesuanPopType>();
        //是否赢了
        public bool isWin;
        //是否是连胜赢的
        public bool isKeepWin;
        //是否是付的连胜奖
        public bool keepWinPay; 
        //普通斗地主牌局免输数据
        public MianshuData normal4DdzMianshuData;
        //普通斗地主牌局包赔数据
        public BaopeiData normal4DdzBaopeiData;
        
        // 暗牌结束处理，要么弹效果收支，要么直接暗牌结束界面
        public void HandlePlayOverWindow(DarkCardGameOverInfo gameOverInfo)
        {
            MonoSingleton<PopWindMgr>.Instance.ClearPopWindShowList();
            // The gold popup is queued only when a gold effect with a non-empty name is present.
            if (gameOverInfo.showEffects != null && gameOverInfo.showEffects.gold != null &&
                !string.IsNullOrEmpty(gameOverInfo.showEffects.gold.name) &&
                (gameOverInfo.showEffects.gold.name != null && gameOverInfo.showEffects.gold.name.Length > 0))
            {
                showList.Enqueue(JiesuanPopType.EFFECT_GOLD_POP);
            }
            
            //暗牌只会播放这个弹窗
            showList.Enqueue(JiesuanPopType.NORMAL_JIESUAN_POP);
            
            StartCoroutine(StartQueue(1f));
        }
        
        //开始队列
        private IEnumerator StartQueue(float delayTime)
        {
            yield return new WaitForSeconds(delayTime);
            PlayShowJiesuan();
            Singleton<NewYearCompetitionMgr>.Instance.CheckShowResult();
            Singleton<AnchorCompetitionMgr>.Instance.CheckShowResult();
        }

        public void PlayShowJiesuan()
        {
            if (showList.Count <= 0)
            {
                return;
            }
            JiesuanPopType popType = showList.Dequeue();
            if (popType == JiesuanPopType.NORMAL_JIESUAN_POP)
            {
                // The win is read from the local player's deltaChip, where 0 counts as a win. It
                // only picks the voice; the isWin field is not set here.
                bool isWin = false;
                foreach (var item in MonoSingleton<DarkCardManager>.Instance.gameOverInfo.dcPlayersInfo)
                {
                    if (item.userId == UserData.Instance.userId)
                    {
                        isWin = item.deltaChip >= 0;
                        SoundMgr.Instance.PlayVoice(isWin ? "victory" : "failure");
                        break;
                    }
                }
                   
                //暗牌模式 通过  是否处于发牌过程中(roundInfo.status != DARK_START  || Timer.Instance.TimerId <= 0) 此参数来判断是否显示结算
                if (!MonoSingleton<DarkCardManager>.Instance.canShowJiesuan) {
                    return;
                }
                //暗牌模式
                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableDarkCard>()) {
                     MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanDarkCard>((view) => {
                        //把礼包添加到结算界面
                        var gameFinishInfo = MonoSingleton<DarkCardManager>.Instance.gameOverInfo;
                        if (gameFinishInfo != null ){
                            MonoSingleton<GameFinishGiftMgr>.Instance.AddGift2Pop(gameFinishInfo,MonoSingleton<DarkCardManager>.Instance.mySeatId);
                        }
                        MonoSingleton<PopWindMgr>.Instance.ChangeShowSwitch(true);
                    });
                }

                if (MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<GuideUITableDarkCard>()){
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<GuideUIJiesuanDarkCard>();
                }
                // Sent whether or not a result window was opened.
                EventCenter.Instance.SendEvent(EvtType.PlayOverWindowDone, (int)GroupType.DARK);
                return;
            }
            else if (popType == JiesuanPopType.EFFECT_GOLD_POP)
            {
                // Returns without taking the next entry, which waits for another PlayShowJiesuan
                // call.
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIJiesuanEffectGoldView>();
                return;
            }

            // Any other pop type is skipped by moving straight to the next entry; the count check
            // at the top ends the recursion.
            PlayShowJiesuan();
        }
    }
}
