/*
 * Two-entry finish view: sets nodeTotalCount to 2 before base initView runs, then caches the
 * background effect object.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuMatchFinish2 : DDZCanjuMatchFinish
    {
        private GameObject _effect;

        public override void initView()
        {
            nodeTotalCount = 2;
            base.initView();
            _effect = transform.Find("content/DDZCanjuMatchFinish2_BG_effect").gameObject;

        }
    }
}
