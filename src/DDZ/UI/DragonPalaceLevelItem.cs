/*
 * Drives one row of a level-reward list. InitUi binds the row's child objects from a
 * UIRuntimeComponents list. SetData fills the level label, switches the line, normal, highlight
 * and mask layers from DragonPalaceMgr state, and fills a free reward slot and a second reward
 * slot. When the second slot holds several rewards, the row widens itself and fills sibling slots,
 * reusing existing ones before cloning the template. Awake runs InitUi, so the fields are bound
 * before SetData needs them.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ.UI
{
	public class DragonPalaceLevelItem : DDZMonoBehaviour
    {
		public GameObject m_normal_GameObject;
		public GameObject m_bgLight_GameObject;
		public GameObject m_DragonPalaceRewardItem_normal_GameObject;
		public GameObject m_DragonPalaceRewardItem_GameObject;
		public Text m_level_Text;
		public GameObject m_line_GameObject;
		public GameObject m_mask_GameObject;

        public void InitUi()
        {
			// After Reset, successive CurrentObject calls are read in a fixed order, so the seven
			// assignments below must stay in the order of the objects held by UIRuntimeComponents;
			// an object of the wrong type becomes null through the as casts.
			var comps = gameObject.GetComponent<UIRuntimeComponents>();
			comps.Reset();
			{
				object component = comps.CurrentObject();
				m_normal_GameObject = component as GameObject;
			}
			{
				object component = comps.CurrentObject();
				m_bgLight_GameObject = component as GameObject;
			}
			{
				object component = comps.CurrentObject();
				m_DragonPalaceRewardItem_normal_GameObject = component as GameObject;
			}
			{
				object component = comps.CurrentObject();
				m_DragonPalaceRewardItem_GameObject = component as GameObject;
			}
			{
				object component = comps.CurrentObject();
				m_level_Text = component as Text;
			}
			{
				object component = comps.CurrentObject();
				m_line_GameObject = component as GameObject;
			}
			{
				object component = comps.CurrentObject();
				m_mask_GameObject = component as GameObject;
			}

		}

        protected void Awake()
        {
			InitUi();
		}

        public void RegisterEventHandler()
        {
		}
        
        public void UnRegisterEventHandler()
        {
		}
		protected void OnEnable()
        {
			RegisterEventHandler();
		}

        protected void OnDisable()
        {
			UnRegisterEventHandler();
		}
		/// <summary>
		/// data feeds the free slot (type 1) and data1 the second slot (type 2); both, and
		/// data1.rewards, are dereferenced without null checks.
		/// </summary>
		public void SetData(DragonPalaceSupplyLevelRewardInfo data, DragonPalaceSupplyLevelRewardInfo data1)
        {
			m_level_Text.text = string.Format("{0}级",data.level);
			// The divider is hidden only on the row whose level equals freeRewards.Count. The mask
			// dims rows above the player's current level unless that row is the highlighted one.
			GameObjectEx.SetActiveEx(m_line_GameObject, data.level != Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.freeRewards.Count);
			GameObjectEx.SetActiveEx(m_normal_GameObject, data.level != Singleton<DragonPalaceMgr>.Instance.CheckHightLightLevel());
			GameObjectEx.SetActiveEx(m_bgLight_GameObject, data.level == Singleton<DragonPalaceMgr>.Instance.CheckHightLightLevel());
			GameObjectEx.SetActiveEx(m_mask_GameObject, data.level > Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.level &&data.level != Singleton<DragonPalaceMgr>.Instance.CheckHightLightLevel());
			var scpFree = GameObjectEx.TryAddComponent<DragonPalaceRewardItem>(m_DragonPalaceRewardItem_normal_GameObject);
			scpFree.InitUi();
			scpFree.SetData(data,1);
			var scp = GameObjectEx.TryAddComponent<DragonPalaceRewardItem>(m_DragonPalaceRewardItem_GameObject);
			scp.InitUi();
			scp.SetData(data1,2);
			
			// Widening is skipped on that same row. Example: with levelItemDetalWith 100 and three
			// rewards, the three backgrounds become 300 wide and the row itself 302.
			if(data1.rewards.Count>1&&data.level!=Singleton<DragonPalaceMgr>.Instance.tigerInfoResult.freeRewards.Count)
            {
				GameObjectEx.SetActiveEx(m_line_GameObject, false);
				int itemDetalWidth = Singleton<DragonPalaceMgr>.Instance.levelItemDetalWith*data1.rewards.Count;
				RectTransform rtf = gameObject.GetComponent<RectTransform>();
				rtf.sizeDelta = new Vector2(itemDetalWidth + 2, rtf.rect.height);
				RectTransform rtf1 = m_normal_GameObject.GetComponent<RectTransform>();
				rtf1.sizeDelta = new Vector2(itemDetalWidth, rtf1.rect.height);
				RectTransform rtf2 = m_bgLight_GameObject.GetComponent<RectTransform>();
				rtf2.sizeDelta = new Vector2(itemDetalWidth, rtf2.rect.height);
				RectTransform rtf3 = m_mask_GameObject.GetComponent<RectTransform>();
				rtf3.sizeDelta = new Vector2(itemDetalWidth, rtf3.rect.height);
				// Reward 0 is already shown by scp. From i = 1, sibling i under the template's
				// parent is reused if it exists, otherwise the template is cloned into that
				// parent, so repeated SetData calls do not keep adding clones.
				for (int i=1;i< data1.rewards.Count;i++)
                {
					if(i< m_DragonPalaceRewardItem_GameObject.transform.parent.childCount)
                    {
						var moduleNode = m_DragonPalaceRewardItem_GameObject.transform.parent.GetChild(i);
						GameObjectEx.SetActiveEx(moduleNode.gameObject, true);
						moduleNode.GetComponent<DragonPalaceRewardItem>().SetLastData(data1.rewards[i], 2,data1.level, data1.state);
					}
                    else
                    {
						var go = GameObject.Instantiate(m_DragonPalaceRewardItem_GameObject, m_DragonPalaceRewardItem_GameObject.transform.parent);
						var scp1 = GameObjectEx.TryAddComponent<DragonPalaceRewardItem>(go);
						GameObjectEx.SetActiveEx(scp1.gameObject, true);
						scp1.InitUi();
						scp1.SetLastData(data1.rewards[i], 2,data1.level, data1.state);
					}
                }
			}
        }
	}
}
