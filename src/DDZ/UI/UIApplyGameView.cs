/*
 * Shows one pending table-join request and sends the player's answer back. initView takes the
 * request from the front of FriendTableManager's ftApplyResultList, caches the child widgets,
 * wires the three buttons and fills in the sender's name, gender icon and avatar frame. Agree and
 * Refuse both turn the toggle and dropdown into a rejectHim code and may trim the shared request
 * list. Each then calls SendMsg_ReplyApply with 1 or 0 and asks FriendTableManager to close the
 * view. Enabling the view starts a five-second timer that ends in Refuse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIApplyGameView : UIBaseView
    {
        /// <summary>
        /// The request being answered. Its from value goes into the reply and is the key
        /// ClearInvitationList uses to trim the list.
        /// </summary>
        FtApplyResult ftApplyResult;

        Button closeBtn;
        Button agreeBtn;
        Button refuseBtn;
        Text fromTxt;
        Text userNameTxt;
        Toggle checkMarkToggle;
        Dropdown dropdownSelect;
        URLRawImage userAvatar;
        GameObject grilIcon;
        GameObject boyIcon;
        GameObject rewardKuang;
        //一小时拒绝
        int rejectHim = 0;
        /// <summary>
        /// Expects ftApplyResultList to hold at least one entry, since it reads index 0. Removing
        /// that entry here means the next view built takes the following request.
        /// </summary>
        public override void initView()
        {
            ftApplyResult = Singleton<FriendTableManager>.Instance.ftApplyResultList[0];
            Singleton<FriendTableManager>.Instance.ftApplyResultList.Remove(Singleton<FriendTableManager>.Instance.ftApplyResultList[0]);
            closeBtn = transform.Find("ContentRoot/buttons/btn_x").GetComponent<Button>();
            agreeBtn = transform.Find("ContentRoot/buttons/btn_agree").GetComponent<Button>();
            refuseBtn = transform.Find("ContentRoot/buttons/btn_refuse").GetComponent<Button>();
            fromTxt = transform.Find("ContentRoot/Top/userinfo/uesrname/from/txt_from").GetComponent<Text>();
            checkMarkToggle = transform.Find("ContentRoot/Toggle").GetComponent<Toggle>();
            dropdownSelect = transform.Find("ContentRoot/Dropdown").GetComponent<Dropdown>();
            userAvatar = transform.Find("ContentRoot/Top/userinfo/userAvatar/maskBg/img_userAvatar").GetComponent<URLRawImage>();
            userNameTxt = transform.Find("ContentRoot/Top/userinfo/uesrname").GetComponent<Text>();
            grilIcon = transform.Find("ContentRoot/Top/userinfo/img_girl").gameObject;
            boyIcon = transform.Find("ContentRoot/Top/userinfo/img_boy").gameObject;
            rewardKuang = transform.Find("ContentRoot/Top/userinfo/userAvatar/reward_kuang").gameObject;


            // The close button counts as a refusal, so dismissing the window still sends a reply.
            closeBtn.onClick.AddListener(()=> {               
                Refuse();
                SoundMgr.Instance.PlayVoice("btn_click_negative");
            });
            refuseBtn.onClick.AddListener(() =>
            {
                Refuse();
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });
            agreeBtn.onClick.AddListener(() => {
                Agree();
                SoundMgr.Instance.PlayVoice("btn_click_positive");
            });

            // SetData runs last because it writes into the widgets cached above.
            SetData();
        }
        protected override void OnEnable()
        {
            base.OnEnable();
            // Started on every enable. After five seconds Refuse runs with whatever toggle and
            // dropdown choices are set at that moment.
            StartCoroutine(DelayToClose());
        }

        IEnumerator DelayToClose()
        {
            yield return new WaitForSeconds(5f);
            Refuse();
        }

        /// <summary>
        /// Maps the dropdown index to the rejectHim code sent with the reply and decides how much
        /// of the pending list to drop. Indices 0 and 2 clear the whole list; 1 and 3 drop only
        /// this sender's requests. For example, index 1 gives rejectHim 4 and removes every entry
        /// whose from matches. An index outside 0 to 3 leaves rejectHim as it was.
        /// </summary>
        void SetRejectHimValue(int value)
        {
            switch (value)
            {
                case 0:
                    // Index 0 also switches off the friendInvitation1 setting and raises
                    // TouzhuViewUpdate through EventCenter.
                    MonoSingleton<UISettingMgr>.Instance.friendInvitation1 = false;
                    EventCenter.Instance.SendEvent(EventName.TouzhuViewUpdate);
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

        void SetData()
        {
            // The name goes through GameCommon.LongNameToShort with a limit argument of 10.
            userNameTxt.text = GameCommon.LongNameToShort(ftApplyResult.name,10);
            userAvatar.ImgUrl = ftApplyResult.purl;
            // gender 1 shows the girl icon and 0 the boy icon; any other value hides both.
            grilIcon.SetActive(ftApplyResult.gender == 1);
            boyIcon.SetActive(ftApplyResult.gender == 0);

            // The request's avatar frame is repacked into a DecorationRewardData so the frame
            // loader below can resolve it.
            DecorationRewardData decorationRewardData = new DecorationRewardData();
            decorationRewardData.kindId = ftApplyResult.avatarFrame.kindId.ToString();
            decorationRewardData.picUrl = ftApplyResult.avatarFrame.pic_yuan;
            decorationRewardData.pic_dynamic_v2 = ftApplyResult.avatarFrame.pic_dynamic_v2;
            LoadItemPicFromLocalOrWebForRankItem(rewardKuang, decorationRewardData);
        }

        /// <summary>
        /// Unlike Refuse, Agree always drops this sender's other queued requests, even when the
        /// toggle is off.
        /// </summary>
        void Agree()
        {
            if (checkMarkToggle.isOn)
            {
                SetRejectHimValue(dropdownSelect.value);
            }
            else
            {
                rejectHim = 0;
            }
            // Runs after SetRejectHimValue. When that call has already cleared the whole list,
            // nothing is left here to remove.
            ClearInvitationList(false);
            // The last argument is the answer: 1 here and 0 in Refuse. rejectHim is 0 whenever the
            // toggle is off.
            Singleton<FriendTableManager>.Instance.SendMsg_ReplyApply(ftApplyResult.from, MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.ftId, rejectHim,1);
            Singleton<FriendTableManager>.Instance.closeApplyGameView();
        }

        /// <summary>
        /// Leaves the queued list alone unless the toggle is on and the chosen option trims it.
        /// </summary>
        void Refuse()
        {
            if (checkMarkToggle.isOn)
            {
                SetRejectHimValue(dropdownSelect.value);
            }
            else
            {
                rejectHim = 0;
            }           
            Singleton<FriendTableManager>.Instance.SendMsg_ReplyApply(ftApplyResult.from, MonoSingleton<FriendJingdianManager>.Instance.tableInfo.ftInfo.ftId, rejectHim, 0);
            Singleton<FriendTableManager>.Instance.closeApplyGameView();
        }

        /// <summary>
        /// Picks one of three sources for the frame picture, in this order: an effect prefab listed
        /// as prefabPath under item:&lt;kindId&gt;, a static image listed as imagePath, then a
        /// local sprite path from PlayerConfigDataMgr. The web picUrl is the last fallback, used
        /// when the local path is empty or the sprite fails to load. Each branch ends with just one
        /// of local_reward_pic and pic set active.
        /// </summary>
        private void LoadItemPicFromLocalOrWebForRankItem(GameObject rewardGO, DecorationRewardData rewardData)
        {
            Image rewardPic = rewardGO.transform.Find("local_reward_pic").GetComponent<Image>();
            GameObject rewardPicGO = rewardGO.transform.Find("pic").gameObject;

            Transform effectShowNode = rewardPic.transform;

            // Clears any effect an earlier load left on the node before a new one may be attached.
            MonoSingleton<DecorationEffectManager>.Instance.ClearEffect(effectShowNode);

            string itemId = "item:" + rewardData.kindId;

            string prefabPath;
            if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out prefabPath, itemId, "prefabPath"))
            {
                rewardPic.gameObject.SetActiveEx(true);
                rewardPicGO.SetActiveEx(false);
                // The image is made fully transparent so only the effect drawn on this node is
                // visible.
                rewardPic.GetComponent<Graphic>().color = new Color(1, 1, 1, 0f);
                // Takes sortingOrder from the Canvas on the nearest parent that holds a
                // UICanvasLayer and hands it to the effect.
                int sortOrder = gameObject.GetComponentInParent(typeof(UICanvasLayer)).GetComponent<Canvas>().sortingOrder;
                // kindId was made from an int with ToString in SetData, so Convert.ToInt32 turns
                // it back into that number.
                MonoSingleton<DecorationEffectManager>.Instance.SetEffectShow(sortOrder, effectShowNode, Convert.ToInt32(rewardData.kindId), prefabPath);
            }
            else
            {
                string picPath;
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out picPath, itemId, "imagePath"))
                {
                    GameCommon.LoadImage(rewardPic, picPath, ImageSizeType.NativeSize);
                    rewardPic.gameObject.SetActive(true);
                    rewardPicGO.SetActive(false);
                }
                else
                {
                    string path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(rewardData.kindId, 1);

                    if (path != "")
                    {
                        // The callback runs later. If rewardGO has been destroyed by then, nothing
                        // is changed.
                        MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), delegate (UnityEngine.Object imgSp)
                        {
                            if (rewardGO != null)
                            {
                                if (imgSp != null)
                                {
                                    rewardPic.sprite = (Sprite)imgSp;
                                    rewardPic.gameObject.SetActive(true);
                                    rewardPicGO.SetActive(false);
                                    return;
                                }

                                Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + path);

                                // The old URL is cleared before the new one is set on the web
                                // image.
                                rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                                rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                                rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;

                                rewardPic.gameObject.SetActive(false);
                                rewardPicGO.SetActive(true);
                            }
                        }, true);
                    }
                    else
                    {
                        Debug.LogWarning("There is no local pic for itemId=" + rewardData.kindId + ", path=" + path);

                        rewardPicGO.GetComponent<URLRawImage>().ClearImgUrl();
                        rewardPicGO.GetComponent<URLRawImage>().ImgUrl = rewardData.picUrl;
                        rewardPicGO.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;

                        rewardPic.gameObject.SetActive(false);
                        rewardPicGO.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// 清空列表是否一小时不弹拒绝加好友
        /// </summary>
        /// <param name="state"></param>
        void ClearInvitationList(bool state)
        {
            if (state)
            {
                Singleton<FriendTableManager>.Instance.ftApplyResultList.Clear();
            }
            else
            {
                // Walks backwards so that removing an entry does not shift the entries still to be
                // checked.
                for (int i = Singleton<FriendTableManager>.Instance.ftApplyResultList.Count - 1; i >= 0; i--)
                {
                    FtApplyResult f = Singleton<FriendTableManager>.Instance.ftApplyResultList[i];
                    if(f.from== ftApplyResult.from)
                    {
                        Singleton<FriendTableManager>.Instance.ftApplyResultList.Remove(f);
                    }
                }
            }
            // Logs whatever remains of the list as JSON after every trim.
            QDebug.LogError(LitJson.JsonMapper.ToJson(Singleton<FriendTableManager>.Instance.ftApplyResultList));
        }
    }
}
