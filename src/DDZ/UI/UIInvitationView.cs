/*
 * Shows one pending friend-table invitation and sends the player's answer. initView takes the
 * first entry of FriendTableManager.ftInviteResultList, removes it from that shared list, binds
 * the three buttons and fills the panel through SetData, which also loads the inviter's avatar
 * frame through LoadItemPicFromLocalOrWebForRankItem. Agree accepts and empties the whole list.
 * Refuse turns the toggle and dropdown into a rejectHim code, prunes the list through
 * ClearInvitationList and sends the reply. Both paths end by asking FriendTableManager to close
 * the view.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIInvitationView : UIBaseView
    {
        /// <summary>
        /// The invitation being shown, detached from the shared list in initView. Every reply, and
        /// the pruning in ClearInvitationList, uses its ftId and inviterUserId.
        /// </summary>
        private FtInviteResult ftInviteData;
        private Button closeBtn;
        private Button agreeBtn;
        private Button refuseBtn;
        private Text fromTxt;
        private Text inviteToTxt;
        private Text userNameTxt;
        private Toggle checkMarkToggle;
        private Dropdown dropdownSelect;
        private URLRawImage userAvatar;
        private GameObject grilIcon, boyIcon;
        private GameObject rewardKuang;
        /// <summary>
        /// Code sent as the third argument of SendMsg_ReplyInvite. It is 0 when the toggle is off,
        /// otherwise 5, 4, 2 or 1 depending on the dropdown option. Refuse sets it just before
        /// sending.
        /// </summary>
        private int rejectHim;

        public override void initView()
        {
            // The list must hold at least one invitation when the view opens, because reading
            // index 0 of an empty list throws. The entry is removed at once, so it is no longer in
            // the list when ClearInvitationList later scans it for the same inviter.
            ftInviteData = Singleton<FriendTableManager>.Instance.ftInviteResultList[0];
            Singleton<FriendTableManager>.Instance.ftInviteResultList.Remove(Singleton<FriendTableManager>.Instance.ftInviteResultList[0]);
            closeBtn = transform.Find("ContentRoot/buttons/btn_x").GetComponent<Button>();
            agreeBtn = transform.Find("ContentRoot/buttons/btn_agree").GetComponent<Button>();
            refuseBtn = transform.Find("ContentRoot/buttons/btn_refuse").GetComponent<Button>();
            fromTxt = transform.Find("ContentRoot/Top/userinfo/uesrname/from/txt_from").GetComponent<Text>();
            inviteToTxt = transform.Find("ContentRoot/Top/invitation/txt_invitation").GetComponent<Text>();
            checkMarkToggle = transform.Find("ContentRoot/Toggle").GetComponent<Toggle>();
            dropdownSelect = transform.Find("ContentRoot/Dropdown").GetComponent<Dropdown>();
            userAvatar = transform.Find("ContentRoot/Top/userinfo/userAvatar/maskBg/img_userAvatar").GetComponent<URLRawImage>();
            userNameTxt = transform.Find("ContentRoot/Top/userinfo/uesrname").GetComponent<Text>();
            grilIcon = transform.Find("ContentRoot/Top/userinfo/img_girl").gameObject;
            boyIcon = transform.Find("ContentRoot/Top/userinfo/img_boy").gameObject;
            rewardKuang = transform.Find("ContentRoot/Top/userinfo/userAvatar/reward_kuang").gameObject;
            // Closing counts as refusing, so the toggle and dropdown still decide the reject code.
            // Only the sound differs from the refuse button.
            closeBtn.onClick.AddListener(()=> {
                Refuse();
                SoundMgr.Instance.PlayVoice("btn_click_negative");
            });
            refuseBtn.onClick.AddListener(() =>
            {
                Refuse();
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });
            agreeBtn.onClick.AddListener(() =>
            {
                Agree();
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });
            // SetData runs last because it writes to the components looked up above.
            SetData();
        }

        /// <summary>
        /// Maps the dropdown index to a reject code and a kind of list pruning. Options 0 and 2
        /// clear every queued invitation, while options 1 and 3 remove only those from the same
        /// inviter. Option 0 also sets UISettingMgr.friendInvitation1 to false and raises
        /// FriendTalkAfterModeOn. Any other value leaves rejectHim unchanged and the list
        /// untouched.
        /// </summary>
        private void SetRejectHimValue(int value)
        {
            switch(value)
            {
                case 0:
                    MonoSingleton<UISettingMgr>.Instance.friendInvitation1 = false;
                    EventCenter.Instance.SendEvent(EResource.FriendTalkAfterModeOn);
                    rejectHim = 5;
                    ClearInvitationList(true);
                    break;
                case 1:
                    rejectHim = 4;
                    ClearInvitationList(false);
                    break;
                case 2:
                    rejectHim = 2;
                    ClearInvitationList(true);
                    break;
                case 3:
                    rejectHim = 1;
                    ClearInvitationList(false);
                    break;
            }
        }

        private void SetData()
        {
            // The inviter's name is shortened through GameCommon.LongNameToShort with a limit of
            // 10.
            userNameTxt.text = GameCommon.LongNameToShort(ftInviteData.inviterName, 10);
            userAvatar.ImgUrl = ftInviteData.inviterPurl;
            inviteToTxt.text = ftInviteData.desc;
            // Gender 1 shows the girl icon and 0 shows the boy icon. Any other value hides both.
            grilIcon.SetActive(ftInviteData.inviterGender == 1);
            boyIcon.SetActive(ftInviteData.inviterGender == 0);
            // The avatar frame is wrapped as DecorationRewardData so the shared loader below can
            // pick an effect, a configured image, a local sprite or the URL.
            DecorationRewardData data = new DecorationRewardData();
            data.kindId = ftInviteData.inviterAvatarFrame.kindId.ToString();
            data.picUrl = ftInviteData.inviterAvatarFrame.pic_yuan;
            data.pic_dynamic_v2 = ftInviteData.inviterAvatarFrame.pic_dynamic_v2;
            LoadItemPicFromLocalOrWebForRankItem(rewardKuang, data);
        }

        private void Agree()
        {
            Singleton<FriendTableManager>.Instance.SendMsg_AgreeInvite(ftInviteData.ftId);
            // Accepting clears all remaining queued invitations, not only this inviter's.
            Singleton<FriendTableManager>.Instance.ftInviteResultList.Clear();
            Singleton<FriendTableManager>.Instance.closeInvitationView();
        }

        private void Refuse()
        {
            // With the toggle off the code is 0 and the queued list is left as it is.
            if (checkMarkToggle.isOn)
            {
                SetRejectHimValue(dropdownSelect.value);
            }
            else
            {
                rejectHim = 0;
            }
            // The fourth argument is always 0 from this view.
            Singleton<FriendTableManager>.Instance.SendMsg_ReplyInvite(ftInviteData.inviterUserId, ftInviteData.ftId, rejectHim, 0);
            Singleton<FriendTableManager>.Instance.closeInvitationView();
        }

        /// <summary>
        /// Shows the frame inside rewardGO, trying these in turn: an effect prefab if the item
        /// config has a prefabPath, a static image if it has an imagePath, a local sprite path from
        /// PlayerConfigDataMgr, and finally picUrl on the "pic" child. Effects already on the local
        /// image are cleared first, so calling this again does not stack them.
        /// </summary>
        private void LoadItemPicFromLocalOrWebForRankItem(GameObject rewardGO, DecorationRewardData rewardData)
        {
            Image rewardPicImage = rewardGO.transform.Find("local_reward_pic").GetComponent<Image>();
            GameObject rewardPicGO = rewardGO.transform.Find("pic").gameObject;
            Transform effectTransform = rewardPicImage.transform;
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(effectTransform);
            // Config rows are keyed as "item:" plus kindId. For example, kindId 123 looks up
            // "item:123".
            string itemFormId = "item:" + rewardData.kindId;
            string effectPath;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out effectPath, itemFormId, "prefabPath"))
            {
                rewardPicImage.gameObject.SetActiveEx(true);
                rewardPicGO.gameObject.SetActiveEx(false);
                // Alpha is set to 0, so the image's own sprite is not visible while its transform
                // hosts the effect.
                rewardPicImage.GetComponent<Graphic>().color = new Color(1, 1, 1, 0);
                int sortingOrder = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
                // kindId was produced from an integer in SetData, so converting it back succeeds.
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortingOrder, effectTransform, Convert.ToInt32(rewardData.kindId), effectPath);
            }
            else
            {
                string imagePath;
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out imagePath, itemFormId, "imagePath"))
                {
                    GameCommon.LoadImage(rewardPicImage.GetComponent<Image>(), imagePath, ImageSizeType.NativeSize, null, false);
                    rewardPicImage.gameObject.SetActive(true);
                    rewardPicGO.SetActive(false);
                }
                else
                {
                    string path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId);
                    // An empty path means no local sprite exists, so the code falls straight back
                    // to the URL image.
                    if (path != "")
                    {
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (UnityEngine.Object imgSp) =>
                        {
                            // The load finishes later, so this check skips the update if the frame
                            // object was destroyed in the meantime.
                            if (rewardGO != null)
                            {
                                if (imgSp != null)
                                {
                                    rewardPicImage.sprite = imgSp as Sprite;
                                    rewardPicImage.gameObject.SetActive(true);
                                    rewardPicGO.SetActive(false);
                                }
                                else
                                {
                                    Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + path);
                                    // The URL image is reset, given picUrl and NativeSize, and
                                    // then shown in place of the local image.
                                    rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                                    rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                                    rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                                    rewardPicImage.gameObject.SetActive(false);
                                    rewardPicGO.SetActive(true);
                                }
                            }
                        }, true, false);
                    }
                    else
                    {
                        Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + path);
                        rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                        rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                        rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                        rewardPicImage.gameObject.SetActive(false);
                        rewardPicGO.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// When state is true, the whole shared list is emptied. When it is false, only invitations
        /// from the current inviter are removed. The loop runs backwards so that removals do not
        /// shift entries it has not yet visited.
        /// </summary>
        private void ClearInvitationList(bool state)
        {
            if(state == true)
            {
                Singleton<FriendTableManager>.Instance.ftInviteResultList.Clear();
                return;
            }
            for(int i = Singleton<FriendTableManager>.Instance.ftInviteResultList.Count - 1; i >= 0; i--)
            {
                var item = Singleton<FriendTableManager>.Instance.ftInviteResultList[i];
                if (item.inviterUserId == ftInviteData.inviterUserId)
                {
                    Singleton<FriendTableManager>.Instance.ftInviteResultList.Remove(item);
                }
            }
        }
    }
}
