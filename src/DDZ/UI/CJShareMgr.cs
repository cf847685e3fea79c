/*
 * Builds endgame share content and sends it through the LORSANEXManager share calls, reporting
 * each success to GAHelper.TrackShareSuccess with shareType. ShareUrl sends a link whose text
 * embeds a percentile rank. ShareImage lazily loads the card prefab and the share view prefab in a
 * coroutine. Share then instantiates the view under DDZUIManager, lays out the farmer and landlord
 * hands, and starts CaptureCamera. CaptureCamera renders the view's own camera into a temporary
 * RenderTexture, saves the image region as a PNG in persistent storage and passes that path to
 * ShareWeixinPic, destroying the view on success.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DDZ.UI;
using LitJson;
using EvmeTia;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class CJShareMgr : MonoSingleton<CJShareMgr>
    {

        

        /// <summary>
        /// Loaded share view prefab, not an instance; it stays null until LoadSharePrefab finishes,
        /// and ShareImage checks it to decide whether to load.
        /// </summary>
        private GameObject canjuShareObj;
        /// <summary>
        /// Live instance of the share view; Share destroys the previous instance before creating a
        /// new one.
        /// </summary>
        private GameObject shareObj;
        private const string CARD_PREFAB = "UI/Prefabs/Common/JD/JDCardPrefab.prefab";
        /// <summary>
        /// Card template that AddHandcards instantiates once per card, so it must be loaded before
        /// Share runs.
        /// </summary>
        private GameObject cardPrefab;

        private string prefabSharePath = "UI/Prefabs/View/Canju/CanjuShare.prefab";

        /// <summary>
        /// Public value that is read only when a share succeeds, and is then reported to
        /// TrackShareSuccess.
        /// </summary>
        public int shareType;

        public void ShareUrl(float rank)
        {
            string url = "http://share.example/endgame/share.html";
            // {0:f2} prints rank with two decimals, e.g. 87.456 becomes 87.46.
            string weixinShareContent = string.Format("我已经超越了{0:f2}%的玩家，快来跟我一起玩吧～", rank);
            string circleShareHead = Application.productName;
            // The lambda runs on success and only records analytics; null is passed for the last
            // callback argument.
            MonoSingleton<LORSANEXManager>.Instance.ShareWeixinUrl(1, url, circleShareHead, weixinShareContent, "", () =>
            {
                MonoSingleton<GAHelper>.Instance.TrackShareSuccess(shareType);
            },null);
        }
        public void ShareImage(List<int> farmerCards, List<int> landlordCards)
        {
            // Returns before any loading or instantiation when the share service reports it cannot
            // send.
            if (!MonoSingleton<LORSANEXManager>.Instance.CanSendShareToWeixin())
            {
                return;
            }
            // The first call loads both prefabs asynchronously and shares from the load callback;
            // later calls reuse the cached prefab and share immediately.
            if (canjuShareObj==null)
            {
                StartCoroutine(LoadSharePrefab(farmerCards, landlordCards));
            }
            else
            {
                Share(farmerCards, landlordCards);
            }
        }

        IEnumerator LoadSharePrefab(List<int> farmerCards, List<int> landlordCards)
        {
            // The card prefab is loaded first, because Share, called from the second load's
            // callback, instantiates it for every card.
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(CARD_PREFAB, typeof(GameObject), delegate (Object pref)
            {
                cardPrefab = pref as GameObject;
            });
            yield return null;
            yield return MonoSingleton<ResourceMgr>.Instance.CoLoadAsync(prefabSharePath, typeof(GameObject), delegate (Object pref)
            {
                canjuShareObj = pref as GameObject;
                // Share is called inside the callback, so it runs only once the view prefab has
                // arrived.
                Share(farmerCards, landlordCards);
            });
        }

        private void Share(List<int> farmerCards, List<int> dizhuCards)
        {
            if (shareObj != null)
            {
                Destroy(shareObj);
            }
            // Requires an active object named DDZUIManager in the scene; the view is parented to
            // it at the local origin.
            Transform parent = GameObject.Find("DDZUIManager").transform;
            shareObj = GameObject.Instantiate(canjuShareObj, parent);
            shareObj.transform.localPosition = new Vector3(0, 0, 0);
            // The farmer and landlord hands go into their named panels, with farmer cards drawn
            // larger than landlord cards.
            Transform handcardsTransform = UITools.GetChild("farmerHandcardsPanel", shareObj.transform);
            AddHandcards(farmerCards, handcardsTransform, 0.8f);
            Transform dizhuTransform = UITools.GetChild("dizhuHandcardsPanel", shareObj.transform);
            AddHandcards(dizhuCards, dizhuTransform, 0.6f);
            // The view carries its own CaptureCamera and a CaptureCanvas/Image, whose rect defines
            // the captured region.
            Camera camera = shareObj.transform.Find("CaptureCamera").GetComponent<Camera>();
            Transform imageTransform = shareObj.transform.Find("CaptureCanvas/Image");
            StartCoroutine(CaptureCamera(camera, imageTransform.GetComponent<RectTransform>()));
        }

        private void AddHandcards(List<int> cards, Transform parent, float scale)
        {
            // The value sets the panel's x size: 80 per card after the first plus 166, all scaled.
            // For example, 17 cards at 0.8 give (16*80+166)*0.8 = 1156.8, and an empty list still
            // gives 86 times scale.
            float height = ((cards.Count - 1) * 80 + 166) * scale;
            parent.GetComponent<RectTransform>().sizeDelta = new Vector2(height, 200);
            List<CardInfo> cardInfos = new List<CardInfo>();
            for (int i = 0; i < cards.Count; i++)
            {
                cardInfos.Add(new CardInfo(cards[i]));
            }
            // Cards are converted and sorted by CardCommon.GetCardListSorted before instantiation,
            // so the child order follows the sorted order.
            cardInfos = CardCommon.GetCardListSorted(cardInfos, false);
            for (int i = 0; i < cardInfos.Count; i++)
            {
                GameObject cardObj = Instantiate(cardPrefab, parent);
                // Each card object gets PokerCard and JDCardEndgameClickable added at runtime; the
                // zha and dizhu markers are hidden for the snapshot.
                PokerCard card = cardObj.AddComponent<PokerCard>();
                card.cardClickable = cardObj.AddComponent<JDCardEndgameClickable>();
                card.cardInfo = cardInfos[i];
                card.cardClickable.SetCardInfoByNum(cardInfos[i].ServerNum);
                card.cardClickable.SetZhaShow(false);
                card.cardClickable.SetDizhuShow(false);
                card.transform.localScale = new Vector3(scale, scale, scale);
            }
        }

        IEnumerator CaptureCamera(Camera camera, RectTransform rectT)
        {
            // Waits 0.2 seconds after Share so the new view is drawn in a later frame before
            // capture.
            yield return new WaitForSeconds(0.2f);
            string filepath = Path.Combine(Application.persistentDataPath, "screenshot.png");
            // Any old screenshot at the fixed path is removed, so every share reuses a single
            // file.
            if (File.Exists(filepath))
            {
                File.Delete(filepath);
            }
            // Pixels are read only after the frame has finished rendering.
            yield return new WaitForEndOfFrame();
            var rect = rectT.rect;
            // The render texture is at least screen-sized and grows to the rect when the rect is
            // larger, e.g. a 1080x1920 screen and a 1200x800 rect give 1200x1920.
            var w = Screen.width > rect.width ? Screen.width : rect.width;
            var h = Screen.height > rect.height ? Screen.height : rect.height;
            RenderTexture renderTexture = new RenderTexture((int)w, (int)h, 0);
            camera.targetTexture = renderTexture;
            camera.Render();
            RenderTexture.active = renderTexture;
            Texture2D tex = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            // Converts the rect's centre-based local position into a bottom-left pixel origin and
            // clamps y at zero, e.g. screen width 1080 and rect width 800 at local x 0 give x =
            // 140.
            float x = rectT.localPosition.x + (Screen.width - rect.width) / 2;
            float y = rectT.localPosition.y + (Screen.height - rect.height) / 2;
            y = y > 0 ? y : 0;
            Rect capRect = new Rect(x, y, rect.width, rect.height);
            // Copies from the active RenderTexture into tex at its origin; the target and active
            // texture are then cleared so later rendering goes back to the screen.
            tex.ReadPixels(capRect, 0, 0);
            tex.Apply();
            camera.targetTexture = null;
            RenderTexture.active = null;
            Object.Destroy(renderTexture);

            // The PNG is written to disk because ShareWeixinPic is given a file path, not bytes.
            var bytes = tex.EncodeToPNG();
            File.WriteAllBytes(filepath, bytes);
            yield return null;

            string weixinShareContent = string.Empty;
            string circleShareHead = string.Empty;
            // Title and text stay empty for picture shares; if the callback never fires, shareObj
            // remains until the next Share replaces it.
            MonoSingleton<LORSANEXManager>.Instance.ShareWeixinPic(1, circleShareHead, weixinShareContent, filepath, () =>
            {
                // 发送成功
                if (shareObj != null)
                {
                    Destroy(shareObj);
                }
                 MonoSingleton<GAHelper>.Instance.TrackShareSuccess(shareType);
            });
        }

    }
}
