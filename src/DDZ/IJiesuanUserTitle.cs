/*
 * Contract for the user title shown in the settlement screen. XunZhangeChange returns an
 * IEnumerator, so it runs as a coroutine.
 */
using System.Collections;

namespace DDZ
{
    public interface IJiesuanUserTitle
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
