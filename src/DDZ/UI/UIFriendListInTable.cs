/*
 * Drives a collapsible friend-list panel. Awake looks up the child objects by path, adds a
 * UIFriendListDataView to the list container, and opens the panel expanded. InitData must run
 * after Awake. It picks between the empty hint and the list using FriendTableManager's current
 * result, resubscribes to the two friend events, and wires the buttons. The UI_FRIENDLIST event
 * re-picks that view and reloads the list. UI_FRIENDUPDATE swaps one friend entry in place and
 * reloads. friendviewstate is shared by showView and updateFriendList.
 */
using DDZ;
using DDZ.UI;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIFriendListInTable: MonoBehaviour
    {
        /// <summary>
        /// viewon is the expanded panel; btn_on is shown only while viewon is hidden, and each
        /// button click flips both.
        /// </summary>
        GameObject viewon;
        Button btn_mask;
        Button btn_on;
        Button btn_off;

        GameObject nofriend;
        GameObject getfriend;

        Button btn_wxyq;

        GameObject wx_tip;


        UIFriendListDataView FriendDatas;
        /// <summary>
        /// Becomes true once the empty-or-list choice has been made, in showView or the first
        /// updateFriendList, and nothing in this class sets it back to false.
        /// </summary>
        bool friendviewstate;

        /// <summary>
        /// showView relies on the references Awake found. Unregistering before registering keeps a
        /// repeated InitData from adding the same handler twice.
        /// </summary>
        public void InitData()
        {
            showView();
            UnregisterEvent();
            RegisterEvent();
            BtnOnclick();
        }

        void Awake()
        {
            viewon = transform.Find("viewon").gameObject;
            btn_mask = transform.Find("viewon/btn_mask").GetComponent<Button>();
            btn_on = transform.Find("btn_on").GetComponent<Button>();
            btn_off = transform.Find("viewon/btn_off").GetComponent<Button>();

            nofriend = transform.Find("viewon/UIFriendList/ContentRoot/nofriend").gameObject;
            getfriend = transform.Find("viewon/UIFriendList/ContentRoot/getfriend").gameObject;
            // The data view is added at runtime and its index is set before InitView runs.
            FriendDatas = getfriend.AddComponent<UIFriendListDataView>();
            FriendDatas.GetComponent<UIFriendListDataView>().index = 1;
            FriendDatas.InitView();

            btn_wxyq = transform.Find("viewon/UIFriendList/ContentRoot/btn_wxyq").GetComponent<Button>();
            // The invite button and its tip are shown only when IsWXAppInstalled returns true.
            btn_wxyq.gameObject.SetActive(MonoSingleton<EvmeTia.LORSANEXManager>.Instance.IsWXAppInstalled());
            wx_tip = transform.Find("viewon/UIFriendList/ContentRoot/nofriend/txt2").gameObject;
            wx_tip.SetActive(MonoSingleton<EvmeTia.LORSANEXManager>.Instance.IsWXAppInstalled());
            viewon.SetActive(true);
            btn_on.gameObject.SetActive(false);

        }
        void RegisterEvent()
        {
            EventCenter.Instance.Register(UIEventType.UI_FRIENDLIST, updateFriendList);
            EventCenter.Instance.Register(UIEventType.UI_FRIENDUPDATE, updateFriend);
        }

        void OnDestroy()
        {
            UnregisterEvent();
        }
        void UnregisterEvent()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_FRIENDLIST, updateFriendList);
            EventCenter.Instance.Unregister(UIEventType.UI_FRIENDUPDATE, updateFriend);
        }

        /// <summary>
        /// The first update after the view opens only picks which of the empty hint or the list to
        /// show. Later updates refresh which of the two is shown and reload the list when it has
        /// entries.
        /// </summary>
        void updateFriendList()
        {
            FriendDatas.scroller.enabled = true;
            if (!friendviewstate)
            {
                // nofriend and getfriend are always set to opposite states: an empty list shows
                // nofriend, and one or more entries shows getfriend.
                nofriend.SetActive(Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList.Count == 0 ? true : false);
                getfriend.SetActive(Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList.Count == 0 ? false : true);
                friendviewstate = true;
                return;
            }
            nofriend.SetActive(Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList.Count == 0 ? true : false);
            getfriend.SetActive(Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList.Count == 0 ? false : true);
            // The list is reloaded from position 0 only when there are entries to show.
            if (Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList.Count > 0 && getfriend.activeSelf)
                FriendDatas.scroller.ReloadData(0f);
        }
        void updateFriend()
        {


            // Replaces the first entry whose userId matches FriendTableManager.friendList, at the
            // same index. The loop breaks right after, because the list has just changed. If
            // nothing matches, the list stays as it is but is still reloaded.
            for (int i = 0; i < Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList.Count; i++)
            {
                var friend = Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList[i];
                if (friend.userId == Singleton<FriendTableManager>.Instance.friendList.userId)
                {
                    Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList.Remove(friend);
                    Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList.Insert(i, Singleton<FriendTableManager>.Instance.friendList);
                    break;
                }

            }
            FriendDatas.scroller.ReloadData(0f);

        }

        void showView()
        {
            // When no result has arrived yet, nothing is set here and friendviewstate stays false,
            // so the next UI_FRIENDLIST event makes the choice.
            if (Singleton<FriendTableManager>.Instance.ftFriendListResult != null)
            {
                nofriend.SetActive(Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList.Count == 0 ? true : false);
                getfriend.SetActive(Singleton<FriendTableManager>.Instance.ftFriendListResult.friendList.Count == 0 ? false : true);
                friendviewstate = true;
                FriendDatas.scroller.enabled = true;
            }

        }

        void BtnOnclick()
        {
            // Each button's listeners are cleared before a new one is added, so repeated InitData
            // calls don't stack handlers.
            btn_mask.onClick.RemoveAllListeners();
            btn_mask.onClick.AddListener(() =>
            {
                viewon.SetActive(false);
                btn_on.gameObject.SetActive(true);
                SoundMgr.Instance.PlayVoice("btn_click_negative", null);
            });

            btn_off.onClick.RemoveAllListeners();
            btn_off.onClick.AddListener(() =>
            {
                viewon.SetActive(false);
                btn_on.gameObject.SetActive(true);
                SoundMgr.Instance.PlayVoice("btn_click_negative", null);
            });

            btn_on.onClick.RemoveAllListeners();
            btn_on.onClick.AddListener(() =>
            {
                viewon.SetActive(true);
                btn_on.gameObject.SetActive(false);
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
            });

            btn_wxyq.onClick.RemoveAllListeners();
            // Visibility is checked again on each InitData, not only in Awake.
            btn_wxyq.gameObject.SetActive(MonoSingleton<EvmeTia.LORSANEXManager>.Instance.IsWXAppInstalled());

            btn_wxyq.onClick.AddListener(() =>
            {
                // The round count and table id are read when the button is clicked. They are
                // passed with 1 to the share request, and the click is then tracked.
                var count = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.totalRound;
                var ftid = MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.ftId;

                MonoSingleton<GAHelper>.Instance.TrackShareClick();
                MonoSingleton<ShareMgr>.Instance.SendReqHallShare3ToFTInvite(count, ftid, 1);
                SoundMgr.Instance.PlayVoice("btn_click_positive", null);
                string[] prefix = { "card1", "share" };
                MonoSingleton<EvmeTia.GAManager>.Instance.track(EvmeTia.GAManager.EventType.game, "friendEvent", prefix);
            });
        }
    }
}
