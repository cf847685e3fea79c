/*
 * Plays the reward reveal for a turntable result. Each enable reads turntableReward from
 * DualDanTurntableMgr and shows the amount won. It then moves a coin sprite onto the balance text
 * and counts the balance up to the new total. A three-second drain of the OK button mask then
 * calls the same handler as a manual press. That handler stops voices, raises
 * SpecialGiftGetSuccess and closes the window.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QFramework;

namespace DDZ.UI
{
    public class UIXishenZPShowRewardsView : UIBaseView
    {
        Text ui_beishu;
        UISoundButton ui_btn_ok;
        Image ui_btn_mask;
        Text ui_reward_coin_count;
        GameObject ui_jinbifeixing_zhongdian;
        GameObject ui_jinbi_fly;
        protected override void Awake()
        {
            base.Awake();
            ui_beishu = transform.Find("eff_fuxingzhuanpan_wenzi_zhongjiang/ui_zhongjiang/zong/diban/fenshu/ui_beishu").GetComponent<Text>();
            ui_btn_ok = transform.Find("eff_fuxingzhuanpan_wenzi_zhongjiang/ui_zhongjiang/zong/ui_btn_ok").GetComponent<UISoundButton>();
            ui_btn_mask = transform.Find("eff_fuxingzhuanpan_wenzi_zhongjiang/ui_zhongjiang/zong/ui_btn_ok/ui_btn_mask").GetComponent<Image>();
            ui_reward_coin_count = transform.Find("Imagetop/ui_reward_coin_count").GetComponent<Text>();
            ui_jinbifeixing_zhongdian = transform.Find("Imagetop/ui_jinbifeixing_zhongdian").gameObject;
            ui_jinbi_fly=transform.Find("ui_jinbi_fly").gameObject;
            ui_btn_ok.AddListener(OnbtnOkClicked,true);
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            StartCoroutine(SetView());
        }
        IEnumerator SetView()
        {
            SoundMgr.Instance.PlayVoice("zp_fuxing_fadacai");
            DualDanTurntableReward turntableReward = Singleton<DualDanTurntableMgr>.Instance.turntableReward;
            long oldValue;
            // The base amount is the first icon reward when that list has entries, otherwise the
            // first supreme reward. rewards[0] is read without a check, so these lists need at
            // least one item when the view is enabled.
            if (turntableReward.iconRewards != null && turntableReward.iconRewards.Count > 0)
            {
                oldValue = turntableReward.iconRewards[0].count;   
            }
            else{
                oldValue=turntableReward.supremeRewards[0].count;
            }
            ui_beishu.text = GameCommon.ConvertLongNum2DisplayStr(oldValue + turntableReward.rewards[0].count);
           
            // This is the balance before the win. With totalChips 10000, a base of 2000 and
            // rewards[0] of 500, the text shows 2500 won and the balance starts at 7500.
            long startScore=turntableReward.totalChips-oldValue-turntableReward.rewards[0].count;
            ui_reward_coin_count.text = GameCommon.ConvertLongNum2DisplayStr(startScore);
             yield return new WaitForSeconds(3f);
            ui_jinbi_fly.SetActiveEx(true);
            ui_jinbi_fly.transform.DOMove(ui_reward_coin_count.transform.position,0.5f);
            yield return new WaitForSeconds(0.5f);
            ui_jinbi_fly.SetActiveEx(false);
            ui_jinbifeixing_zhongdian.SetActiveEx(true);
            // The displayed balance counts linearly from startScore to totalChips over 0.5 s, for
            // example from 7500 to 10000.
            DOTween.To(() => startScore, val => ui_reward_coin_count.text = GameCommon.ConvertLongNum2DisplayStr(val), turntableReward.totalChips, 0.5f).SetEase(Ease.Linear);

            // The mask fill drains to 0 over three seconds, and on completion the OK handler runs
            // without a click.
            ui_btn_mask.DOFillAmount(0, 3).OnComplete(()=>{
               OnbtnOkClicked();
            });
        }

        void OnbtnOkClicked()
        {
            SoundMgr.Instance.StopAllVoice();
            EventCenter.Instance.SendEvent(EventDefine.SpecialGiftGetSuccess);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIXishenZPShowRewardsView>(true);
        }
    }
}
