/*
 * Builds the Paodekuai room-selection screen. initView hides some top-bar entries, wires the info,
 * settings, coin and diamond buttons, then fills the room list from session data taken from
 * PaodekuaiManager. Each room entry is a clone of a hidden template placed under the rooms
 * container. A click maps the clone's child index back to the same index in the session's room
 * list to enter that table. A two-page guide appears on first open, and each time the view is
 * enabled the lobby scene is loaded and then blurred.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIPDKRoom : UIAniSceneBaseView
    {
        /// <summary>
        /// Container that receives one cloned entry per session room; RoomFunc relies on its child
        /// order matching pdkSessionInfo.rooms.
        /// </summary>
        private Transform rooms;
        private GameObject room_example;
        /// <summary>
        /// Snapshot of room data taken by ShowRoomInfo and read again on click, so the ids used
        /// come from the moment the list was built.
        /// </summary>
        private Sessions pdkSessionInfo;

        public override void OnAddListener()
        {
        }

        public override void OnRemoveListener()
        {
        }

        const string Load_Room_Bg = "UI/Atlas/cardsCollectionRoom/roomBg/roomBg";
        const string Load_Room_Lock = "UI/Atlas/cardsCollectionRoom/roomBg/lock";

        public override void initView()
        {
            Transform TopCoins = transform.Find("BgRoot/Top/topCoins");
            Transform topLeft = transform.Find("BgRoot/Top/topLeft");
            TopCoins.Find("LayoutRoot").gameObject.SetActive(false);
            TopCoins.Find("btn_mail").gameObject.SetActive(false);
            TopCoins.Find("btn_feedback").gameObject.SetActive(false);

            rooms = transform.Find("ContentRoot/Right/rooms");
            room_example = transform.Find("ContentRoot/room").gameObject;

            GameCommon.RegisterButtonClickEvent(topLeft.Find("roomTitle/btn_info"),
                (UnityEngine.UI.Button btn) =>
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIGameRuleView>();
                });

            GameCommon.RegisterButtonClickEvent(TopCoins.Find("btn_setting"),
                (UnityEngine.UI.Button btn) =>
                {
                    MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UISettingView>();
                });
            GameCommon.RegisterButtonClickEvent(TopCoins.Find("btn_coin"),
                (UnityEngine.UI.Button btn) =>
                {
                    MonoSingleton<StoreMgr>.Instance.ShowStoreView("coin",StoreReturnView.PDKRoom);
                });
            GameCommon.RegisterButtonClickEvent(TopCoins.Find("btn_diamond"),
                (UnityEngine.UI.Button btn) =>
                {
                    MonoSingleton<StoreMgr>.Instance.ShowStoreView("diamond",StoreReturnView.PDKRoom);
                });

            ShowInitData();
            // 检测是否需要显示新手引导
            if (PlayerPrefs.GetInt("PDK_NEW_GUIDE", 0) == 0)
            {
                // The flag is written before the guide opens, so the guide appears only while
                // PDK_NEW_GUIDE is still 0, which is once unless the preference is cleared.
                PlayerPrefs.SetInt("PDK_NEW_GUIDE", 1);
                System.Collections.Generic.List<string> guide = new System.Collections.Generic.List<string>();
                guide.Add("guide_pdk01");
                guide.Add("guide_pdk02");
                MonoSingleton<RoomMgr>.Instance.OpenGameGuide(guide, "", "跑得快规则");
            }
            
        }



        protected override void OnEnable()
        {
            base.OnEnable();
            // Blur is applied in the completion callback, after the scene chosen by DecorationMgr
            // has loaded.
            MonoSingleton<ScenesMgr>.Instance.LoadSceneByID(Singleton<DecorationMgr>.Instance.GetLoginCurrScene(), () =>
            {
                MonoSingleton<ScenesMgr>.Instance.openBlur();
            });
        }

        private void ShowInitData()
        {
            ShowRoomInfo();
        }

        private void ShowRoomInfo()
        {
            pdkSessionInfo = MonoSingleton<PaodekuaiManager>.Instance.getRoomInfo();
            for (int i = 0; i < pdkSessionInfo.rooms.Count; i++)
            {
                GameObject room = GameObject.Instantiate(room_example, rooms).gameObject;
                room.transform.Find("peoplenum").GetComponent<Text>().text = pdkSessionInfo.rooms[i].peopleNumber.ToString();
                room.transform.Find("limit").GetComponent<Text>().text = pdkSessionInfo.rooms[i].condition;
                room.SetActive(true);

                // The handler goes on the i-th child of rooms, and the closure passes the clone so
                // RoomFunc can look up its index again.
                GameCommon.RegisterButtonClickEvent(rooms.GetChild(i), (UnityEngine.UI.Button btn) => { RoomFunc(room); });
            }

        }

        private void RoomFunc(GameObject self)
        {
            // Finds the clicked clone's position among the rooms children and uses that index into
            // pdkSessionInfo.rooms; for example, a click on the third child enters rooms[2]. If no
            // child matches, nothing is sent.
            for (int i = 0; i < rooms.childCount; i++)
            {
                if (rooms.GetChild(i).gameObject == self)
                {
                    int roomid = pdkSessionInfo.rooms[i].id;
                    string mixId = pdkSessionInfo.rooms[i].mixId;
                    Debug.LogWarning(roomid);
                    MonoSingleton<PaodekuaiManager>.Instance.EnterTable(roomid, mixId);
                    Singleton<DiscountStoreMgr>.Instance.SendGetTableBuyItemsInfo(1);
                    return;
                }
            }

        }
    }
}
