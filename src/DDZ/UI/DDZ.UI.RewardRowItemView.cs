/*
 * Binds one reward-list row. SetData points the level image at a web URL, writes both reward
 * captions and sets a picture for each reward. For each reward it asks PlayerConfigDataMgr for a
 * local sprite path. A non-empty path is loaded asynchronously into the "local_reward_img" Image.
 * An empty path, or a load that returns nothing, falls back to a URL image on "reward_img".
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;



namespace DDZ.UI
{
	public class RewardRowItemView : EnhancedScrollerCellView
	{
		private RawImage level_img;
		private RawImage reward_img_1;
		private Text reward_desc_1;
		private RawImage reward_img_2;
		private Text reward_desc_2;
		private GameObject reward1;
		private GameObject reward2;

		protected void Awake()
		{
			level_img = transform.Find("level").GetComponent<RawImage>();
			reward_img_1 = transform.Find("reward_1/reward_img").GetComponent<RawImage>();
			reward_desc_1 = transform.Find("reward_1/Text").GetComponent<Text>();
			reward_img_2 = transform.Find("reward_2/reward_img").GetComponent<RawImage>();
			reward_desc_2 = transform.Find("reward_2/Text").GetComponent<Text>();
			reward1 = transform.Find("reward_1").gameObject;
			reward2 = transform.Find("reward_2").gameObject;
		}

		/// <summary>
		/// Expects data.rewards to hold at least two entries: index 0 fills the reward_1 slot and
		/// index 1 fills the reward_2 slot.
		/// </summary>
		public void SetData(RewardInfo data)
		{
			level_img.GetComponent<URLRawImage>().ImgUrl = data.h5url;
			LoadItemPicFromLocalOrWebForUserTitleDescription(reward1,data.rewards[0]);
			LoadItemPicFromLocalOrWebForUserTitleDescription(reward2,data.rewards[1]);
			reward_desc_1.text = data.rewards[0].desc;
			reward_desc_2.text = data.rewards[1].desc;
		}

		private void LoadItemPicFromLocalOrWebForUserTitleDescription(GameObject rewardGO, Reward itemData)
		{
			string localPicPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.itemId, itemData.count);
			if (localPicPath != "")
			{
				// The callback runs when loading finishes, so rewardGO is checked again in case
				// the row was destroyed in the meantime.
				MonoSingleton<ResourceMgr>.Instance.LoadAsync(localPicPath, typeof(Sprite), delegate(Object imgSp)
				{
					if (rewardGO != null)
					{
						if (imgSp != null)
						{
							rewardGO.transform.Find("local_reward_img").GetComponent<Image>().sprite = (Sprite)(object)imgSp;
						}
						else
						{
							Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + localPicPath);
							// Uses pic_yuan when it has a value, and pic only when pic_yuan is
							// null or empty.
							rewardGO.transform.Find("reward_img").gameObject.GetComponent<URLRawImage>().ImgUrl = (string.IsNullOrEmpty(itemData.pic_yuan) ? itemData.pic : itemData.pic_yuan);
						}
					}
				}, true, false);
			}
			else
			{
				Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + localPicPath);
				rewardGO.transform.Find("reward_img").gameObject.GetComponent<URLRawImage>().ImgUrl = (string.IsNullOrEmpty(itemData.pic_yuan) ? itemData.pic : itemData.pic_yuan);
			}
		}
	}
}
