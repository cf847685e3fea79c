/*
 * Shows a preview popup for a turntable win. Awake finds the button group, the confirm button and
 * the role anchor under the effect node, then loads a 2D role there. Each enable plays a voice
 * line and reveals the buttons three seconds later. Clicking the button closes the window and
 * passes the same item id to GameCommon.ShowRole.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using QFramework;
using EvmeTia;

namespace DDZ.UI
{
    public class UIXishenZPPreview : UIBaseView
    {
        GameObject ui_node_btns;
        UISoundButton ui_btn_1;
        Transform ui_role_pos;
        protected override void Awake()
        {
            base.Awake();
            ui_node_btns = transform.Find("eff_ZhuanPanHuoDe_FuXing/ui_node_btns").gameObject;
            ui_btn_1 = transform.Find("eff_ZhuanPanHuoDe_FuXing/ui_node_btns/ui_btn_1").GetComponent<UISoundButton>();
            ui_btn_1.AddListener(Onbtn1Clicked,true);
            ui_role_pos = transform.Find("eff_ZhuanPanHuoDe_FuXing/root/role");
            LoadRole();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            StartCoroutine(IEShow());
        }
        void Start()
        {
            // Start runs once, before the first frame, and puts the view at z = -500.
            transform.localPosition=new Vector3(0f,0f,-500f);
        }
        IEnumerator IEShow()
        {
            SoundMgr.Instance.PlayVoice("zp_fuxing_get");
            yield return new WaitForSeconds(3f);
            ui_node_btns.SetActiveEx(true);
            Image btnImg=ui_btn_1.GetComponent<Image>();
            // The button image starts fully transparent, and DOColor raises its alpha from 0 to 1
            // over 0.5 s, so the buttons fade in instead of appearing at once.
            btnImg.color=new Color(1,1,1,0);
            btnImg.DOColor(new Color(1,1,1,1),0.5f);
        }

        void LoadRole()
        {
            GameCommon.LoadRole2D(ui_role_pos.transform, "item:17076", (obj) =>
            {
                // The canvas sort order is refreshed when the role object arrives, before the role
                // is placed, scaled, turned 180 degrees and set to play its show animation.
                gameObject.GetComponent<UICanvas>().ResetOrderArrayAfterInitView();
                obj.transform.localPosition = new Vector3(0f, 32f, 0f);
                obj.transform.localScale = new Vector3(350f, 350f, 350f);
                obj.transform.localEulerAngles=new Vector3(0,180f,0);
                obj.GetComponent<RoleController>().PlayShow(-1, true);
            });
        }

        void Onbtn1Clicked()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<UIXishenZPPreview>(true);
            GameCommon.ShowRole("item:17076", "", false);
        }

    }
}
