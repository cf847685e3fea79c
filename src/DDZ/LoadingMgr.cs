/*
 * Runs the loading screen: it fills in the tip texts, shows the version, and moves a progress bar
 * toward a target set by updateLoading. Other code reaches it through the static Instance until
 * closeLoading clears it, releases the screen's two asset bundles and destroys the object.
 */
using DDZ.AssetBundles;
using DDZ.Bridge;
using DG.Tweening;
using System;
using EvmeTia;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
  public class LoadingMgr : MonoBehaviour
  {
    public static LoadingMgr Instance;
    public Text contTxtObj;
    public Text versionTxt;
    public Slider probar;
    public GameObject logintips;
    public Image loadingImg;
    public Button kefuBtn;
    private float slvalue;

    private void Awake()
    {
      LoadingMgr.Instance = this;
      // The target starts at 1, so until updateLoading is called, Update climbs the bar toward
      // full.
      this.slvalue = 1f;
      this.transform.Find("LoginTips/txt_line2").GetComponent<Text>().text = InPackageConst.Txt_line2;
      this.transform.Find("LoginTips/txt_line1").GetComponent<Text>().text = InPackageConst.Txt_line1;
      this.transform.Find("LoginTips/txt_line0").GetComponent<Text>().text = InPackageConst.Txt_line0;
    }

    private void Start()
    {
      if (contTxtObj == null)
        this.contTxtObj = this.gameObject.GetComponentInChildren<Text>();
      if (probar == null)
        this.probar = this.gameObject.GetComponentInChildren<Slider>();
      if (versionTxt != null)
        this.versionTxt.text = "当前版本: " + Application.version + "(cl" + Singleton<AppInfoManager>.Instance.GetIntClientId().ToString() + ")";
      // The button is hidden here but still wired to ShowKefu.
      if (!(kefuBtn != null))
        return;
      this.kefuBtn.gameObject.SetActive(false);
      this.kefuBtn.onClick.AddListener(new UnityEngine.Events.UnityAction(this.ShowKefu));
    }

    private void ShowKefu()
    {
      MonoSingleton<LORSANEXManager>.Instance.ShowAiHelp();
    }

    public void updateLoading(float prov, string context, bool curchange = true)
    {
      this.contTxtObj.text = context;
      if (curchange)
        this.probar.value = prov;
      // slvalue is the target. With curchange false the bar is left as it is and Update raises it
      // 0.05 per frame, for example from 0.2 to 0.4 in four frames. The bar is never moved down
      // this way.
      this.slvalue = prov;
    }

    public void updateLoading(float prov, bool curchange = true)
    {
      if (curchange)
        this.probar.value = prov;
      this.slvalue = prov;
    }

    private void Update()
    {
      if ((double) this.probar.value >= slvalue)
        return;
      this.probar.value += 0.05f;
    }

    public void updateLoading(string context)
    {
      this.contTxtObj.text = context;
    }

    public void ShowLoginTips()
    {
      this.logintips?.SetActive(true);
      // Casting to object tests the raw reference and skips Unity's overloaded null check. The
      // spin loops forever until DOKill in OnDestroy stops it.
      if ((object) this.loadingImg != null)
        this.loadingImg.transform.DORotate(new Vector3(0.0f, 0.0f, -360f), 2f, RotateMode.FastBeyond360).SetLoops<Tweener>(-1);
      this.probar?.gameObject.SetActive(false);
    }

    public void closeLoading()
    {
      this.gameObject.SetActive(false);
      LoadingMgr.Instance = null;
      MonoSingleton<AssetBundleManager>.Instance.SetAssetBundleResident("ui/atlas/loading.assetbundle", false);
      MonoSingleton<AssetBundleManager>.Instance.SetAssetBundleResident("effpref/loading.assetbundle", false);
      UnityEngine.Object.Destroy(gameObject);
    }

    private void OnDestroy()
    {
      if ((object) this.loadingImg == null)
        return;
      this.loadingImg.transform.DOKill(false);
    }
  }
}
