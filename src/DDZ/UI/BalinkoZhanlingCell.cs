/*
 * Renders one tier of the Balinko battle-pass reward track: a grade label, a free reward slot and
 * a paid reward slot, both read from ActivityBalinkoMgr.battleRwsInfo at the same index. Each slot
 * is an ItemNode whose overlays follow the reward state: 0 shows the got mark, 1 the highlight
 * frame and 2 the mask. Clicking a highlighted slot asks the manager to claim rewards; any other
 * click raises UI_BALINKO_ONCLICKZHANLINGCELL with the slot's position and item id. The index is
 * stored so RefreshCellView can re-read the manager's current data.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class BalinkoZhanlingCell : EnhancedScrollerCellView
    {
        public class ItemNode
        {
            GameObject resGo;
            Button btnRoot;
            Image imgBg;
            Image imgIcon;
            Text txtNum;
            GameObject objGet;
            GameObject objLock;
            GameObject objMask;
            GameObject objLight;
            string itemId;

            /// <summary>
            /// Expects a Button on the root and children bg, bg/icon, bg/num, get, mask and
            /// eff_frame. The lock child is optional and stays null when absent.
            /// </summary>
            public ItemNode(Transform item)
            {
                resGo = item.gameObject;
                btnRoot = item.GetComponent<Button>();
                btnRoot.onClick.AddListener(OnClick);
                imgBg = item.Find("bg").GetComponent<Image>();
                imgIcon = item.Find("bg/icon").GetComponent<Image>();
                txtNum = item.Find("bg/num").GetComponent<Text>();
                objGet = item.Find("get").gameObject;
                objLock = item.Find("lock")?.gameObject;
                objMask = item.Find("mask").gameObject;
                objLight = item.Find("eff_frame").gameObject;
            }

            public void SetData(string itemId, long count)
            {
                this.itemId = itemId;
                GameCommon.LoadItemQualityBgByItemId(imgBg, itemId, count);
                GameCommon.LoadImageByItemId(imgIcon, "item", itemId, "imagePath");
                txtNum.text = GameCommon.ConvertLongNum2DisplayStr(count);
            }

            public void SetActive(bool active)
            {
                GameObjectEx.SetActiveEx(resGo, active);
            }

            public void SetGet(bool get)
            {
                GameObjectEx.SetActiveEx(objGet, get);
            }

            public void SetMask(bool mask)
            {
                GameObjectEx.SetActiveEx(objMask, mask);
            }

            /// <summary>
            /// Does nothing when the slot has no lock child.
            /// </summary>
            public void SetLock(bool isLock)
            {
                objLock?.SetActiveEx(isLock);
            }


            public void SetLight(bool light)
            {
                GameObjectEx.SetActiveEx(objLight, light);
            }


            /// <summary>
            /// The highlight frame doubles as the claimable flag. If it is active, the click sends
            /// the claim request and returns without raising the tooltip event.
            /// </summary>
            void OnClick()
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                if (objLight.activeSelf)
                {
                    Singleton<ActivityBalinkoMgr>.Instance.ReqReceiveMarblesBattleRws();
                    return;
                }
                CellData cellData = new CellData();
                cellData.pos = resGo.transform.position;
                cellData.itemId = itemId;
                EventCenter.Instance.SendEvent(UIEventType.UI_BALINKO_ONCLICKZHANLINGCELL, cellData);
            }
        }

        public class CellData
        {
            public Vector3 pos;
            public string itemId;
        }

        Transform ui_item1;
        Transform ui_item2;
        RectTransform ui_progress1;
        RectTransform ui_progress2;
        Text ui_index;
        ItemNode item1;
        ItemNode item2;
        /// <summary>
        /// True when the activity has no product. It decides whether the paid slot may light up or
        /// stays locked.
        /// </summary>
        bool isPay;
        int index;
        void Awake()
        {
            ui_item1 = transform.Find("ui_item1");
            ui_item2 = transform.Find("ui_item2");
            ui_progress1 = transform.Find("Image1/ui_progress1").GetComponent<RectTransform>();
            ui_progress2 = transform.Find("Image1/ui_progress2").GetComponent<RectTransform>();
            ui_index = transform.Find("Image/ui_index").GetComponent<Text>();
            item1 = new ItemNode(ui_item1);
            item2 = new ItemNode(ui_item2);
        }

        /// <summary>
        /// index must be valid in both normalRewards and payRewards. Only the first reward of each
        /// tier is shown.
        /// </summary>
        public void SetData(int index)
        {
            this.index = index;
            MarblesBattleRwsInfoResult rwsInfo = Singleton<ActivityBalinkoMgr>.Instance.battleRwsInfo;
            MarblesBattleRwsReward normalReward = rwsInfo.normalRewards[index];
            MarblesBattleRwsReward payReward = rwsInfo.payRewards[index];
            // A grade of 0 or below is shown as 1.
            ui_index.text = (normalReward.grade > 0 ? normalReward.grade : 1).ToString();
            isPay = rwsInfo.product == null;
            if (normalReward.rewards == null || normalReward.rewards.Count == 0)
            {
                this.item1.SetActive(false);
            }
            else
            {
                this.item1.SetActive(true);
                this.item1.SetData(normalReward.rewards[0].itemId, normalReward.rewards[0].count);
                // Each overlay is set on every call, so a reused cell drops whatever state the
                // previous tier left. A state outside 0 to 2 turns all three overlays off.
                this.item1.SetGet(normalReward.state == 0);
                this.item1.SetMask(normalReward.state == 2);
                this.item1.SetLight(normalReward.state == 1);
            }
            if (payReward.rewards == null || payReward.rewards.Count == 0)
            {
                this.item2.SetActive(false);
            }
            else
            {
                this.item2.SetActive(true);
                this.item2.SetData(payReward.rewards[0].itemId, payReward.rewards[0].count);
                this.item2.SetGet(payReward.state == 0);
                this.item2.SetMask(payReward.state == 2);
                // When isPay is true, the paid slot lights when its state is 1 and its lock is
                // hidden. Otherwise it never lights, so clicks on it only raise the tooltip event,
                // and the lock is shown.
                if (isPay)
                {
                    this.item2.SetLight(payReward.state == 1);
                    this.item2.SetLock(false);
                }
                else
                {
                    this.item2.SetLight(false);
                    this.item2.SetLock(true);
                }
            }

        }


        /// <summary>
        /// Re-runs SetData with the stored index so the cell shows the manager's current data for
        /// the same tier.
        /// </summary>
        public override void RefreshCellView()
        {
            base.RefreshCellView();
            SetData(index);
        }
    }
}
