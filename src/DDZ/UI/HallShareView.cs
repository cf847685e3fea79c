/*
 * A share popup: initView finds and wires the buttons once and records a share-show event. Each
 * time it opens, OnEnable reloads the background from LobbyMgr.sharepic. Button A sends a share
 * request with 0 and button B with 1, while the close button and the background mask both close
 * the window. OnDisable destroys any objects held in allRewardObjList.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

namespace DDZ.UI
{
    public class HallShareView : UIBaseView
    {
        const string BGImg_Path = "ContentRoot/BGImg";
        const string buyBtnA_Path = "ContentRoot/buyBtnA";
        const string buyBtnB_Path = "ContentRoot/buyBtnB";
        const string btn_close_Path = "ContentRoot/btn_close";
        const string mask_path = "BgRoot/mask";

        private Button buyBtnA;
        private Button buyBtnB;
        private Button closeBtn;
        private Button mask;
        private URLRawImage BGImg;

        private List<GameObject> allRewardObjList;

        /// <summary>
        /// Creating allRewardObjList here is why OnDisable checks it for null, in case the view is
        /// disabled before initView runs.
        /// </summary>
        public override void initView()
        {
            buyBtnA = transform.Find(buyBtnA_Path).GetComponent<Button>();
            buyBtnB = transform.Find(buyBtnB_Path).GetComponent<Button>();
            closeBtn = transform.Find(btn_close_Path).GetComponent<Button>();
            mask = transform.Find(mask_path).GetComponent<Button>();
            BGImg = transform.Find(BGImg_Path).GetComponent<URLRawImage>();
            closeBtn.onClick.AddListener(CloseView);
            mask.onClick.AddListener(CloseView);
            buyBtnA.onClick.AddListener(ShareToTimeLine);
            buyBtnB.onClick.AddListener(ShareToFriend);
            allRewardObjList = new List<GameObject>();
            MonoSingleton<GAHelper>.Instance.TrackShareShow("share");
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            BGImg.ImgUrl = MonoSingleton<LobbyMgr>.Instance.sharepic;
        }
        /// <summary>
        /// Destroys the tracked objects and empties the list so the next opening starts with none.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            if (allRewardObjList != null)
            {
                foreach (var item in allRewardObjList)
                {
                    if (item != null)
                    {
                        Destroy(item);
                    }
                }
                allRewardObjList.Clear();
            }
        }

        /// <summary>
        /// Same as ShareToTimeLine except that it passes 1 instead of 0.
        /// </summary>
        private void ShareToFriend()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<GAHelper>.Instance.TrackShareClick();
            MonoSingleton<ShareMgr>.Instance.SendReqHallShare3ToLobby(1);
        }

        private void ShareToTimeLine()
        {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            MonoSingleton<GAHelper>.Instance.TrackShareClick();
            MonoSingleton<ShareMgr>.Instance.SendReqHallShare3ToLobby(0);
        }

        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<HallShareView>();
            SoundMgr.Instance.PlayVoice("effect_btn_close");
        }
    }
}
