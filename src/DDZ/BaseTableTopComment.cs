/*
 * Finds the return button under the TopLeft child. In a quick-start game it disables the button
 * and turns it back on after three seconds.
 */
using DDZ;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class BaseTableTopComment : MonoBehaviour
    {
        public Transform topLeft;

        public Button _returnBtn;
        private Button _btnTask;

        public void Awake()
        {
            // Needs a child named "TopLeft" that holds "BtnReturn"; if either is missing, Find
            // returns null and the lookup throws.
            topLeft = transform.Find("TopLeft");
            _returnBtn = topLeft.Find("BtnReturn").GetComponent<Button>();

            if (LobbyMgr.Instance.isQuickStart)
            {
                _returnBtn.enabled = false;
                //延时3秒开启退出按钮
                Timer.DelayCallBack(3.0F, (objs) =>
                                                  {
                                                      // Unity's overloaded null check is also true for a
                                                      // destroyed component, so the callback does nothing
                                                      // if the table is torn down within the three
                                                      // seconds.
                                                      if (_returnBtn != null)
                                                      {
                                                          _returnBtn.enabled = true;
                                                      }
                                                  });
            }
        }
        private void Start()
        {
        }

        // Update is called once per frame
        private void Update()
        {

        }
    }
}
