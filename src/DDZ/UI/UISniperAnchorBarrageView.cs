/*
 * Shows barrage items taken one per call from SniperAnchorMgr's shared barrageQueue, spread across
 * three horizontal lanes. initView finds the lanes and a hidden template item, then starts
 * PlaySniperAnchorBarrage. That method reschedules itself through Invoke every 3 or 4 seconds on
 * every path, including rounds it skips. Each item is cloned into the lane with the fewest
 * children, slid leftwards for 20 seconds and then destroyed, so a lane's childCount reflects how
 * many items it is currently showing.
 */
using UnityEngine;
using DG.Tweening;

namespace DDZ.UI
{
    /// <summary>
    /// 狙击主播弹幕
    /// </summary>
    public class UISniperAnchorBarrageView : UIBaseView
    {
        private Transform barrageTop;
        private Transform barrageCenter;
        private Transform barrageBottom;
        private GameObject sniperAnchorBarrageSampleItem;

        #region 生命周期

        public override void initView()
        {
            Transform content_transform = transform.Find("ContentRoot");
            barrageTop = content_transform.Find("barrageTop");
            barrageCenter = content_transform.Find("barrageCenter");
            barrageBottom = content_transform.Find("barrageBottom");
            sniperAnchorBarrageSampleItem = content_transform.Find("barrageItem").gameObject;
            PlaySniperAnchorBarrage();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Init();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }
        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {

        }

        /// <summary>
        ///  播放弹幕
        /// </summary>
        private void PlaySniperAnchorBarrage()
        {
            //假如开启了禁播则不执行弹幕队列
            var isLoginActive = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UILoginView>();
            var isAttestationViewActive = MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<UIAttestationView>();
            // Switch values 0 and 2 allow playback, and any other value skips the round while
            // keeping the schedule. GetInt returns 0 for a key that was never set, so playback is
            // on by default.
            var sniperAnchorBarrageSwitch = PlayerPrefs.GetInt("sniperAnchorBarrageSwitch");
            var inTable = MonoSingleton<TableManager>.Instance.IsInTablePlaying();
            if (Singleton<SniperAnchorMgr>.Instance.barrageQueue.Count > 0)
            {
                if (sniperAnchorBarrageSwitch == 0 || sniperAnchorBarrageSwitch == 2)
                {
                    //进入房间也先不要播
                    if (!isLoginActive && !isAttestationViewActive)
                    {
                        // An item is dequeued only while both the login and attestation windows
                        // are closed; otherwise it stays in the queue for a later round.
                        var barrageitem = Singleton<SniperAnchorMgr>.Instance.barrageQueue.Dequeue();
                        // A lobby item (clientParams.inTable 0) met while at a table goes to the
                        // back of the queue, and the next try comes in 3 or 4 seconds, so table
                        // items behind it can still play.
                        if (inTable && barrageitem.clientParams.inTable == 0)
                        {
                            //当前在牌桌，且是大厅弹幕，跳过，重新推入队列中
                            Singleton<SniperAnchorMgr>.Instance.barrageQueue.Enqueue(barrageitem);
                            Invoke(nameof(PlaySniperAnchorBarrage), Random.Range(3, 5));
                            return;
                        }

                        // The template is switched on only for the Instantiate call and hidden
                        // again afterwards, so the clone starts active while the template stays
                        // hidden.
                        sniperAnchorBarrageSampleItem.SetActive(true);
                        int topChildCount = barrageTop.childCount;
                        int centerChildCount = barrageCenter.childCount;
                        int bottomChildCount = barrageBottom.childCount;
                        // Lanes are compared top, then center, then bottom, so ties go to the
                        // upper lane; e.g. child counts 2, 1, 1 pick the center lane.
                        int minNum = System.Math.Min(System.Math.Min(topChildCount, centerChildCount), bottomChildCount);
                        Transform parent = barrageTop;
                        if (minNum == topChildCount)
                        {
                            parent = barrageTop;
                        }
                        else if (minNum == centerChildCount)
                        {
                            parent = barrageCenter;
                        }
                        else if (minNum == bottomChildCount)
                        {
                            parent = barrageBottom;
                        }

                        var item = Instantiate(sniperAnchorBarrageSampleItem, parent);
                        var go = item.gameObject;
                        sniperAnchorBarrageSampleItem.SetActive(false);
                        go.SetActive(true);
                        // The clone starts at an x equal to the lane's width and tweens linearly
                        // to minus its own width over 20 seconds, then destroys itself on
                        // completion.
                        go.transform.localPosition = new Vector3(parent.GetComponent<RectTransform>().rect.width, 0, 0);
                        var priceLabelItem = go.GetComponent<SniperAnchorBarrageItem>();
                        // SniperAnchorBarrageItem is added when the clone lacks one, and is then
                        // filled from the dequeued entry.
                        if (priceLabelItem == null)
                        {
                            priceLabelItem = go.AddComponent<SniperAnchorBarrageItem>();
                        }

                        priceLabelItem.InitItemInfo(barrageitem);
                        go.transform.DOLocalMoveX(-go.GetComponent<RectTransform>().rect.width, 20).SetEase(Ease.Linear).onComplete += () =>
                        {
                            Object.Destroy(go);
                            go = null;
                        };
                    }
                }
            }
            var timeInterval = Random.Range(3, 5);
            Invoke(nameof(PlaySniperAnchorBarrage), timeInterval);
        }

    }
}
