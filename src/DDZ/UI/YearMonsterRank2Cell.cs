/*
 * Leaderboard cell with the same behaviour as YearMonsterRank1Cell: Awake caches named children,
 * and SetData fills the rank badge, name, avatar, score and up to three reward slots. Reward
 * tooltips are toggled through the broadcast UI_YEAR_MONSTER_RANK_TIP event, whose handlers each
 * cell registers while it is enabled. On receipt, CloseTip toggles the tapped slot's tip and hides
 * the others, so one cell's tap closes any tips open in the other cells.
 */
using DDZ;
using DDZ.EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class YearMonsterRank2Cell : EnhancedScrollerCellView
    {
        /// <summary>
        /// Sprite folder for ranks 1 to 3, completed in SetData as "rank_0&lt;rank&gt;.png".
        /// </summary>
        private const string _rankPicPath = "UI/Atlas/comment/other/";

        private GameObject _noRankOb;
        private Image _rankPic;
        private Text _rankText;
        private Text _userName;
        private URLRawImage _userAvatar;
        private Text _score;
        private GameObject _rewardOb;
        /// <summary>
        /// Four lists that share the slot index 0–2, built once in Awake.
        /// </summary>
        private List<Transform> _rewardItemArr;
        private List<URLRawImage> _rewardNetPicArr;
        private List<Text> _rewardTextArr;
        private List<Transform> _rewardTipArr;

        /// <summary>
        /// The lookups assume the prefab has these names, with at least three children under
        /// "reward", each carrying "pic", "txt_count", "tipBg" and a Button.
        /// </summary>
        void Awake()
        {
            _noRankOb = transform.Find("norankpic").gameObject;
            _rankPic = transform.Find("rankpic").GetComponent<Image>();
            _rankText = transform.Find("ranktext").GetComponent<Text>();
            _userName = transform.Find("name").GetComponent<Text>();
            _userAvatar = transform.Find("img_userAvatar").GetComponent<URLRawImage>();
            _score = transform.Find("score").GetComponent<Text>();
            _rewardOb = transform.Find("reward").gameObject;
            _rewardItemArr = new List<Transform>();
            _rewardNetPicArr = new List<URLRawImage>();
            _rewardTextArr = new List<Text>();
            _rewardTipArr = new List<Transform>();
            for (int i = 0; i < 3;i++)
            {
                Transform rewardItem = _rewardOb.transform.GetChild(i);
                _rewardItemArr.Add(rewardItem);
                _rewardNetPicArr.Add(rewardItem.Find("pic").GetComponent<URLRawImage>());
                _rewardTextArr.Add(rewardItem.Find("txt_count").GetComponent<Text>());
                _rewardTipArr.Add(rewardItem.Find("tipBg"));
                // The click handler only sends the event; each receiving cell decides what to
                // show.
                GameCommon.RegisterButtonClickEvent(rewardItem.GetComponent<Button>(), OnClickItem, true, true);
            }
        }
        /// <summary>
        /// Two handlers share one event type: CloseTip receives the tapped item, and
        /// CloseTipNoParam closes every tip. OnDisable removes both, so hidden cells do not
        /// respond.
        /// </summary>
        void OnEnable()
        {
            EventCenter.Instance.Register(UIEventType.UI_YEAR_MONSTER_RANK_TIP, CloseTip);
            EventCenter.Instance.Register(UIEventType.UI_YEAR_MONSTER_RANK_TIP, CloseTipNoParam);
        }

        void OnDisable()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_YEAR_MONSTER_RANK_TIP, CloseTip);
            EventCenter.Instance.Unregister(UIEventType.UI_YEAR_MONSTER_RANK_TIP, CloseTipNoParam);
        }
        /// <summary>
        /// The tapped slot's tip flips state and its siblings close. An item from another cell
        /// matches no slot here, so every tip in this cell closes. A payload that is not a
        /// GameObject makes the cast throw.
        /// </summary>
        void CloseTip(object param)
        {
            GameObject curCD = (GameObject)param;
            for (int i = 0; i < 3; i++)
            {
                Transform rewardItem = _rewardOb.transform.GetChild(i);
                if (curCD == rewardItem.gameObject)
                {
                    Transform tipContent =curCD.transform.Find("tipBg");
                    tipContent.gameObject.SetActiveEx(!tipContent.gameObject.activeSelf);
                }
                else
                {
                    rewardItem.Find("tipBg").gameObject.SetActiveEx(false);
                }
            }
        }
        void CloseTipNoParam()
        {
            for (int i = 0; i < 3; i++)
            {
                _rewardOb.transform.GetChild(i).Find("tipBg").gameObject.SetActiveEx(false);
            }
        }
        private void OnClickItem(Button btn)
        {
            EventCenter.Instance.SendEvent(UIEventType.UI_YEAR_MONSTER_RANK_TIP, btn.gameObject);
        }
        /// <summary>
        /// For a null entry the cell is left as it was.
        /// </summary>
        public void SetData(YearMonsterRankItemInfo itemData)
        {
            if (itemData==null)
            {
                return;
            }
            // Ranks below 1 show the no-rank marker, ranks 1–3 a sprite, and higher ranks a
            // number.
            if (itemData.rank<1)
            {
                _rankPic.gameObject.SetActiveEx(false);
                _rankText.gameObject.SetActiveEx(false);
                _noRankOb.SetActiveEx(true);
            }
            else if (itemData.rank<4)
            {
                _noRankOb.SetActiveEx(false);
                _rankText.gameObject.SetActiveEx(false);
                _rankPic.gameObject.SetActiveEx(true);
                string url = string.Format("{0}rank_0{1}.png",_rankPicPath,itemData.rank);
                // The load is asynchronous, so the callback checks that a sprite arrived and the
                // image still exists before it assigns the sprite and applies its native size.
                ResourceMgr.Instance.LoadAsync(url, typeof(Sprite), (obj) =>
                {
                    if (obj == null || _rankPic == null)
                    {
                        return;
                    }
                    _rankPic.sprite = obj as Sprite;
                    _rankPic.SetNativeSize();
                });
            }
            else
            {
                _noRankOb.SetActiveEx(false);
                _rankPic.gameObject.SetActiveEx(false);
                _rankText.gameObject.SetActiveEx(true);
                _rankText.text = itemData.rank.ToString();
                // Font size by digit count: rank 9 → 32, 99 → 28, 999 → 24, and 1000 or more stays
                // 20.
                int fontSize = 20;
                if (itemData.rank<10)
                {
                    fontSize = 32;
                }
                else if(itemData.rank<100)
                {
                    fontSize = 28;
                }
                else if (itemData.rank < 1000)
                {
                    fontSize = 24;
                }
                _rankText.fontSize = fontSize;
            }
            // A name of seven or more characters shows its first six followed by "...".
            if (itemData.name.Length >6)
            {
                _userName.text = string.Format("{0}...", itemData.name.Substring(0, 6));
            }
            else
            {
                _userName.text = itemData.name;
            }
            _userAvatar.imgSizeType = ImageSizeType.NativeSizeScale;
            _userAvatar.ImgUrl = itemData.avatar;
            _score.text = string.Format("{0}", itemData.score);
            // No rewards, null or empty, hides the reward row entirely.
            if (itemData.rewards!=null && itemData.rewards.Count>0)
            {
                _rewardOb.SetActiveEx(true);
                int rewardCount = itemData.rewards.Count;
                // Slots at an index below the reward count show, and the rest hide. Four rewards
                // still show only three.
                for (int i = 0; i < 3; i++)
                {
                    if (i<rewardCount)
                    {
                        _rewardItemArr[i].gameObject.SetActiveEx(true);
                        _rewardNetPicArr[i].ImgUrl = itemData.rewards[i].pic;
                        _rewardTextArr[i].text = GameCommon.ConvertLongNum2DisplayStrNew(itemData.rewards[i].count);
                        Text tipText = _rewardTipArr[i].Find("txt_tipContent").GetComponent<Text>();
                        tipText.text = itemData.rewards[i].desc;
                        // The tip background is sized to the text's preferred width plus 30 and 35
                        // high, then hidden until tapped.
                        _rewardTipArr[i].GetComponent<RectTransform>().sizeDelta = new Vector2(tipText.preferredWidth + 30, 35);
                        _rewardTipArr[i].gameObject.SetActiveEx(false);
                    }
                    else
                    {
                        _rewardItemArr[i].gameObject.SetActiveEx(false);
                    }
                }
            }
            else
            {
                _rewardOb.SetActiveEx(false);
            }
        }
    }
}
