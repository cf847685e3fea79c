/*
 * Shows a message box built from the Resources prefab "bootMessageBox2" under a given parent,
 * fills in its title and text, and wires its two buttons to callbacks. Each button is hidden when
 * its callback is null. Otherwise, clicking it runs the callback and then destroys the box.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace GamePlugin
{
    public class BootMessageBox
    {
        public static void ShowMessageBox(string title, string content, Transform parent, Action onClickConfirm, Action onClickCancel)
        {
            var prefab = Resources.Load<GameObject>("bootMessageBox2");
            var boxGameObj = UnityEngine.Object.Instantiate(prefab);
            // Passing false keeps the prefab's local layout rather than its world position, so it
            // sits in the parent's UI space.
            boxGameObj.transform.SetParent(parent, false);
            // The prefab must contain Frame/Title, Frame/Info, Frame/BtnGreen and Frame/BtnYellow
            // with Text and Button components, or these lookups throw.
            Text text1 = boxGameObj.transform.Find("Frame/Title").GetComponent<Text>();
            Text text2 = boxGameObj.transform.Find("Frame/Info").GetComponent<Text>();
            text1.text = title;
            text2.text = content;
            Button btngreen = boxGameObj.transform.Find("Frame/BtnGreen").GetComponent<Button>();
            // If both callbacks are null, both buttons are hidden and nothing here can close the
            // box, since no reference to it is returned.
            if (onClickConfirm == null)
            {
                btngreen.gameObject.SetActive(false);
            }
            else
            {
                // Destroy runs only after the callback returns, so a callback that throws leaves
                // the box on screen.
                btngreen.onClick.AddListener(() => {
                    onClickConfirm?.Invoke();
                    UnityEngine.Object.Destroy(boxGameObj);
                });
            }

            Button btnyellow = boxGameObj.transform.Find("Frame/BtnYellow").GetComponent<Button>();
            if (onClickCancel == null)
            {
                btnyellow.gameObject.SetActive(false);
            }
            else
            {
                btnyellow.onClick.AddListener(() => {
                    onClickCancel?.Invoke();
                    UnityEngine.Object.Destroy(boxGameObj);
                });
            }
        }
    }
}
