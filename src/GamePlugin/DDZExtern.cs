/*
 * Adds an exit button to a lobby view: it moves the user info panel 50 units right and places the
 * ddz_exit_btn prefab beside it. A click on that button calls ExitPluginGame on Manage.Instance.
 */
using System;
using DDZ.Bridge;
using GamePlugin;
using UnityEngine;
using UnityEngine.UI;

namespace GamePlugin
{
    public class DDZExtern : PluginMonoSingleton<DDZExtern>
    {
        public void AttachExitBtn(Transform lobbyTrans)
        {
            var userInfoRt = lobbyTrans.Find("ContentRoot/Top/userInfoBg").GetComponent<RectTransform>();
            // Each call shifts the panel again and adds another button, so this should run once
            // per lobby instance.
            userInfoRt.anchoredPosition += new Vector2(50, 0);

            var exitbtn = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("ddz_exit_btn"), userInfoRt.parent, false);
            exitbtn.transform.Find("btn_exit").GetComponent<Button>().onClick.AddListener(() =>
            {
                Manage.Instance.ExitPluginGame();
            });
        }
    }
}
