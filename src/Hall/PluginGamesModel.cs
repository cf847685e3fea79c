/*
 * Singleton holding the hall's plugin game catalogue. InitAsync registers its handlers. After
 * that, a user info message triggers a game list request, and the game list reply replaces the
 * stored games, pages and inner games. The model then raises EventPluginGameUpdate so views can
 * reread them through the getters. EnterPluginGame binds to a game and opens its view.
 */
using System.Collections;
using Newtonsoft.Json;
using System.Collections.Generic;
using Core;
using QFramework;
using UnityEngine;

namespace Hall {
    public class PluginGamesModel : Singleton<PluginGamesModel> {
        private GameInfo[] gameInfos;
        private HallPageInfo[] pageInfos;
        private HallInnerGameInfo[] innerGameInfos;
        private int quickStartType = 0;

        private PluginGamesModel() {
        }

        public override void OnSingletonInit() {
        }

        public override IEnumerator InitAsync() {
            NetManager.Instance.RegisterMsg<UserInfoResult>(OnBindUser);
            NetManager.Instance.RegisterMsg<HallGameListResult>(OnGameData);
            return base.InitAsync();
        }
        
        private void OnBindUser(MsgResultBase a) {
            var cmd = new HallGameListCmd();
            NetManager.Instance.SendCmd(cmd);
        }

        private void OnGameData(MsgResultBase msg) {
            var list = msg as HallGameListResult;
            // Arrays are replaced wholesale, and the getters return null until the first reply
            // arrives.
            gameInfos = list.games;
            pageInfos = list.pages;
            innerGameInfos = list.innerGames;
            quickStartType = list.quickStartType;
            TypeEventSystem.Global.Send<EventPluginGameUpdate>();
        }

        public GameInfo[] GetGameInfos() {
            return gameInfos;
        }

        public HallPageInfo[] GetPageInfos() {
            return pageInfos;
        }

        public HallInnerGameInfo[] GetInnerGameInfos() {
            return innerGameInfos;
        }
        

        public void EnterPluginGame(HallPageNodeParam gameinfo) {
            // Only game id 3 is handled; any other node does nothing here.
            if (gameinfo.gameId == 3) {
                CommonLoadingModel.ShowLoading("正在加载游戏",5f,()=>
                {
                    return;
                });
                var bindCmd = new BindGameCmd(gameinfo.gameId);
                NetManager.Instance.SendCmd(bindCmd);
                // When the game data reply arrives, the chess main view opens on its Main tab in
                // the background layer, and then the loading overlay is hidden.
                NetManager.Instance.RegisterOnce<GameDataResult>((result) => {
                    Global.Instance.PushCorotine(UIKit.OpenPanelAsync<Chess.UIChessMainView>(layer:UILevel.Bg,data: new Chess.UIChessMainViewData(){enterTab = Chess.TabKey.Main}));
                    CommonLoadingModel.HideLoading();

                });
            }
        }
    }
}
