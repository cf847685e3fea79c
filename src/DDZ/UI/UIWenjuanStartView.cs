/*
 * Shows the survey start window. It binds its buttons and texts by child name and loads a
 * reward-cell prefab. It then asks UIWenjuanMgr for the survey summary, and when the
 * InitWenjuanBonus event arrives it fills in the description, the end time and one cell per
 * reward. Reward art comes from a URL on the reward or, when that is empty, from a local sprite
 * looked up by item id. The start button opens UIWenjuanView and the close button closes this
 * window; both buttons, and the opening itself, send a tracking event that carries the current
 * survey id.
 */
using System.Collections;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class UIWenjuanStartView : UIAniBaseView
    {
        string bonusImgPath = "UI/Prefabs/View/wenjuan/BonusImg.prefab";
        private Button btn_close;//关闭按钮
        private Button btn_startWJ;//开始答卷
        private Text text_timeLimit;//问卷有效期
        private Text text_WJDesc;//问卷描述
        private Transform bonusImgs;
        private GameObject bonusImg;

        public override void initView()
        {
            base.initView();
            btn_close = UITools.GetChild("btn_close", transform).GetComponent<Button>();
            btn_close.onClick.AddListener(CloseWenjuanStartView);
            btn_startWJ = UITools.GetChild("btn_startWJ", transform).GetComponent<Button>();
            btn_startWJ.onClick.AddListener(StartWenjuan);
            text_timeLimit = UITools.GetChild("text_timeLimit", transform).GetComponent<Text>();
            text_WJDesc = UITools.GetChild("text_WJDesc", transform).GetComponent<Text>();
            bonusImgs = UITools.GetChild("BonusImgs", transform);
            StartCoroutine(LoadPrefabs());
        }
        IEnumerator LoadPrefabs()
        {
            // The prefab must finish loading before the event handler is registered, because
            // InitBonus instantiates bonusImg.
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(bonusImgPath, typeof(GameObject), pref => {
                bonusImg = pref as GameObject;
            });
            yield return new WaitForEndOfFrame();

            // The handler is registered before the request is sent, so the InitWenjuanBonus event
            // raised by the reply is not missed.
            EventCenter.Instance.Register(EventID.InitWenjuanBonus, InitWenjuanBonus);//显示奖励
            MonoSingleton<UIWenjuanMgr>.Instance.SendMsgForWenjuanBonus();//请求问卷奖励
            // Tracking parameters alternate key and value: param_0 carries the survey id and
            // param01 names where the event came from.
            string[] param = new string[] { "param_0", MonoSingleton<UIWenjuanMgr>.Instance.wenjuanID, "param01", "startView" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "wenjuanOpenWindow", param);
        }

        void InitWenjuanBonus()
        {
            WenjuanSurveyInfo wenjuanSurveyInfo = MonoSingleton<UIWenjuanMgr>.Instance.wenjuanSurveyInfo;
            if (wenjuanSurveyInfo != null)
            {
                text_WJDesc.text = wenjuanSurveyInfo.guideText;
                string endTime = wenjuanSurveyInfo.endTime;
                text_timeLimit.text = "有效期至 " +endTime;
                // Each event instantiates a fresh cell per reward under BonusImgs, and cells
                // already there are not cleared.
                foreach (var _item in wenjuanSurveyInfo.rewards)
                {
                    InitBonus(_item.count, _item.pic, _item.itemId);
                }
            }
        }

        private void InitBonus(int count, string pic, string itemId)
        {
            GameObject _gameObject = GameObject.Instantiate(bonusImg, bonusImgs);
            Text text_bonus = _gameObject.transform.Find("text_bonus").GetComponent<Text>();
            URLRawImage ImgBonus = _gameObject.transform.Find("ImgBonus").GetComponent<URLRawImage>();
            Image Img = _gameObject.transform.Find("Img").GetComponent<Image>();
            string _num = GameCommon.ConvertLongNum2DisplayStrNew(count);
            text_bonus.text = _num;
            // The URL image is switched on here; LoadRewardPic may later swap it for the local
            // Image once a sprite loads.
            ImgBonus.gameObject.SetActive(true);
            LoadRewardPic(Img, ImgBonus, itemId, pic);
        }
        private void LoadRewardPic(Image image, URLRawImage _pic, string itemId, string pic)
        {
            // With no URL, the item id picks a local sprite path; an empty path or a failed load
            // leaves the URL image showing and the Image untouched.
            if (string.IsNullOrEmpty(pic))
            {
                string picPath = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(itemId);
                if (picPath != "")
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(picPath, typeof(Sprite), imgSp =>
                    {
                        if (imgSp != null)
                        {
                            image.gameObject.SetActive(true);
                            _pic.gameObject.SetActive(false);
                            image.sprite = imgSp as Sprite;
                            image.SetNativeSize();
                        }
                    });
                }
            }
            else
            {
                image.gameObject.SetActive(false);
                _pic.gameObject.SetActive(true);
                _pic.ImgUrl = pic;
                _pic.imgSizeType = ImageSizeType.NativeSize;
            }
        }

        void StartWenjuan()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<UIWenjuanView>();
            string[] param = new string[] { "param_0", MonoSingleton<UIWenjuanMgr>.Instance.wenjuanID, "param01", "button_start" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "wenjuanClick", param);
        }

        void CloseWenjuanStartView()
        {
            string[] param = new string[] { "param_0", MonoSingleton<UIWenjuanMgr>.Instance.wenjuanID, "param01", "button_start_close" };
            MonoSingleton<GAManager>.Instance.track(GAManager.EventType.game, "wenjuanClick", param);
            SoundMgr.Instance.PlayVoice("effect_btn_close");
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIWenjuanStartView>();
            // The event is raised only after CloseWindow, so its listeners run once this window is
            // gone.
            EventCenter.Instance.SendEvent(EventID.RequestPushOffQueue);
        }
        private void OnDisable()
        {
            // Matches the Register in LoadPrefabs, so a disabled window stops reacting to
            // InitWenjuanBonus.
            EventCenter.Instance.Unregister(EventID.InitWenjuanBonus, InitWenjuanBonus);
        }
    }
}
