/*
 * Decides whether the current room runs in anonymous mode, and which table features that mode
 * hides. It decides from anonyMityData's room and template lists, the weekday, and a begin and end
 * time. isShowAnonyMity refreshes curRnonyMityRoom and curTemplates on each call.
 * SetAddAnoyMityState turns its answer into a scale that hides or shows a node. SetHeadImage puts
 * one of two shared face textures in place of a player's own picture, loading each texture once
 * and then caching it.
 */
using System;
using DDZ.UI;
using UnityEngine;
using UnityEngine.UI;

namespace DDZ
{
    public class AnonyMityManager : MonoSingleton<AnonyMityManager>
    {
        public AnonyMityData anonyMityData;
        /// <summary>
        /// Both are rewritten by every isShowAnonyMity call, so they describe the room of the last
        /// check.
        /// </summary>
        public AnonyMityRoom curRnonyMityRoom;
        public AnonyMityTemplates curTemplates;
        private DateTime startDateTime;
        private DateTime endDateTime;
        public Texture texture_dizhu;
        public Texture texture_nongming;
        public string path_dizhu = "UI/Atlas/personalInfo/personal_head/face0001.png";
        public string path_nongming = "UI/Atlas/personalInfo/personal_head/face0003.png";
        public bool isShow = false;

        /// <summary>
        /// 是否显示匿名化功能
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public bool isShowAnonyMity(AnonyMityType type)
        {
            // Returns false while a guide mode string is set, before any room data is read.
            if (!string.IsNullOrEmpty(GuideManager.Instance.curModeStr))
            {
                return false;
            }

            int bigRoomId = GlobalFunc.Instance.ToBigRoomId(RoomMgr.Instance.curRoomId);

            // Rooms are looked up by the id returned from ToBigRoomId, not by curRoomId itself.
            curRnonyMityRoom = anonyMityData?.supportRoom?.Find((data) => { return data.roomId == bigRoomId; });

            curTemplates = anonyMityData?.templates?.Find((data) => { return data.template == curRnonyMityRoom?.template; });

            // No matching room, a weekday not in the room's weeken list, or no template for the
            // room all mean no anonymity.
            if (curRnonyMityRoom == null || !curRnonyMityRoom.weeken.Contains(GetWeeken()) || curTemplates == null)
            {
                return false;
            }

            // If a time fails to parse, TryParse leaves that DateTime at DateTime.MinValue, and
            // the window check below runs against it.
            DateTime.TryParse(curRnonyMityRoom.begin, out startDateTime);
            DateTime.TryParse(curRnonyMityRoom.end, out endDateTime);

            if (GameCommon.NowTimerSeconds() < GameCommon.GetTimeStamp(startDateTime) || GameCommon.NowTimerSeconds() > GameCommon.GetTimeStamp(endDateTime))
            {
                return false;
            }

            // Notice returns the template flag as it is. Every other listed type returns its
            // negation, so a false flag means that feature is hidden. Any type not listed returns
            // false.
            switch (type)
            {
                case AnonyMityType.Notice:
                    return curTemplates.notice;
                case AnonyMityType.JiPaiQi:
                    return !curTemplates.jipaiqi;
                case AnonyMityType.KanDiPai:
                    return !curTemplates.dipai;
                case AnonyMityType.JinZhongZhao:
                    return !curTemplates.jinzhongzhao;
                case AnonyMityType.UserInfo:
                    return !curTemplates.userInfo;
                case AnonyMityType.Expression:
                    return !curTemplates.expression;
                case AnonyMityType.Designation:
                    return !curTemplates.designation;
            }

            return false;
        }

        /// <summary>
        /// 判断是否开启匿名化，控制缩放来控制显示
        /// </summary>
        /// <param name="nodeTrans"></param>
        /// <param name="type"></param>
        public void SetAddAnoyMityState(Transform nodeTrans, AnonyMityType type)
        {
            if (isShowAnonyMity(type))
            {
                // A zero scale hides the node without changing its active state.
                nodeTrans.localScale = Vector3.zero;
            }
            else
            {
                nodeTrans.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// 展示Tips
        /// </summary>
        public void ShowTip_HeadClick()
        {
            GameCommon.ShowTips("本房间为匿名房间，不显示个人信息");
        }

        /// <summary>
        /// 设置头像  地主农名
        /// </summary>
        /// <param name="rawImage"></param>
        /// <param name="isDiZhu"></param>
        public void SetHeadImage(RawImage rawImage, bool isDiZhu = false)
        {
            // Each texture is loaded on first use and reused from its field afterwards.
            if (isDiZhu)
            {
                if (texture_dizhu != null)
                {
                    rawImage.texture = texture_dizhu;
                }
                else
                {
                    // Until the async load finishes, the image keeps its previous texture,
                    // although its color is already set opaque below.
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path_dizhu, typeof(Texture), delegate(UnityEngine.Object texture)
                    {
                        texture_dizhu = (texture as Texture);
                        rawImage.texture = texture_dizhu;
                    });
                }
            }
            else
            {
                if (texture_nongming != null)
                {
                    rawImage.texture = texture_nongming;
                }
                else
                {
                    MonoSingleton<ResourceMgr>.Instance.LoadAsync(path_nongming, typeof(Texture), delegate(UnityEngine.Object texture)
                    {
                        texture_nongming = (texture as Texture);
                        rawImage.texture = texture_nongming;
                    });
                }
            }

            rawImage.color = new Color(1, 1, 1, 1);
        }

        /// <summary>
        /// 获取周几 星期一为1、星期日为7
        /// </summary>
        /// <returns></returns>
        public int GetWeeken()
        {
            // DayOfWeek formatted with "d" gives its number, 0 for Sunday through 6 for Saturday.
            // Sunday is then turned into 7, so Monday is 1 and Sunday 7, in local time.
            int weeken = System.Convert.ToInt32(System.DateTime.Now.DayOfWeek.ToString("d"));

            if (weeken == 0)
            {
                weeken = 7;
            }

            return weeken;
        }
    }
}
