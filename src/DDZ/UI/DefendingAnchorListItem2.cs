/*
 * Fills one anchor list row from a DefendingAnchorListCell. It works like the first list item but
 * reads DefendingAnchorMgr._defendAnchorListData2 and adds styling. Each state branch picks an
 * active look (enableBg and iconBg, darker colour tags) or an inactive look (disableBg and headBg,
 * white and yellow tags), and sets names, vault label and amount to match. A state-1 row whose
 * item has a positive round shows a round label instead of statusText. Awake must cache the
 * children before InitItemInfo. The same one-second countdown calls Over once startTime plus one
 * second has passed.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DefendingAnchorListItem2 : MonoBehaviour
    {
        private Button goBtn;
        /// <summary>
        /// Kept as a Transform rather than a Button, since only its visibility is switched.
        /// </summary>
        private Transform disGoBtn;
        private Button detailBtn;
        private Text userName;
        private Transform userIcon;
        private Text statusText;
        private Coroutine timeCountDownC;
        private Text poolChip;
        /// <summary>
        /// Container shown in place of statusText while item.round is above 0; fightingTxt inside
        /// it holds the round text.
        /// </summary>
        private Transform fighting;
        private Text fightingTxt;
        private Text poolChipTitle;
        /// <summary>
        /// The four backgrounds work in pairs: enableBg with iconBg for the active look, disableBg
        /// with headBg for the inactive one. The state branches below set all four.
        /// </summary>
        private Transform enableBg;
        private Transform disableBg;
        private Transform iconBg;
        private Transform headBg;

        /// <summary>
        /// Kept so TimeCountDown and Over can read startTime and anchorId after InitItemInfo has
        /// returned.
        /// </summary>
        private DefendingAnchorListCell anchorItem;
        private void Awake()
        {
            goBtn = UITools.GetChild("btn_go", this.transform).GetComponent<Button>();
            disGoBtn = UITools.GetChild("disBtn_go", this.transform);
            detailBtn = UITools.GetChild("detailBtn", this.transform).GetComponent<Button>();
            userIcon = UITools.GetChild("userIcon", this.transform);
            // The icon stays hidden until InitItemInfo has given it an avatar URL.
            userIcon.gameObject.SetActive(false);
            userName = UITools.GetChild("anchorName", this.transform).GetComponent<Text>();
            statusText = UITools.GetChild("statusText", this.transform).GetComponent<Text>();
            poolChip = UITools.GetChild("poolChip", this.transform).GetComponent<Text>();
            fighting = UITools.GetChild("fighting", this.transform);
            fightingTxt = UITools.GetChild("fighting/fightingTxt", this.transform).GetComponent<Text>();
            poolChipTitle = UITools.GetChild("poolChipTitle", this.transform).GetComponent<Text>();
            enableBg = UITools.GetChild("enableBg", this.transform);
            disableBg = UITools.GetChild("disableBg", this.transform);
            iconBg = UITools.GetChild("iconBg", this.transform);
            headBg = UITools.GetChild("headBg", this.transform);
        }

        public void InitItemInfo(DefendingAnchorListCell item)
        {
            this.anchorItem = item;
            userIcon.GetComponent<URLRawImage>().ImgUrl = item.avatar;
            userIcon.gameObject.SetActive(true);
            if (item.poolChip == 0)
            {
                poolChip.text = "0";
            }
            else
            {
                poolChip.text = GameCommon.ConvertLongNum2DisplayStr(item.poolChip);
            }

            // Three cases: state 1, state 2, and any other value, which falls to the final else.
            if (item.state == 1)
            {
                //1开启
                int anchorTime = DefendingAnchorMgr.Instance._defendAnchorListData2.anchorTime;
                // anchorTime comes from the second list data set; 0 or -1 gives every state-1 row
                // the active look and the go button.
                if (anchorTime == 0 || anchorTime == -1)
                {
                    // Name, vault label and amount are wrapped in Unity rich-text colour tags; the
                    // same three darker colours return in each active-look branch.
                    userName.text = $"<color=#845846>{item.name}</color>";
                    poolChipTitle.text = $"<color=#AC502A>金库</color>";
                    poolChip.text = $"<color=#d96836>{GameCommon.ConvertLongNum2DisplayStr(item.poolChip)}</color>";

                    goBtn.gameObject.SetActive(true);
                    disGoBtn.gameObject.SetActive(false);
                    detailBtn.gameObject.SetActive(false);
                    enableBg.gameObject.SetActive(true);
                    disableBg.gameObject.SetActive(false);
                    iconBg.gameObject.SetActive(true);
                    headBg.gameObject.SetActive(false);

                    // A positive round swaps the status text for the fighting label, for example
                    // round 3 gives "第3轮"; 0 or below shows "开启中".
                    if (item.round > 0)
                    {
                        fighting.gameObject.SetActive(true);
                        statusText.gameObject.SetActive(false);
                        fightingTxt.text = $"第{item.round}轮";
                    }
                    else
                    {
                        fighting.gameObject.SetActive(false);
                        statusText.gameObject.SetActive(true);
                        statusText.text = "开启中";
                    }
                }
                else
                {
                    userName.text = $"<color=#845846>{item.name}</color>";
                    poolChipTitle.text = $"<color=#AC502A>金库</color>";
                    poolChip.text = $"<color=#d96836>{GameCommon.ConvertLongNum2DisplayStr(item.poolChip)}</color>";

                    // With any other anchorTime, only the logged-in user's own row keeps the
                    // active look; the others are switched to white and yellow text and the
                    // inactive backgrounds.
                    if (item.anchorId == UserData.Instance.userId)
                    {
                        //当前的玩家时庄家
                        goBtn.gameObject.SetActive(true);
                        disGoBtn.gameObject.SetActive(false);
                        detailBtn.gameObject.SetActive(false);
                        enableBg.gameObject.SetActive(true);
                        disableBg.gameObject.SetActive(false);
                        iconBg.gameObject.SetActive(true);
                        headBg.gameObject.SetActive(false);

                        if (item.round > 0)
                        {
                            fighting.gameObject.SetActive(true);
                            statusText.gameObject.SetActive(false);
                            fightingTxt.text = $"第{item.round}轮";
                        }
                        else
                        {
                            fighting.gameObject.SetActive(false);
                            statusText.gameObject.SetActive(true);
                            statusText.text = "开启中";
                        }
                    }
                    else
                    {
                        userName.text = $"<color=#FFFFFF>{item.name}</color>";
                        poolChipTitle.text = $"<color=#FFFFFF>金库</color>";
                        poolChip.text = $"<color=#FFEA78>{GameCommon.ConvertLongNum2DisplayStr(item.poolChip)}</color>";
                        goBtn.gameObject.SetActive(false);
                        detailBtn.gameObject.SetActive(false);
                        disGoBtn.gameObject.SetActive(true);
                        enableBg.gameObject.SetActive(false);
                        disableBg.gameObject.SetActive(true);
                        iconBg.gameObject.SetActive(false);
                        headBg.gameObject.SetActive(true);
                        // Inactive rows show their start time as "MM/dd HH:mm", for example "03/15
                        // 20:30".
                        statusText.text = GameUtils.ConvertIntDatetime(item.startTime).ToString("MM/dd HH:mm");
                    }
                }
            }
            else if (item.state == 2)
            {
                userName.text = $"<color=#845846>{item.name}</color>";
                poolChipTitle.text = $"<color=#AC502A>金库</color>";
                poolChip.text = $"<color=#d96836>{GameCommon.ConvertLongNum2DisplayStr(item.poolChip)}</color>";
                goBtn.gameObject.SetActive(false);
                detailBtn.gameObject.SetActive(true);
                disGoBtn.gameObject.SetActive(false);

                fighting.gameObject.SetActive(false);
                statusText.gameObject.SetActive(true);
                enableBg.gameObject.SetActive(true);
                disableBg.gameObject.SetActive(false);
                iconBg.gameObject.SetActive(true);
                headBg.gameObject.SetActive(false);
                statusText.text = "<color=#FFFFFF>查看详情</color>";
            }
            else
            {
                userName.text = $"<color=#FFFFFF>{item.name}</color>";
                poolChipTitle.text = $"<color=#FFFFFF>金库</color>";
                poolChip.text = $"<color=#FFEA78>{GameCommon.ConvertLongNum2DisplayStr(item.poolChip)}</color>";
                goBtn.gameObject.SetActive(false);
                detailBtn.gameObject.SetActive(false);
                disGoBtn.gameObject.SetActive(true);

                fighting.gameObject.SetActive(false);
                statusText.gameObject.SetActive(true);
                enableBg.gameObject.SetActive(false);
                disableBg.gameObject.SetActive(true);
                iconBg.gameObject.SetActive(false);
                headBg.gameObject.SetActive(true);
                // anchorItem is the same object as item; a startTime of 0 or -1 shows "未开启",
                // otherwise the formatted start time.
                if (anchorItem.startTime == 0 || anchorItem.startTime == -1)
                {
                    statusText.text = "<color=#FFFFFF>未开启</color>";
                }
                else
                {
                    statusText.text = $"<color=#FFFFFF>{GameUtils.ConvertIntDatetime(item.startTime).ToString("MM/dd HH:mm")}</color>";
                }
            }
            // Listeners are cleared before adding, so a reused row does not stack handlers; both
            // lambdas capture this call's item.
            goBtn.onClick.RemoveAllListeners();
            goBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                DefendingAnchorMgr.Instance.roomId = item.roomId;
                DefendingAnchorMgr.Instance.anchorId = item.anchorId;
                DefendingAnchorMgr.Instance.SendInfo(item.roomId, item.anchorId);
            });

            detailBtn.onClick.RemoveAllListeners();
            // Like go, detail sets the manager's roomId and anchorId and sends SendInfo; it also
            // logs a "Battle" tracking event with the anchorId.
            detailBtn.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("effect_btn_click", null);
                DefendingAnchorMgr.Instance.roomId = item.roomId;
                DefendingAnchorMgr.Instance.anchorId = item.anchorId;
                DefendingAnchorMgr.Instance.SendInfo(item.roomId, item.anchorId);
                EvmeTia.GAManager.Instance.track(EvmeTia.GAManager.EventType.game, "Battle", new string[] { "card1", "enterList", "card2", item.anchorId.ToString() } );
            });
            // At most one countdown runs per row: any earlier one is stopped, and a new one starts
            // only while startTime is still ahead of the current universal seconds.
            if (timeCountDownC != null)
            {
                StopCoroutine(timeCountDownC);
                timeCountDownC = null;
            }
            if (item.startTime - GameUtils.GetUniversalTimeSec() > 0)
            {
                timeCountDownC = StartCoroutine(TimeCountDown());
            }
        }

        // 倒计时
        private IEnumerator TimeCountDown()
        {
            // Loops until Over stops it; the first check comes only one second after the start.
            while (true)
            {
                yield return new WaitForSeconds(1);
                // The +1 delays the switch by a second: with startTime 1000, the check passes at
                // now 1001 (1000 + 1 - 1001 = 0).
                if (anchorItem.startTime + 1 - GameUtils.GetUniversalTimeSec() <= 0)
                {
                    Over(); //结束
                }
            }
        }

        /// <summary>
        /// Over is called from inside TimeCountDown, so StopCoroutine ends that loop at its next
        /// yield. It changes only the go buttons and statusText; the backgrounds, colours and round
        /// label stay as InitItemInfo set them.
        /// </summary>
        void Over()
        {
            if (timeCountDownC != null)
            {
                StopCoroutine(timeCountDownC);
            }
            //赶紧监测一下，自己当前有没有在庄上位置
            if (DefendingAnchorMgr.Instance._defendAnchorListData2.isAnchor == 1 && DefendingAnchorMgr.Instance._defendAnchorListData2.anchorTime > 0)
            {
                //当前的玩家时庄家
                if (anchorItem.anchorId == UserData.Instance.userId)
                {
                    goBtn.gameObject.SetActive(true);
                    disGoBtn.gameObject.SetActive(false);
                    disGoBtn.gameObject.SetActive(false);
                    statusText.text = "开启中";
                }
            }
            else
            {
                goBtn.gameObject.SetActive(true);
                disGoBtn.gameObject.SetActive(false);
                disGoBtn.gameObject.SetActive(false);
                statusText.text = "开启中";
            }
        }
    }
}
