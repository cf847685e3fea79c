/*
 * Lets the player pick a gallery image, crop it to a square and pay for verification, then sends
 * the crop to the server as a custom avatar. The upload button hands control to NativeGallery,
 * whose callback PhoneAlbum loads the picked file and starts a coroutine that opens ImageCropper.
 * A successful crop is stored in uploadImage and unlocks the verification button. Verification
 * asks for confirmation and then buys the avatar product through StoreMgr. Nothing is sent until
 * UI_PERSONAL_INFO_CANUPLOAD is raised, which runs CanUpload and then Upload, so a crop has to
 * succeed before that event arrives.
 */
using System.Collections;
using System.Collections.Generic;
using EvmeTia;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Text;
using System;
using Newtonsoft.Json;
using System.Net;
using DDZ.PersonalInfo;
using UnityEngine.Networking;

namespace DDZ.UI
{
    public class PersonalInfoUpload : UIAniBaseView
    {
        Button btn_x;
        Button btn_Upload;
        Button btn_verification;
        Button btn_disVerification;
        RawImage croppedImageHolder;
        /// <summary>
        /// Holds the latest successful crop, which Upload encodes. A failed or cancelled crop
        /// leaves the earlier value in place.
        /// </summary>
        Texture2D uploadImage;
        /// <summary>
        /// The full gallery image handed to the cropper; it is replaced on each pick.
        /// </summary>
        Texture2D texture2D;

        /// <summary>
        /// Built once, when the view object is created, from the server address at that moment.
        /// Both UpLoadTexture and Upload post to this URL.
        /// </summary>
        private string avator_url = Singleton<AppInfoManager>.Instance.GetServerAddr + "/dizhu/custom_avatar/upload";  //正式

        public override void initView()
        {
            // Child lookups use fixed paths. If a child is missing, Find returns null and the
            // GetComponent call on it throws.
            btn_x = transform.Find("ContentRoot/btn_close").GetComponent<Button>();
            btn_Upload = transform.Find("ContentRoot/btn_upload").GetComponent<Button>();
            btn_verification = transform.Find("ContentRoot/btn_verification").GetComponent<Button>();
            btn_disVerification = transform.Find("ContentRoot/btn_disVerification").GetComponent<Button>();
            croppedImageHolder = transform.Find("ContentRoot/CroppedImage").GetComponent<RawImage>();

            // Each button clears its listeners before adding one, so calling initView again does
            // not stack duplicate handlers.
            btn_x.onClick.RemoveAllListeners();
            btn_x.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_negative");
                MonoSingleton<DDZUIMgr>.Instance.CloseWindow<PersonalInfoUpload>();
            });
            btn_Upload.onClick.RemoveAllListeners();
            btn_Upload.onClick.AddListener(() =>
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");

                #region 打开手机相册api（GitHub上面搜NativeGallery库,GetImageFromGallery方法）
                // The picker is filtered to PNG. It passes the chosen path to PhoneAlbum, or a
                // null or empty path when no image is picked.
                NativeGallery.GetImageFromGallery(PhoneAlbum, "选择一张图片", "image/png");
                #endregion

            });

            btn_verification.onClick.RemoveAllListeners();
            btn_verification.onClick.AddListener(()=> 
            {
                SoundMgr.Instance.PlayVoice("btn_click_positive");
                //点击进行验证，上传验证图片
                UINoticeTip ins = MonoSingleton<UINoticeTip>.Instance;
                // Cancel has no callback, so the purchase logic below runs only when the player
                // confirms.
                ins.ShowTwoButtonTip("提  示", "是否消费<color=#FB4949>[6000钻石]</color>进行自定义头像验证？\n头像验证将在<color=#FB4949>48小时</color>内完成", "取消", "确认", null,
                    delegate ()
                    {
                        PersonalInfo.CustomAvatarInfo customAvatarInfo = Singleton<PersonalInfoMgr>.Instance.customAvatarInfo;
                        // For the "exchange" type, the price is parsed as a whole number of
                        // diamonds, and int.Parse throws if the price string is not numeric. Other
                        // buy types skip the balance check and call BuyProduct directly.
                        if (customAvatarInfo.productInfo.buyType == "exchange")
                        {
                            // Example: with price "6000", a balance of 7000 buys at once, while a
                            // balance of 5000 takes the else branch and asks the store for a pay
                            // method.
                            if (UserData.Instance.diamond >= int.Parse(customAvatarInfo.productInfo.price))
                            {
                                //钻石足的时候，直接调用购买道具接口
                                MonoSingleton<StoreMgr>.Instance.BuyProduct(
                                    customAvatarInfo.productInfo.buyType,
                                    customAvatarInfo.productInfo.productId,
                                    customAvatarInfo.productInfo.price,
                                    customAvatarInfo.productInfo.displayName,
                                    "1",
                                    "",
                                    SKProductType.XYNormal
                                );
                            }
                            else
                            {
                                //钻石不足
                                string reqData = MonoSingleton<StoreMgr>.Instance.GetExchangeProductInfoStr(
                                    customAvatarInfo.productInfo.buyType,
                                    customAvatarInfo.productInfo.productId,
                                    customAvatarInfo.productInfo.displayName,
                                    customAvatarInfo.productInfo.price,
                                    "",
                                    "",
                                    "1",
                                    ""
                                );
                                // Passes the price, the current balance, the full-pay flag, the
                                // "shop" source and the exchange request string built just above,
                                // so that StoreMgr can query how to pay.
                                MonoSingleton<StoreMgr>.Instance.SendReqStoreQueryPayMethod(
                                    int.Parse(customAvatarInfo.productInfo.price),
                                    UserData.Instance.diamond,
                                    UserData.Instance.isFullPay,
                                    "shop",
                                    reqData
                                );
                            }
                        }
                        else
                        {
                            //直接购买道具头像
                            MonoSingleton<StoreMgr>.Instance.BuyProduct(
                                customAvatarInfo.productInfo.buyType,
                                customAvatarInfo.productInfo.productId,
                                customAvatarInfo.productInfo.price,
                                customAvatarInfo.productInfo.displayName,
                                "1",
                                "",
                                SKProductType.XYNormal
                            );
                        }
                    });
            });

            // Registration happens once per initView call and is undone in OnDisable.
            RegisterEvent();
        }

        public void RegisterEvent()
        {
            EventCenter.Instance.Register(UIEventType.UI_PERSONAL_INFO_CANUPLOAD, CanUpload);
        }

        public void UnRegisterEvent()
        {
            EventCenter.Instance.Unregister(UIEventType.UI_PERSONAL_INFO_CANUPLOAD, CanUpload);
        }

        /// <summary>
        /// Handles UI_PERSONAL_INFO_CANUPLOAD. It closes this window, stores state 1 on the custom
        /// avatar info, notifies other listeners through UI_PERSONAL_INFO_UPLOADCUSTOMAVATAR, shows
        /// a tip, and only then uploads.
        /// </summary>
        private void CanUpload()
        {
            MonoSingleton<DDZUIMgr>.Instance.CloseWindow<PersonalInfoUpload>();
            Singleton<PersonalInfoMgr>.Instance.customAvatarInfo.verifyState = 1;
            EventCenter.Instance.SendEvent(UIEventType.UI_PERSONAL_INFO_UPLOADCUSTOMAVATAR);
            GameCommon.ShowTips("头像选择成功，等待验证通过");
            // Upload reads uploadImage, so this step depends on a crop having succeeded earlier in
            // this view.
            Upload();
        }

        /// <summary>
        /// Each time the window is enabled, verification stays locked until a new crop succeeds in
        /// TakeScreenshotAndCrop.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            btn_verification.gameObject.SetActive(false);
            btn_disVerification.gameObject.SetActive(true);
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            UnRegisterEvent();
        }

        #region 安卓拿到相册的结果
        private void PhoneAlbum(string path)
        {
            // A null or empty path means no image came back from the gallery, so only a tip is
            // shown.
            if (string.IsNullOrEmpty(path))
            {
                GameCommon.ShowTips("请选择上传图片");
                return;
            }

            // Loads the image with a maximum size of 2048, keeps the texture readable and
            // generates mipmaps. The cropper is opened one coroutine step later.
            texture2D = NativeGallery.LoadImageAtPath(path, 2048, false, true, false);
            StartCoroutine(TakeScreenshotAndCrop());
        }
        #endregion

        #region 苹果&Android截图剪切
        //参考模板：修改UIImageCropper插件中预制体对应脚本中的默认API接口
        private IEnumerator TakeScreenshotAndCrop()
        {
            yield return new WaitForEndOfFrame();

            // The callback reports whether cropping finished. The settings force a 1:1 selection
            // and keep the cropped texture readable, which EncodeToJPG in Upload needs. The last
            // lambda leaves the output size unchanged.
            ImageCropper.Instance.Show(texture2D, delegate (bool result, Texture originalImage, Texture2D croppedImage)
            {
                //不断的刷新，清除掉上一张，不然显示的都是上次选择的第一张，在进去的地方也把资源地址归零
                Destroy( croppedImageHolder.texture, 5f );

                // The Destroy call above removes the old preview texture 5 seconds later on both
                // branches. On success, the new crop replaces it at a fixed 204×204 size and
                // verification unlocks.
                if (result)
                {
                    croppedImageHolder.enabled = true;
                    croppedImageHolder.texture = croppedImage;  //参考manual demo
                    uploadImage = croppedImage;
                    Vector2 vector2 = new Vector2(204f, 204f);

                    //设置显示区域大小的手段一 : 通过组件直接写死
                    croppedImageHolder.rectTransform.sizeDelta = vector2;

                    btn_verification.gameObject.SetActive(true);
                    btn_disVerification.gameObject.SetActive(false);
                }
                else
                {
                    // On cancel, the preview is hidden and verification is locked again, but
                    // uploadImage is not reset.
                    croppedImageHolder.enabled = false;
                    btn_verification.gameObject.SetActive(false);
                    btn_disVerification.gameObject.SetActive(true);
                }



            }, new ImageCropper.Settings()
            {
                ovalSelection = false,
                autoZoomEnabled = true,
                imageBackground = Color.clear,
                selectionMinAspectRatio = 1, //宽缩放比例
                selectionMaxAspectRatio = 1, //高缩放比例
                markTextureNonReadable = false
            }, ( ref int width, ref int height ) => { } );
        }
        #endregion

        #region Http发送Post请求

        //借助UnityWebRequest技术，再做了一层封装
        IEnumerator UpLoadTexture(byte[] bytes)
        {
            // Sends picData and token as form fields to the same URL that Upload uses. The outcome
            // is only written to the log.
            WWWForm form = new WWWForm();
            form.AddField("picData", Encoding.Default.GetString(bytes));
            form.AddField("token", Singleton<PersonalInfoMgr>.Instance.canUploadInfo.token);

            // The using block disposes the request once the coroutine resumes after the response.
            using (UnityWebRequest www = UnityWebRequest.Post(avator_url, form))
            {
                yield return www.SendWebRequest();

                if (www.isNetworkError || www.isHttpError)
                {
                    Debug.Log("上传失败:" + www.error);
                }
                else
                {
                    string text = www.downloadHandler.text;
                    Debug.Log("服务器返回值" + text);
                    Debug.Log("上传成功！");
                }
            }
        }

        /// <summary>
        /// 将裁剪后的图片编码为JPG并转成Base64，以Json形式上传
        /// </summary>
        private void Upload()
        {
            // The JSON keys follow the property names of Model. The image is re-encoded as JPG at
            // the default quality and then as Base64 text. A null uploadImage throws here, before
            // any request is made.
            var model = JsonConvert.SerializeObject(new Model
            {                
                token = Singleton<PersonalInfoMgr>.Instance.canUploadInfo.token,
                userId = UserData.Instance.userId,
                picData = Convert.ToBase64String(uploadImage.EncodeToJPG()),
            });

            // WebClient.UploadData posts synchronously, so the calling thread waits for the
            // server. The token is sent both in the body and as a header.
            using (var client = new WebClient())
            {                
                client.Headers.Add("Content-Type", "application/json");
                client.Headers.Add("token", Singleton<PersonalInfoMgr>.Instance.canUploadInfo.token);//场景二增加的请求头
                // UploadData throws a WebException on HTTP or network failure; it is caught and
                // reported here, and the response is ignored.
                try
                {
                    client.UploadData(avator_url, Encoding.UTF8.GetBytes(model));
                }
                catch (WebException e)
                {
                    Debug.Log("上传失败:" + e.Message);
                    GameCommon.ShowTips("头像上传失败");
                }
            }

        }

        #endregion



    }

    /// <summary>
    /// Defines the shape of the JSON body built in Upload. Newtonsoft serializes these three
    /// properties under the same names.
    /// </summary>
    public class Model
    {
        public string token { get; set; }
        public int userId { get; set; }
        public string picData { get; set; }
    }


}
