/*
 * Fills one hint entry prefab from a grouped XLHintCardTypeData: up to four card slots under
 * cardParent, a capped multiple label and a remaining-count label. SetData looks up the two texts
 * once, shows one slot per tile and hands each slot to SetCardInfoByServerNum. That method turns a
 * server card number into suit and rank sprites, or into a joker image. The sprites load
 * asynchronously through ResourceMgr, so the images fill in after SetData has returned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class XLHintCardComponent : MonoBehaviour
    {
        #region Const
        private const string PATH_NORMAL_CARD = "UI/Atlas/table_base/card/";
        private const string PATH_NORMAL_CARD_RES_RED_NUM = "UI/Atlas/table_base/card/red_{0}.png";
        private const string PATH_NORMAL_CARD_RES_BLACK_NUM = "UI/Atlas/table_base/card/black_{0}.png";
        private const string PATH_NORMAL_CARD_RES_COLOR = "UI/Atlas/table_base/card/color_{0}.png";
        private const int SMALL_JOKER = 52;
        private const int BIG_JOKER = 53;
        #endregion

        private Transform SelfTrans;
        /// <summary>
        /// _text1 and _text2 are looked up on the first SetData call and reused on later calls to
        /// the same component.
        /// </summary>
        private Text _text1;
        private Text _text2;
        private Transform hintback;
        /// <summary>
        /// 显示服务器牌，转成客户端自己的牌
        /// </summary>
        public void SetData(XLHintCardTypeData cards)
        {
            SelfTrans = transform;
            if (_text1 == null)
            {
                _text1 = SelfTrans.Find("text1").GetComponent<Text>();
            }

            if (_text2 == null)
            {
                _text2 = SelfTrans.Find("text2").GetComponent<Text>();
            }

            // Starts at the first slot past the tile count, and slot names count from 1. With 2
            // tiles, index runs 2 and 3, which hides card3 and card4.
            for (var index = cards.tiles.Count; index < 4 && index > 0; index++)
            {
                SelfTrans.Find(string.Format("cardParent/card{0}", index + 1)).gameObject.SetActiveEx(false);
            }

            // Tile i goes into slot card{i+1}, is made visible and gets its sprites from the
            // server number.
            for (var index = 0; index < cards.tiles.Count; index++)
            {
                var tile = SelfTrans.Find(string.Format("cardParent/card{0}", index + 1));
                tile.gameObject.SetActiveEx(true);
                SetCardInfoByServerNum(tile, cards.tiles[index]);
            }

            // The cap factor stays 1 unless mirror history slot 1 is set and the room is in the
            // hundred-flowers mode. XLHintPanel.GetBreakMutiple computes the same value.
            long breakMutiple = 1;
            if (XLManager.Instance.myMirrorHistory[1] != null && RoomMgr.Instance.isHundredFlowersPlayMode(RoomMgr.Instance.curRoomId))
            {
                breakMutiple = XLManager.Instance.GetBreakMultiple(XLManager.Instance.myMirrorHistory[1].Length);
            }

            // The displayed multiple is clamped to multiplelimit times the cap factor. With a
            // limit of 100, a factor of 2 and a multiple of 500, the label shows 200.
            var mul = cards.multiple;
            if (cards.multiple > RoomMgr.Instance.curRoomInfo.multiplelimit* breakMutiple)
            {
                mul = RoomMgr.Instance.curRoomInfo.multiplelimit* breakMutiple ;
            }
            _text1.text = GameCommon.ConvertLongNum2DisplayStrNew(mul) + "<color=#CC8345>倍</color>";

            _text2.text = string.Format("{0}张", cards.remaining);
        }


        /// <summary>
        /// Shows or hides the hintback child by scaling it to one or to zero, so its GameObject
        /// stays active. The child is found on the first call and cached.
        /// </summary>
        public void SetBackActive(bool isActive)
        {
            if (hintback == null)
            {
                hintback = transform.Find("hintback");
            }
            hintback.localScale = isActive ? Vector3.one : Vector3.zero;
        }
        
        /// <summary>
        /// Uses the small-joker image for 52 and the big-joker image for any other number. A flower
        /// sprite path is built only in the hundred-flowers mode. Otherwise the path stays empty,
        /// nothing loads, and the image keeps its current sprite.
        /// </summary>
        public void LoadJoker(int num,Image bigJoker,Image smallJoker)
        {
            Image joker;
            string path = "";
            if (num == SMALL_JOKER)
            {
                joker = smallJoker;
            }
            else
            {
                joker = bigJoker;
            }

            if (RoomMgr.Instance.isHundredFlowersPlayMode(RoomMgr.Instance.curRoomId))
            {
                path = string.Format("UI/Atlas/table_base/card/joker_{0}_flower.png", num);

            }
                
            if (!string.IsNullOrEmpty(path))
            {
                GameCommon.LoadImage(joker, path);
            }
        }

        /// <summary>
        /// 显示真实的牌
        /// </summary>
        public void SetCardInfoByServerNum(Transform parent, int serverNum)
        {
            var num = parent.Find("num");
            var type = parent.Find("type");
            var bigJoker = parent.Find("bigJoker").gameObject;
            var smallJoker = parent.Find("smallJoker").gameObject;

            var _imgNormalColor = type.GetComponent<Image>();
            var _imgNormalNum = num.GetComponent<Image>();
            
			// For a joker, the rank and suit images are hidden and only the joker object matching
			// 52 or 53 is shown.
			bool isJoker = GameCommon.IsJoker(serverNum);
            num.SetTransActive(!isJoker);
            type.SetTransActive(!isJoker);
            if (isJoker)
            {
                LoadJoker(serverNum, bigJoker.GetComponent<Image>(), smallJoker.GetComponent<Image>());
                if (serverNum == SMALL_JOKER)
                {
                    bigJoker.SetActiveEx(false);
                    smallJoker.SetActiveEx(true);
                }
                else if (serverNum == BIG_JOKER)
                {
                    bigJoker.SetActiveEx(true);
                    smallJoker.SetActiveEx(false);
                }
            }
            else
            {
                bigJoker.SetActiveEx(false);
                smallJoker.SetActiveEx(false);

                // A non-joker number splits into a suit index (number / 13) and a rank index
                // (number % 13). For example, 27 gives suit 2 and rank 1, which loads red_1.png
                // and color_2.png.
                var typeservernum = serverNum / 13;
                var valueservernum = serverNum % 13;

                string needPath;
                // Suits 0 and 2 take the red rank sprites, and every other suit takes the black
                // ones.
                if (0 == typeservernum || 2 == typeservernum)
                {
                    var color = string.Format(PATH_NORMAL_CARD_RES_RED_NUM, valueservernum.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(color, typeof(Sprite), (obj) =>
                    {
                        // The load completes later, so the callback checks that the Image still
                        // exists. A destroyed Unity object compares equal to null.
                        if (_imgNormalNum != null)
                            _imgNormalNum.sprite = obj as Sprite;
                    }, false, false);
                }
                else
                {
                    var color = string.Format(PATH_NORMAL_CARD_RES_BLACK_NUM, valueservernum.ToString());
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(color, typeof(Sprite), (obj) =>
                    {
                        if (_imgNormalNum != null)
                            _imgNormalNum.sprite = obj as Sprite;
                    }, false, false);
                }
                // The suit sprite is picked by the suit index alone, whatever the rank colour.
                needPath = string.Format(PATH_NORMAL_CARD_RES_COLOR, typeservernum.ToString());
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(needPath, typeof(Sprite), (obj) =>
                {
                    if (_imgNormalColor != null)
                        _imgNormalColor.sprite = obj as Sprite;

                }, false, false);
            }
        }
    }
}
