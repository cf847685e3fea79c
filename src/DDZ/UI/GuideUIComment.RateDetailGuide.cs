/*
 * Coroutine step of the guide that opens the rate-detail window and waits for it, then highlights
 * the window's close button. It cuts a circular hole in the mask over the button and places the
 * circle and close markers there. It then slides the tip text up with a bounce to explain the rate
 * display.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    /// <summary> 弹框引导中提示处理类 </summary>
    public partial class GuideUIComment : MonoBehaviour
    {
        private IEnumerator ShowRateDetailGuide()
        {
            MonoSingleton<DDZUIMgr>.Instance.OpenWindow<DarkCardRateDetail>();
            // Polls each frame until the window reports active, so the Find on the next line can
            // locate the close button under the normal layer.
            yield return new WaitWhile(() => { return !MonoSingleton<DDZUIMgr>.Instance.GetWindowActive<DarkCardRateDetail>(); });
            Transform clickTarget = uiRoot.Find("NormalLayer/DarkCardRateDetail/ContentRoot/UIWindowMiddleBgNew/bg/btn_close");
            yield return new WaitForSeconds(0.5f);
            // The hole radius is half the button width minus 20; for example, a 120-wide button
            // gives 60 - 20 = 40.
            float maskRadius = clickTarget.GetComponent<RectTransform>().sizeDelta.x / 2 - 20;            //遮罩上的镂空半径
            Vector3 tempSkipPoint = guideEvent.SetCircleMaskAndClick(clickTarget, maskRadius);
            guideEvent.SetMaskShow(false);
            circleUI.localPosition = tempSkipPoint;
            ShowCircleUINode(true);
            // The close marker sits 120 units below the highlighted point.
            closeUI.localPosition = new Vector3(tempSkipPoint.x, tempSkipPoint.y - 120, 0);
            ShowCloseUINode(true);
            tipContentUI.sizeDelta = new Vector2(600, 100);
            tipText.alignment = TextAnchor.MiddleCenter;
            tipText.text = "此处可查看倍率，牌型与斗地主相同";
            tipText.fontSize = 30;
            Vector3 tempStartPoint = new Vector3(0, -250, 0);  //提示文字的移动起始位置
            Vector3 tempEndPoint = new Vector3(0, 277, 0);     //提示文字的移动终点位置
            tipNode.localPosition = tempStartPoint;
            ShowTipNoe(true);
            tipTween = tipNode.DOLocalMove(tempEndPoint, 0.5f).SetEase(Ease.OutBounce).OnComplete(() =>
            {
            });
        }
    }
}
