/*
 * Shows a matching radar for the matched streamer. While the view is enabled, it asks the sniper
 * anchor manager for radar data once a second and merges each reply into a shared queue, skipping
 * users it has already seen. Every 0.6 seconds it spawns an item from that queue, which fades in,
 * drifts toward the anchor's avatar and then fades out. All of this state lives in the manager
 * singleton, and ClearData resets it whenever the window closes, whether through the button or the
 * over event. The max field counts the items still on screen and links the spawn loop to the end
 * of each item.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace DDZ.UI
{
    public class UISniperAnchorMatchingRadarView : UIAniBaseView
    {
        private GameObject anchorIcon;
        // 累加
        private int max = 0;
        // 条目cell
        private GameObject cellItem;
        private Button btn_x;

        public override void initView()
        {
            Transform root = transform.Find("ContentRoot");
            anchorIcon = root.Find("HeadIconBox/anchorIcon").gameObject;
            cellItem = root.Find("prefabs/SniperAnchorMatchingRadarItem").gameObject;
            btn_x = root.Find("btn_close").GetComponent<Button>();
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(delegate ()
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorMatchingRadarView>();
                // Runs after CloseWindow, so the manager's match result, queue and seen-user list
                // are empty for the next session.
                ClearData();
            });
        }
           
        protected override void OnEnable()
        {
            base.OnEnable();
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MATCHRADARUPDATE, OnRefresh);
            EventCenter.Instance.Register(UIEventType.UI_SNIPERANCHOR_MATCHRADAROVER, OnOver);
            // Init starts both coroutines. Unity stops coroutines when the object is disabled, so
            // each enable begins a fresh pair.
            Init();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MATCHRADARUPDATE, OnRefresh);
            EventCenter.Instance.Unregister(UIEventType.UI_SNIPERANCHOR_MATCHRADAROVER, OnOver);
        }

        public void Init()
        {
            if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null)
            {
                anchorIcon.GetComponent<URLRawImage>().ImgUrl = Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerAvatar;
            }
            StartCoroutine(RequestMatchingRadar());
            StartCoroutine(MatchingRadarView());
        }

        IEnumerator RequestMatchingRadar()
        {
            while (true)
            {
                if (Singleton<SniperAnchorMgr>.Instance.supeiResult != null)
                {
                    // Nothing is sent while supeiResult is null, but the loop keeps checking every
                    // second. Replies come back through the UPDATE event, which OnRefresh handles.
                    Singleton<SniperAnchorMgr>.Instance.SendMatchingRadar(6911, 10, Singleton<SniperAnchorMgr>.Instance.supeiResult.streamerId);
                }
                yield return new WaitForSeconds(1f);
            }
        }

        IEnumerator MatchingRadarView()
        {
            while (true)
            {
                yield return new WaitForSeconds(0.6f);
                // Caps spawning at about eleven live items; max drops as each item fades out, so
                // the loop spawns again once the count falls back under the cap.
                if (max <= 10)
                {
                    Create();
                }
            }
        }

        // 接收推送和请求接口回调的同一处理
        private void OnRefresh()
        {
            // Merges the latest list into the queue, keyed by userId. A user already in
            // matchUserList is skipped, so each user is queued at most once until ClearData
            // replaces the dictionary.
            foreach (var item in Singleton<SniperAnchorMgr>.Instance.matchingRadarItems.sniperList)
            {
                if (!Singleton<SniperAnchorMgr>.Instance.matchUserList.ContainsKey(item.userId))
                {
                    Singleton<SniperAnchorMgr>.Instance.matchingRadarQueue.Enqueue(item);
                    Singleton<SniperAnchorMgr>.Instance.matchUserList.Add(item.userId, item);
                }
            }
        }

        private void OnOver()
        {
            ClearData();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UISniperAnchorMatchingRadarView>();
        }

        // 子物体飞点
        private void Create()
        {
            // Does nothing when the queue is empty; the spawn loop tries again 0.6 seconds later.
            if (Singleton<SniperAnchorMgr>.Instance.matchingRadarQueue.Count > 0)
            {
                Transform parent = transform.Find("ContentRoot/HeadIconBox");
                Transform item = null;
                item = Instantiate(cellItem, parent).transform;
                max++;

                // The int overload of Random.Range excludes its upper bound, so xx and yy are each
                // 1 or 2 and choose a side. A value of 1 puts the item 150 to 300 units right and
                // 150 to 200 units up; 2 moves it to the mirrored negative side.
                int xx = UnityEngine.Random.Range(1, 3);
                int yy = UnityEngine.Random.Range(1, 3);

                item.transform.localPosition = new Vector3(UnityEngine.Random.Range(xx == 1 ? 150 : -150, xx == 1 ? 300 : -300), UnityEngine.Random.Range(yy == 1 ? 150 : -150, yy == 1 ? 200 : -200), 0);

                // Each item follows this timeline: a 1 s fade in, then an 8 s linear move toward
                // the avatar, then a 1 s fade out. The move is cut at its 5 s mark, so the item
                // stops about five eighths of the way there and lives about 7 s in total.
                item.GetComponent<CanvasGroup>().DOFade(1f, 1f).OnComplete(delegate ()
                {
                    Sequence quence = DOTween.Sequence();
                    quence.Append(item.transform.DOLocalMove(anchorIcon.transform.localPosition, 8f).SetEase(Ease.Linear));
                    quence.InsertCallback(5f, delegate ()
                    {
                        quence.Kill();
                        item.GetComponent<CanvasGroup>().DOFade(0f, 1f).OnComplete(delegate ()
                        {
                            GameObject.Destroy(item.gameObject);
                            // The slot is freed and Create is called at once, so a backlog can
                            // drain faster than the 0.6 s loop alone.
                            max--;
                            Create();
                        });
                    });
                });
                // The item's data is set up straight after the fade starts; the fade callbacks
                // above fire only later.
                SniperAnchorMatchingRadarItem comItem = item.GetComponent<SniperAnchorMatchingRadarItem>();
                if (comItem == null)
                {
                    comItem = item.gameObject.AddComponent<SniperAnchorMatchingRadarItem>();
                }
                MatchingRadarVo matchingRadarVo = Singleton<SniperAnchorMgr>.Instance.matchingRadarQueue.Dequeue();
                comItem.InitItemInfo(matchingRadarVo);
            }
        }
              

        /// <summary>
        /// Clears the match result and the radar items, and replaces the queue and the seen-user
        /// dictionary with empty ones, so a later session remembers no users.
        /// </summary>
        private void ClearData()
        {
            Singleton<SniperAnchorMgr>.Instance.supeiResult = null;
            Singleton<SniperAnchorMgr>.Instance.matchingRadarItems = null;
            Singleton<SniperAnchorMgr>.Instance.matchingRadarQueue = null;
            Singleton<SniperAnchorMgr>.Instance.matchingRadarQueue = new Queue<MatchingRadarVo>();
            Singleton<SniperAnchorMgr>.Instance.matchUserList = null;
            Singleton<SniperAnchorMgr>.Instance.matchUserList = new Dictionary<int, MatchingRadarVo>();
        }
    }
}
