using System.Linq;
using DDZ;
using DDZ.UI;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class FeatureActivityTests : EngineTest
    {

        /// <summary>
        /// From the card games' start, signed in: the bottom bar's activity button opens the board with the server's activities
        /// and notices as its tabs; the first notice's text is asked for and shown, and a second notice tab shows its own.
        /// </summary>
        [Fact]
        public void TheBoardShowsTheServersActivitiesAndNotices()
        {
            EndgameTests.StartSignedIn();
            PressBottom("btn_activity");
            UIBulletinActivityView board = null;
            Assert.True(Engine.RunUntil(() => (board = DDZUIMgr.Instance.GetWindowView<UIBulletinActivityView>()) != null && board.gameObject.activeInHierarchy, 5, paced: true));
            Transform notices = board.transform.Find("ContentRoot/Bulletin/bulletinList/Viewport/itemPanel");
            Transform activities = board.transform.Find("ContentRoot/Activity/activityList/Viewport/itemPanel");
            Text title = board.transform.Find("ContentRoot/Bulletin/bulletinScrollView/title/wenzi").GetComponent<Text>();
            Text content = board.transform.Find("ContentRoot/Bulletin/bulletinScrollView/Viewport/Content").GetComponent<Text>();
            Assert.True(Engine.RunUntil(() => content.text == CardGameServer.BoardNotices[0].content, 5, paced: true));
            Assert.Equal(CardGameServer.BoardNotices[0].desc, title.text);
            Assert.Equal(CardGameServer.BoardNotices.Length, notices.childCount);
            Assert.Equal(CardGameServer.BoardActivities.Select(a => a.actId), Enumerable.Range(0, activities.childCount).Select(i => activities.GetChild(i).name));

            FeatureShopTests.Press(board.transform, "btn_bulletin");
            notices.GetChild(1).GetComponent<Button>().onClick.Invoke();
            Assert.True(Engine.RunUntil(() => content.text == CardGameServer.BoardNotices[1].content, 5, paced: true));
        }

        /// <summary>
        /// From the card games' start, signed in: the bottom bar's collect button opens the collection on its roles tab; the
        /// first shelf, whose roles the player owns, is claimed (its coins pop up and are paid) and its reward goes; the second,
        /// not reached, shows no claim, and its claim, sent anyway, is refused, as is the first's again.
        /// </summary>
        [Fact]
        public void TheCollectionPaysAShelfReachedOnceAndRefusesOneNotReached()
        {
            EndgameTests.StartSignedIn();
            var collection = Singleton<UICollectionMgr>.Instance;
            PressBottom("btn_collect");
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UICollectionView>() && collection.CurrCollectionInfoTab == "roleCollectInfo", 5, paced: true));
            long chips = FeatureMailTests.Chips();
            var view = DDZUIMgr.Instance.GetWindowView<UICollectionView>();
            MButton Shelf(string id) => view.m_role_GameObject.GetComponentsInChildren<MButton>(true).FirstOrDefault(b => (b.paramObject as RoleCollectionSubTarget)?.shelfId == id);
            MButton starter = null;
            Assert.True(Engine.RunUntil(() => (starter = Shelf("starter")) != null, 5, paced: true));
            Assert.True(starter.transform.parent.gameObject.activeSelf);

            // The first shelf's reward, reached: its press claims it; the coins pop up and are paid, and the shelf's reward goes.
            int infos = Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("\"roleCollectInfo\""));
            // A shown button takes presses after its short guard.
            Engine.RunUntil(() => false, 0.5f, paced: true);
            starter.onClick.Invoke();
            Assert.True(Engine.RunUntil(() => DDZUIMgr.Instance.GetWindowActive<UIRewardPopupsView>(), 5, paced: true));
            Assert.Equal(CardGameServer.RoleShelves[0].coins, UIRewardPopupsMgr.Instance.rewardList.Single().count);
            Assert.True(Engine.RunUntil(() => Host.CardGameStandIns.Server.Requests.Count(r => r.Contains("\"roleCollectInfo\"")) > infos
                && ((RoleCollectionPackage)collection.CurrCollectionInfoPackage).result.targets["starter"][0].received == 1, 5, paced: true));
            Assert.Equal(chips + CardGameServer.RoleShelves[0].coins, FeatureMailTests.Chips());

            // The second, not reached, offers no claim; its claim, sent anyway, and the first's again are refused.
            Assert.Equal(0, ((RoleCollectionPackage)collection.CurrCollectionInfoPackage).result.targets["classic"][0].redPoint);
            collection.SendReqRoleSingleReward("classic", 1);
            collection.SendReqRoleSingleReward("starter", 1);
            Assert.Equal(chips + CardGameServer.RoleShelves[0].coins, FeatureMailTests.Chips());
        }

        /// <summary>The player presses the lobby's bottom-bar button of that name.</summary>
        internal static void PressBottom(string name)
        {
            var lobby = DDZUIMgr.Instance.GetWindowView<UILobbyView>();
            Button button = null;
            Assert.True(Engine.RunUntil(() => (button = lobby.GetComponentsInChildren<Button>(true).FirstOrDefault(b => b.name == name && b.gameObject.activeSelf)) != null, 5, paced: true));
            button.onClick.Invoke();
        }
    }
}
