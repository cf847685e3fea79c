/*
 * One row of the waiting-heads scroller. SetData maps the list of picture URLs onto the row's
 * children by index. For each URL it loads the image or clears it when the string is empty, and it
 * hides any child beyond the list length.
 */
using DDZ.EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;

namespace DDZ.UI
{
    public class UIMatchSignHeadsDataItem : EnhancedScrollerCellView
    {
        public void SetData(List<string> data)
        {
            for(int i = 0; i < transform.childCount; i++)
            {
                // For example, with four child slots and two URLs, slots 0 and 1 are shown and
                // slots 2 and 3 are hidden.
                if (data.Count > i)
                {
                    // An empty string keeps the slot visible but clears its picture.
                    if (data[i] == "")
                    {
                        transform.GetChild(i).Find("mask/wwwPic").GetComponent<URLRawImage>().ClearImgUrl();
                    }
                    else
                    {
                        transform.GetChild(i).Find("mask/wwwPic").GetComponent<URLRawImage>().ImgUrl = data[i];
                        // The colour is reset to opaque white each time a URL is set, so the
                        // picture is not left tinted on a reused slot.
                        transform.GetChild(i).Find("mask/wwwPic").GetComponent<UnityEngine.UI.RawImage>().color = new Color(1, 1, 1, 1);
                    }
                    transform.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    transform.GetChild(i).gameObject.SetActive(false);
                }
            }           
        }
    }
}
