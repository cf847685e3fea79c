/*
 * Four-entry finish view: sets nodeTotalCount to 4 before base initView runs, so the base setup
 * sees it, then caches the empty slot, VS and fire objects.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ.UI
{
    public class DDZCanjuMatchFinish4 : DDZCanjuMatchFinish
    {
        private GameObject _vsObj;
        private GameObject _fireObj;
        private GameObject _emptyObj;

        public override void initView()
        {
            nodeTotalCount = 4;
            base.initView();
            _emptyObj = transform.Find("content/scaleNode/layout/empty").gameObject;
            _vsObj = transform.Find("content/scaleNode/VS").gameObject;
            _fireObj = transform.Find("content/scaleNode/huo_03").gameObject;

        }
    }
}
