/*
 * Shows the list of followed anchors for the current player or, during a table game, for the
 * seated player being viewed. InitView only sends a request; the list is filled later, when
 * UI_VILLAGEOFANCHOR_UPDATE_ATTENTION fires. That listener is registered in Awake and removed in
 * OnDestroy, so it keeps listening while the panel is disabled. RefreshAttentionView reuses the
 * rows under the result node and clones preNode for any extra rows.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class PersonalInfoVillage : MonoBehaviour
    {
        private Transform resultTrans;
        private Transform preNode;
        private Transform emptyNode;


        private Image partnerPic;
        private Image imgName;
        private Text txtName;
        private Image imgFavorability;

        private void Awake()
        {
            InitRoot();
            OnAddListener();
        }

        private void OnAddListener()
        {
            EventCenter.Instance.Register(UIEventType.UI_VILLAGEOFANCHOR_UPDATE_ATTENTION, RefreshAttentionView);
        }

        private void OnRemoveListener()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_VILLAGEOFANCHOR_UPDATE_ATTENTION, RefreshAttentionView);
        }

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }

        private void OnDestroy()
        {
            OnRemoveListener();
        }

        public void InitView()
        {
            if (MonoSingleton<TableManager>.Instance.IsInTableGame())
            {
                Table.TableSeat tableSeat = Singleton<PersonalInfoMgr>.Instance.GetUserSeatInfo();
                // With no seat info, no request is sent, but the favorability image is still
                // shown.
                if (tableSeat != null)
                {
                    Singleton<VillageOfAnchorMgr>.Instance.SendReqPsesonal(tableSeat.uid);
                }
                GameObjectEx.SetActiveEx(imgFavorability.gameObject,true);
            }
            else
            {
                Singleton<VillageOfAnchorMgr>.Instance.SendReqPsesonal(UserData.Instance.userId);
            }
        }

        private void InitRoot()
        {
            resultTrans = transform.Find("Scroll View/Viewport/result");
            preNode = transform.Find("preNode");
            emptyNode = transform.Find("empty");

            partnerPic = transform.Find("partner/maskParent/partnerPic")?.GetComponent<Image>();
            imgName = transform.Find("partner/imgName")?.GetComponent<Image>();
            txtName = transform.Find("partner/imgName/txtName")?.GetComponent<Text>();
            imgFavorability = transform.Find("partner/imgFavorability")?.GetComponent<Image>();
        }

        /// <summary>
        /// 设置关注
        /// </summary>
        public void RefreshAttentionView()
        {
            var data = Singleton<VillageOfAnchorMgr>.Instance.attentionData;
            // Rows are pooled. With 5 existing children and 3 entries, rows 0–2 are refilled and
            // rows 3–4 are hidden. With 7 entries, the 5 rows are reused and 2 clones of preNode
            // are added.
            for (int i = 0; i < data.list.Count; i++)
            {
                Transform node;
                if (i < resultTrans.childCount)
                {
                    node = resultTrans.GetChild(i);
                }
                else
                {
                    node = Instantiate(preNode, resultTrans);
                }
                SetItem(node, data.list[i]);
            }
            for (int i = data.list.Count; i < resultTrans.childCount; i++)
            {
                GameObjectEx.SetActiveEx(resultTrans.GetChild(i).gameObject, false);
            }
            // The empty-state node shows only when the list has no entries.
            GameObjectEx.SetActiveEx(emptyNode.gameObject, data.list.Count <= 0);
        }

        public void SetItem(Transform itemNode, VillageOfAnchorListInfo data)
        {
            // SetItem activates the row because pooled rows may have been hidden by an earlier,
            // shorter list.
            itemNode.Find("pic").GetComponent<URLRawImage>().ImgUrl = data.icon;
            itemNode.Find("name").GetComponent<Text>().text = data.name;
            GameObjectEx.SetActiveEx(itemNode.gameObject, true);
        }
    }
}
