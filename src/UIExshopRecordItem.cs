/*
 * Fills one row of the exchange-shop record list from an ExshopRList entry. SetData runs Init on
 * first use to look up children and hook the detail button. It then shows the name and the time
 * and status of the latest logistics entry, and loads the item picture. The picture comes from a
 * local sprite when PlayerConfigDataMgr gives a path and the load returns a sprite, and otherwise
 * from the entry's pic URL.
 */
using UnityEngine;
using UnityEngine.UI;
using DDZ;
using DDZ.UI;


public class UIExshopRecordItem : MonoBehaviour {
    GameObject picGO;
    Text productName;
    Text time;
    Text orderId;
    Text state;
    Button showDescBtn;
    Image pic_local;
    Transform pic_www;
    void Init()
    {
        picGO = transform.Find("rewardShow").gameObject;
        pic_local = transform.Find("rewardShow/Img").GetComponent<Image>();
        pic_www = transform.Find("rewardShow/wwwImg");

        picGO = transform.Find("rewardShow").gameObject;
        productName = transform.Find("productName").GetComponent<Text>();
        time = transform.Find("time").GetComponent<Text>();
        orderId = transform.Find("orderId").GetComponent<Text>();
        state = transform.Find("state").GetComponent<Text>();
        showDescBtn = transform.Find("showDescBtn").GetComponent<Button>();
        showDescBtn.onClick.AddListener(()=> {
            SoundMgr.Instance.PlayVoice("effect_btn_click");
            // Reads the exshopData field at click time, so the button always opens the entry from
            // the latest SetData call.
            MonoSingleton<ExchangeAddrInfoMgr>.Instance.ShowExchangeAddrDescView(exshopData);
        });
    }
    ExshopRList exshopData;
    public void SetData(ExshopRList data)
    {
        //兑换道具详情
        if (picGO == null)
            Init();
        exshopData = data;
        productName.text = data.displayName;
        // The last logistics entry is taken as the current one, so logistics must hold at least
        // one entry.
        time.text = data.logistics[data.logistics.Count - 1].msgTime;
        // Codes 1 to 4 set the state text, the second line and the state color; any other code
        // changes none of them.
        switch (data.logistics[data.logistics.Count - 1].showState)
        {
            case 1:
                state.text = "审核中";
                orderId.text = "预计2~3个工作日";
                state.color = new Color32(255, 94, 78, 255);
                break;
            case 2:
                state.text = "兑换完成";
                orderId.text = $"订单编号：{data.jdOrderId}";
                state.color = new Color32(45, 183, 65, 255);
                break;
            case 3:
                state.text = "兑换失败";
                orderId.text = $"检测到您的账户存在问题，请联系客服";
                state.color = new Color32(86, 124, 210, 255);
                break;
            case 4:
                state.text = "兑换失败";
                orderId.text = $"兑换道具已返还至您的账户";
                state.color = new Color32(86, 124, 210, 255);
                break;
        }
        LoadItemPicFromLocalOrWeb(picGO, data);
    }
    void LoadItemPicFromLocalOrWeb(GameObject picGo, ExshopRList exData)
    {
        string path = MonoSingleton<PlayerConfigDataMgr>.Instance.GetLocalPicPath(exData.exchangeId.ToString());
        // Both the local sprite and the web image are shown at half size.
        Vector3 scaleV3 = new Vector3(0.5f, 0.5f, 1);
        if (path != "")
        {
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(path, typeof(Sprite), (imgSp) => {
                // The load finishes later; Unity's null check on picGo is true once the row object
                // is destroyed, and then nothing is touched.
                if (picGo != null)
                {
                    if (imgSp != null)
                    {
                        pic_local.sprite = (Sprite)imgSp;
                        pic_local.SetNativeSize();
                        pic_local.transform.localScale = scaleV3;
                        pic_local.gameObject.SetActive(true);
                        pic_www.gameObject.SetActive(false);
                     }
                    else
                    {
                        // A path that yields no sprite falls back to the web image, as an empty
                        // path does below.
                        Debug.LogWarning($"There is no local pic for itemId={exData.exchangeId}, path={path}");
                        //加载互联网资源图片
                        pic_www.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
                        pic_www.GetComponent<URLRawImage>().ImgUrl = exData.pic;
                        pic_www.transform.localScale = scaleV3;
                        pic_local.gameObject.SetActive(false);
                        pic_www.gameObject.SetActive(true);
                    }
                }
            }, true, false);
        }
        else
        {
            Debug.LogWarning($"There is no local pic for itemId={exData.exchangeId}, path={path}");
            //加载互联网资源图片
            pic_www.GetComponent<URLRawImage>().imgSizeType = ImageSizeType.NativeSize;
            pic_www.GetComponent<URLRawImage>().ImgUrl = exData.pic;
            pic_www.transform.localScale = scaleV3;
            pic_local.gameObject.SetActive(false);
            pic_www.gameObject.SetActive(true);
        }
    }
}
