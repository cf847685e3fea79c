/*
 * Shows a boot message box from the Resources prefab bootMessageBox under the given parent, with
 * an optional retry button.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ResMessageBoxMgr
{
    public static void ShowMessageBox(string content, Transform parent, Action onClickTry = null)
    {

        var messageBoxPrefab = Resources.Load<GameObject>("bootMessageBox");
        var boxGameObj = GameObject.Instantiate(messageBoxPrefab);
        boxGameObj.transform.SetParent(parent, false);

        boxGameObj.transform.Find("Frame/Info").GetComponent<Text>().text = content;

        var btnTry = boxGameObj.transform.Find("Frame/Button").GetComponent<Button>();
        // With no callback the button is hidden and the box is not destroyed here; with one, a
        // click runs the callback and destroys the box.
        if (onClickTry == null)
        {
            btnTry.gameObject.SetActive(false);
            return;
        }

        btnTry.onClick.AddListener(()=>
        {
            onClickTry?.Invoke();
            GameObject.Destroy(boxGameObj);
        });

    }
}
