/*
 * Plays a video advert picked by weight from the activity ad pool, with a button that enters the
 * Buyu scene. Awake hooks the VideoPlayer events and the buttons once per instance. Each enable
 * picks an entry, hides the close button, timer and tip, and starts preparing the video URL. When
 * preparation completes, the texture is bound and playback starts. Update then counts down the
 * entry's duration, and at zero it shows the close button and sends ActivityShowRight. If no entry
 * is picked, the close button is shown right away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Networking;
using EvmeTia;
namespace DDZ.UI
{
    public class WelfareVideo : UIBaseView
    {
        public RawImage rawImg;
        public Button playBtn;
        public GameObject m_tipObj;
        public URLRawImage tipUrl;
        public RectTransform tipRectTrans;
        public GameObject timeObj;
        public Text timeTxt;
        public Button closeBtn;
        public VideoPlayer videoPlayer;
        public AudioSource audioSource;
        public Button downBtn;
        public Button loadingBtn;
        public Button goBtn;
        public List<ActivityBuyuAdPool> adPool;
        public ActivityBuyuAdPool selectData;

        /// <summary>
        /// Static, so it counts play attempts across all instances. It rises each time preparation
        /// of a video starts.
        /// </summary>
        public static int   PLAYTIMES;
        private bool isplaying;
        /// <summary>
        /// Seconds left before the close button appears. A value of 0 means no countdown is
        /// running.
        /// </summary>
        private float closetime;

        public override void initView()
        {
            base.initView();
            InitUi();
        }

        public void InitUi()
        {
            UIRuntimeComponents components = this.gameObject.GetComponent<UIRuntimeComponents>();
            components.Reset();
            rawImg = components.CurrentObject() as RawImage;
            playBtn = components.CurrentObject() as Button;
            m_tipObj = components.CurrentObject() as GameObject;
            tipUrl = components.CurrentObject() as URLRawImage;
            tipRectTrans = components.CurrentObject() as RectTransform;
            timeObj = components.CurrentObject() as GameObject;
            timeTxt = components.CurrentObject() as Text;
            closeBtn = components.CurrentObject() as Button;
            videoPlayer = components.CurrentObject() as VideoPlayer;
            audioSource = components.CurrentObject() as AudioSource;
            downBtn = components.CurrentObject() as Button;
            loadingBtn = components.CurrentObject() as Button;
            goBtn = components.CurrentObject() as Button;
        }

        protected override void Awake()
        {
            base.Awake();
            this.InitView();
        }

        public void RegisterEventHandler()
        {
           
        }

        public void UnRegisterEventHandler()
        {
            

        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RegisterEventHandler();
            SetView();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEventHandler();
        }

        public override void OnAddListener()
        {
           
        }

        public override void OnRemoveListener()
        {

        }

        public void InitView()//初始化
        {
            // These are subscribed in Awake, so each instance hooks the events once and not on
            // every enable.
            videoPlayer.prepareCompleted+= Prepared;
            videoPlayer.errorReceived+= errorReceived;
            videoPlayer.loopPointReached+=OnVideoFinished;
            closeBtn.onClick.AddListener(delegate 
            {
                CloseView();
            });
            playBtn.onClick.AddListener(delegate
            {
                EnterBuyu();
            });
            goBtn.gameObject.SetActive(false);
            loadingBtn.gameObject.SetActive(false);
            downBtn.gameObject.SetActive(false);
        }

        public void SetView()//显示等处理
        {
            
            adPool = Singleton<UIBulletinActivityMgr>.Instance.buyuRewardsInfoResult.result.adPool;
            selectData= CalculateWeightSelectData();
            closetime = 0;
            isplaying = false;
            // Clears state left from an earlier showing. The close button, timer and tip stay
            // hidden until Prepared or the no-entry case shows them.
            StopAllCoroutines();

            closeBtn.gameObject.SetActive(false);
            timeObj.SetActive(false);
            m_tipObj.gameObject.SetActive(false);
            if (selectData == null)
            {
                closeBtn.gameObject.SetActive(true);
                return;
            }
            StarPlayVideo();
        }
		public ActivityBuyuAdPool CalculateWeightSelectData()
		{
			// Weighted pick: weights 3, 1 and 6 total 10, and Next returns 0 to 9. A draw of 3
			// fails the first entry (3 < 3 is false) and picks the second. An empty pool or
			// all-zero weights give a total of 0, Next(0) returns 0, no entry matches, and the
			// method returns null.
			int totalWeight = adPool.Sum(data => data.weight);
			int cumulativeWeight = 0;
			int randomValue = new System.Random().Next(totalWeight);
			for (int i = 0; i < adPool.Count; i++)
			{
				cumulativeWeight += adPool[i].weight;
				if (randomValue < cumulativeWeight)
				{
					return adPool[i];
				}
			}
			return null;
		}
        private void EnterBuyu() 
        {
            MonoSingleton<ScenesMgr>.Instance.EnterBuyu("uibulletin_activity",false,true);
            // After the scene change is requested, the click is logged with the chosen adIndex.
            // Then this window and the WelfareBuyu and WelfareLobby windows are closed.
            string[] datas = { "card1", selectData.adIndex};
            GAManager.Instance.track(GAManager.EventType.game, "videoclick",datas);
            CloseView();
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<WelfareBuyu>(true);
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<WelfareLobby>(true);
        }

        private void Update()
        {
            if (closetime>0)
            {
                closetime -= Time.deltaTime;
                if (closetime <= 0)
                {
					closetime = 0;
					timeObj.SetActive(false);
					closeBtn.gameObject.SetActive(true);
					// The payload joins 1 and the current buyuRewardType with '#'.
					EventCenter.Instance.SendEvent(EventDefine.ActivityShowRight, "1#"+ MonoSingleton<WelfareMgr>.Instance.buyuRewardType);
                }
                else
                {
                    // Whole seconds are shown by truncation, so 4.7 seconds left displays 4.
                    timeTxt.text = ((int)closetime).ToString();
                }
            }
        }

        ///这是播放视频
        private void StarPlayVideo()
        {

            PLAYTIMES++;

            videoPlayer.source = VideoSource.Url;
            videoPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
            // Audio is routed to the assigned AudioSource on track 0. Prepare works in the
            // background, and Play is called in Prepared.
            videoPlayer.SetTargetAudioSource(0, audioSource);
            videoPlayer.url = selectData.videoUrl;
            tipUrl.ImgUrl = selectData.picUrl;
            videoPlayer.Prepare();
        }

        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<WelfareVideo>();
        }

        private void Prepared(VideoPlayer vPlayer)
        {
            rawImg.texture = videoPlayer.texture;
            isplaying = true;
            // The countdown starts only once preparation is done, so loading time does not count
            // against the duration.
            closetime = selectData.duration;
            timeTxt.text =selectData.duration+"";
            timeObj.SetActive(true);
            m_tipObj.SetActive(true);
            rawImg.color = Color.white;
            vPlayer.Play();
        }

        private void errorReceived(VideoPlayer source, string message)
        {
            // Only logs the message.
            QDebug.LogError("Error : " + message);
        }

        private void OnVideoFinished(VideoPlayer source)
        {
            
        }
    }
}
