/*
 * Hall entry button for a plugin game. SetNode stores the node and loads its icon through the
 * "netimage:" scheme. A successful load becomes the image's sprite; a failure logs a warning. A
 * click passes the node's params to PluginGamesModel.EnterPluginGame, and clicks before SetNode
 * are ignored. The listener added in Awake is removed in OnDestroy.
 */
using Core;
using Hall;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace Chess
{
	public class HallPluginPageNode : MonoBehaviour
	{
		public Image img_icon;

		private Button btn_enter;
		HallPageNode nodeInfo;

		ResLoader resLoader = ResLoader.Allocate();

		private void Awake()
		{
			btn_enter = GetComponent<Button>();
			btn_enter.onClick.AddListener(OnClick);
		}
		private void OnDestroy()
		{
			btn_enter.onClick.RemoveListener(OnClick);
		}

		public void SetNode(HallPageNode nodeInfo)
		{
			this.nodeInfo = nodeInfo;
			string imgurl = nodeInfo.@params.iconUrl;
			resLoader.Add2Load<Texture2D>("netimage:"+imgurl, (bool success, IRes res) =>
			{
				if (success)
				{
					Texture2D t2d = res.Asset as Texture2D;
					// The sprite covers the whole texture with a centred pivot.
					var sp = Sprite.Create(t2d, new Rect(0, 0, t2d.width, t2d.height), new Vector2(0.5f, 0.5f));
					img_icon.sprite = sp;
				}
				else
				{
					DLog.LogWarning("load image failed : " + imgurl);
				}
			},true);
			resLoader.LoadAsync(null);
		}
		
		void OnClick()
		{
			if (nodeInfo == null)
			{
				return;
			}
			DLog.Log("click btn:" + nodeInfo.@params.gameName);
			PluginGamesModel.Instance.EnterPluginGame(nodeInfo.@params);
		}
	}
}
