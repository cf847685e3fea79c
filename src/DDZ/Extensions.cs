using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace DDZ
{
    public static class Extensions
    {
        // GameCommon's helpers, called on the button or number they take first.
        public static void RegisterButtonClickEvent(this Button btn, UnityAction callback, bool playSfx = true, bool isPositive = true)
            => GameCommon.RegisterButtonClickEvent(btn, callback, playSfx, isPositive);
        public static void RegisterButtonClickEvent(this Button btn, UnityAction<Button> callback, bool playSfx = true, bool isPositive = true)
            => GameCommon.RegisterButtonClickEvent(btn, callback, playSfx, isPositive);
        public static string ConvertLongNum2DisplayStr(this long srcNum) => GameCommon.ConvertLongNum2DisplayStr(srcNum);
        public static string ConvertLongNum2DisplayStrStore(this long srcNum) => GameCommon.ConvertLongNum2DisplayStrStore(srcNum);
        public static string ConvertLongNum2DisplayStrStore(this int srcNum) => GameCommon.ConvertLongNum2DisplayStrStore(srcNum);

        public static void PlayRoleAnim(this Animator animator, string animName)
        {
            if (animator == null)
            {
                return;
            }

            // With more than one layer the same state is played on layers 0 and 1 so both stay in
            // step; layers beyond 1 are left untouched.
            if (animator.layerCount > 1)
            {
                animator.Play(animName, 0);
                animator.Play(animName, 1);
            }
            else
            {
                animator.Play(animName);
            }
        }
    }
}
