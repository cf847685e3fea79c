/*
 * Shows a queued barrage notice as a popup that scales in, on a cycle that repeats every five
 * seconds and starts from initView. Each cycle destroys the previous popup first. It dequeues and
 * shows the next BarrageItem only when the queue has entries, the saved switch is 0 or 2, and the
 * login view, the attestation view and table play are all inactive. Otherwise the item stays
 * queued for a later cycle.
 */
using UnityEngine;
using DG.Tweening;

namespace DDZ.UI
{
    public class UISniperAnchorPopView : UIBaseView
    {
        private Transform root;

        private GameObject sniperAnchorPopSampleItem;

        private GameObject popObj;

        public override void initView()
        {
            root = transform.Find("ContentRoot");
            sniperAnchorPopSampleItem = root.Find("sniperAnchorPopItem").gameObject;
            PlaySniperAnchorPop();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Init();
        }

        private void Init()
        {
        }

        private void PlaySniperAnchorPop()
        {
            //有正在弹出的窗口，弹窗会被隐藏，因此不播放
            bool windowActive = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILoginView>();
            //☆实名认证☆ 窗口在场时，弹窗会被隐藏，因此不播放
            bool uIAttestationView = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIAttestationView>();
            //页面切换的时候可能还没获取到玩家开关切换配置，导致残留,以防万一还是销毁
            int isGift = PlayerPrefs.GetInt("sniperAnchorBarrageSwitch");
            //是否处于游戏场景中，游戏中以视频播放为主，不显示该弹窗公告
            bool tableBeingPlayed = MonoSingleton<TableManager>.Instance.IsInTablePlaying();
            // The old popup is destroyed every cycle, even when no new one is shown.
            if (popObj)
            {
                GameObject.Destroy(popObj);
            }
            float delay = 5f;
            if (Singleton<SniperAnchorMgr>.Instance.popQueue.Count > 0)
            {
                // PlayerPrefs.GetInt returns 0 for a key that was never saved, so an unsaved
                // switch passes this check.
                if (isGift == 0 || isGift == 2)
                {
                    //该窗口打开基本上不会隐藏，因此界面上也不用弹公告了
                    if (windowActive == false && uIAttestationView == false && tableBeingPlayed == false)
                    {
                        // The template stays hidden. It is switched on only around Instantiate so
                        // the clone starts active, then hidden again.
                        sniperAnchorPopSampleItem.SetActive(true);
                        Transform parent = root;
                        popObj = GameObject.Instantiate(sniperAnchorPopSampleItem, parent).gameObject;
                        sniperAnchorPopSampleItem.SetActive(false);
                        popObj.SetActive(true);
                        SniperAnchorPopItem popItem = popObj.GetComponent<SniperAnchorPopItem>();
                        if (popItem == null)
                        {
                            popItem = popObj.AddComponent<SniperAnchorPopItem>();
                        }
                        BarrageItem barrageItem = Singleton<SniperAnchorMgr>.Instance.popQueue.Dequeue();
                        popItem.InitItemInfo(barrageItem);
                        // Pops from zero to 1.2 with an OutBack ease over 0.33 s, then settles to
                        // 1 after a 0.05 s pause.
                        popObj.transform.localScale = Vector3.zero;
                        popObj.transform.DOScale(1.2f, 0.33f).SetEase(Ease.OutBack).OnComplete(delegate ()
                        {
                            popObj.transform.DOScale(1f, 0.12f).SetDelay(0.05f);
                        });
                    }
                }
            }
            delay = 5f;
            // Reschedules itself by name, so the cycle keeps running every five seconds whether or
            // not a popup was shown.
            Invoke("PlaySniperAnchorPop", delay);
        }
    }
}
