/*
 * Entry button whose click only runs base handling and writes a log line. Show loads the
 * background sprite after the base display.
 */
using DDZ.UI;
using UnityEngine;
using UnityEngine.EventSystems;

namespace DDZ
{
    /// <summary>
    /// 自建赛入口
    /// </summary>
    public class LobbyEnterBtnZijiansai : LobbyEnterBtn
    {
        protected override void OnClickBtn()
        {
            base.OnClickBtn();
            UnityEngine.Debug.Log("======打开自建赛=======");
        }

        protected override void Show()
        {
            base.Show();
            LoadSprite(_bgImage); 
        }
    }
}
