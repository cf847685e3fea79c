/*
 * Shows one player's bomb and burst state in a card-record row. It caches child nodes on first
 * use, fills four face-up bomb cards, and shows counts plus a glow effect once the burst count
 * reaches a threshold that depends on the play mode. InitBomb and InitBurst can run in either
 * order, because each reads the flags the other sets (isBombed, isBurst, isBurstJoker). Each then
 * lays out the card row, the background width and the particle transform to match. The particle's
 * scale and position are saved in Init, so every later layout starts from those values instead of
 * stacking on earlier changes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class GuideXLBombCardsComponent : MonoBehaviour
    {
        /// <summary>
        /// 暗炸数字
        /// </summary>
        private Text num;

        /// <summary>
        /// 王炸数字
        /// </summary>
        private Text jokerNum;

        private UISoundButton clickBtn;

        /// <summary>
        /// 是否发送明牌提示
        /// </summary>
        public bool isBombed = false;

        /// <summary>
        /// 是否炸了
        /// </summary>
        public bool isBurst = false;

        /// <summary>
        /// 带王炸
        /// </summary>
        public bool isBurstJoker = false;

        /// <summary>
        /// 卡牌节点
        /// </summary>
        private Transform cardNode;

        /// <summary>
        /// 王卡牌节点
        /// </summary>
        private Transform cardJoker;

        /// <summary>
        /// Glow effect node; it is shown only when burst effects are enabled in GuideXLManager and
        /// burstCount reaches effThresold.
        /// </summary>
        private Transform particleNode;

        private RectTransform imageBg;

        /// <summary>
        /// Baseline scale and position taken from the prefab in Init; both layouts rebuild the
        /// particle transform from these.
        /// </summary>
        private Vector3 particleScale;

        private Vector3 particlePos;

        /// <summary>
        /// Layout constants. smallX and bigX are background widths without and with the joker card.
        /// normalX is the card-row x used when the four bomb cards are shown, and jokerX is used
        /// when only the burst is shown. The particle values widen and shift the glow for the joker
        /// layout.
        /// </summary>
        private float smallX = 100f;
        private float bigX = 135f;
        private float jokerX = -21f;
        private float normalX = -50.5f;
        private float particleBigScale = 1.4f;
        private float particleBigposX = 19f;

        /// <summary>
        /// The glow needs at least 10 burst cards in hundred-flowers mode and 6 otherwise; for
        /// example, burstCount 7 lights the glow in the normal mode but not in that mode.
        /// </summary>
        private int effThresold
        {
            get
            {
                return RoomMgr.Instance.isHundredFlowersPlayMode(RoomMgr.Instance.curRoomId) ? 10 : 6;
            }
        }
        /// <summary>
        /// Set only by InitBurst; while it is still 0, InitBomb can never light the glow, because
        /// both thresholds are above 0.
        /// </summary>
        private int burstCount = 0;
        /// <summary>
        /// Rank of the first bomb card, taken as server number mod 13.
        /// </summary>
        public int bombTile = 0;//炸牌牌型
        /// <summary>
        /// Caches nodes by fixed child paths, which must exist in the prefab. InitBomb, InitBurst,
        /// SetNumber and SetJokerNumber call it on first use when a cached Text is still null.
        /// </summary>
        public void Init()
        {
            particleNode = transform.Find("DDZ_jingxiang7xing_paizhuo_baopai_tishi_glow");
            cardNode = transform.Find("infoNode/fourcards");
            num = transform.Find("infoNode/bombNode/ImageNum").GetComponent<Text>();
            imageBg = transform.Find("infoNode/ImageBg").GetComponent<RectTransform>();
            cardJoker = transform.Find("infoNode/fourcards/card1");
            jokerNum = cardJoker.Find("Text").GetComponent<Text>();
            particleScale = this.particleNode.localScale;
            particlePos = this.particleNode.localPosition;
        }

        /// <summary>
        /// Both history[0] and history[1] must be non-null. For example, lengths 3 and 1 show "4"
        /// as the total and "1" as the joker count.
        /// </summary>
        public void UpdateNumber(int[][] history)
        {
            int normalNum = history[0].Length + history[1].Length;
            int jokerNum = history[1].Length;
            this.SetNumber(normalNum);
            this.SetJokerNumber(jokerNum);
        }

        /// <summary>
        /// nums needs at least four entries, which fill card2 to card5 in order; card1 is the joker
        /// slot, handled separately.
        /// </summary>
        public void InitBomb(List<int> nums)
        {
            if (num == null)
            {
                Init();
            }
            bombTile = nums[0] % 13;
            cardNode.localPosition = new Vector3(normalX, cardNode.localPosition.y, cardNode.localPosition.z);
            isBombed = true;
            for (int i = 2; i < 6; i++)
            {
                var cardObj = transform.Find($"infoNode/fourcards/card{i}").gameObject;
                cardObj.SetActiveEx(true);
                cardObj.TryAddComponent<GuideXLDisCardComponent>().SetCardInfoByServerNum(nums[i - 2], true);//暗炸是4张
            }
            // The joker slot follows isBurstJoker as set by an earlier InitBurst, so calling
            // InitBomb first leaves it hidden.
            cardJoker.gameObject.SetActiveEx(isBurstJoker);

            SetBurstState(isBurst);
            if (MonoSingleton<GuideXLManager>.Instance.isShowBurstEff)
            {
                particleNode.gameObject.SetActiveEx((isBurst && burstCount >= effThresold));
            }
            else
            {
                particleNode.gameObject.SetActiveEx(false);
            }

            // With a joker present, the background is widened and the glow is stretched and
            // shifted to cover the extra card.
            if (isBurstJoker)
            {
                imageBg.sizeDelta = new Vector2(bigX, imageBg.sizeDelta.y);
                particleNode.localScale = new Vector3(particleBigScale, particleScale.y, particleScale.z);
                particleNode.localPosition = new Vector3(particleBigposX, particlePos.y, particlePos.z);
            }
            else
            {
                imageBg.sizeDelta = new Vector2(smallX, imageBg.sizeDelta.y);
                particleNode.localScale = new Vector3(particleScale.y, particleScale.y, particleScale.z);
                particleNode.localPosition = new Vector3(0, particlePos.y, particlePos.z);
            }
        }

        /// <summary>
        /// Re-evaluates the marker on the four bomb cards, through the same card component that
        /// InitBomb fills, after the marked ranks in GuideXLManager change.
        /// </summary>
        public void RefreshBao()
        {
            for (int i = 2; i < 6; i++)
            {
                transform.Find($"infoNode/fourcards/card{i}").gameObject.TryAddComponent<GuideXLDisCardComponent>().RefreshBao();
            }
        }

        public void InitBurst(int[][] history)
        {
            if (num == null)
            {
                Init();
            }
            isBurst = true;
            // A joker is shown whenever history[1] has any entry; burstCount is the total of both
            // lists.
            isBurstJoker = history[1].Length > 0;
            burstCount = history[0].Length + history[1].Length;

            SetBurstState(isBurst);
            if (MonoSingleton<GuideXLManager>.Instance.isShowBurstEff)
            {
                particleNode.gameObject.SetActiveEx((isBurst && burstCount >= effThresold));
            }
            else
            {
                particleNode.gameObject.SetActiveEx(false);
            }
            cardJoker.gameObject.SetActiveEx(isBurstJoker);

            // Resets the glow to its baseline before the bombed branch possibly widens it again.
            particleNode.localScale = new Vector3(particleScale.y, particleScale.y, particleScale.z);
            particleNode.localPosition = new Vector3(0f, particlePos.y, particlePos.z);
            // If the bomb cards are already shown, the row stays at normalX. Otherwise the row
            // moves to jokerX, the background narrows and cards 2 to 5 are hidden, leaving only
            // the joker slot.
            if (isBombed)
            {
                if (isBurstJoker)
                {
                    particleNode.localScale = new Vector3(particleBigScale, particleScale.y, particleScale.z);
                    particleNode.localPosition = new Vector3(particleBigposX, particlePos.y, particlePos.z);
                    imageBg.sizeDelta = new Vector2(bigX, imageBg.sizeDelta.y);
                }
                cardNode.localPosition = new Vector3(normalX, cardNode.localPosition.y, cardNode.localPosition.z);
            }
            else
            {
                cardNode.localPosition = new Vector3(jokerX, cardNode.localPosition.y, cardNode.localPosition.z);
                imageBg.sizeDelta = new Vector2(smallX, imageBg.sizeDelta.y);
                for (int i = 2; i < 6; i++)
                {
                    var cardObj = transform.Find($"infoNode/fourcards/card{i}").gameObject;
                    cardObj.SetActiveEx(false);
                }
            }
            // Counts are refreshed last, from the same history used for the flags.
            UpdateNumber(history);
        }

        /// <summary>
        /// bombNode and Image are always shown opposite each other: the bomb panel when burst, the
        /// plain image otherwise.
        /// </summary>
        public void SetBurstState(bool _isBurst)
        {
            transform.Find("infoNode/bombNode").gameObject.SetActiveEx(_isBurst);
            transform.Find("infoNode/Image").gameObject.SetActiveEx(!_isBurst);
        }

        public void SetNumber(int count)
        {
            if (num == null)
            {
                Init();
            }
            num.text = count.ToString();
        }

        /// <summary>
        /// Has its own lazy Init check, so it works even if called before any other method.
        /// </summary>
        public void SetJokerNumber(int count)
        {
            if (jokerNum == null)
            {
                Init();
            }
            jokerNum.text = count.ToString();
        }
    }
}
