/*
 * Settlement title contract with the same members as IJiesuanUserTitle. XunZhangeChange returns an
 * IEnumerator, so it runs as a coroutine.
 */
using System.Collections;

namespace DDZ
{
    public interface JiesuanUserFourTitle
    {
        void Init();
        void KeepWinStreakShow();
        void BeforeXunZhangShow();
        IEnumerator XunZhangeChange();
        void TitleStatusClear();
        void ReturnLostMedalsProtectTitle();
        void SetProtectLianSheng();
        void SetMyTitleInfo();
        void JiesuanInitTitle();
    }
}
