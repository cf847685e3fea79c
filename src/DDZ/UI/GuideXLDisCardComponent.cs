/*
 * Draws one face-up card in the record UI from a server card number. For jokers, as
 * GameCommon.IsJoker decides, 52 shows the small-joker image and 53 the big one. Any other number
 * splits into a suit index (number / 13) and a rank (number % 13), which pick number and suit
 * sprites loaded asynchronously. The number is stored so RefreshBao can later re-check the card's
 * marker against GuideXLManager.isBaoCard. Most of the other methods show or hide child markers by
 * changing their scale, which leaves the objects active.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary>
    /// 明牌记录牌
    /// </summary>
    public class GuideXLDisCardComponent : MonoBehaviour
    {
        /// <summary>
        /// The {0} in these paths is filled with the rank for number sprites or the suit index for
        /// suit sprites.
        /// </summary>
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";

        /// <summary>
        /// Set by SetCardInfoByServerNum and read again by RefreshBao.
        /// </summary>
        public int serverNum;
        private Transform hintback;
        /// <summary>
        /// Moves every child from index 1 on by a fixed offset and scales the card by 1.3 or back
        /// to 1. Calls must alternate true and false: calling true twice moves the children 18.6 to
        /// the right instead of 9.3.
        /// </summary>
        public void SetBackActive(bool isActive)
        {
            if (hintback == null)
            {
                hintback = transform.Find("hintback");
            }
            hintback.localScale = isActive ? Vector3.one : Vector3.zero;
            if (isActive)
            {
                for (int i = 1; i < transform.childCount; i++)
                {
                    var child = transform.GetChild(i);
                    var pos = child.localPosition;
                    child.localPosition = new Vector3(pos.x + 9.3f, pos.y - 8.7f, pos.z);
                }
                transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            }
            else
            {
                for (int i = 1; i < transform.childCount; i++)
                {
                    var child = transform.GetChild(i);
                    var pos = child.localPosition;
                    child.localPosition = new Vector3(pos.x - 9.3f, pos.y + 8.7f, pos.z);
                }
                transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// The He marker is shown at half scale and hidden at zero scale.
        /// </summary>
        public void ShowHeIcon()
        {
            var heObj = transform.Find("He");
            if (heObj != null)
            {
                heObj.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            }
        }

        public void HideHeIcon()
        {
            var heObj = transform.Find("He");
            if (heObj != null)
            {
                heObj.localScale = Vector3.zero;
            }
        }

        /// <summary>
        /// Unlike the other methods, this deactivates the Bao object. RefreshBao and
        /// SetCardInfoByServerNum only change its scale, so they do not show it again.
        /// </summary>
        public void HideBaoPaiIcon()
        {
            var BaoObj = transform.Find("Bao");
            if (BaoObj != null)
            {
                BaoObj.gameObject.SetActiveEx(false);
            }
        }

        /// <summary>
        /// Jokers never show the marker. Other cards use their rank: for example, 27 gives rank 1,
        /// shown at 0.8 scale when isBaoCard(1) is true.
        /// </summary>
        public void RefreshBao()
        {
            var isJoker = GameCommon.IsJoker(serverNum);
            var BaoObj = transform.Find("Bao");
            if (isJoker)
            {
                if (BaoObj)
                {
                    BaoObj.localScale = Vector3.zero;
                }
                return;
            }
            else
            {
                if (BaoObj)
                {
                    int normalServerNum = serverNum % 13;//归一一下
                    BaoObj.localScale = (MonoSingleton<GuideXLManager>.Instance.isBaoCard(normalServerNum)) ? new Vector3(0.8f, 0.8f, 0.8f) : Vector3.zero;
                }
            }
        }

        /// <summary>
        /// 52 selects the small-joker image and any other number the big one. A path is built only
        /// in hundred-flowers mode; otherwise the method returns and the prefab's own sprite stays.
        /// </summary>
        public void LoadJoker(int num, Image bigJoker, Image smallJoker)
        {
            Image imgNormalType;
            string path = "";
            if (num == 52)
            {
                imgNormalType = smallJoker;
            }
            else
            {
                imgNormalType = bigJoker;
            }

            if (RoomMgr.Instance.isHundredFlowersPlayMode(RoomMgr.Instance.curRoomId))
            {
                path = string.Format("UI/Atlas/table_base/card/joker_{0}_flower.png", num);
            }

            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            GameCommon.LoadImage(imgNormalType, path);
        }

        /// <summary>
        /// 通过服务器牌号设置卡牌样式
        /// </summary>
        /// <param name="serverNum"></param>
        /// <param name="isFrom2DUI">是否由UI调用</param>
        public void SetCardInfoByServerNum(int serverNum, bool isFrom2DUI = true)
        {
            this.serverNum = serverNum;
            Transform cardTrans = transform;
            Transform imgNormalNum = cardTrans.Find("num");
            Transform imgNormalType = cardTrans.Find("type");
            Transform imgBackGold = cardTrans.Find("back_gold");
            GameObject bigJoker = cardTrans.Find("bigJoker").gameObject;
            GameObject smallJoker = cardTrans.Find("smallJoker").gameObject;
            Image _imgNormalColor = imgNormalType.GetComponent<Image>();
            Image _imgNormalNum = imgNormalNum.GetComponent<Image>();
            bool isJoker = GameCommon.IsJoker(serverNum);
            imgNormalNum.SetTransActive(!isJoker);
            imgNormalType.SetTransActive(!isJoker);
            Transform transBao = cardTrans.Find("Bao");
            if (imgBackGold)
            {
                // The gold back is hidden on every call, whatever the card.
                imgBackGold.localScale = Vector3.zero;
            }
            if (isJoker)
            {
                if (transBao)
                {
                    transBao.localScale = Vector3.zero;
                }
                LoadJoker(serverNum, bigJoker.GetComponent<Image>(), smallJoker.GetComponent<Image>());
                if (serverNum == 52)
                {
                    bigJoker.SetActive(false);
                    smallJoker.SetActive(true);
                }
                else if (serverNum == 53)
                {
                    bigJoker.SetActive(true);
                    smallJoker.SetActive(false);
                }
            }
            else
            {
                bigJoker.SetActive(false);
                smallJoker.SetActive(false);
                // For example, 41 gives type 3 and rank 2, which loads black_2.png and
                // color_3.png.
                int type = serverNum / 13;
                int rank = serverNum % 13;
                if (transBao)
                {
                    transBao.localScale = (MonoSingleton<GuideXLManager>.Instance.isBaoCard(rank)) ? new Vector3(0.8f, 0.8f, 0.8f) : Vector3.zero;
                }
                // Suit indexes 0 and 2 use the red number sprites, and all others use the black
                // ones.
                if (type == 0 || type == 2)
                {
                    string full_resNum = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, rank.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(full_resNum, typeof(Sprite), (obj) =>
                    {
                        // The sprite arrives later, so the callback checks that the Image still
                        // exists before assigning it.
                        if (_imgNormalNum != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }
                    });
                }
                else
                {
                    string full_resNum = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, rank.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(full_resNum, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalNum != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;
                        }
                    });
                }

                string colorPath = string.Format(PATH_NORMAL_CARD_RES_COLOR, type.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(colorPath, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalColor != null)
                    {
                        _imgNormalColor.sprite = obj as Sprite;
                    }
                });
            }
        }
    }
}
