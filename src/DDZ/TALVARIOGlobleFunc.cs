/*
 * Shared singleton that shows a landlord identity icon on a given tag object. Each method toggles
 * the tag by identity, then loads the icon sprite whose file name ends in the identity number and
 * assigns it when the load finishes.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace DDZ
{
    public class TALVARIOGlobleFunc : MonoSingleton<TALVARIOGlobleFunc>
    {
        /// <summary>
        /// 显示地主标志
        /// </summary>
        /// <param name="_dizhuTag"></param>
        /// <param name="identity"></param>
        public void ShowDiZhuTag(GameObject _dizhuTag, int identity = 0)
        {
            // An identity of 0 or below hides the tag and returns before any load starts.
            _dizhuTag.SetActive(identity > 0);
            if (identity < 1)
                return;

            string resPath = string.Format("UI/Atlas/bigbang/table/ddz_bigbang_Landlord_Icon_{0}.png", identity);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPath, typeof(Sprite), delegate (UnityEngine.Object spr)
            {
                // The tag may be destroyed before the load completes, and Unity's overloaded ==
                // treats a destroyed object as null. An asset that is not a Sprite becomes null
                // through the as cast.
                if (_dizhuTag == null) return;
                _dizhuTag.GetComponent<Image>().sprite = spr as Sprite;

            }, isResident: true);
        }

        /// <summary>
        /// 牌桌上地主头像显示
        /// </summary>
        /// <param name="_dizhuTag"></param>
        /// <param name="identity"></param>
        public void ShowDiZhuTableTag(GameObject _dizhuTag, int identity = 0)
        {
            // Table version shows only identity 3 and up; 1 and 2 are drawn as a hat by
            // TALVARIOHeadBase.ShowDiZhuTag.
            _dizhuTag.SetActive(identity > 2);
            if (identity < 3)
                return;

            // Uses the same icon path as ShowDiZhuTag, so identity 3 loads the file ending in _3.
            string resPath = string.Format("UI/Atlas/bigbang/table/ddz_bigbang_Landlord_Icon_{0}.png", identity);
            MonoSingleton<ResourceMgr>.Instance.LoadAsync(resPath, typeof(Sprite), delegate (UnityEngine.Object spr)
            {
                if (_dizhuTag == null) return;
                _dizhuTag.GetComponent<Image>().sprite = spr as Sprite;

            }, isResident: true);
        }
    }
}
