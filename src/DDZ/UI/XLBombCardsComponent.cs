/*
 * Drives a table widget that shows a bomb's four cards and a burst counter, switching between a
 * narrow and a wide joker layout. Init caches child nodes by hierarchy path along with the glow
 * particle's starting scale and position, and the public entry points run it lazily while the text
 * references are still null. InitBomb and InitBurst may arrive in either order: each sets its own
 * public flags and reads the other's to choose card placement, joker card visibility, background
 * width and whether the glow plays. UpdateNumber then writes the counts into the labels.
 */
namespace DDZ.UI
{
    public class XLBombCardsComponent : UnityEngine.MonoBehaviour
    {
        private UnityEngine.UI.Text num;
        private UnityEngine.UI.Text jokerNum;
        private UISoundButton clickBtn;
        private UnityEngine.Transform cardNode;
        private UnityEngine.Transform cardJoker;
        private UnityEngine.Transform particleNode;
        private UnityEngine.RectTransform imageBg;
        /// <summary>
        /// Captured once in Init so every layout change rebuilds the particle transform from these
        /// values instead of compounding earlier edits.
        /// </summary>
        private UnityEngine.Vector3 particleScale;
        private UnityEngine.Vector3 particlePos;
        /// <summary>
        /// Sum of both history arrays from the last InitBurst, compared with effThresold to gate
        /// the glow.
        /// </summary>
        private int burstCount;

        /// <summary>
        /// Background widths for the narrow and joker layouts, card node x offsets, and particle
        /// stretch and shift used only in the joker layout.
        /// </summary>
        private float smallX = 100f;
        private float bigX = 135f;
        private float jokerX = -21f;
        private float normalX = -50.5f;
        private float particleBigScale = 1.4f;
        private float particleBigposX = 19f;

        // 特效显示所需的最少张数
        private int effThresold
        {
            get
            {
                // Hundred-flowers rooms need 10 cards for the glow, other rooms 6; a burst of 8
                // glows in a normal room but not in that mode.
                if (MonoSingleton<RoomMgr>.Instance.isHundredFlowersPlayMode(MonoSingleton<RoomMgr>.Instance.curRoomId))
                {
                    return 10;
                }
                return 6;
            }
        }

        /// <summary>
        /// Each Find uses a fixed path, so a renamed node yields null and the following
        /// GetComponent or Find throws.
        /// </summary>
        public void Init()
        {
            particleNode = transform.Find("DDZ_jingxiang7xing_paizhuo_baopai_tishi_glow");
            cardNode = transform.Find("infoNode/fourcards");
            num = transform.Find("infoNode/bombNode/ImageNum").GetComponent<UnityEngine.UI.Text>();
            imageBg = transform.Find("infoNode/ImageBg").GetComponent<UnityEngine.RectTransform>();
            cardJoker = transform.Find("infoNode/fourcards/card1");
            jokerNum = cardJoker.Find("Text").GetComponent<UnityEngine.UI.Text>();
            particleScale = particleNode.localScale;
            particlePos = particleNode.localPosition;
        }

        public void UpdateNumber(int[][] history)
        {
            // Both arrays count toward the total while history[1] alone feeds the joker label;
            // lengths 4 and 2 show 6 and 2.
            int total = history[0].Length + history[1].Length;
            int jokers = history[1].Length;
            SetNumber(total);
            SetJokerNumber(jokers);
        }

        public void InitBomb(System.Collections.Generic.List<int> nums)
        {
            if (num == null)
            {
                Init();
            }
            // Keeps the first server number modulo 13, so 27 gives 1; nums needs at least four
            // entries since cards 2 to 5 read nums[0] to nums[3].
            bombTile = nums[0] % 13;
            cardNode.localPosition = new UnityEngine.Vector3(normalX, cardNode.localPosition.y, cardNode.localPosition.z);
            isBombed = true;
            for (int i = 2; i < 6; i++)
            {
                UnityEngine.GameObject card = transform.Find(string.Format("infoNode/fourcards/card{0}", i)).gameObject;
                card.SetActiveEx(true);
                GameObjectEx.TryAddComponent<XLDisCardComponent>(card).SetCardInfoByServerNum(nums[i - 2], true);
            }
            // isBurstJoker is set only by InitBurst, so before any burst the joker card stays
            // hidden here.
            cardJoker.gameObject.SetActiveEx(isBurstJoker);
            SetBurstState(isBurst);
            // The glow needs the global effect switch, an applied burst and a count at or above
            // effThresold.
            if (MonoSingleton<XLManager>.Instance.isShowBurstEff)
            {
                particleNode.gameObject.SetActiveEx(isBurst && burstCount >= effThresold);
            }
            else
            {
                particleNode.gameObject.SetActiveEx(false);
            }
            // A joker widens the background to bigX and stretches and shifts the glow to match;
            // otherwise the narrow width is used and the glow returns to x 0.
            if (isBurstJoker)
            {
                imageBg.sizeDelta = new UnityEngine.Vector2(bigX, imageBg.sizeDelta.y);
                particleNode.localScale = new UnityEngine.Vector3(particleBigScale, particleScale.y, particleScale.z);
                particleNode.localPosition = new UnityEngine.Vector3(particleBigposX, particlePos.y, particlePos.z);
                return;
            }
            imageBg.sizeDelta = new UnityEngine.Vector2(smallX, imageBg.sizeDelta.y);
            particleNode.localScale = new UnityEngine.Vector3(particleScale.y, particleScale.y, particleScale.z);
            particleNode.localPosition = new UnityEngine.Vector3(0f, particlePos.y, particlePos.z);
        }

        public void RefreshBao()
        {
            // TryAddComponent attaches the card component first if a card lacks one.
            for (int i = 2; i < 6; i++)
            {
                UnityEngine.GameObject card = transform.Find(string.Format("infoNode/fourcards/card{0}", i)).gameObject;
                GameObjectEx.TryAddComponent<XLDisCardComponent>(card).RefreshBao();
            }
        }

        public void InitBurst(int[][] history)
        {
            if (num == null)
            {
                Init();
            }
            isBurst = true;
            // Any entry in history[1] means a joker is part of the burst.
            isBurstJoker = history[1].Length != 0;
            burstCount = history[0].Length + history[1].Length;
            SetBurstState(isBurst);
            if (MonoSingleton<XLManager>.Instance.isShowBurstEff)
            {
                particleNode.gameObject.SetActiveEx(isBurst && burstCount >= effThresold);
            }
            else
            {
                particleNode.gameObject.SetActiveEx(false);
            }
            cardJoker.gameObject.SetActiveEx(isBurstJoker);
            particleNode.localScale = new UnityEngine.Vector3(particleScale.y, particleScale.y, particleScale.z);
            particleNode.localPosition = new UnityEngine.Vector3(0f, particlePos.y, particlePos.z);
            // With a bomb already placed the four cards stay at normalX and the joker layout
            // widens; without one the node moves to jokerX and cards 2 to 5 are hidden, leaving
            // the joker card and counter.
            if (isBombed)
            {
                if (isBurstJoker)
                {
                    particleNode.localScale = new UnityEngine.Vector3(particleBigScale, particleScale.y, particleScale.z);
                    particleNode.localPosition = new UnityEngine.Vector3(particleBigposX, particlePos.y, particlePos.z);
                    imageBg.sizeDelta = new UnityEngine.Vector2(bigX, imageBg.sizeDelta.y);
                }
                cardNode.localPosition = new UnityEngine.Vector3(normalX, cardNode.localPosition.y, cardNode.localPosition.z);
            }
            else
            {
                cardNode.localPosition = new UnityEngine.Vector3(jokerX, cardNode.localPosition.y, cardNode.localPosition.z);
                imageBg.sizeDelta = new UnityEngine.Vector2(smallX, imageBg.sizeDelta.y);
                for (int i = 2; i < 6; i++)
                {
                    transform.Find(string.Format("infoNode/fourcards/card{0}", i)).gameObject.SetActiveEx(false);
                }
            }
            UpdateNumber(history);
        }

        public void SetBurstState(bool _isBurst)
        {
            transform.Find("infoNode/bombNode").gameObject.SetActiveEx(_isBurst);
            transform.Find("infoNode/Image").gameObject.SetActiveEx(!_isBurst);
        }

        /// <summary>
        /// Both setters run Init themselves, so they work before InitBomb or InitBurst.
        /// </summary>
        public void SetNumber(int count)
        {
            if (num == null)
            {
                Init();
            }
            num.text = count.ToString();
        }

        public void SetJokerNumber(int count)
        {
            if (jokerNum == null)
            {
                Init();
            }
            jokerNum.text = count.ToString();
        }

        /// <summary>
        /// Shared state that lets InitBomb and InitBurst combine their layouts.
        /// </summary>
        public int bombTile;
        public bool isBombed;
        public bool isBurst;
        public bool isBurstJoker;
    }
}
