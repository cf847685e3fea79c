/*
 * Fills one row of the popularity ranking: name, avatar URL, formatted fan and score counts, and a
 * rank badge. Awake binds the six widgets in UIRuntimeComponents order, and the list component
 * calls SetData each time it hands out this cell view.
 */
using UnityEngine;
using UnityEngine.UI;
using Coffee.UIExtensions;
using DDZ.EnhancedUI.EnhancedScroller;
using DG.Tweening;
using ProtoBuf;


namespace DDZ.UI
{
    public class pre_situationItem : EnhancedScrollerCellView {
        #region 组件
        public UnityEngine.UI.Image m_img_rank_Image;
        public UnityEngine.UI.Text m_txt_rank_Text;
        public URLRawImage m_avatar_URLRawImage;
        public UnityEngine.UI.Text m_txt_name_Text;
        public UnityEngine.UI.Text m_txt_fans_count_Text;
        public UnityEngine.UI.Text m_txt_mood_count_Text;

        void Awake() {
            var uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            // Each CurrentObject call returns the next bound object, so the order of these
            // assignments fixes which widget each field receives.
            uiRuntimeComponents.Reset();
            m_img_rank_Image = uiRuntimeComponents.CurrentObject() as Image;
            m_txt_rank_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_avatar_URLRawImage = uiRuntimeComponents.CurrentObject() as URLRawImage;
            m_txt_name_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_txt_fans_count_Text = uiRuntimeComponents.CurrentObject() as Text;
            m_txt_mood_count_Text = uiRuntimeComponents.CurrentObject() as Text;
        }
        #endregion

        #region 方法
        public override void RefreshCellView()
        {
            base.RefreshCellView();
        }

        public void SetData(PeakRaceTodayRankListItem data) {
            // A null name field means Awake has not bound the widgets yet, so nothing is written.
            if (data == null || m_txt_name_Text == null) {
                return;
            }

            m_txt_name_Text.text = data.name;

            // The previous image URL is cleared before the new one is set, because the scroller
            // reuses cell views across rows.
            m_avatar_URLRawImage.ClearImgUrlForce();
            m_avatar_URLRawImage.imgSizeType = ImageSizeType.NativeSizeScale;
            m_avatar_URLRawImage.ImgUrl = data.avatar;

            m_txt_fans_count_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(data.fansCount);
            m_txt_mood_count_Text.text = GameCommon.ConvertLongNum2DisplayStrNew(data.score);

            // A rank of 3 or less shows a sprite named after the rank (rank 2 loads rank_02.png)
            // and hides the text. Higher ranks show the number as text instead. The sprite is
            // assigned only if the image still exists when loading finishes.
            if (data.rank <= 3) {
                GameObjectEx.SetActiveEx(this.m_img_rank_Image.gameObject, true);
                GameObjectEx.SetActiveEx(this.m_txt_rank_Text.gameObject, false);
                var imageName = string.Format("UI/Atlas/comment/other/rank_0{0}.png", data.rank);
                MonoSingleton<ResourceMgr>.Instance.LoadAsync(imageName, typeof(Sprite), delegate(Object resObj) {
                    if (m_img_rank_Image) {
                        m_img_rank_Image.sprite = (Sprite)resObj;
                    }
                }, true);
            } else {
                GameObjectEx.SetActiveEx(this.m_img_rank_Image.gameObject, false);
                GameObjectEx.SetActiveEx(this.m_txt_rank_Text.gameObject, true);
                m_txt_rank_Text.text = $"{data.rank}";
            }
        }
        #endregion
    }
}
