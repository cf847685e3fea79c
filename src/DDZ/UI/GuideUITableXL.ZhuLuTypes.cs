/*
 * Runs two table effects and holds the Zhulu name tables. IEShowTargetTask shows the targetTask
 * node with the first reward's count and chest sprite, waits, then hides it. ShowAllFlowerCards
 * sends each seat's mirror group and choice from hundredFlowerResultInfo to the operator at that
 * seat. HideFlowerCardsAni clears the flower cards from all four operators. The enums give ints
 * that key two dictionaries of lowercase name strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using UnityEngine.UI;


namespace DDZ.UI
{
    public partial class GuideUITableXL: UITableBaseView
    {
        /// <summary>
        /// Declared order sets each member's int value (LIU_BEI is 0, DIAOCHAN is 11). Those ints
        /// are the keys of ZhuLuWuJiangNameDic, so reordering members changes which key each name
        /// is stored under.
        /// </summary>
        private enum CharacterId
        {
            LIU_BEI,
            CAO_CAO,
            SUN_QUAN,
            DONG_ZHUO,
            GUAN_YU,
            XIAHOU_DUN,
            ZHOU_YU,
            LV_BU,
            SUN_SHANGXIANG,
            ZHEN_JI,
            XIAOQIAO,
            DIAOCHAN
        }

        private enum CardType
        {
            LORD,
            MALE,
            FEMALE
        }

        /// <summary>
        /// Values 0 to 6 follow declared order and key ZhuLuZhenFaNameDic, so reordering has the
        /// same effect as in CharacterId.
        /// </summary>
        private enum Formation
        {
            SHUANGLONG,
            SANCAI,
            HENGXING,
            SIFANG,
            LIUDING,
            JIUGONG,
            SHIMIAN
        }
 
        List<JDCardEndgameClickable> mycardslist = new List<JDCardEndgameClickable>();

        /// <summary>
        /// Must be started with StartCoroutine. It reads rewards[0] twice, so targetTaskResult
        /// needs at least one reward or the indexing throws.
        /// </summary>
        IEnumerator IEShowTargetTask()
        {
            targetTask?.SetActiveEx(true);
            // If targetTask is null, the ?. chain makes box and numText null and the null checks
            // below skip their assignments, but the sprite load and the wait still run.
            var box = targetTask?.transform.Find("target_task_node/box").GetComponent<Image>();
            var numText = targetTask?.transform.Find("target_task_node/num").GetComponent<Text>();
            if (numText != null)
            {
                numText.text =
                    $"+{Singleton<TargetTaskMgr>.Instance.targetTaskResult.rewards[0].count}";
            }

            // Yielding on the nested coroutine pauses here until CoLoadAsync finishes, so the
            // aniTime wait starts only after that. dicChest maps the reward's itemId to the asset
            // that is loaded.
            yield return StartCoroutine(MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(
                Singleton<TargetTaskMgr>.Instance.dicChest[
                    Singleton<TargetTaskMgr>.Instance.targetTaskResult.rewards[0].itemId],
                typeof(Sprite), obj =>
                {
                    Sprite sprite = obj as Sprite;
                    if (box != null)
                    {
                        box.sprite = sprite;
                    }
                }));
            // The node stays visible for aniTime seconds after the load, then hides.
            yield return new WaitForSeconds(Singleton<TargetTaskMgr>.Instance.aniTime);
            targetTask?.SetActiveEx(false);
        }

        bool shouldShowTargetTask = true;

        Dictionary<int, string> ZhuLuWuJiangNameDic = new Dictionary<int, string>()
        {
            {(int)CharacterId.LIU_BEI, "liubei"},
            {(int)CharacterId.CAO_CAO, "caocao"},
            {(int)CharacterId.SUN_QUAN, "sunquan"},
            {(int)CharacterId.DONG_ZHUO, "dongzhuo"},
            {(int)CharacterId.GUAN_YU, "guanyu"},
            {(int)CharacterId.XIAHOU_DUN, "xiahoudun"},
            {(int)CharacterId.ZHOU_YU, "zhouyu"},
            {(int)CharacterId.LV_BU, "lvbu"},
            {(int)CharacterId.SUN_SHANGXIANG, "sunshangxiang"},
            {(int)CharacterId.ZHEN_JI, "zhenji"},
            {(int)CharacterId.XIAOQIAO, "xiaoqiao"},
            {(int)CharacterId.DIAOCHAN, "diaochan"}
        };


        Dictionary<int, string> ZhuLuZhenFaNameDic = new Dictionary<int, string>()
        {
            {(int)Formation.SHUANGLONG, "shuanglongchuhai" },
            {(int)Formation.SANCAI, "tiandisancai"},
            {(int)Formation.HENGXING, "hengxingbadao"},
            {(int)Formation.SIFANG, "sifanghunyuan"},
            {(int)Formation.LIUDING, "liudingliujia"},
            {(int)Formation.JIUGONG, "jiugongbagua" },
            {(int)Formation.SHIMIAN, "shimianmaifu" },
        };
        private Transform[] _fourPlayerTrans = new Transform[4];

        private float defaultSize = 5;
        

        /// <summary>
        /// Fixed at three entries, so valid indexes are 0 to 2.
        /// </summary>
        public string[] fontImgs = new string[3]
        {
            "EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi256_2.png",
            "EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi256_3.png",
            "EffPref/hupai/DDZ_paizhuo_effect_2023_newyear_hupai/xinnian_hupai_zi257.png"
        };
        
        /// <summary>
        /// 随机数
        /// </summary>
        System.Random rd = new System.Random();
        int rdIndex = 1;
        /// <summary>
        /// Starts empty and must be filled before ShowAllFlowerCards runs. That loop reads
        /// mirrorChoices[i] for every index of mirrorGroups, so mirrorChoices needs at least as
        /// many entries.
        /// </summary>
        HundresFlowerResultNotifyInfo hundredFlowerResultInfo = new HundresFlowerResultNotifyInfo();

        IEnumerator ShowAllFlowerCards()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIHundredFlowerExchangeNode>();
            // Index i is treated as a seat id and goes to the first operator whose seat matches.
            // For example, with mySeatId 2 the entry at index 2 goes to myOperator. An index that
            // matches no seat is skipped.
            for (int i = 0; i < hundredFlowerResultInfo.mirrorGroups.Count; i++)
            {
                if (i == MonoSingleton<GuideXLManager>.Instance.mySeatId)
                {
                    myOperator.ShowFlowerCards(hundredFlowerResultInfo.mirrorGroups[i],
                        hundredFlowerResultInfo.mirrorChoices[i]);
                }
                else if (i == MonoSingleton<GuideXLManager>.Instance.rightSeatId)
                {
                    rightOperator.ShowFlowerCards(hundredFlowerResultInfo.mirrorGroups[i], hundredFlowerResultInfo.mirrorChoices[i]);
                }
                
                else if (i == MonoSingleton<GuideXLManager>.Instance.upSeatId)
                {
                    upOperator.ShowFlowerCards(hundredFlowerResultInfo.mirrorGroups[i], hundredFlowerResultInfo.mirrorChoices[i]);
                }
                else if (i == MonoSingleton<GuideXLManager>.Instance.leftSeatId)
                {
                    leftOperator.ShowFlowerCards(hundredFlowerResultInfo.mirrorGroups[i], hundredFlowerResultInfo.mirrorChoices[i]);
                }
            }
            // Holds the coroutine for two seconds, so a caller that yields on it resumes only
            // after the reveal has been shown that long.
            yield return WaitForTimeMgr.Instance.GetWaitForSeconds(2f);
        }

        /// <summary>
        /// Non-coroutine counterpart that closes the exchange window and clears the flower cards on
        /// all four operators at once, with no wait.
        /// </summary>
        void HideFlowerCardsAni()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<GuideUIHundredFlowerExchangeNode>();
            myOperator.HideFlowerCards();
            leftOperator.HideFlowerCards();
            upOperator.HideFlowerCards();
            rightOperator.HideFlowerCards();
        }
    }
}
