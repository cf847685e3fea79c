/*
 * Shows a reward tooltip near a given point. RewardInfoMgr stores the reward data and position,
 * then opens UIRewardInfoView, whose initView reads both back from the singleton, so they must be
 * set before the window opens. The view fills two info panels with the same icon, description and
 * tip, then shows info2 instead of info1 when the content lands right of the scene canvas pivot.
 * Tapping the view closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ.UI;

namespace DDZ
{
    /// <summary>
    /// Immutable reward description handed to the tooltip; a count of zero makes the tooltip show
    /// the description without a quantity.
    /// </summary>
    public class RewardInfoData
    {
        public string pic { get; private set; }  //图片.
        public string itemId { get; private set; }
        public string desc { get; private set; } //描述
        public string tip { get; private set; }  //简述
        public long count { get; private set; } //数量

        public RewardInfoData(string pic, string itemId, string desc, string tip, long count)
        {
            this.pic = pic;
            this.itemId = itemId;
            this.desc = desc;
            this.tip = tip;
            this.count = count;
        }
    }

    public class RewardInfoMgr : MonoSingleton<RewardInfoMgr>
    {
        public RewardInfoData Reward { get; set; }
        public Vector3 Pos { get; set; }

        public void ShowRewardInfo(RewardInfoData reward, Vector3 pos)
        {
            Reward = reward;
            Pos = pos;

            DDZUIMgr.Instance.OpenWindow<UIRewardInfoView>(null);
        }

        /// <summary>
        /// The parameter order here differs from the RewardInfoData constructor, which takes pic
        /// before itemId.
        /// </summary>
        public void ShowRewardInfo(string itemId, string pic, string desc, string tip, long count, Vector3 pos)
        {
            RewardInfoData data = new RewardInfoData(pic, itemId, desc, tip, count);
            ShowRewardInfo(data, pos);
        }


    }

    public class UIRewardInfoView : UIBaseView
    {
        /// <summary>
        /// Two copies of the same widgets, one per info panel; SetShow fills both and then decides
        /// which panel is visible.
        /// </summary>
        URLRawImage _image1;
        Image _imageicon1;
        Text _desc1;
        Text _tip1;

        URLRawImage _image2;
        Image _imageicon2;
        Text _desc2;
        Text _tip2;


        Transform _contentTrans;


        GameObject info1;
        GameObject info2;
        public override void initView()
        {
            base.initView();

            _contentTrans = transform.Find("content");

            _image1 = _contentTrans.Find("info1/reward/RawImage").GetComponent<URLRawImage>();
            _imageicon1 = _contentTrans.Find("info1/reward/img").GetComponent<Image>();
            _desc1 = _contentTrans.Find("info1/desc").GetComponent<Text>();
            _tip1 = _contentTrans.Find("info1/tip").GetComponent<Text>();
            info1 = _contentTrans.Find("info1").gameObject;


            _image2 = _contentTrans.Find("info2/reward/RawImage").GetComponent<URLRawImage>();
            _imageicon2 = _contentTrans.Find("info2/reward/img").GetComponent<Image>();
            _desc2 = _contentTrans.Find("info2/desc").GetComponent<Text>();
            _tip2 = _contentTrans.Find("info2/tip").GetComponent<Text>();
            info2 = _contentTrans.Find("info2").gameObject;


            // The listener sits on this view's root Button, so a tap anywhere on it closes the
            // tooltip.
            GetComponent<Button>().onClick.AddListener(OnClickBtn);

            SetShow();
        }

        private void SetShow()
        {
            // Moves the content to the stored world position, then shifts it by 80, 135 in local
            // units.
            _contentTrans.position = RewardInfoMgr.Instance.Pos;
            _contentTrans.localPosition += new Vector3(80, 135);

            RewardInfoData reward = RewardInfoMgr.Instance.Reward;
            if (reward != null)
            {
                string pic = reward.pic;
                // For example, desc "Gold" with count 500 gives "Goldx" followed by the display
                // form of 500; a zero count falls back to the bare desc below.
                string des = reward.desc + "x" + GameCommon.ConvertLongNum2DisplayStr(reward.count);
                string tip = reward.tip;

              
                if (reward.count == 0)
                {
                    des = reward.desc;
                }

                string url;
                // When the item config has an imagePath for this itemId, that path is loaded into
                // the Image icons and the RawImages are hidden; otherwise the pic URL goes to the
                // URLRawImages and the icons are hidden.
                if (Singleton<ConfigFormMgr>.Instance.TryGetString("item", out url, reward.itemId, "imagePath"))
                {
                    GameCommon.LoadImage(_imageicon1, url, ImageSizeType.None, null, false);
                    GameCommon.LoadImage(_imageicon2, url, ImageSizeType.None, null, false);

                    GameObjectEx.SetActiveEx(_imageicon1.gameObject, true);
                    GameObjectEx.SetActiveEx(_imageicon2.gameObject, true);
                    GameObjectEx.SetActiveEx(_image1.gameObject, false);
                    GameObjectEx.SetActiveEx(_image2.gameObject, false);
                }
                else
                {
                    _image1.ImgUrl = pic;
                    _image2.ImgUrl = pic;
                    GameObjectEx.SetActiveEx(_image1.gameObject, true);
                    GameObjectEx.SetActiveEx(_image2.gameObject, true);

                    GameObjectEx.SetActiveEx(_imageicon1.gameObject, false);
                    GameObjectEx.SetActiveEx(_imageicon2.gameObject, false);
                }
                _desc1.text = des;
                _tip1.text = tip;

                _desc2.text = des;
                _tip2.text = tip;
            }
            // Defaults to info1 and switches to info2 when the content's local x in the scene
            // canvas is positive; this runs even when Reward is null.
            GameObjectEx.SetActiveEx(info1, true);
            GameObjectEx.SetActiveEx(info2, false);
           
            if (GetRectTransPos(_contentTrans).x > 0)
            {
                GameObjectEx.SetActiveEx(info1, false);
                GameObjectEx.SetActiveEx(info2, true);
            }
        }

        /// <summary>
        /// Passes target.position to ScreenPointToLocalPointInRectangle against the SceneLayer
        /// canvas rect, with a Camera taken from the canvas object; the result is relative to that
        /// rect's pivot.
        /// </summary>
        public Vector2 GetRectTransPos(Transform target)
        {
            Canvas canvas = GameObject.Find("GameStart/DDZUIManager/SceneLayer").GetComponent<Canvas>();
            Vector2 localpos;
            Camera camera = canvas.GetComponent<Camera>();
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, target.position, camera, out localpos);
            return localpos;
        }

        void OnClickBtn()
        {
            DDZUIMgr.Instance.CloseWindow<UIRewardInfoView>(true);
        }
    }
}
