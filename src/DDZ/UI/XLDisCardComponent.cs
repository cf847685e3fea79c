/*
 * Renders one discarded-card prefab from a server card number and toggles the markers drawn on it.
 * SetCardInfoByServerNum splits the number into suit (num / 13) and rank (num % 13), then either
 * shows the joker images or loads rank and suit sprites asynchronously into the Image components
 * it finds by child name. The other methods show or hide child markers, mostly by scaling them to
 * zero or back: a highlight back that also shifts and enlarges the card, and the "He", "Bao" and
 * "dbqj" markers. RefreshBao reads the serverNum stored by the last SetCardInfoByServerNum call,
 * so it must run after that call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class XLDisCardComponent : MonoBehaviour
    {
        /// <summary>
        /// Shared folder for card sprites; the three formats below fill {0} with a rank or suit
        /// index.
        /// </summary>
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = PATH_NORMAL_CARD + "red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = PATH_NORMAL_CARD + "black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = PATH_NORMAL_CARD + "color_{0}.png";
        
        /// <summary>
        /// Card code: 52 and 53 are jokers, and any other value is read as suit * 13 + rank.
        /// </summary>
        public int serverNum = 0;
        /// <summary>
        /// Found by name on first use and cached; hintback and dbqj must exist as children, or the
        /// first call fails.
        /// </summary>
        private Transform hintback;
        private Transform dbqj;

        /// <summary>
        /// Calls must alternate true and false, because every call moves the children again; two
        /// true calls in a row shift them twice.
        /// </summary>
        public void SetBackActive(bool isActive)
        {
            if(hintback == null)
            {
                hintback = transform.Find("hintback");
            }
            hintback.localScale = isActive ? Vector3.one : Vector3.zero;
            if(isActive)
            {
                // Index starts at 1, so child 0 stays in place while all other children move. For
                // example, a child at (0, 0) moves to (9.3, -8.7), and the false branch moves it
                // back.
                for(var i = 1; i < transform.childCount; i++)
                {
                    var child = transform.GetChild(i);
                    var ori = child.localPosition;
                    child.localPosition = new Vector3(ori.x + 9.3f, ori.y - 8.7f, ori.z);
                }
                transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
            }
            else
            {
                for(var i = 1; i < transform.childCount; i++)
                {
                    var child = transform.GetChild(i);
                    var ori = child.localPosition;
                    child.localPosition = new Vector3(ori.x - 9.3f, ori.y + 8.7f, ori.z);
                }
                transform.localScale = Vector3.one;
            }
        }

        public void ShowHeIcon()
        {
            var he_icon = transform.Find("He");
            if (he_icon != null)
            {
                he_icon.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            }
        }

        public void HideHeIcon()
        {
            var he_icon = transform.Find("He");
            if (he_icon != null)
            {
                he_icon.localScale = Vector3.zero;
            }
        }
        
        public void HideBaoPaiIcon()
        {
            var bao_icon = transform.Find("Bao");
            if (bao_icon != null)
            {
                bao_icon.gameObject.SetActiveEx(false);
            }
        }

        public void RefreshBao()
        {
            // A joker always hides the Bao marker, since its number has no rank.
            var isJoker = GameCommon.IsJoker(serverNum);
            Transform t = transform.Find("Bao");
            if (isJoker)
            {
                if (t)
                {
                    t.localScale = Vector3.zero;
                }
                
            }
            else
            {
                if (t)
                {
                    // The rank alone decides the marker, whatever the suit. For example, 27 gives
                    // 1, the same as 1 and 14.
                    int value = serverNum % 13;
                    t.localScale = XLManager.Instance.isBaoCard(value) ? new Vector3(0.8f, 0.8f, 0.8f) : Vector3.zero;
                }
            }
        }
        
        /// <summary>
        /// 52 picks the small joker and any other number picks the big one. A sprite is loaded only
        /// in the hundred-flowers mode of the current room; otherwise the Image keeps its current
        /// sprite.
        /// </summary>
        public void LoadJoker(int num, Image bigJoker, Image smallJoker)
        {
            Image joker;
            string spritePath = "";
            if (num == 52)
            {
                joker = smallJoker;
            }
            else
            {
                joker = bigJoker;
            }
            
            if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
            {
                spritePath = $"UI/Atlas/table_base/card/joker_{num}_flower.png";
            }

            if (String.IsNullOrEmpty(spritePath))
            {
                return;
            }
            
            GameCommon.LoadImage(joker, spritePath);
        }

        /// <summary>
        /// The prefab must have num, type, bigJoker and smallJoker children; Find returns null for
        /// a missing one, and the calls that follow would then throw.
        /// </summary>
        public void SetCardInfoByServerNum(int serverNum, bool isFrom2DUI = true)
        {
            this.serverNum = serverNum;
            var componentTransfrom = transform;
            Transform num_ = componentTransfrom.Find("num");
            Transform color_ = componentTransfrom.Find("type");
            Transform back_gold = componentTransfrom.Find("back_gold");
            
            GameObject bigJoker_ = componentTransfrom.Find("bigJoker").gameObject;
            GameObject smallJoker_ = componentTransfrom.Find("smallJoker").gameObject;
            Image _imgNormalColor = color_.GetComponent<Image>();
            Image _imgNormalNum = num_.GetComponent<Image>();
            
            var isJoker = GameCommon.IsJoker(serverNum);
            UnityExtension.SetTransActive(num_, !isJoker);
            UnityExtension.SetTransActive(color_, !isJoker);
            var baocard = componentTransfrom.Find("Bao");
            // The gold back is hidden on every refresh.
            if (back_gold)
            {
                back_gold.localScale = Vector3.zero;
            }
            if (isJoker)
            {
                if (baocard)
                {
                    baocard.localScale = Vector3.zero;
                }
                LoadJoker(serverNum, bigJoker_.GetComponent<Image>(), smallJoker_.GetComponent<Image>());
                if (serverNum == 52)
                {
                    bigJoker_.SetActive(false);
                    smallJoker_.SetActive(true);
                }
                else if (serverNum == 53)
                {
                    bigJoker_.SetActive(true);
                    smallJoker_.SetActive(false);
                }
            }
            else
            {
                bigJoker_.SetActive(false);
                smallJoker_.SetActive(false);

                // Example: 40 gives color 3 and value 1, loading black_1.png and color_3.png.
                var color = serverNum / 13;
                var value = serverNum % 13;

                if (baocard)
                {
                    baocard.localScale = XLManager.Instance.isBaoCard(value) ? new Vector3(0.8f, 0.8f, 0.8f) : Vector3.zero;
                }
            
                string spritePath;
                // Suits 0 and 2 use red rank sprites; suits 1 and 3 use black ones.
                if (color == 0 || 2 == color)
                {
                    spritePath = String.Format(PATH_NORMAL_CARD_RES_RED_NUM, value.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(spritePath, typeof(Sprite), obj => {
                        // The load finishes later, so the Image may already be gone when the
                        // callback runs; the check skips the assignment in that case.
                        if (_imgNormalNum != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;							
                        }
                    }, false, false);		
                }
                else
                {
                    spritePath = String.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, value.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(spritePath, typeof(Sprite), obj => {
                        if (_imgNormalNum != null)
                        {
                            _imgNormalNum.sprite = obj as Sprite;							
                        }
                    }, false, false);		
                }
                // The suit sprite is chosen by the suit index alone.
                spritePath = String.Format(PATH_NORMAL_CARD_RES_COLOR, color.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(spritePath, typeof(Sprite), obj => {
                    if (_imgNormalColor != null)
                    {
                        _imgNormalColor.sprite = obj as Sprite;							
                    }
                }, false, false);	
            }
        }

        /// <summary>
        /// Shows or hides the dbqj child with SetActive rather than by scaling.
        /// </summary>
        public void SetDBQJState(bool dbqjFlag)
        {
            if (dbqj == null)
            {
                dbqj = this.transform.Find("dbqj");
            }
            dbqj.gameObject.SetActive(dbqjFlag);
        }
    }
}
