/*
 * Shows the endgame mode's levels as pages in a scrolling list, and this view serves as the list's
 * own EnhancedScroller delegate. initView reads the level count from CanjuLiveMgr and starts a
 * coroutine that loads four prefabs. Once they are loaded, InitLevelsInfo works out the page
 * count, hands this view to the scroller and reloads it. Each page cell gets a level button
 * callback, which opens the editor view in editor mode and enters a table otherwise. The
 * table-entry event is handled only between OnEnable and OnDisable.
 */
using System.Collections;
using System.Collections.Generic;
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
	public class UICanjuLiveLevelSelView : UIBaseView, IEnhancedScrollerDelegate
	{
		private string prefabLevelNodePath = "UI/Prefabs/View/Canju/CJLevelNode.prefab";
		private string prefabScrollItem1 = "UI/Prefabs/View/Canju/CJScrollItem1.prefab";
		private string prefabScrollItem2 = "UI/Prefabs/View/Canju/CJScrollItem2.prefab";
		private string prefabScrollItemEnd = "UI/Prefabs/View/Canju/CJScrollItemEnd.prefab";
		private int levelCount = -1;
		private int compLevelCount = -1;
		private List<Transform> allLevelNodes = new List<Transform>();
		private Button btn_back;
		private Button btn_rule;
		private GameObject levelNode;
		private GameObject scrollItem1;
		private GameObject scrollItem2;
		private GameObject scrollItemEnd;
		private bool initComp = false;
		private int curLvIdx = 0;
		private int curLvIdxL = 0;
		private RectTransform _topRect;
		private Text _titleText;
		private EnhancedScroller scrollList;
		private int _maxPageCount;
		public EnhancedScrollerCellView enCellViewComponent1;
		public EnhancedScrollerCellView enCellViewComponent2;
		public EnhancedScrollerCellView enCellViewComponentEnd;

		public override void initView()
		{
			base.initView();
			_topRect = transform.Find("PanelTop").GetComponent<RectTransform>();
			_titleText = transform.Find("PanelTop/Text").GetComponent<Text>();
			// levelCount and compLevelCount both start from MaxLevelNum and are passed to every
			// page cell in GetCellView.
			levelCount = Singleton<CanjuLiveMgr>.Instance.MaxLevelNum;
			compLevelCount = levelCount;
			scrollList = transform.Find("ScrollLevels").GetComponent<EnhancedScroller>();
			StartCoroutine(LoadPrefabs());
			RegisterButtonsEvent();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			RegisterEventHandler();
			// _titleText must already be set by initView, and the title chosen depends on whether
			// editor mode is on.
			_titleText.text = (Singleton<CanjuLiveMgr>.Instance.IsEditorMode ? "配牌器" : "残局闯关");
			// Rebuilds the top bar's layout at once so it fits the new title text.
			LayoutRebuilder.ForceRebuildLayoutImmediate(_topRect);
		}

		protected override void OnDisable()
		{
			base.OnDisable();
			UnRegisterEventHandler();
		}

		private void RegisterButtonsEvent()
		{
			btn_back = UITools.GetChild("btn_back", transform).GetComponent<Button>();
			btn_back.onClick.AddListener(CloseWindow);
			btn_rule = UITools.GetChild("btn_rule", transform).GetComponent<Button>();
			btn_rule.onClick.AddListener(ShowCanjuRule);
		}

		private void RegisterEventHandler()
		{
			// Paired with the Unregister in OnDisable so EnterTable runs only while this view is
			// enabled.
			EventCenter.Instance.Register(UIEventType.UI_CANJU_ENTER_TABLE, EnterTable);
		}

		private void UnRegisterEventHandler()
		{
			EventCenter.Instance.Unregister(UIEventType.UI_CANJU_ENTER_TABLE, EnterTable);
		}

		private IEnumerator LoadPrefabs()
		{
			// The four loads run one after another, and each callback stores the loaded prefab, or
			// null if the result is not a GameObject.
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabLevelNodePath, typeof(GameObject), delegate(Object pref)
			{
				levelNode = pref as GameObject;
			});
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabScrollItem1, typeof(GameObject), delegate(Object pref)
			{
				scrollItem1 = pref as GameObject;
			});
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabScrollItem2, typeof(GameObject), delegate(Object pref)
			{
				scrollItem2 = pref as GameObject;
			});
			yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabScrollItemEnd, typeof(GameObject), delegate(Object pref)
			{
				scrollItemEnd = pref as GameObject;
			});
			yield return new WaitForEndOfFrame();
			InitLevelsInfo();
		}

		private void InitLevelsInfo()
		{
			if (levelNode == null || scrollItem1 == null || scrollItem2 == null)
			{
				// Retries every 0.1 seconds through Invoke until the level node and both page
				// prefabs are present; the end prefab is not part of this check.
				Invoke("InitLevelsInfo", 0.1f);
			}
			else
			{
				Transform child = UITools.GetChild("ScrollLevels", transform);
				Transform child2 = UITools.GetChild("Content", child);
				// Pages hold eight levels: for example, 20 levels give (20 - 2) / 8 + 1 = 3 pages,
				// and GetNumberOfCells adds one more for the end cell.
				_maxPageCount = (levelCount - 2) / 8 + 1;
				enCellViewComponent1 = scrollItem1.GetComponent<EnhancedScrollerCellView>();
				enCellViewComponent2 = scrollItem2.GetComponent<EnhancedScrollerCellView>();
				enCellViewComponentEnd = scrollItemEnd.GetComponent<EnhancedScrollerCellView>();
				scrollList.Delegate = this;
				// Starts the scroller at the current editor level as a fraction of all levels, so
				// level 10 of 20 scrolls to 0.5.
				scrollList.ReloadData(Singleton<CanjuLiveMgr>.Instance.CurEditorLevel / (float)levelCount);
			}
		}

		private void EnterTable(object msg)
		{
			// Closes this view first, then sends the scene-enter event and opens the table window,
			// but only if that window is not already active.
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICanjuLiveLevelSelView>(true);
			if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UITableCanjuLive>())
			{
				EventCenter.Instance.SendEvent(UIEventType.UI_TABLE_ENTER_SCENE);
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UITableCanjuLive>(null);
			}
		}

		private void CloseWindow()
		{
			SoundMgr.Instance.PlayVoice("effect_btn_close");
			MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UICanjuLiveLevelSelView>(true);
			MonoSingleton<LobbyMgr>.Instance.OpenLobbyView(AfterLobbyOpenAction.Null);
		}

		private void ShowCanjuRule()
		{
			if (!MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UICanjuRule>())
			{
				SoundMgr.Instance.PlayVoice("effect_btn_click");
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICanjuRule>(null);
			}
		}

		private void LevelBtnAction(int levelId)
		{
			SoundMgr.Instance.PlayVoice("effect_btn_click");
			// In editor mode this view stays open beneath the editor view; otherwise the play
			// level is stored and EnterTable is called directly with an empty message.
			if (Singleton<CanjuLiveMgr>.Instance.IsEditorMode)
			{
				Singleton<CanjuLiveMgr>.Instance.CurEditorLevel = levelId;
				MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UICanjuEditorView>(null);
			}
			else
			{
				Singleton<CanjuLiveMgr>.Instance.CurPlayLevel = levelId;
				EnterTable("");
			}
		}

		public int GetNumberOfCells(EnhancedScroller scroller)
		{
			// One cell per page, plus a final end cell at index _maxPageCount.
			return _maxPageCount + 1;
		}

		public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
		{
			// Every cell, the end cell included, has the same fixed size.
			return 650f;
		}

		public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
		{
			EnhancedScrollerCellView collection = null;
			// The last index gets the end prefab and no level data.
			if (dataIndex == _maxPageCount)
			{
				collection = enCellViewComponentEnd;
				return scroller.GetCellView(collection);
			}
			// Odd pages use the second prefab and even pages the first, so the two layouts
			// alternate.
			collection = ((dataIndex % 2 != 0) ? enCellViewComponent2 : enCellViewComponent1);
			CJScrollItemView scrollItemView = scroller.GetCellView(collection) as CJScrollItemView;
			scrollItemView.name = "Cell " + dataIndex + "___" + (dataIndex % 2 == 0);
			try
			{
				int levelNum = 8;
				if (dataIndex == _maxPageCount - 1)
				{
					// The last page takes whatever levels remain: with 20 levels, page 2 gets 20 -
					// 2 * 8 = 4.
					levelNum = levelCount - dataIndex * 8;
				}
				scrollItemView.SetShow(dataIndex, levelNum, compLevelCount, levelCount, false, LevelBtnAction);
			}
			catch (System.Exception ex)
			{
				// A failure while filling the page is logged, and the cell is still returned to
				// the scroller.
				QDebug.LogError("GetCellView cellIndex= " + cellIndex + " :::::::: " + ex);
			}
			return scrollItemView;
		}
	}
}
