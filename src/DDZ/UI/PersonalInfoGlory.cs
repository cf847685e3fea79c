/*
 * Fills the glory page of the personal info panel with the player's counts. Awake caches the Text
 * fields of five panels under "Viewport/content". InitView picks the table-check glory info while
 * a table game is running and the profile glory info otherwise. GloryDataShow then writes each
 * count as "x" followed by its value, and shows the qixing and combo-bomb panels only when their
 * info is present.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.PersonalInfo;

namespace DDZ.UI{

    public class PersonalInfoGlory : MonoBehaviour
    {
        // top
        private Transform topPanel;
        Text chuntianNum;
        Text zhadanNum;
        Text beishuNum;
        Text yingbiNum;

        //middle
        private Transform middlePanel;
        Text arenaGoldNum;
        Text arenaSilverNum;
        Text arenaCopperNum;

        //bottom
        private Transform bottomPanel;
        Text timingGoldNum;
        Text timingSilverNum;
        Text timingCopperNum;

        //qixing
        private Transform qixingPanel;
        Text tonghuaNum;
        Text shuanglongNum;
        Text qixingNum;

        //bomb
        private Transform bombPanel;
        Text sanlianzhaNum;
        Text silianzhaNum;
        Text wulianzhaNum;

        /// <summary>
        /// Every path must exist under this object; if a child is absent, Find returns null and the
        /// following GetComponent call throws.
        /// </summary>
        private void Awake()
        {
            topPanel = transform.Find("Viewport/content/top");
            chuntianNum = topPanel.Find("main/chuntian/Text").GetComponent<Text>();
            zhadanNum = topPanel.Find("main/zhadan/Text").GetComponent<Text>();
            beishuNum = topPanel.Find("main/beishu/Text").GetComponent<Text>();
            yingbiNum = topPanel.Find("main/yingbi/Text").GetComponent<Text>();


            middlePanel = transform.Find("Viewport/content/middle");
            arenaGoldNum = middlePanel.Find("main/gold/Text").GetComponent<Text>();
            arenaSilverNum = middlePanel.Find("main/silver/Text").GetComponent<Text>();
            arenaCopperNum = middlePanel.Find("main/copper/Text").GetComponent<Text>();
            
            bottomPanel = transform.Find("Viewport/content/bottom");
            timingGoldNum = bottomPanel.Find("main/gold/Text").GetComponent<Text>();
            timingSilverNum = bottomPanel.Find("main/silver/Text").GetComponent<Text>();
            timingCopperNum = bottomPanel.Find("main/copper/Text").GetComponent<Text>();

            qixingPanel = transform.Find("Viewport/content/qixing");
            tonghuaNum = qixingPanel.Find("main/tianditonghua/Text").GetComponent<Text>();
            shuanglongNum = qixingPanel.Find("main/dishunshuanglong/Text").GetComponent<Text>();
            qixingNum = qixingPanel.Find("main/qixinggaozhao/Text").GetComponent<Text>();

            bombPanel = transform.Find("Viewport/content/bomb");
            sanlianzhaNum = bombPanel.Find("main/sanlianzha/Text").GetComponent<Text>();
            silianzhaNum = bombPanel.Find("main/silianzha/Text").GetComponent<Text>();
            wulianzhaNum = bombPanel.Find("main/wulianzha/Text").GetComponent<Text>();
        }

        public void InitView()
        {
            PersonalGloryInfoInit();
        }

        void PersonalGloryInfoInit()
        {
            // Both sources come from PersonalInfoMgr. tableCheckGloryInfo is shown while
            // TableManager reports a table game, and userProfileGloryInfo is shown everywhere
            // else.
            if (TableManager.Instance.IsInTableGame())
            {
                GloryDataShow(PersonalInfoMgr.Instance.tableCheckGloryInfo);
            }
            else
            {
                GloryDataShow(PersonalInfoMgr.Instance.userProfileGloryInfo);
            }
        }

        void GloryDataShow(UserProfileGloryInfo userProfileGloryInfo)
        {
            // chuntianNum stays null until Awake has run, so a call before Awake, or before any
            // info is loaded, leaves every text unchanged.
            if (chuntianNum == null || userProfileGloryInfo == null)
            {
                return;
            }

            // glory_info, arenaMatch and timingMatch are read without null checks and must be
            // present. Panel visibility is set first, so an absent section is hidden even though
            // its old texts are not cleared.
            qixingPanel.gameObject.SetActive(userProfileGloryInfo.glory_info.qixing_glory_info != null);
            bombPanel.gameObject.SetActive(userProfileGloryInfo.glory_info.combo_bomb_glory_info != null);

            // Each count is shown as "x" plus the number, so a count of 3 reads "x3".
            chuntianNum.text = string.Format("x{0}", userProfileGloryInfo.glory_info.chuntianCount.ToString());
            zhadanNum.text = string.Format("x{0}", userProfileGloryInfo.glory_info.bombCount.ToString());
            beishuNum.text = string.Format("x{0}", userProfileGloryInfo.glory_info.highestMulti.ToString());
            // winchips goes through GameCommon.ConvertLongNum2DisplayStrStore instead of ToString,
            // so it uses that helper's display format rather than raw digits.
            yingbiNum.text = string.Format("x{0}", GameCommon.ConvertLongNum2DisplayStrStore(userProfileGloryInfo.glory_info.winchips));

            // 竞技场比赛
            arenaGoldNum.text = string.Format("x{0}", userProfileGloryInfo.glory_info.arenaMatch.gold.ToString());
            arenaSilverNum.text = string.Format("x{0}", userProfileGloryInfo.glory_info.arenaMatch.silver.ToString());
            arenaCopperNum.text = string.Format("x{0}", userProfileGloryInfo.glory_info.arenaMatch.bronze.ToString());

            // 定时赛
            timingGoldNum.text = string.Format("x{0}", userProfileGloryInfo.glory_info.timingMatch.gold.ToString());
            timingSilverNum.text = string.Format("x{0}", userProfileGloryInfo.glory_info.timingMatch.silver.ToString());
            timingCopperNum.text = string.Format("x{0}", userProfileGloryInfo.glory_info.timingMatch.bronze.ToString());

            // Texts are written only when the section exists; otherwise the hidden panel keeps its
            // previous values.
            if (userProfileGloryInfo.glory_info.qixing_glory_info != null)
            {
                tonghuaNum.text = string.Format("x{0}", userProfileGloryInfo.glory_info.qixing_glory_info.tianshuntonghua_count.ToString());
                shuanglongNum.text = string.Format("x{0}", userProfileGloryInfo.glory_info.qixing_glory_info.dishunshuanglong_count.ToString());
                qixingNum.text = string.Format("x{0}", userProfileGloryInfo.glory_info.qixing_glory_info.qixinggaozhao_count.ToString());
            }

            // The combo-bomb section follows the same rule: texts update only when it is present,
            // and otherwise its hidden panel keeps its last values.
            if (userProfileGloryInfo.glory_info.combo_bomb_glory_info != null)
            {
                sanlianzhaNum.text = string.Format("x{0}", userProfileGloryInfo.glory_info.combo_bomb_glory_info.sanlianzha_count.ToString());
                silianzhaNum.text = string.Format("x{0}", userProfileGloryInfo.glory_info.combo_bomb_glory_info.silianzha_count.ToString());
                wulianzhaNum.text = string.Format("x{0}", userProfileGloryInfo.glory_info.combo_bomb_glory_info.wulianzha_count.ToString());
            }
        }
    }
}
