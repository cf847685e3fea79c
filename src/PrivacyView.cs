/*
 * Decides at launch whether to show the privacy prompt. It fetches the current agreement version
 * and addresses and compares the version with the one saved on the device. Any fetch or parse
 * failure, or no saved version, shows the first-time prompt. A different version shows the update
 * prompt. A matching version agrees at once. Agreeing saves the version and starts the launcher,
 * and disagreeing exits the process.
 */
using System;
using Fish;
using UnityEngine;
using Newtonsoft.Json.Linq;

public class PrivacyView : MonoBehaviour
{
    public GameObject privacyTips;
    public GameObject gameLauncher;
    public GameObject privacyContentNew;
    public GameObject privacyContextUpdate;
    public string privacy_version;

    void Awake()
    {
    }

    public void CheckPrivacy()
    {
        // Reads the agreement flag into RoleData. It is not written anywhere in this class.
        RoleData.privacyChecked = PlayerPrefs.GetInt("userAgreePrivacy", 0) != 0;
        privacy_version = PlayerPrefs.GetString("privacy_version", "");
        string dateString = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        // The current-time query keeps each request distinct. The callback treats code 0 as
        // success and uses a 5000 timeout.
        Utils.HttpGet2($"https://agreements.example/agreement/byVersion.json?t={dateString}", 5000, (int code, string response) => 
        {
            if (code == 0)
            {
                JObject json;
                string version;
                try
                {
                    json = JObject.Parse(response);
                    version = (string)json["version"];
                    Global.protocolUrl = (string)json["service_url"];
                    Global.privacyUrl = (string)json["policy_url"];
                    Global.childPrivacyUrl = (string)json["child_policy_url"];
                }
                catch (Exception)
                {
                    this.gameObject.SetActive(true);
                    ShowFirstPrivacyTips();
                    return;
                }

                // The fetched version is only held in memory here. OnAgreePrivacy is what saves
                // it, so declining the prompt leaves the old version stored.
                if (privacy_version == null || privacy_version.Length == 0)
                {
                    privacy_version = version;
                    this.gameObject.SetActive(true);
                    ShowFirstPrivacyTips();
                }
                else
                {
                    if (privacy_version != version)
                    {
                        privacy_version = version;
                        this.gameObject.SetActive(true);
                        ShowUpdatePrivacyTips();
                    }
                    else
                    {
                        privacy_version = version;
                        OnAgreePrivacy();
                    }
                }
            }
            else
            {
                this.gameObject.SetActive(true);
                ShowFirstPrivacyTips();
            }
        });
    }

    public void ShowFirstPrivacyTips()
    {
        this.gameObject.SetActive(true);
        privacyTips.SetActive(true);
        privacyContentNew.SetActive(true);
        privacyContextUpdate.SetActive(false);
    }

    public void ShowUpdatePrivacyTips()
    {
        this.gameObject.SetActive(true);
        privacyTips.SetActive(true);
        privacyContentNew.SetActive(false);
        privacyContextUpdate.SetActive(true);
    }
    /// <summary>
    /// Asks the SDK for the storage permission, saves the version, hides the prompt and activates
    /// the launcher, in that order.
    /// </summary>
    public void OnAgreePrivacy()
    {
        //implement_by_unity_sdk_start
        Framework4Unity.Instance.sdkInterface.RequestStoragePerm();
        //implement_by_unity_sdk_end
        PlayerPrefs.SetString("privacy_version", privacy_version);
        PlayerPrefs.Save();

        this.gameObject.SetActive(false);
        LaunchGame();
    }

    public void OnDisagreePrivacy()
    {
        // Calls java.lang.System.exit(0) through JNI, so this only works on Android.
        AndroidJavaClass jc = new AndroidJavaClass("java.lang.System");
        jc.CallStatic("exit", 0);
    }

    public void LaunchGame()
    {
        gameLauncher.SetActive(true);
    }
}
