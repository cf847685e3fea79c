/*
 * Tip popup view: initView caches the background mask button, the tip container and its text, then
 * hides the tip; Updateinfo shows the tip at a given position with given text. Clicking the mask
 * closes this window through DDZUIMgr and plays a close sound.
 */
using UnityEngine;
using DDZ;
using UnityEngine.UI;
using DG.Tweening;

namespace DDZ.UI
{
    public class ItemTipsView : UIBaseView
    {
        private const string BGImg_Path = "BgRoot/mask";
        private const string Tipsobj_Path = "ContentRoot/Tipsobj";
        private const string TipsTxt_Path = "ContentRoot/Tipsobj/TipsTxt";

        private Button mash_btn;
        private RectTransform TipsRect ;
        private Text TipsTxt;
        public override void initView()
        {    
            mash_btn = transform.Find(BGImg_Path).gameObject.GetComponent<Button>();
            TipsRect = transform.Find(Tipsobj_Path).gameObject.GetComponent<RectTransform>();
            TipsTxt = transform.Find(TipsTxt_Path).gameObject.GetComponent<Text>();
            //重置一下状态
            TipsRect.gameObject.SetActive(false);
            mash_btn.onClick.AddListener(CloseView);
        }

        public void Updateinfo(Vector3 pos,string tips)
        {
            TipsRect.gameObject.SetActive(true);
            // pos is applied as a world position, not an anchored one.
            TipsRect.position = pos;
            TipsTxt.text = tips;
        }

        private void CloseView()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<ItemTipsView>();
            SoundMgr.Instance.PlayVoice("effect_btn_close");
        }
    }
}
