/*
 * Scroller cell that shows one year-monster leaderboard entry: a rank badge (sprite or number),
 * the player's name, avatar and score, and up to three reward slots whose tooltips open on tap.
 * Awake caches the child widgets by name, and SetData must run after it to fill them from a
 * YearMonsterRankItemInfo. A tap does not toggle a tooltip directly: it is broadcast through
 * EventCenter as UI_YEAR_MONSTER_RANK_TIP, and CloseTip in each enabled cell toggles the tapped
 * tip and hides the others. A cell that holds none of the tapped buttons hides all three of its
 * tips.
 */
using DDZ;
using DDZ.EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class YearMonsterRank1Cell : EnhancedScrollerCellView
    {
        /// <summary>
        /// Folder prefix for the top-three rank sprites; SetData appends "rank_0", the rank and
        /// ".png".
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
        /// Parallel lists indexed by reward slot 0–2 and filled once in Awake: slot root, icon,
        /// count label and tooltip background.
        /// </summary>
        private List<Transform> _rewardItemArr;
        private List<URLRawImage> _rewardNetPicArr;
        private List<Text> _rewardTextArr;
        private List<Transform> _rewardTipArr;

        /// <summary>
        /// Children are found by fixed names, so the prefab must contain them. "reward" needs at
        /// least three children, each with "pic", "txt_count", "tipBg" and a Button, or GetChild or
        /// Find fails here.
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
                // Clicks go to OnClickItem, which only broadcasts the event; the toggle happens in
                // CloseTip.
                GameCommon.RegisterButtonClickEvent(rewardItem.GetComponent<Button>(), OnClickItem, true, true);
            }
        }
        /// <summary>
        /// Both handlers listen to the same event type: CloseTip receives the tapped item, and
        /// CloseTipNoParam hides every tip. Unregistering in OnDisable stops hidden, recycled cells
        /// from reacting.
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
        /// The parameter is cast to GameObject, so senders must pass the tapped slot's GameObject.
        /// The matching slot's tip flips on or off and every other tip is hidden. When the object
        /// belongs to another cell, no slot matches and all three tips here close.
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
        /// A null entry leaves the cell showing whatever it was last bound to.
        /// </summary>
        public void SetData(YearMonsterRankItemInfo itemData)
        {
            if (itemData==null)
            {
                return;
            }
            // A rank below 1 counts as unranked, and only the no-rank marker is shown.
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
                // Rank 2, for example, gives "UI/Atlas/comment/other/rank_02.png".
                string url = string.Format("{0}rank_0{1}.png",_rankPicPath,itemData.rank);
                ResourceMgr.Instance.LoadAsync(url, typeof(Sprite), (obj) =>
                {
                    // The sprite arrives later, so the callback exits if nothing loaded or the
                    // image is gone. SetNativeSize then sizes the image to the sprite's own
                    // pixels.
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
                // The font shrinks as the rank gains digits: 7 → 32, 45 → 28, 312 → 24, and 1000
                // or more keeps 20.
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
            // Names longer than six characters are cut to six plus "...", so a nine-letter name
            // shows its first six letters and "...".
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
            // A null or empty reward list hides the whole reward row.
            if (itemData.rewards!=null && itemData.rewards.Count>0)
            {
                _rewardOb.SetActiveEx(true);
                int rewardCount = itemData.rewards.Count;
                // There are only three slots. With two rewards, slots 0 and 1 show and slot 2
                // hides, and any reward past the third is not shown.
                for (int i = 0; i < 3; i++)
                {
                    if (i<rewardCount)
                    {
                        _rewardItemArr[i].gameObject.SetActiveEx(true);
                        _rewardNetPicArr[i].ImgUrl = itemData.rewards[i].pic;
                        _rewardTextArr[i].text = GameCommon.ConvertLongNum2DisplayStrNew(itemData.rewards[i].count);
                        Text tipText = _rewardTipArr[i].Find("txt_tipContent").GetComponent<Text>();
                        tipText.text = itemData.rewards[i].desc;
                        // The tooltip width follows its text: preferred width plus 30 of padding,
                        // with a fixed height of 35. Each tip starts hidden after rebinding.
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
