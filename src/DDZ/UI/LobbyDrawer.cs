/*
 * Shows a bubble drawer with the icons of one left-side lobby group. Init must run first to find
 * the boards and the slot template and to hook the background mask to Hide. Show uses the
 * single-row board for up to 5 icons and the multi-row board otherwise, reuses existing slots and
 * clones the template for extra ones, lets UILobbyView place each icon, and then positions the
 * board beside the clicked transform. Hide destroys slot contents named "clone" and hides
 * everything.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI {

	/// <summary>
	/// 抽屉伸出类
	/// </summary>
	public class LobbyDrawer : MonoBehaviour {
		//关闭抽屉按钮
		private Button closeBtn;
		//可以装5个以下一级icon的板子
		private Transform singleLine;
		//可以装5个以上一级icon的板子
		private Transform moreLine;
		//icon容器模板
		private Transform iconRoot;

		private UILobbyView lobbyView;

		void Start() { }

		void Update() { }

		//初始化
		public void Init(UILobbyView lobby) {
			closeBtn = transform.Find("BgRoot/mask").GetComponent<Button>();
			singleLine = transform.Find("ContentRoot/singleLine");
			moreLine = transform.Find("ContentRoot/moreLine");
			iconRoot = transform.Find("ContentRoot/iconRoot");
			lobbyView = lobby;
			closeBtn.onClick.AddListener(Hide);
		}

		//关闭气泡抽屉
		public void Hide() {
			//单行的字段
			var bg = singleLine.Find("singleLineTipsBg");
			//多行的字段
			if (moreLine.gameObject.activeSelf) {
				bg = moreLine.Find("moreLineTipsBg");
			}
			//清理掉气泡内的克隆体
			for (int i = 0; i < bg.childCount; i++) {
				var temp = bg.GetChild(i);
				if (temp.childCount > 0 && temp.GetChild(0).gameObject.activeSelf && temp.GetChild(0).name.Equals("clone")) {
					Destroy(temp.GetChild(0).gameObject);
				}
			}
			singleLine.gameObject.SetActiveEx(false);
			moreLine.gameObject.SetActiveEx(false);
			gameObject.SetActiveEx(false);
		}
        
		//显示氣泡抽屜
		public void Show(int idx, Transform tran) {
            var list = MonoSingleton<LobbyMgr>.Instance.leftIcon[idx].iconList;
			Transform lineTF;
			Transform bg;
			if (list.Count <= 5) {
				lineTF = singleLine;
				bg = lineTF.Find("singleLineTipsBg");
			} else {
				lineTF = moreLine;
				bg = lineTF.Find("moreLineTipsBg");
			}
			// All slots are hidden first, so slots left over from a longer earlier list do not
			// show.
			for (int i = 0; i < bg.childCount; i++) {
				bg.GetChild(i).gameObject.SetActiveEx(false);
			}

			for (int i = 0; i < list.Count; i++) {
				Transform b;
				if (i < bg.childCount) {
					b = bg.GetChild(i);
					if (b.childCount > 0) {
						// Any icon already in a reused slot is hidden and moved back under the
						// drawer, which empties the slot for the next icon.
						b.GetChild(0).gameObject.SetActiveEx(false);
						b.GetChild(0).SetParent(transform);
					}
				} else {
					b = Instantiate(iconRoot, bg);
				}

				lobbyView.SetActivityIconActive(list[i].icon, true, b, list[i], true);
				b.gameObject.SetActiveEx(true);
			}

			// The layout is rebuilt at once so the board has its final size before it is
			// positioned.
			LayoutRebuilder.ForceRebuildLayoutImmediate(bg.GetComponent<RectTransform>());

			lineTF.transform.position = tran.position;

			Vector2 temp = lineTF.GetComponent<RectTransform>().anchoredPosition;
			lineTF.GetComponent<RectTransform>().anchoredPosition = new Vector2(temp.x + 44f, temp.y);

			Vector2 temp2 = bg.GetComponent<RectTransform>().anchoredPosition;
			if (list.Count > 5) {
				// For 12 icons, Ceil(12/5f) gives 3 rows and Max(3 − 3, 0)·100 + 50 gives 50; for
				// 20 icons there are 4 rows, giving 150.
				float newY = Mathf.Max((int)Mathf.Ceil(list.Count / 5f) - 3, 0) * 100 + 50;
				bg.GetComponent<RectTransform>().anchoredPosition = new Vector2(temp2.x, newY);
			}

			lineTF.gameObject.SetActiveEx(true);
			gameObject.SetActiveEx(true);
		}
	}
}
