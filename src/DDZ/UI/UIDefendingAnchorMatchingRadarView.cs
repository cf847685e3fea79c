/*
 * Runs the matching radar. Attackers are polled from the server and float as avatars around the
 * anchor icon, while the defender team's avatars fill a fixed slot grid. All match state lives in
 * the DefendingAnchorMgr singleton. OnRefresh moves attackers from each radar event into
 * _matchingRadarQueue, using _matchUserList to skip user ids already seen. Create takes one
 * attacker from that queue per animated item. Enabling the view registers three event handlers and
 * starts Init. Disabling or closing calls Clear, which resets the shared queue, seen-list and
 * _supeiResult, so the next opening starts empty.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIDefendingAnchorMatchingRadarView : UIAniBaseView
    {
        GameObject anchorIcon;
        /// <summary>
        /// Number of radar items currently alive. Create increments it, and the fade-out callback
        /// decrements it.
        /// </summary>
        int max = 0;
        GameObject cellItem;
        Button btn_x;
        /// <summary>
        /// Handles to the polling and spawning loops, kept so Init can stop them before starting
        /// new ones.
        /// </summary>
        Coroutine requestRoutine;
        Coroutine viewRoutine;

        public override void initView()
        {
            Transform contentRoot = transform.Find("ContentRoot");

            anchorIcon = contentRoot.Find("HeadIconBox/anchorIcon").gameObject;

            cellItem = contentRoot.Find("prefabs/DefendingAnchorMatchingRadarItem").gameObject;

            btn_x = contentRoot.Find("btn_close").GetComponent<Button>();

            btn_x.onClick.RemoveAllListeners();
            // Clear runs before closing so the shared match state is reset even if the window is
            // reopened later.
            btn_x.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                Clear();
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMatchingRadarView>();
                
            });
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // A new queue on each enable drops attackers left over from a previous opening.
            Singleton<DefendingAnchorMgr>.Instance._matchingRadarQueue = new Queue<DefendingAnchorMatchingRadarVo>();

            EventCenter.Instance.Register(EventID.EVT_DEFENDING_MATCHING_RADAR_ITENS, OnRefresh);
            EventCenter.Instance.Register(EventID.EVT_DEFENDING_ANCHOR_OVER, OnOver);
            EventCenter.Instance.Register(EventID.EVT_DEFENDING_ANCHOR_INFOS, OnRefreshDefendingAnchorInfo);

            // Both branches call Init. Only a defender also sends an info request first and,
            // below, opens UIDefendingAnchorRoundPlayView on top of this view.
            if (Singleton<DefendingAnchorMgr>.Instance.IsDefender())
            {
                Singleton<DefendingAnchorMgr>.Instance.SendInfo(
                Singleton<DefendingAnchorMgr>.Instance.roomId,
                Singleton<DefendingAnchorMgr>.Instance.anchorId);

                Init();
            }
            else
            {
                Init();
            }
            if (Singleton<DefendingAnchorMgr>.Instance.IsDefender())
            {
                MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIDefendingAnchorRoundPlayView>();
            }
            
        }

        /// <summary>
        /// Unregisters exactly the three handlers added in OnEnable, so a later opening does not
        /// register them twice.
        /// </summary>
        protected override void OnDisable()
        {
            base.OnDisable();
            Clear();
            EventCenter.Instance.Unregister(EventID.EVT_DEFENDING_MATCHING_RADAR_ITENS, OnRefresh);
            EventCenter.Instance.Unregister(EventID.EVT_DEFENDING_ANCHOR_OVER, OnOver);
            EventCenter.Instance.Unregister(EventID.EVT_DEFENDING_ANCHOR_INFOS, OnRefreshDefendingAnchorInfo);
        }

        private void OnRefreshDefendingAnchorInfo()
        {
            Init();
        }

        /// <summary>
        /// Init runs on enable and again on each info event. Every call restarts the pair of
        /// polling and spawning coroutines, and these also stop when the object is disabled.
        /// </summary>
        public void Init()
        {
            // The defender slots are filled only when _supeiResult is set, but the coroutines
            // below are restarted either way.
            if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null)
            {
                anchorIcon.GetComponent<URLRawImage>().ImgUrl = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.anchorInfo.avatar;

                List<DefendingAnchor> userList = Singleton<DefendingAnchorMgr>.Instance._defendingAnchorInfo.defenderList;
                int userCount = 0;
                string userListPath = "";
                // The seven-star layout has 13 slots under sevenStarUserList; the normal one has
                // 10 under userList. Each slot is named userItem1 to userItemN.
                if (Singleton<DefendingAnchorMgr>.Instance.IsSevenStarDefendingAnchor())
                {
                    userCount = 13;
                    userListPath = "ContentRoot/sevenStarUserList/";
                }
                else
                {
                    userCount = 10;
                    userListPath = "ContentRoot/userList/";
                }
                for (int i = 0; i < userCount; i++)
                {
                    Transform item = transform.Find(userListPath + "userItem" + (i + 1));
                    URLRawImage userIcon = item.Find("userIcon").GetComponent<URLRawImage>();
                    // A missing or null entry hides its slot. An eliminated defender keeps its
                    // slot, but SetImgMaterial(true) changes its avatar's material.
                    if (userList.Count > i && userList[i] != null)
                    {
                        item.gameObject.SetActive(true);
                        userIcon.ImgUrl = userList[i].avatar;
                        userIcon.SetImgMaterial(userList[i].state == AnchorStateEnum.ELIMINATED);
                    }
                    else
                    {
                        item.gameObject.SetActive(false);
                    }
                }
            }
            // Stopping the old loops first keeps repeated info events from stacking several
            // polling and spawning loops.
            if (requestRoutine != null) StopCoroutine(requestRoutine);
            if (viewRoutine != null) StopCoroutine(viewRoutine);
            requestRoutine = StartCoroutine(RequestMatchingRadar());

            viewRoutine = StartCoroutine(MatchingRadarView());
        }

        /// <summary>
        /// Requests 10 attackers right away and then every 3 seconds. While _supeiResult is null it
        /// sends nothing but keeps looping, so polling resumes once the value is set again.
        /// </summary>
        private IEnumerator RequestMatchingRadar()
        {
            while (true)
            {
                if (Singleton<DefendingAnchorMgr>.Instance._supeiResult != null)
                {
                    Singleton<DefendingAnchorMgr>.Instance.SendGetAttacker(
                        Singleton<DefendingAnchorMgr>.Instance.roomId,
                        Singleton<DefendingAnchorMgr>.Instance.anchorId,
                        10);
                }
                yield return new WaitForSeconds(3);
            }
        }

        /// <summary>
        /// Every 0.6 s it tries to spawn one item. max counts live items, so while 11 or more are
        /// alive this loop stops spawning, and only the chain started by each faded-out item keeps
        /// creating more.
        /// </summary>
        private IEnumerator MatchingRadarView()
        {
            while (true)
            {
                yield return new WaitForSeconds(.6f);
                if (max <= 10)
                {
                    Create();
                }
            }
        }

        /// <summary>
        /// An attacker returned by several polls is queued only once until Clear resets
        /// _matchUserList. The ContainsKey check also keeps Dictionary.Add from throwing on a user
        /// id that repeats within one list.
        /// </summary>
        private void OnRefresh()
        {
            foreach (DefendingAnchorMatchingRadarVo item in Singleton<DefendingAnchorMgr>.Instance._defendingAnchorMatchingRadarItemsInfo.attackerList)
            {
                if (!Singleton<DefendingAnchorMgr>.Instance._matchUserList.ContainsKey(item.userId))
                {
                    Singleton<DefendingAnchorMgr>.Instance._matchingRadarQueue.Enqueue(item);
                    Singleton<DefendingAnchorMgr>.Instance._matchUserList.Add(item.userId, item);
                }
            }
        }

        /// <summary>
        /// Closing here and then clearing resets the shared state even if the window is already
        /// closed.
        /// </summary>
        private void OnOver()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIDefendingAnchorMatchingRadarView>();
            Clear();
        }

        /// <summary>
        /// Does nothing when the queue is empty. This also ends the chain in which each faded-out
        /// item calls Create again.
        /// </summary>
        private void Create()
        {
            if (Singleton<DefendingAnchorMgr>.Instance._matchingRadarQueue.Count > 0)
            {
                Transform headBox = transform.Find("ContentRoot/HeadIconBox");
                Transform item = null;
                item = Instantiate(cellItem, headBox).transform;
                max++;
                // Random.Range with int arguments excludes the upper bound, so itemX and itemY are
                // each 1 or 2. Value 1 picks the positive side and 2 the negative side: x falls
                // between 150 and 300 from the center on either side, and y between 150 and 200
                // above or below.
                int itemX = UnityEngine.Random.Range(1, 3);
                int itemY = UnityEngine.Random.Range(1, 3);

                //随机一个坐标
                item.transform.localPosition = new Vector3(UnityEngine.Random.Range(itemX == 1 ? 150 : -150, itemX == 1 ? 300 : -300), UnityEngine.Random.Range(itemY == 1 ? 150 : -150, itemY == 1 ? 200 : -200), 0);
                //前往目标点
                item.transform.GetComponent<CanvasGroup>().DOFade(1f, 1F).onComplete = (() =>
                {
                    // Timeline of one item: a 1 s fade-in, then a linear 8 s move toward
                    // anchorIcon. The callback at 3 s kills that move, so the item covers about
                    // 3/8 of the distance. It then fades out over 1 s and is destroyed, about 5 s
                    // after it was spawned.
                    Sequence quence = DOTween.Sequence();
                    quence.Append(item.transform.DOLocalMove(anchorIcon.transform.localPosition, 8f).SetEase(Ease.Linear));
                    quence.InsertCallback(3, () =>
                    {
                        quence.Kill();
                        item.transform.GetComponent<CanvasGroup>().DOFade(0f, 1F).onComplete = (() =>
                        {
                            Destroy(item.gameObject);
                            // max drops before the replacement Create, so a live item counts only
                            // while it is on screen.
                            max--;
                            Create();
                        });
                    });
                });

                // The component is added at runtime if the prefab lacks it.
                DefendingAnchorMatchingRadarItem itemView = item.GetComponent<DefendingAnchorMatchingRadarItem>();
                if (itemView == null)
                {
                    itemView = item.gameObject.AddComponent<DefendingAnchorMatchingRadarItem>();
                }
                // The item was already counted in max before this dequeue. Create only runs with a
                // non-empty queue, so Dequeue cannot throw here.
                DefendingAnchorMatchingRadarVo data = Singleton<DefendingAnchorMgr>.Instance._matchingRadarQueue.Dequeue();

                itemView.InitItemInfo(data);
            }
        }

        /// <summary>
        /// Setting _supeiResult to null stops both the polling requests and the slot fill in Init
        /// until it is set again. The new queue and dictionary drop every queued and seen attacker.
        /// </summary>
        private void Clear()
        {
            Singleton<DefendingAnchorMgr>.Instance._supeiResult = null;
            Singleton<DefendingAnchorMgr>.Instance._defendingAnchorMatchingRadarItemsInfo = null;
            Singleton<DefendingAnchorMgr>.Instance._matchingRadarQueue = null;
            Singleton<DefendingAnchorMgr>.Instance._matchingRadarQueue = new Queue<DefendingAnchorMatchingRadarVo>();
            Singleton<DefendingAnchorMgr>.Instance._matchUserList = null;
            Singleton<DefendingAnchorMgr>.Instance._matchUserList = new Dictionary<int, DefendingAnchorMatchingRadarVo>();
        }
    }
}
