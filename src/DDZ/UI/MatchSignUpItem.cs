/*
 * Shows one sign-up entry in the match room's room list, and only for rooms whose matchType is
 * "USER_COUNT"; any other type hides the entry. SetData fills the picture, name, player count and
 * two tip lines. It then picks between a "have" panel and a "nothave" panel from the first fee's
 * owned and required counts, and binds the sign button. That button sends a sign-up detail request
 * to MatchMgr. The child references are cached lazily by Init on the first SetData call, so
 * SetData can be the first call made on a freshly added component.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class MatchSignUpItem : MonoBehaviour
    {
        private URLRawImage urlraw_pic;
        private Text txt_name;
        private Text txt_personNum;
        private Button btn_sign;
        private Transform trans_have;
        private GameObject go_signupicon;
        private Text txt_count;
        private Text txt_hasCount;
        private Transform trans_nothave;
        private GameObject go_nothaveicon;
        private Text txt_nothaveCount;
        private Button btn_wait;
        private Transform tipItem1;
        private Transform tipItem2;

        /// <summary>
        /// Paths are relative to this item's prefab. trans_have and trans_nothave must be found
        /// before their own children are looked up under them.
        /// </summary>
        private void Init()
        {
            urlraw_pic = transform.Find("infoBg/infos/itemPic").GetComponent<URLRawImage>();
            txt_name = transform.Find("infoBg/infos/name").GetComponent<Text>();
            txt_personNum = transform.Find("infoBg/infos/personNum").GetComponent<Text>();
            btn_sign = transform.Find("signBg").GetComponent<Button>();
            trans_have = transform.Find("signBg/have");
            go_signupicon = trans_have.Find("rewardGo").gameObject;
            txt_count = trans_have.Find("count").GetComponent<Text>();
            txt_hasCount = trans_have.Find("count/hasCount").GetComponent<Text>();
            trans_nothave = transform.Find("signBg/nothave");
            go_nothaveicon = trans_nothave.Find("rewardGo").gameObject;
            txt_nothaveCount = trans_nothave.Find("count").GetComponent<Text>();
            btn_wait = transform.Find("waitGo").GetComponent<Button>();
            tipItem1 = transform.Find("infoBg/tips/item1");
            tipItem2 = transform.Find("infoBg/tips/item2");
        }

        public void SetData(RoomInfo info)
        {
            if (urlraw_pic == null)
            {
                Init();
            }                  

            // Entries are pooled by the caller, so a non-matching room must actively hide a reused
            // entry rather than leave its old content visible.
            if (info.matchType == "USER_COUNT")
            {
                urlraw_pic.ImgUrl = info.pic;
                txt_name.text = info.name;
                txt_personNum.text = info.userCount.ToString();

                // Both tip rows use mode 0, which shows plain text and hides the time and
                // countdown children. The first row holds the reward description and the second
                // the entry condition.
                TipShowType(0, tipItem1, info.rewardInfo.desc);
                TipShowType(0, tipItem2, info.condition);

                btn_sign.gameObject.SetActive(true);
                btn_wait.gameObject.SetActive(false);
               
                // feeList[0] is the fee that is checked. For example, possess 3 and count 1 gives
                // true, so the "have" panel shows "x1" and the converted owned count. Possess 0
                // and count 1 gives false and switches to the other panel.
                bool enoughCard = info.feeList[0].possess >= info.feeList[0].count ? true : false;
                trans_have.gameObject.SetActive(enoughCard);
                trans_nothave.gameObject.SetActive(!enoughCard);

                // Old listeners are removed because the same entry is rebound each time the list
                // refreshes.
                btn_sign.onClick.RemoveAllListeners();
                btn_sign.onClick.AddListener(()=> {
                    SoundMgr.Instance.PlayVoice("effect_btn_click");
                    // desGetType is set before the request so that MatchMgr can tell the reply
                    // came from this sign-up path. The captured info supplies the room id and
                    // mixId for the request.
                    MonoSingleton<MatchMgr>.Instance.desGetType = MatchDesGetType.GoSignUpRoomView;
                    MatchSignUpDesInfoVo matchSignUpInfoVo = new MatchSignUpDesInfoVo();
                    matchSignUpInfoVo.roomId = info.id;
                    matchSignUpInfoVo.signinParams = new SigninParams();
                    matchSignUpInfoVo.signinParams.mixId = info.mixId;
                    MonoSingleton<MatchMgr>.Instance.SendReqSignUpDesMsg(matchSignUpInfoVo);
                });
                if (enoughCard)
                {
                    go_signupicon.transform.Find("reward_pic").GetComponent<URLRawImage>().ImgUrl = info.feeList[0].img;
                    txt_count.text = string.Format("x{0}", info.feeList[0].count);
                    txt_hasCount.text = string.Format("有{0}张", GameCommon.ConvertLongNum2DisplayStrStore(info.feeList[0].possess));
                }
                else
                {
                    // This branch reads feeList[1], so the list must hold a second fee whenever
                    // the first one cannot be paid.
                    go_nothaveicon.transform.Find("reward_pic").GetComponent<URLRawImage>().ImgUrl = info.feeList[1].img;
                    txt_nothaveCount.text = string.Format("x{0}", info.feeList[1].count);
                }
                gameObject.SetActive(true);
            }
            else
            {
                gameObject.SetActive(false);
            }                      
        }

        /// <summary>
        /// Only typeId 0 changes anything. Cases 1 and 2, and any other value, leave the tip
        /// transform untouched.
        /// </summary>
        private void TipShowType(int typeId, Transform tipTrans, string tipTxt="")
        {
            switch (typeId)
            {
                case 0:
                    tipTrans.Find("tipTxt").GetComponent<Text>().text = tipTxt;
                    tipTrans.Find("tipTxt").gameObject.SetActive(true);
                    tipTrans.Find("currTime").gameObject.SetActive(false);
                    tipTrans.Find("countDown").gameObject.SetActive(false);
                    tipTrans.gameObject.SetActive(true);
                    break;
                case 1:
                case 2:
                    break;
            }
        }

        //加载奖品资源--从流水号配置取拿
        private void LoadItemPicFromLocalOrWebForMatchRoom(GameObject rewardGO, CommonReward itemData)
        {
            // The local path comes from the item id and count. An empty string means there is no
            // local picture, so the code goes straight to the web image.
            string itemPicLocalPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemData.itemId, itemData.count);
            if (itemPicLocalPath != "")
            {
                // The sprite arrives asynchronously, so rewardGO is checked again in the callback
                // in case the object has been destroyed meanwhile.
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(itemPicLocalPath, typeof(Sprite), (imgSp) =>
                {
                    if (rewardGO != null)
                    {
                        if (imgSp == null)
                        {
                            Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + itemPicLocalPath);
                            GameObject reward_pic = rewardGO.transform.Find("reward_pic").gameObject;
                            // A failed local load falls back to a URL: pic_yuan when it is set,
                            // otherwise pic. A successful load instead sets the sprite on the
                            // separate local_reward_pic Image.
                            if (string.IsNullOrEmpty(itemData.pic_yuan))
                            {
                                reward_pic.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                            }
                            else
                            {
                                reward_pic.GetComponent<URLRawImage>().ImgUrl = itemData.pic_yuan;
                            }
                        }
                        else
                        {
                            rewardGO.transform.Find("local_reward_pic").GetComponent<Image>().sprite = (Sprite)imgSp;
                        }
                    }
                });
            }
            else
            {
                // Same URL fallback as the failed-load case, done synchronously here because no
                // load was attempted.
                Debug.LogWarning("There is no local pic for itemId=" + itemData.itemId + ", path=" + itemPicLocalPath);
                GameObject reward_pic = rewardGO.transform.Find("reward_pic").gameObject;
                if (string.IsNullOrEmpty(itemData.pic_yuan))
                {
                    reward_pic.GetComponent<URLRawImage>().ImgUrl = itemData.pic;
                }
                else
                {
                    reward_pic.GetComponent<URLRawImage>().ImgUrl = itemData.pic_yuan;
                }
            }
        }
    }
}
