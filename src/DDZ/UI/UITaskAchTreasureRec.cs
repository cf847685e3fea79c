/*
 * Shows the contents of an opened progress treasure box. ShowRewards plays the box-opening
 * animation, clones a hidden sample entry for each reward in the response and rebuilds the layout.
 * It then pops the panel in with a scale tween, plays a sound and starts a five-second auto close.
 * Tapping the background button closes the window sooner. Coroutines are stopped on that close and
 * in OnDisable, so a pending auto close cannot fire after the window is gone.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
namespace DDZ.UI
{
    //领取所有进度累积宝箱 界面
    public class UITaskAchTreasureRec : UIBaseView
    {
        private Button btnMask;
        private Transform panelRewards;
        private GameObject effObj;

        public override void initView() {
            btnMask = transform.GetComponent<Button>();
            btnMask.onClick.AddListener(() => {
                SoundMgr.Instance.PlayVoice("effect_btn_close");
                StopAllCoroutines();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskAchTreasureRec>();
            });
            panelRewards = transform.Find("panel_rewards");
            effObj = transform.Find("Conbox").gameObject;

        }

        /// <summary>
        /// 显示宝箱奖励
        /// </summary>
        /// <param name="resp"></param>
        public void ShowRewards(AchievementTreasureRecResp resp) {
            //播放宝箱打开特效
            effObj.SetActive(true);
            var anim = effObj.transform.GetComponent<Animator>();
            // Restarts the clip on layer 0 from its beginning. Update(0) applies its first frame
            // at once, without waiting for the next frame.
            anim.Play("AnimCon_start", 0, 0);
            anim.Update(0);

            //显示奖励列表
            var dataList = resp.reward;
            var rewardSample = panelRewards.Find("rewardSample").gameObject;
            for (int i = 0; i < dataList.Count; i++) {
                var reward = dataList[i];
                var item = GameObject.Instantiate(rewardSample, panelRewards);
                item.SetActive(true);//初始都是不激活的
                var imgReward = item.transform.Find("imgReward").GetComponent<URLRawImage>();
                var txtReward = item.transform.Find("text_cnt").GetComponent<Text>();
                imgReward.ImgUrl = string.IsNullOrEmpty(reward.pic_yuan) ? reward.pic : reward.pic_yuan;
                txtReward.text = UITools.ConvertNumberToFormatString(reward.count);
            }
            //刷新布局
            LayoutRebuilder.ForceRebuildLayoutImmediate(panelRewards.GetComponent<RectTransform>());

            //弹出动画效果
            panelRewards.localScale = Vector3.zero;
            // Timeline: grow from 0 to 1.05 over 0.5 s, dip to 0.98 by 0.55 s, then settle at 1.0
            // by 0.6 s for a small bounce.
            panelRewards.DOScale(new Vector3(1.05f, 1.05f, 1.05f), 0.5f);
            panelRewards.DOScale(new Vector3(0.98f, 0.98f, 0.98f), 0.05f).SetDelay(0.5f);
            panelRewards.DOScale(new Vector3(1f, 1f, 1f), 0.05f).SetDelay(0.55f);

            //播放宝箱打开音效
            SoundMgr.Instance.PlayVoice("achieve_treasure_open");

            //自动关闭窗口
            StartCoroutine(AutoCloseWindow());
        }

        private IEnumerator AutoCloseWindow() {
            // Waits five seconds of scaled game time.
            yield return new WaitForSeconds(5);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UITaskAchTreasureRec>();
        }

        protected override void OnDisable() {
            StopAllCoroutines();
        }
    }
}
