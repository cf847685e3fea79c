/*
 * Gives helpers from GameCommon, CommonTools, GameUtils and DDZLongWangDouCardHelper an
 * extension-method form, so each can be called on the button, image, number or card list it takes
 * first. Each of these forwards its arguments and defaults unchanged. DestroySelf and PlayRoleAnim
 * call Unity directly, and PlayRoleAnim adds its own layer handling.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace DDZ
{
    public static class Extensions
    {
        // GameCommon's helpers, called on the button or number they take first.
        public static void RegisterButtonClickEvent(this Button btn, UnityAction callback, bool playSfx = true, bool isPositive = true)
            => GameCommon.RegisterButtonClickEvent(btn, callback, playSfx, isPositive);
        /// <summary>
        /// Overload picked when the callback takes the clicked Button as its parameter; a
        /// parameterless lambda binds to the one above.
        /// </summary>
        public static void RegisterButtonClickEvent(this Button btn, UnityAction<Button> callback, bool playSfx = true, bool isPositive = true)
            => GameCommon.RegisterButtonClickEvent(btn, callback, playSfx, isPositive);
        public static string ConvertLongNum2DisplayStr(this long srcNum) => GameCommon.ConvertLongNum2DisplayStr(srcNum);
        public static string ConvertLongNum2DisplayStrStore(this long srcNum) => GameCommon.ConvertLongNum2DisplayStrStore(srcNum);
        /// <summary>
        /// The int receivers let these be written on an int without a cast.
        /// </summary>
        public static string ConvertLongNum2DisplayStrStore(this int srcNum) => GameCommon.ConvertLongNum2DisplayStrStore(srcNum);
        public static string ConvertLongNum2DisplayStr(this int srcNum) => GameCommon.ConvertLongNum2DisplayStr(srcNum);
        public static string ConvertLongNum2DisplayStrNew(this long srcNum) => GameCommon.ConvertLongNum2DisplayStrNew(srcNum);
        /// <summary>
        /// By default there is no size change, no callback, and the image is not resident.
        /// </summary>
        public static void LoadImage(this Image target, string path, ImageSizeType setNativeSize = ImageSizeType.None, Action callback = null, bool isResident = false)
            => GameCommon.LoadImage(target, path, setNativeSize, callback, isResident);
        public static void LoadRawImage(this RawImage target, string path, ImageSizeType setNativeSize = ImageSizeType.None, Action callback = null, bool isResident = false)
            => GameCommon.LoadRawImage(target, path, setNativeSize, callback, isResident);
        /// <summary>
        /// Unlike LoadImage, the callback comes before the size option and the default size is
        /// NativeSizeScale, so positional arguments do not carry over between the two.
        /// </summary>
        public static void LoadImageByItemId(this Image target, string configName, string itemId, string field, Action callBack = null, ImageSizeType setNativeSize = ImageSizeType.NativeSizeScale, bool isResident = false)
            => GameCommon.LoadImageByItemId(target, configName, itemId, field, callBack, setNativeSize, isResident);

        // CommonTools' and GameUtils' helpers, called on the number they take first.
        public static int MathMax(this int i1, int i2) => CommonTools.MathMax(i1, i2);
        public static DateTime ConvertIntDatetime(this int utc) => GameUtils.ConvertIntDatetime(utc);

        // The long-card rules of DDZLongWangDouCardHelper, called on the hand they take.
        public static int GetCardsLongCount(this List<int> cards) => DDZLongWangDouCardHelper.GetCardsLongCount(cards);
        public static List<int> SortSandai(this List<int> alloutcards) => DDZLongWangDouCardHelper.SortSandai(alloutcards);
        public static List<int> SortFeijiWithPair(this List<int> alloutcards) => DDZLongWangDouCardHelper.SortFeijiWithPair(alloutcards);
        public static List<int> SortSidai(this List<int> alloutcards) => DDZLongWangDouCardHelper.SortSidai(alloutcards);

        /// <summary>Destroys the object this transform belongs to, at the end of the frame.</summary>
        public static void DestroySelf(this Transform trans) => Object.Destroy(trans.gameObject);

        public static void PlayRoleAnim(this Animator animator, string animName)
        {
            // A null animator is ignored, so callers need not check.
            if (animator == null)
            {
                return;
            }

            // With two or more layers, the same state name starts on layers 0 and 1 together;
            // layers above 1 are not touched.
            if (animator.layerCount > 1)
            {
                animator.Play(animName, 0);
                animator.Play(animName, 1);
            }
            else
            {
                // Single-layer animators use the overload without a layer index.
                animator.Play(animName);
            }
        }
    }
}
