/*
 * Shows one anchor in a list: avatar, name, a watched/total counter, a red dot and a follow
 * toggle. The go button opens that anchor's rounds by making it currAnchor and requesting its
 * round list.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class AnchorRecordItem : MonoBehaviour
    {
        URLRawImage anchorHead;
        Text anchorName;
        Text recordnum;
        Button btnGo;
        Image imgGo;
        Image reddot;
        Toggle favor;
        Image favoron;
        Image favoroff;

        AnchorReplayInfo anchor;

        void Awake()
        {
            anchorHead = transform.Find("headBg/head").GetComponent<URLRawImage>();
            anchorName = transform.Find("name").GetComponent<Text>();
            recordnum = transform.Find("num").GetComponent<Text>();
            btnGo = transform.Find("btnGo").GetComponent<Button>();
            btnGo.onClick.AddListener(OnbtnGoClicked);
            imgGo = btnGo.GetComponent<Image>();
            reddot = transform.Find("btnGo/redDot").GetComponent<Image>();
            favor = transform.Find("favor").GetComponent<Toggle>();
            favor.onValueChanged.AddListener(OnFavorChanged);
            favoron = transform.Find("favor/on").GetComponent<Image>();
            favoroff = transform.Find("favor/off").GetComponent<Image>();
        }

        /// <summary>
        /// anchor is stored before favor.isOn is set, so if that fires OnFavorChanged it compares
        /// against this anchor's follow flag, sees no change and sends nothing. The counter shows
        /// N1 over N; the go button is greyed and disabled when N is 0.
        /// </summary>
        public void SetData(AnchorReplayInfo info)
        {
            anchor = info;
            anchorHead.ImgUrl = info.avatar;
            anchorName.text = info.nickname;
            favor.isOn = info.follow;
            reddot.gameObject.SetActive(info.redPoint);
            recordnum.text = $"{info.N1}/{info.N}";
            if (info.N > 0)
            {
                imgGo.SetGray(false);
                btnGo.interactable = true;
            }
            else
            {
                imgGo.SetGray(true);
                btnGo.interactable = false;
            }
        }

        /// <summary>
        /// Hides the red dot and clears the anchor's redPoint flag, makes this anchor currAnchor,
        /// requests its rounds and records an observe tracking event.
        /// </summary>
        void OnbtnGoClicked()
        {
            reddot.gameObject.SetActive(false);
            anchor.redPoint = false;
            AnchorGameRecordMgr.Instance.currAnchor = anchor;
            AnchorGameRecordMgr.Instance.SendAnchorReplayRoundListVo(anchor.anchorUid);
            string[] obj = { "card1", "observe", "card2",
                UserData.Instance.userName, "card3", anchor.nickname  };
            MonoSingleton<ReplayManager>.Instance.Track(obj);
        }

        /// <summary>
        /// The images always follow the toggle, but the follow request and tracking event go out
        /// only when the value differs from anchor.follow, which is then updated.
        /// </summary>
        void OnFavorChanged(bool isOn)
        {
            favoron.gameObject.SetActive(isOn);
            favoroff.gameObject.SetActive(!isOn);
            if (isOn != anchor.follow)
            {
                AnchorGameRecordMgr.Instance.SendAnchorReplayFollowVo(anchor.anchorUid, isOn);
                anchor.follow = isOn;
                string[] obj = { "card1", isOn ? "follow" : "unfollow", "card2",
                UserData.Instance.userName, "card3", anchor.nickname  };
                MonoSingleton<ReplayManager>.Instance.Track(obj);
            }
        }
    }

}
