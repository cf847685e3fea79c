/*
 * Colours the links in this object's TextMeshPro text at start. A click on a link calls the SDK,
 * which opens the matching agreement page or shows the list of collected third-party information.
 */
using TMPro;
using Fish;
using UnityEngine;
using UnityEngine.EventSystems;

public class PrivacyText : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    TextMeshProUGUI textMeshPro;
    [SerializeField]
    private Color linkColor = Color.blue; 
    [SerializeField]
    private Color linkHoverColor = Color.cyan;

    TextMeshProUGUI m_TextMeshPro;
    Camera m_Camera;

    void Start()
    {
        m_TextMeshPro = GetComponent<TextMeshProUGUI>();
        if (m_TextMeshPro == null)
        {
            Debug.LogWarning($"xoxo m_TextMeshPro is null");
        }
        else
        {
            Debug.LogWarning($"xoxo m_TextMeshPro is {m_TextMeshPro}");
        }
        // Replaces any Inspector-assigned text with the component found on this object.
        textMeshPro = m_TextMeshPro;
        SetLinkColors();
    }
    /// <summary>
    /// Only runs once, from Start, so text set later shows its links in the default colour.
    /// </summary>
    private void SetLinkColors()
    {
        // Rebuilds the mesh first so that textInfo holds current link and character data.
        textMeshPro.ForceMeshUpdate();
        TMP_TextInfo textInfo = textMeshPro.textInfo;

        // 遍历所有链接信息
        for (int i = 0; i < textInfo.linkCount; i++)
        {
            TMP_LinkInfo linkInfo = textInfo.linkInfo[i];

            // 遍历链接中的所有字符
            for (int j = linkInfo.linkTextfirstCharacterIndex; j < linkInfo.linkTextfirstCharacterIndex + linkInfo.linkTextLength; j++)
            {
                // 确保字符索引有效
                if (j < textInfo.characterInfo.Length)
                {
                    // 获取字符信息
                    int materialIndex = textInfo.characterInfo[j].materialReferenceIndex;
                    // Each visible character is a quad of four vertices starting at vertexIndex,
                    // so all four corners are set.
                    int vertexIndex = textInfo.characterInfo[j].vertexIndex;

                    // 设置字符的颜色
                    Color32[] vertexColors = textInfo.meshInfo[materialIndex].colors32;
                    vertexColors[vertexIndex] = linkColor;
                    vertexColors[vertexIndex + 1] = linkColor;
                    vertexColors[vertexIndex + 2] = linkColor;
                    vertexColors[vertexIndex + 3] = linkColor;
                }
            }
        }
        // 更新顶点数据
        textMeshPro.UpdateVertexData(TMP_VertexDataUpdateFlags.Colors32);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Debug.LogWarning("xoxo OnPointerClick");
        // 获取用户点击的链接索引
        int linkIndex = TMP_TextUtilities.FindIntersectingLink(m_TextMeshPro, Input.mousePosition, Camera.main);
        Debug.LogWarning($"xoxo linkIndex={linkIndex}");
        if (linkIndex != -1)
        {
            TMP_LinkInfo linkInfo = m_TextMeshPro.textInfo.linkInfo[linkIndex];
            string linkId = linkInfo.GetLinkID();
            Debug.LogWarning($"xoxo linkId={linkId}");
            HandleLinkClick(linkId);
        }
    }

    private void HandleLinkClick(string linkId)
    {
        // Link ids that match no case are ignored.
        switch (linkId)
        {
            case "userProtocol":
                ShowUserProtocolView();
                break;
            case "userPrivacy":
                ShowUserPrivacyView();
                break;
            case "childPrivacy":
                ShowChildPrivacy();
                break;
            case "shareList":
                ShowCollectedThirdInfo();
                break;
        }
    }

    /// <summary>
    /// 打开用户协议webview
    /// </summary>
    private void ShowUserProtocolView()
    {
        //implement_by_unity_sdk_start
        string dateString = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        // Builds the address from the agreement address that PrivacyView stores in Global. A
        // current-time stamp in the query keeps each request distinct, and the SDK supplies the
        // extra parameters.
        string userProtocolUrl = Global.protocolUrl + "?t="+dateString+"&" + Framework4Unity.Instance.sdkInterface.GetDeleteAccountParams();
        Framework4Unity.Instance.sdkInterface.openUrl(userProtocolUrl);
        //implement_by_unity_sdk_end
    }
    /// <summary>
    /// 打开隐私协议webview
    /// </summary>
    private void ShowUserPrivacyView()
    {
        //implement_by_unity_sdk_start
        string dateString = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        string userPrivacyUrl = Global.privacyUrl + "?t=" + dateString + "&" + Framework4Unity.Instance.sdkInterface.GetDeleteAccountParams();
        Framework4Unity.Instance.sdkInterface.openUrl(userPrivacyUrl);
        //implement_by_unity_sdk_end
    }
    /// <summary>
    /// 打开儿童隐私webview
    /// </summary>
    private void ShowChildPrivacy()
    {
        //implement_by_unity_sdk_start 
        string dateString = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        string childPrivacyUrl = Global.childPrivacyUrl + "?t=" + dateString + "&" + Framework4Unity.Instance.sdkInterface.GetDeleteAccountParams();
        Framework4Unity.Instance.sdkInterface.openUrl(childPrivacyUrl);
        //implement_by_unity_sdk_end
    }

    /// <summary>
    /// 展示已收集第三方信息列表
    /// </summary>
    private void ShowCollectedThirdInfo()
    {
        //implement_by_unity_sdk_start
        Framework4Unity.Instance.sdkInterface.ShowCollectedThirdInfo();
        //implement_by_unity_sdk_end
    }
}
