/*
 * Sets up the boot screen. Awake loads a background texture into the child "bg" RawImage, writes a
 * fixed line of text into the line3 label of the loading panel that matches the current
 * orientation when GamePlugin.NativeInterface.isVELNEZO() returns true, and then runs the privacy
 * check. Start and each CANVAS_CHANGE event call SetUIByOrientation, which shows either the
 * landscape or the portrait loading panel and logo. The listener is added in OnEnable and removed
 * in OnDisable, so a disabled launcher gets no events.
 */
using UnityEngine;
namespace Fish
{
    public class SceneLauncher : MonoBehaviour
    {
        public PrivacyView privacyView;
        void Awake()
        {
            BootBackground.LoadBackground();
            var img_bg = transform.Find("bg").GetComponent<UnityEngine.UI.RawImage>();
            // The texture is assigned only when both the loaded background and the child image
            // exist; otherwise the image keeps the texture it already has.
            if (BootBackground.BackageGround != null && img_bg != null)
            {
                img_bg.texture = BootBackground.BackageGround;
            }
            if (GamePlugin.NativeInterface.isVELNEZO())
            {
                Debug.Log("[SceneLauncher]Set VELNEZO");
                Sprite countryImage = Resources.Load<Sprite>("isbn_obnorio");
                // This uses the same width-greater-than-height test as SetUIByOrientation, so the
                // text goes into the panel that will be shown; a square screen counts as portrait.
                var bootLoading = Screen.width > Screen.height ? transform.BFSearch("bootLoading") : transform.BFSearch("bootLoadingPortrait");
                if (bootLoading != null)
                {
                    var line3 = bootLoading.Find("bootInfo/isbn/line3");
                    var textMeshPro = line3.gameObject.GetComponent<TMPro.TextMeshProUGUI>();
                    // The label may carry either a TextMeshPro or a legacy Text component, so the
                    // same string is written to whichever one is present.
                    if (textMeshPro != null)
                    {
                        textMeshPro.text = "©Example Author　游戏著作权人：示例科技有限公司　出版单位：示例电子出版社";
                        Debug.Log("[SceneLauncher]Set VELNEZO, textMeshPro");
                    }
                    else
                    {
                        var text = line3.gameObject.GetComponent<UnityEngine.UI.Text>();
                        text.text = "©Example Author　游戏著作权人：示例科技有限公司　出版单位：示例电子出版社";
                        Debug.Log("[SceneLauncher]Set VELNEZO text");
                    }
                }
            }
            // The privacy check runs last, after the background and label text are in place.
            privacyView.CheckPrivacy();
        }

        void SetUIByOrientation()
        {
            // The screen is landscape only when width strictly exceeds height: 1920x1080 takes
            // this branch, while 1080x1920 and 1080x1080 take the portrait branch.
            if (Screen.width > Screen.height)
            {
                transform.Find("bootLoading").gameObject.SetActive(true);
                transform.Find("bootLoadingPortrait").gameObject.SetActive(false);

                transform.Find("logo").gameObject.SetActive(true);
                transform.Find("logoPortrait").gameObject.SetActive(false);
            }
            else
            {
                transform.Find("bootLoading").gameObject.SetActive(false);
                transform.Find("bootLoadingPortrait").gameObject.SetActive(true);

                transform.Find("logo").gameObject.SetActive(false);
                transform.Find("logoPortrait").gameObject.SetActive(true);
            }
        }
        System.Collections.IEnumerator Start()
        {
            var canvasScaler = this.gameObject.GetComponent<UnityEngine.UI.CanvasScaler>();
            // Without a CanvasScaler on this object, no orientation is applied at start; later
            // CANVAS_CHANGE events still call SetUIByOrientation.
            if (canvasScaler == null)
                yield break;

            SetUIByOrientation();
            yield break;
        }

        void OnEnable()
        {
            EventCenter.Listen("CANVAS_CHANGE", OnCanvasChange);
        }

        void OnDisable()
        {
            EventCenter.Ignore("CANVAS_CHANGE", OnCanvasChange);
        }

        public void OnCanvasChange(object[] arr)
        {
            SetUIByOrientation();
        }
    }
}
