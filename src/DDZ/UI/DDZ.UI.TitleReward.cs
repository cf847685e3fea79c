/*
 * Reward row configured in the Inspector. Awake finds the level image, two reward images and two
 * captions, then copies h5url, the two reward picture URLs and the two reward descriptions into
 * them. Because this happens only once, in Awake, the public fields must hold their values before
 * the object wakes. Later changes to the fields are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
	public class TitleReward : MonoBehaviour
	{
		public int index;
		public int titleIndex;

		public string desc;

		public int reward_1_count;

		public string reward_1_desc;

		public string reward_1_itemId;

		public string reward_1_pic;

		public int reward_2_count;

		public string reward_2_desc;

		public string reward_2_itemId;

		public string reward_2_pic;

		public string h5url;

		private RawImage level_img;
		private RawImage reward_img_1;
		private Text reward_desc_1;
		private RawImage reward_img_2;
		private Text reward_desc_2;

		private void Awake()
		{
			level_img = transform.Find("level").GetComponent<RawImage>();
			reward_img_1 = transform.Find("reward_1/reward_img").GetComponent<RawImage>();
			reward_desc_1 = transform.Find("reward_1/Text").GetComponent<Text>();
			reward_img_2 = transform.Find("reward_2/reward_img").GetComponent<RawImage>();
			reward_desc_2 = transform.Find("reward_2/Text").GetComponent<Text>();
			
			
			level_img.GetComponent<URLRawImage>().ImgUrl = h5url;
			reward_img_1.GetComponent<URLRawImage>().ImgUrl = reward_1_pic;
			reward_img_2.GetComponent<URLRawImage>().ImgUrl = reward_2_pic;
			reward_desc_1.text = reward_1_desc;
			reward_desc_2.text = reward_2_desc;
		}
	}
}
