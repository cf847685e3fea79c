/*
 * Shows one cell of the crush board and forwards its clicks to UICrushMgr. SetData reads the cell
 * value from UICrushMgr.currPlayInfo at row x, column y and redraws only when the value changed: 1
 * to 5 show an atlas icon, 6 shows the reward from CrushResultInfo.rewards, and any other value
 * hides the block and drops its click listeners. A change after the first draw plays a brief
 * effect whose kind and length depend on currPlayInfoIndex. Clicks are blocked while isLianxu or
 * isPlaying is set in UICrushMgr.
 */
using DDZ.UI;
using System;
using UnityEngine;

namespace DDZ
{
    public class UICrushBlock : DDZMonoBehaviour
    {
        /// <summary>
        /// Last drawn cell value; -1 means nothing drawn yet, so the first SetData plays no change
        /// effect.
        /// </summary>
        private int data = -1;
        private int index_x = -1;
        private int index_y = -1;

        public void SetData(int x,int y)
        {
            if (UICrushMgr.Instance.currPlayInfo == null || UICrushMgr.Instance.currPlayInfo.Count <= 0) return;

            int type = UICrushMgr.Instance.currPlayInfo[x][y];

            // An unchanged value returns before any redraw, so the stored indices stay as they
            // were.
            if (data == type)
            {
                return;
            }

            // After Reset each CurrentObject call yields the next held object, so these reads must
            // stay in this order.
            var uiRuntimeComponents = this.gameObject.GetComponent<UIRuntimeComponents>();
            uiRuntimeComponents.Reset();
            GameObject obj_zhan_di_1 = uiRuntimeComponents.CurrentObject() as GameObject;
            GameObject obj_zhan_di_2 = uiRuntimeComponents.CurrentObject() as GameObject;
            GameObject obj_goldBg = uiRuntimeComponents.CurrentObject() as GameObject;
            MImage mImage = uiRuntimeComponents.CurrentObject() as MImage;
            MText mRewardText = uiRuntimeComponents.CurrentObject() as MText;
            GameObject dibanIcon_obj = uiRuntimeComponents.CurrentObject() as GameObject;
            GameObject lianxuIcon_obj = uiRuntimeComponents.CurrentObject() as GameObject;
            obj_goldBg.SetActiveEx(false);
            mRewardText.gameObject.SetActiveEx(false);
            dibanIcon_obj.SetActiveEx(false);
            lianxuIcon_obj.SetActiveEx(false);

            if (data != -1 && data != type)
            {
                float aniDelay = 1f;
                GameObject effectObj = dibanIcon_obj;
                // At currPlayInfoIndex 0 the dibanIcon_obj effect shows for 1 second and, for a
                // new value of 1 to 6, OnCrushBlockChange is raised with this block; any other
                // index shows the lianxuIcon_obj effect for 0.5 seconds.
                if (UICrushMgr.Instance.currPlayInfoIndex == 0)
                {
                    aniDelay = 1f;
                    effectObj = dibanIcon_obj;
                    if (type >=1 && type <= 6)
                    {
                        EventCenter.Instance.SendEvent(NormalGameEvent.OnCrushBlockChange, this);
                    }
                }
                else
                {
                    aniDelay = 0.5f;
                    effectObj = lianxuIcon_obj;
                }
                effectObj.SetActiveEx(true);

                GameCommon.DelayCallBack(aniDelay, () => {
                    effectObj.SetActiveEx(false);
                });
            }

            this.index_x = x;
            this.index_y = y;
            data = type;

            // Alternates the two zhan_di backgrounds in a checker pattern: row 2, column 3 gives 5
            // % 2 = 1, showing obj_zhan_di_2.
            int z = (this.index_x+this.index_y) % 2;
            obj_zhan_di_1.SetActiveEx(z == 0);
            obj_zhan_di_2.SetActiveEx(z != 0);

            MButton mButton = this.gameObject.GetComponent<MButton>();
            if (data >= 1 && data <= 6)
            {
                if (data < 6 && data >= 1)
                {
                    string img_path = string.Format("Extend/Minigame/UICrushView/Atlas/icon_xxzl_{0}", data);
                    mImage.SetSprite(img_path);
                }
                else
                {
                    // Reward key is row then column with no separator, e.g. row 2, column 3 gives
                    // "23"; with no entry the icon keeps its last sprite and the text stays
                    // hidden.
                    string keyValue = string.Format("{0}{1}", index_x, index_y);
                    if (UICrushMgr.Instance.CrushResultInfo.rewards.TryGetValue(keyValue, out RewardInfo rewardInfo))
                    {
                        GameCommon.LoadImageByItemId(mImage, "item", rewardInfo.itemId, "imagePath", null, ImageSizeType.NativeSizeScale, false);
                        mRewardText.text = "x" + GameCommon.ConvertLongNum2DisplayStrNew(rewardInfo.count);
                        GameObjectEx.SetActiveEx(obj_goldBg, true);
                        mRewardText.gameObject.SetActiveEx(true);
                    }
                    // Value 6 cells hide both backgrounds.
                    obj_zhan_di_1.SetActiveEx(false);
                    obj_zhan_di_2.SetActiveEx(false);
                }
                mImage.gameObject.SetActiveEx(true);
                mButton.AddListener(onClick);
            }
            else
            {
                mButton.RemoveAllListeners();
                mImage.gameObject.SetActiveEx(false);
                obj_zhan_di_1.SetActiveEx(false);
                obj_zhan_di_2.SetActiveEx(false);
            }
        }

        void onClick(MButton mButton)
        {
            // A running isLianxu sequence is reported with a tip; a pending click is ignored
            // silently.
            if (UICrushMgr.Instance.isLianxu)
            {
                GameCommon.ShowTips("正在连续点击，请取消后进行其他操作");
                return;
            }
            if (UICrushMgr.Instance.isPlaying)
            {
                return;
            }
            //棋子完全消除后，则不用判断是否可点击
            if (data == 6)
            {
                UICrushMgr.Instance.SendReqClick(index_x, index_y,1);
            }
            else
            {
                // Other cells need at least one item; with none, the item offer is requested
                // instead of a click.
                if (UICrushMgr.Instance.CrushResultInfo.itemCount < 1)
                {
                    UICrushMgr.Instance.SendReqItemInfo();
                }
                else
                {
                    UICrushMgr.Instance.SendReqClick(index_x, index_y,1);
                }
            }
        }
    }
}
