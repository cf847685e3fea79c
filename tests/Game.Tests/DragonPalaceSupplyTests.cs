using System;
using System.Linq;
using DDZ;
using DDZ.UI;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DragonPalaceSupplyTests : EngineTest
    {
        /// <summary>
        /// From the card games' start, signed in as a new player: the lobby's dragon palace icon opens the palace; its task
        /// screen shows the day's sign-in done, whose claim gives the supply its tally pieces, a level; its supply screen
        /// shows the level reached, whose free reward's claim pays its ticket to the palace. The level's paid reward, locked,
        /// offers the supply's unlock, whose payment ends unpaid.
        /// </summary>
        [Fact]
        public void TheDragonPalaceTasksRaiseTheSupplyWhoseLevelPaysATicket()
        {
            EndgameTests.StartSignedIn("dragon-palace");
            GamePlugin.Manage.Instance.currentGame = GamePlugin.PluginGameType.DDZ;
            var palace = DDZ.Singleton<DragonPalaceMgr>.Instance;
            FeatureActivityTests.PressIcon("treasure");
            UIDragonPalaceView view = null;
            Assert.True(Engine.RunUntil(() => (view = DDZUIMgr.Instance.GetWindowView<UIDragonPalaceView>()) != null && palace.IsEnable()
                && view.m_ticketTxt_Text.text == CardGameServer.TreasureTickets.ToString() && view.m_itemTaskPanel_RectTransform.childCount == CardGameServer.SupplyTasks.Length, 5, paced: true));

            // The task screen: the day's sign-in is done, its get button claims its tally pieces, which raise the supply a level.
            Engine.RunUntil(() => false, 1, paced: true);
            Press(view.GetComponent<UIRuntimeComponents>(), "_taskBtn");
            Assert.True(view.m_task_GameObject.activeSelf && !view.m_treasure_GameObject.activeSelf);
            ItemTaskDragonPalace task = null;
            Assert.True(Engine.RunUntil(() => (task = view.m_itemTaskPanel_RectTransform.GetComponentsInChildren<ItemTaskDragonPalace>().FirstOrDefault(t => t.m_getBtn_GameObject.activeSelf)) != null, 5, paced: true));
            string tip = null;
            Action<string> tips = text => tip = text;
            EventCenter.Instance.Register((int)EEvent.e_ShowTips, tips);
            try
            {
                Engine.RunUntil(() => false, 1, paced: true);
                Press(task.GetComponent<UIRuntimeComponents>(), "_getBtn_GameObject");
                Assert.True(Engine.RunUntil(() => tip == $"领取成功!虎符碎片+{CardGameServer.SupplyTasks[0].pieces}" && !task.m_getBtn_GameObject.activeSelf
                    && palace.tigerInfoResult.level == 1, 5, paced: true));
            }
            finally
            {
                EventCenter.Instance.Unregister((int)EEvent.e_ShowTips, tips);
            }

            // The supply screen: level 1 reached, its free reward's claim pays its ticket to the palace.
            Engine.RunUntil(() => false, 1, paced: true);
            Press(view.GetComponent<UIRuntimeComponents>(), "_tigerShapedBtn");
            Assert.True(Engine.RunUntil(() => view.m_tiger_GameObject.activeSelf && view.m_level_Text.text == "1", 5, paced: true));
            var level = view.m_reward_RectTransform.GetChild(0).GetComponent<DragonPalaceLevelItem>();
            level.m_DragonPalaceRewardItem_normal_GameObject.GetComponent<DragonPalaceRewardItem>().m_click_MButton.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIDragonPalaceSupplyRewardPopups>()
                && view.m_ticketTxt_Text.text == (CardGameServer.TreasureTickets + CardGameServer.SupplyLevelTickets).ToString(), 5, paced: true));
            DDZUIMgr.Instance.CloseWindow<UIDragonPalaceSupplyRewardPopups>();

            // Its paid reward is locked: its press offers the unlock, whose payment ends unpaid and leaves it locked.
            int failed = 0;
            Action chargeFailed = () => failed++;
            EventCenter.Instance.Register(LorsanexEventType.ChargeFailed, chargeFailed);
            try
            {
                level.m_DragonPalaceRewardItem_GameObject.GetComponent<DragonPalaceRewardItem>().m_click_MButton.onClick.Invoke();
                UICityTreasuresBuyTips offer = null;
                Assert.True(Engine.RunUntil(() => (offer = DDZUIMgr.Instance.GetWindowView<UICityTreasuresBuyTips>()) != null && offer.m_unLockBtn.activeSelf, 5, paced: true));
                Engine.RunUntil(() => false, 1, paced: true);
                Press(offer.GetComponent<UIRuntimeComponents>(), "_unLockBtn");
                Assert.True(Engine.RunUntil(() => failed == 1, 10, paced: true));
            }
            finally
            {
                EventCenter.Instance.Unregister(LorsanexEventType.ChargeFailed, chargeFailed);
            }
            Assert.Equal(0, palace.tigerInfoResult.unlockState);
        }

        /// <summary>The player presses the window's button of that name.</summary>
        static void Press(UIRuntimeComponents list, string name) => list.ButtonList.First(b => b.name == name).onClick.Invoke();
    }
}
