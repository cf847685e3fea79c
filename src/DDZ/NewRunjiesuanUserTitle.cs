/*
 * Implements IJiesuanUserTitle with every member empty, so calls made through the interface have
 * no effect.
 */
using System.Collections;
using UnityEngine;

namespace DDZ
{
    public class NewRunjiesuanUserTitle : MonoBehaviour, IJiesuanUserTitle
    {
        public void Init()
        {
            
        }

        public void KeepWinStreakShow()
        {
        }

        public void BeforeXunZhangShow()
        {
        }

        /// <summary>
        /// Ends on its first step, so a coroutine running it finishes immediately.
        /// </summary>
        public IEnumerator XunZhangeChange()
        {
            yield break;
        }

        public void TitleStatusClear()
        {
        }

        public void ReturnLostMedalsProtectTitle()
        {
        }

        public void SetProtectLianSheng()
        {
        }

        public void SetMyTitleInfo()
        {
           
        }

        public void JiesuanInitTitle()
        {
        }
    }
}
