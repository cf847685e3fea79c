/*
 * Shows the result of a Baoxiang opening held in UIBulletinActivityMgr.baoxiangReward. initView
 * looks up the child objects and wires the two buttons. Each OnEnable reads the reward list again,
 * and closes the window at once if the result is null. A single reward fills the fixed OneItem,
 * while several are cloned from a hidden template one at a time by a coroutine, with both buttons
 * hidden until the last clone appears. The again button closes the window before asking the
 * manager to buy again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

namespace DDZ.UI
{
    public class UIBaoxiangRewardPopupsView : UIBaseView
    {
		private const string OneItem_path = "ContentRoot/OneItem";
		private const string Item_Pre_path = "ContentRoot/RewardPanel/item";
		private const string btn_ok_path = "ContentRoot/Buttons/btn_ok";
		private const string btn_again_path = "ContentRoot/Buttons/btn_again";
		private const string obj_back_path = "BgRoot/Background";

		private GameObject OneItem;
		private GameObject Item_Pre;
		private Button btn_ok;
		private Button btn_again;

		private Transform bg_tran;

        public override void initView()
        {
            base.initView();
		    OneItem = transform.Find(OneItem_path).gameObject;
		    Item_Pre = transform.Find(Item_Pre_path).gameObject;
		    btn_ok = transform.Find(btn_ok_path).gameObject.GetComponent<Button>();
			btn_again = transform.Find(btn_again_path).gameObject.GetComponent<Button>();
		    bg_tran = transform.Find(obj_back_path);
		    // The template stays inactive, so only its clones are shown by PlayRewards.
		    Item_Pre.SetActive(false);
		    btn_ok.onClick.AddListener(ClickOkHandle);
			btn_again.onClick.AddListener(ClickAgain);
        }

        protected override void OnEnable()
		{
			base.OnEnable();

			// This check runs before any use of the reward below, each of which reads its rewards
			// list.
			if(Singleton<UIBulletinActivityMgr>.Instance.baoxiangReward == null)
			{
				MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBaoxiangRewardPopupsView>(true, null);
				return;
			}
			// The again label puts the current reward count between two fixed strings.
			btn_again.GetComponentInChildren<Text>().text = "再开"+Singleton<UIBulletinActivityMgr>.Instance.baoxiangReward.rewards.Count.ToString()+"次";

			ShowReward();
			SoundMgr.Instance.PlayVoice("common_reward_interface", null);

			// Only a 10-reward result enlarges the background to 1.1. Every other count resets it
			// to 1, which undoes an enlargement left from an earlier showing.
			if(Singleton<UIBulletinActivityMgr>.Instance.baoxiangReward.rewards.Count == 10){
				bg_tran.localScale = new Vector3(1.1f,1.1f,1f);
			}else{
				bg_tran.localScale = new Vector3(1f,1f,1f);
			}
		}

		void ClickAgain()
		{
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBaoxiangRewardPopupsView>(true, null);
			Singleton<UIBulletinActivityMgr>.Instance.BuyBaoxiangAgain();
			SoundMgr.Instance.PlayVoice("btn_click_positive", null);
		}

		void ClickOkHandle()
		{
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIBaoxiangRewardPopupsView>(true, null);
		    SoundMgr.Instance.PlayVoice("btn_click_positive", null);
		}

		void ShowReward()
		{
			// With one reward, no coroutine runs and the buttons keep their current state. With
			// more than one, the buttons are hidden until PlayRewards ends.
			if(Singleton<UIBulletinActivityMgr>.Instance.baoxiangReward.rewards.Count == 1)
			{
				OneItem.SetActive(true);
				OneItem.AddComponent<RewardBaoxiangItemComment>().UpdateData(Singleton<UIBulletinActivityMgr>.Instance.baoxiangReward.rewards[0]);
				return;
			}
			OneItem.SetActive(false);
			btn_ok.gameObject.SetActive(false);
			btn_again.gameObject.SetActive(false);
			StartCoroutine(PlayRewards());
		}

		IEnumerator PlayRewards()
		{
			foreach(OpenBoxRewardsRewardsItem  reward in Singleton<UIBulletinActivityMgr>.Instance.baoxiangReward.rewards)
			{
				GameObject item = GameObject.Instantiate (Item_Pre, Item_Pre.transform.parent);
				item.SetActive(true);
				item.AddComponent<RewardBaoxiangItemComment>().UpdateData(reward);
				// Each clone appears 0.25 s after the one before, so 10 rewards bring the buttons
				// back after about 2.5 s.
				yield return new WaitForSeconds(0.25f);
			}
			btn_ok.gameObject.SetActive(true);
			btn_again.gameObject.SetActive(true);
		}
    }
}
