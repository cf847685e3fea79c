/*
 * Plays a reveal: it shows one of two labels chosen by type, loads three images by number unless
 * num is -1, and plays a sound effect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
	public class ShowSelectTDLZ : MonoBehaviour
	{
		private Image temp1;

		private Image temp2;

		private Image shuzi;

		private GameObject TianLZ;

		private GameObject DiLZ;

		private System.Random rand = new System.Random();

		private void Awake()
		{
			temp1 = transform.Find("pai/temp1").GetComponent<Image>();
			temp2 = transform.Find("pai/temp2").GetComponent<Image>();
			shuzi = transform.Find("pai/shuzi").GetComponent<Image>();
			TianLZ = transform.Find("laizixuanze/TianDiLaizi/TianLaizi").gameObject;
			DiLZ = transform.Find("laizixuanze/TianDiLaizi/DiLaizi").gameObject;
			TianLZ.SetActive(value: false);
			DiLZ.SetActive(value: false);
		}

		public void showLZAni(int num, int type)
		{
			base.gameObject.SetActive(value: true);
			TianLZ.SetActive(type == 0);
			DiLZ.SetActive(type == 1);
			// Draws two different values in 0..12 for the side images; the loop redraws until the
			// second differs from the first.
			int decoy1 = rand.Next(0, 13);
			int decoy2 = decoy1;
			while (decoy2 == decoy1)
			{
				decoy2 = rand.Next(0, 13);
			}
			// With num equal to -1 nothing is loaded, so the images keep whatever sprites they
			// last had.
			if (num != -1)
			{
				LoadImage(temp1, decoy1);
				LoadImage(temp2, decoy2);
				LoadImage(shuzi, num);
			}
			SoundMgr.Instance.PlayVoice("effect_tdlz_sel_card_anim");
		}

		private void LoadImage(Image image, int num)
		{
			string path = $"UI/Atlas/table_base/card/lz_{num.ToString()}.png";
			MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), delegate(UnityEngine.Object obj)
			{
				image.sprite = obj as Sprite;
			});
		}
	}
}
