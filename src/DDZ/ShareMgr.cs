/*
 * Shares game screens and configured links through LORSANEXManager, and claims a share reward
 * afterwards. Each public SendReq* method first checks CanSendShareToWeixin and stores its context
 * (scene, room id and count, or football texts) in fields. It then either reuses a cached
 * GetBurialSharePackage or asks the server for one through
 * GlobalFunc.SendReqHallShare3ToGetBurialShare. The "hall_share3" reply handler caches the package
 * by burialId and calls the matching Share* method. That method starts a coroutine that writes a
 * PNG under persistentDataPath and passes it to ShareWeixinUrl or ShareWeixinPic with ShareHandle
 * as a callback. Replies read the shared context fields, so they use the values from the most
 * recent SendReq call.
 */
using QFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using System.IO;
using EvmeTia;
using System;
using DDZ.UI;

namespace DDZ
{
    public class ShareMgr : MonoSingleton<ShareMgr>
    {
        /// <summary>
        /// Room id from the last invite request; used as format argument {1} in titles and appended
        /// to the invite link as a roomid query value.
        /// </summary>
        private string roomid = "";
        private string fishSkillName = "";
        /// <summary>
        /// Format argument {0} in invite and hall titles; stays 3 until an invite request sets it.
        /// </summary>
        private int roomnum = 3;

      /// <summary>
      /// Scene from the latest request, kept in a field so the asynchronous config reply can still
      /// pass it on to the share call.
      /// </summary>
      private int _curScene = 1;

      /// <summary>
      /// Cached configs for the invite and friend-table result shares; null until their first
      /// get_burial_share reply arrives.
      /// </summary>
      private GetBurialSharePackage _FTInviteConf;
      private GetBurialSharePackage _FTResultConf;

      /// <summary>
      /// Per-feature share configs; while one is null its request goes to the server, and once set
      /// later requests share straight from it.
      /// </summary>
      public GetBurialSharePackage hallResultConf;
      public GetBurialSharePackage HappyFishResultConf;
      public GetBurialSharePackage EndGameHeartResultConf;
      public GetBurialSharePackage ArenaShareResultConf;
      public GetBurialSharePackage FootballShareResultConf;
      /// <summary>
      /// Texts from the last football request, held across the config fetch; titles read indexes 0
      /// to 2, so it needs at least three entries.
      /// </summary>
      private List<string> _footballTexList;

      /// <summary>
      /// Config of the share in progress; ShareHandle reads its rewards and pointId to decide
      /// whether to claim a reward.
      /// </summary>
      private GetBurialSharePackage _CurResultConf;
        protected override void Init()
        {
            // Both get_burial_share and get_share_reward replies come back on this "hall_share3"
            // registration.
            QMsgService.Instance.RegisterMsg("hall_share3", HallShare3MsgRspHandler);
        }

        /// <summary>
        /// Starts an invite share for room froomid with player count num; only this entry point
        /// shows a loading view before the share.
        /// </summary>
        public void SendReqHallShare3ToFTInvite(int num, string froomid, int scene = 1)
        {
            // Returning here leaves roomid, roomnum and _curScene unchanged.
            if (!LORSANEXManager.Instance.CanSendShareToWeixin())
            {
                return;
            }
            // Stored before the fetch because the reply handler formats the title from these
            // fields rather than from the arguments.
            roomid = froomid;
            roomnum = num;
            _curScene = scene;
            UILoadingView.Instance.ShowLoading(5f);
            if (_FTInviteConf == null)
            {
                // The share happens later in HallShare3MsgRspHandler, once the "FTInvite" config
                // arrives.
                GlobalFunc.Instance.SendReqHallShare3ToGetBurialShare("FTInvite");
            }
            else
            {
                _CurResultConf = _FTInviteConf;
                ShareFTInvite(_FTInviteConf, _curScene);
            }
        }

        /// <summary>
        /// Shares a friend-table result screenshot; the cached and fetched paths both end in
        /// ShareFTResult.
        /// </summary>
        public void SendReqHallShare3ToFTResult( int scene = 1)
        {
            if (!LORSANEXManager.Instance.CanSendShareToWeixin())
            {
                return;
            }
            _curScene = scene;
            if (_FTResultConf == null)
            {
                GlobalFunc.Instance.SendReqHallShare3ToGetBurialShare("FTResult");
            }
            else
            {
                _CurResultConf = _FTResultConf;
                // Cached path goes through ShareFTResult, the same as the first-fetch path.
                ShareFTResult(_FTResultConf, _curScene);
            }
        }


        //大厅
        public void SendReqHallShare3ToLobby(int scene = 1)
        {
            // This is the only entry point that records a share failure through GAHelper when
            // sharing is unavailable.
            if (!LORSANEXManager.Instance.CanSendShareToWeixin())
            {
              MonoSingleton<GAHelper>.Instance.TrackShareFailure();
              return;
            }

            _curScene = scene;
            // When the config is missing, the share goes out from the reply handler under burialId
            // "LobbyShare".
            if (hallResultConf == null)
            {
                GlobalFunc.Instance.SendReqHallShare3ToGetBurialShare("LobbyShare");
            }
            else
            {
                _CurResultConf = hallResultConf;
                ShareHallResult(hallResultConf, _curScene);
            }
        }

        //多乐捕鱼场景 分享
        public void SendReqHallShare3ToHappyFish(string info , int scene = 1, string skillName = "")
        {
            // The skill name is stored before the availability check, so it changes even when the
            // call returns early.
            fishSkillName = skillName;
            if (!LORSANEXManager.Instance.CanSendShareToWeixin())
            {
                return;
            }
            _curScene = scene;
            // The first fetch shares through ShareFishResult in the reply handler, and later calls
            // share through ShareHallResult with the cached config.
            if (HappyFishResultConf == null)
            {
                GlobalFunc.Instance.SendReqHallShare3ToGetBurialShare("HappyFishShare");
            }
            else
            {
                _CurResultConf = HappyFishResultConf;
                ShareHallResult(HappyFishResultConf, _curScene);
            }
        }

        /// <summary>
        /// The first fetch shares through ShareEndGameHeartResult in the reply handler, and later
        /// calls share through ShareHallResult.
        /// </summary>
        public void SendReqHallShare3ToEndGameHeart(string info, int scene = 1, string skillName = "")
        {
            fishSkillName = skillName;
            if (!LORSANEXManager.Instance.CanSendShareToWeixin())
            {
                return;
            }
            _curScene = scene;
            if (EndGameHeartResultConf == null)
            {
                GlobalFunc.Instance.SendReqHallShare3ToGetBurialShare("EndGameHeartShare");
            }
            else
            {
                _CurResultConf = EndGameHeartResultConf;
                ShareHallResult(EndGameHeartResultConf, _curScene);
            }
        }

        /// <summary>
        /// Arena share; the cached and fetched paths both end in ShareArenaResult.
        /// </summary>
        public void SendReqArenaShare3ToFTResult(int scene = 1)
        {
            if (!LORSANEXManager.Instance.CanSendShareToWeixin())
            {
                return;
            }
            _curScene = scene;
            if (ArenaShareResultConf == null)
            {
                GlobalFunc.Instance.SendReqHallShare3ToGetBurialShare("ArenaShare");
            }
            else
            {
                _CurResultConf = ArenaShareResultConf;
                ShareArenaResult(ArenaShareResultConf, _curScene);
            }
        }

        /// <summary>
        /// texList must hold at least three strings, because ShareFootballResult formats the title
        /// from items 0, 1 and 2.
        /// </summary>
        public void SendReqFootballShare3ToFTResult(int scene, List<string> texList)
        {
            if (!LORSANEXManager.Instance.CanSendShareToWeixin())
            {
                return;
            }
            _curScene = scene;
            _footballTexList = texList;
            // The first call fetches the config and the share goes out from the reply handler.
            if (FootballShareResultConf == null)
            {
                GlobalFunc.Instance.SendReqHallShare3ToGetBurialShare("WorldCupShare");
            }
            else
            {
                _CurResultConf = FootballShareResultConf;
                ShareFootballResult(FootballShareResultConf, _curScene, texList);
            }
        }


        /// <summary>
        /// Dispatches "hall_share3" replies by ActionName; get_burial_share carries a share config
        /// and get_share_reward carries a claimed reward, and any other action is ignored.
        /// </summary>
        private void HallShare3MsgRspHandler(TMsgBody netpackage)
        {
            if (netpackage.ActionName == "get_burial_share")
            {
                HallShare3GetBurialSharePackage body = netpackage.registerObj as HallShare3GetBurialSharePackage;
                GetBurialSharePackage getBurialShareResult = body.result;

                // burialId echoes the id sent in the fetch request. For example, "WorldCupShare"
                // comes from SendReqFootballShare3ToFTResult, so it caches FootballShareResultConf
                // and shares with _footballTexList; an unknown id is dropped.
                string burialId = getBurialShareResult.burialId;
                if (burialId == "FTInvite")
                {
                    // The cache is filled and _CurResultConf is set before sharing, so ShareHandle
                    // can find the reward data when the share callback fires.
                    _FTInviteConf = getBurialShareResult;
                    _CurResultConf = getBurialShareResult;
                    ShareFTInvite(getBurialShareResult, _curScene);
                }
                else if (burialId == "FTResult")
                {
                    _FTResultConf = getBurialShareResult;
                    _CurResultConf = getBurialShareResult;
                    ShareFTResult(getBurialShareResult, _curScene);
                }
                else if (burialId == "LobbyShare")
                {
                    hallResultConf = getBurialShareResult;
                    _CurResultConf = getBurialShareResult;
                    ShareHallResult(hallResultConf, _curScene);
                }
                else if (burialId == "HappyFishShare")
                {
                    HappyFishResultConf = getBurialShareResult;
                    _CurResultConf = getBurialShareResult;
                    ShareFishResult(HappyFishResultConf, _curScene);
                }
                else if (burialId == "EndGameHeartShare")
                {
                    EndGameHeartResultConf = getBurialShareResult;
                    _CurResultConf = getBurialShareResult;
                    ShareEndGameHeartResult(EndGameHeartResultConf, _curScene);
                }
                else if (burialId == "ArenaShare")
                {
                    ArenaShareResultConf = getBurialShareResult;
                    _CurResultConf = getBurialShareResult;
                    ShareArenaResult(ArenaShareResultConf, _curScene);
                }
                else if (burialId == "WorldCupShare")
                {
                    FootballShareResultConf = getBurialShareResult;
                    _CurResultConf = getBurialShareResult;
                    ShareFootballResult(FootballShareResultConf, _curScene, _footballTexList);
                }
            }
            else if (netpackage.ActionName == "get_share_reward")
            {
                GetShareRewardHandler(netpackage);
            }

        }
        /// <summary>
        /// Always shares a screenshot with a link built from the config. For example, linkage "L"
        /// and roomid "8801" give "L?roomid=8801", and the title template gets roomnum as {0} and
        /// roomid as {1}.
        /// </summary>
        private void ShareFTInvite(GetBurialSharePackage getBurialShareResult, int scene)
        {
            string shareTitle = string.Format(getBurialShareResult.share.title, roomnum, roomid);
            string shareUrl = getBurialShareResult.share.linkage + "?roomid=" + roomid;
            StartCoroutine(CoShareScreenshotURL(shareUrl, shareTitle, getBurialShareResult.share.content, scene));
        }

        /// <summary>
        /// Returns without sharing when the config has no share block. A blank pic (after trimming)
        /// means a fresh screenshot; otherwise the picture at pic is downloaded or taken from its
        /// cached file.
        /// </summary>
        private void ShareHallResult(GetBurialSharePackage getBurialShareResult, int scene)
        {
            if (getBurialShareResult.share == null)
            {
                return;
            }
            // string.Format ignores extra arguments, so a title without {0} or {1} is used as
            // written.
            string shareTitle = string.Format(getBurialShareResult.share.title, roomnum, roomid);
            if (string.IsNullOrEmpty(getBurialShareResult.share.pic.Trim()))
            {
                StartCoroutine(CoShareScreenshotURL(getBurialShareResult.share.linkage, shareTitle, getBurialShareResult.share.content, scene));
            }
            else
            {
                StartCoroutine(CoShareWWWPicURL(getBurialShareResult.share.linkage, shareTitle, getBurialShareResult.share.content, getBurialShareResult.share.pic.Trim(), scene));

            }
        }

        /// <summary>
        /// Same choice between screenshot and picture as ShareHallResult, but the title is used as
        /// given with no formatting.
        /// </summary>
        private void ShareFishResult(GetBurialSharePackage getBurialShareResult, int scene)
        {
            if (getBurialShareResult.share == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(getBurialShareResult.share.pic.Trim()))
            {
                StartCoroutine(CoShareScreenshotURL(getBurialShareResult.share.linkage, getBurialShareResult.share.title, getBurialShareResult.share.content, scene));
            }
            else
            {
                StartCoroutine(CoShareWWWPicURL(getBurialShareResult.share.linkage, getBurialShareResult.share.title, getBurialShareResult.share.content, getBurialShareResult.share.pic.Trim(), scene));
            }
         

        }

        private void ShareEndGameHeartResult(GetBurialSharePackage getBurialShareResult, int scene)
        {
            if (getBurialShareResult.share == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(getBurialShareResult.share.pic.Trim()))
            {
                StartCoroutine(CoShareScreenshotURL(getBurialShareResult.share.linkage, getBurialShareResult.share.title, getBurialShareResult.share.content, scene));
            }
            else
            {
                StartCoroutine(CoShareWWWPicURL(getBurialShareResult.share.linkage, getBurialShareResult.share.title, getBurialShareResult.share.content, getBurialShareResult.share.pic.Trim(), scene));
            }


        }

        /// <summary>
        /// With no pic, this raises EVENT_ARENA_SHARE with the whole config and does not share
        /// here; the listener of that event handles the share.
        /// </summary>
        private void ShareArenaResult(GetBurialSharePackage getBurialShareResult, int scene)
        {
            if (getBurialShareResult.share == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(getBurialShareResult.share.pic.Trim()))
            {
                EventCenter.Instance.SendEvent(EventID.EVENT_ARENA_SHARE, getBurialShareResult);
            }
            else
            {
                StartCoroutine(CoShareWWWPicURL(getBurialShareResult.share.linkage, getBurialShareResult.share.title, getBurialShareResult.share.content, getBurialShareResult.share.pic.Trim(), scene));
            }
        }

        private void ShareFootballResult(GetBurialSharePackage getBurialShareResult, int scene, List<string> texList)
        {
            if (getBurialShareResult.share == null)
            {
                return;
            }

            // Fills {0} to {2} of the title from the first three football texts.
            string shareTitle = string.Format(getBurialShareResult.share.title, texList[0], texList[1], texList[2]);
            if (string.IsNullOrEmpty(getBurialShareResult.share.pic.Trim()))
            {
                StartCoroutine(CoShareScreenshotURL(getBurialShareResult.share.linkage, shareTitle, getBurialShareResult.share.content, scene));
            }
            else
            {
                StartCoroutine(CoShareWWWPicURL(getBurialShareResult.share.linkage, shareTitle, getBurialShareResult.share.content, getBurialShareResult.share.pic.Trim(), scene));
            }
        }

        /// <summary>
        /// Ignores the config's title, link and picture and shares a screenshot as a picture only,
        /// with a fixed title and the config's content text.
        /// </summary>
        private void ShareFTResult(GetBurialSharePackage getBurialShareResult, int scene)
        {
            StartCoroutine(CoShareScreenshot("朋友桌全新上线，赶快来战！", getBurialShareResult.share.content, scene));
        }


        private void ShareHappyFishFTResult(string info, GetBurialSharePackage getBurialShareResult, int scene)
        {
            StartCoroutine(CoShareScreenshot(info, getBurialShareResult.share.content, scene));
        }

        /// <summary>
        /// Passed as a callback to every share call. It claims a reward only when the current
        /// config lists rewards, sending its pointId with whereToShare "all"; the reply reaches
        /// GetShareRewardHandler.
        /// </summary>
        private void ShareHandle()
        {
            if (_CurResultConf != null)
            {
                if (_CurResultConf.share.rewards != null && _CurResultConf.share.rewards.Count > 0)
                {
                    BaseNetSendPackage hallShare3SendPack = QMessageTools.GetBaseSendPackage<DizhuGetsharerewardActionVo>(
                        "hall_share3", "get_share_reward");
                    DizhuGetsharerewardActionVo sendData = hallShare3SendPack.@params as DizhuGetsharerewardActionVo;
                    sendData.pointId = _CurResultConf.share.pointId;
                    sendData.whereToShare = "all";
                    QMsgService.Instance.SendMsg(hallShare3SendPack);
                }
            }
        }

        /// <summary>
        /// Sends a bare share_success action on "hall_share3" without setting any parameters.
        /// </summary>
        public void ReportShareSuccess()
        {
            BaseNetSendPackage hallShare3SendPack = QMessageTools.GetBaseSendPackage<DizhuShareSuccessVo>(
                "hall_share3", "share_success");
            QMsgService.Instance.SendMsg(hallShare3SendPack);
        }

        private void FishShareCallback()
        {

        }

        /// <summary>
        /// Captures the current screen to a fixed screenshot.png, shared with CoShareScreenshot and
        /// overwritten each time, then shares it with a link.
        /// </summary>
        private IEnumerator CoShareScreenshotURL(string shareurl, string title, string des, int scene)
        {
            string destination = Path.Combine(Application.persistentDataPath, "screenshot.png");
            // The old file is deleted first so a stale image is never shared if the capture step
            // fails.
            if (File.Exists(destination)) { File.Delete(destination); }
            // 获取当前帧的屏幕截图并保存到指定目录下的文件
            yield return new WaitForEndOfFrame();
            Texture2D screenshot = ScreenCapture.CaptureScreenshotAsTexture();
            screenshot.Apply();
            byte[] bytes = screenshot.EncodeToPNG();
            File.WriteAllBytes(destination, bytes);

            // Waits one more frame after writing the file before passing its path to the share
            // call.
            yield return null;
            LORSANEXManager.Instance.ShareWeixinUrl(scene, shareurl, title, des, destination, ShareHandle, FishShareCallback);
        }


        /// <summary>
        /// Shares a remote picture with a link. The picture is cached as a file named from
        /// picurl.GetHashCode(), so a later share with the same URL skips the download.
        /// </summary>
        private IEnumerator CoShareWWWPicURL(string shareurl, string title, string des, string picurl, int scene)
        {
            UILoadingView.Instance.ShowLoading(10f);

            string destination = Path.Combine(Application.persistentDataPath, picurl.GetHashCode().ToString() + ".png");
            if (!File.Exists(destination))
            {
                var www = new WWW(picurl);
                yield return www;
                // On a download error, the coroutine only closes the loading view and nothing is
                // shared.
                if (string.IsNullOrEmpty(www.error))
                {
                    File.WriteAllBytes(destination, www.bytes);
                    LORSANEXManager.Instance.ShareWeixinUrl(scene, shareurl, title, des, destination, ShareHandle, FishShareCallback);
                }
                else
                {
                    UILoadingView.Instance.CloseLoading();
                }
            }
            else
            {
                // A cached file lets the share proceed at once, so the loading view is closed
                // first.
                UILoadingView.Instance.CloseLoading();
                LORSANEXManager.Instance.ShareWeixinUrl(scene, shareurl, title, des, destination, ShareHandle, FishShareCallback);
            }
        }

        /// <summary>
        /// Same capture as CoShareScreenshotURL, but it shares the image with ShareWeixinPic,
        /// without a link.
        /// </summary>
        private IEnumerator CoShareScreenshot(string title, string des, int scene)
        {
            string destination = Path.Combine(Application.persistentDataPath, "screenshot.png");
            if (File.Exists(destination)) { File.Delete(destination); }
            // 获取当前帧的屏幕截图并保存到指定目录下的文件
            yield return new WaitForEndOfFrame();
            Texture2D screenshot = ScreenCapture.CaptureScreenshotAsTexture();
            screenshot.Apply();
            byte[] bytes = screenshot.EncodeToPNG();
            File.WriteAllBytes(destination, bytes);
            yield return null;
            LORSANEXManager.Instance.ShareWeixinPic(scene, title, des, destination, ShareHandle, FishShareCallback);
        }


        /// <summary>
        /// Turns the claimed rewards into RewardItems for the reward popup, then asks RedPointMgr
        /// to query red-point state again. Null rewards show a tip instead, and an empty list still
        /// opens the popup.
        /// </summary>
        private void GetShareRewardHandler(TMsgBody netpackage)
        {
            HallShare3GetShareRewardPackage body = netpackage.registerObj as HallShare3GetShareRewardPackage;
            GetShareRewardPackage getShareRewardResult = body.result;
            if(getShareRewardResult.rewards != null)
            {
                List<RewardItem> showRewardcfg = new List<RewardItem>();
                for (int i = 0; i < getShareRewardResult.rewards.Count; i++)
                {
                    string itemId = getShareRewardResult.rewards[i].itemId;
                    string name = getShareRewardResult.rewards[i].name;
                    long count = getShareRewardResult.rewards[i].count;
                    string pic;
                    // Picture source, in order of preference: pic_yuan, then pic, then url, the
                    // first non-empty one winning.
                    if (!string.IsNullOrEmpty(getShareRewardResult.rewards[i].pic_yuan))
                    {
                        pic = getShareRewardResult.rewards[i].pic_yuan;
                    }
                    else if (!string.IsNullOrEmpty(getShareRewardResult.rewards[i].pic))
                    {
                        pic = getShareRewardResult.rewards[i].pic;
                    }
                    else
                    {
                        pic = getShareRewardResult.rewards[i].url;
                    }

                    // An item with no name gets its description from GlobalFunc.GetDescByItemId.
                    if (String.IsNullOrEmpty(name))
                    {
                        name = GlobalFunc.Instance.GetDescByItemId(itemId);
                    }
                    RewardItem oneReward = new RewardItem(itemId, pic, name, count);
                    showRewardcfg.Add(oneReward);
                }
                UIRewardPopupsMgr.Instance.OpenWindowNormal(showRewardcfg);
                MonoSingleton<RedPointMgr>.Instance
                    .SendRedPointHallQueryRedPointStateReqMsg();
            }
            else
            {
                GameCommon.ShowTips("奖励已领取过");
            }
        }
    }
}
