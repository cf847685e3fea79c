/*
 * Request payload adding one boolean flag, passCheck, which defaults to false.
 */
using UnityEngine;

namespace DDZ
{
    public class MoreFortuneReceiveActionVo : BaseSendActionVo
    {
        public bool passCheck = false;
    }
}
