// Plain stand-in for the game server's feature families, a part of CardGameServer: the requests of mail, sign-in,
// welfare, rules, ranks, the battle passes, the wheels, videos, seasonal events, table chat, gift packs and the
// guide go to their parts, one file a family (CardGameServer.Mail.cs, .SignIn.cs, .Activity.cs...: each Is...Request
// below names its part). A part can follow its reply with the server's own messages (Push: an update_notify after a
// reward).
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        /// <summary>The messages that follow the reply being made.</summary>
        [System.ThreadStatic] private static List<JsonObject> pushes;

        private void Push(string cmd, JsonObject result) => pushes.Add(new JsonObject { ["cmd"] = cmd, ["result"] = result });

        /// <summary>Answers a feature family's request (its reply, then what it pushes), or tells that it is none.</summary>
        private bool AnswerFeature(string cmd, string action, JsonNode parameters, int userId, Player player, JsonObject result, List<JsonObject> replies)
        {
            pushes = new List<JsonObject>();
            if (IsSignInRequest(cmd, action))
                AnswerSignIn(action, parameters, result, player, userId);
            else if (IsWelfareRequest(cmd, action))
                AnswerWelfare(action, parameters, result, player, userId);
            else if (IsTaskRequest(cmd, action))
                AnswerTask(action, parameters, result, player, userId);
            else if (cmd == "dizhu" && action == "game_rule_v3")
                AnswerRules(parameters, result);
            else if (cmd == "dizhu" && action == "game_rule_v4")
                AnswerRulesV4(parameters, result);
            else if (IsCardTypeCollectRequest(cmd, action))
                AnswerCardTypeCollect(action, parameters, result, userId);
            else if (IsDarkCardsKingRequest(cmd, action))
                AnswerDarkCardsKing(action, parameters, result, player, userId);
            else if (cmd == "message")
                result["action"] = AnswerMail(action, parameters, result, player, userId);
            else if (IsRankRequest(cmd, action))
                AnswerRank(action, parameters, result, userId);
            else if (IsBattlePassRequest(cmd, action))
                AnswerBattlePass(action, parameters, result, player, userId);
            else if (IsPrivilegeRequest(cmd, action))
                AnswerPrivilege(action, parameters, result, player, userId);
            else if (IsAnPaiRequest(cmd, action))
                AnswerAnPai(action, parameters, result, player, userId);
            else if (IsTurntableRequest(cmd, action, parameters))
                AnswerTurntable(action, result, player, userId);
            else if (IsTurntableGameRequest(cmd, action))
                AnswerTurntableGame(action, parameters, result, player, userId);
            else if (IsVideoRequest(cmd, action))
                AnswerVideo(action, result);
            else if (IsBajieRequest(cmd, action))
                AnswerBajie(action, parameters, result, player, userId);
            else if (IsSiXiangRequest(cmd, action))
                AnswerSiXiang(action, parameters, result, player, userId);
            else if (IsMonopolyRequest(cmd, action))
                AnswerMonopoly(action, parameters, result, player, userId);
            else if (IsFirePassRequest(cmd, action))
                AnswerFirePass(action, parameters, result, player, userId);
            else if (cmd == "dizhu" && action == "apply_startup_fund")
                AnswerRelief(result, player, userId);
            else if (cmd == "dizhu" && action == "mianshu_icon")
                AnswerMianshu(result, userId);
            else if (IsBlindBoxRequest(cmd, action))
                AnswerBlindBox(action, parameters, result, player, userId);
            else if (IsActivityRequest(cmd, action))
                AnswerActivity(action, parameters, result, player, userId);
            else if (IsBoardRequest(cmd, action))
                AnswerBoard(action, parameters, result, player, userId);
            else if (IsSurveyRequest(cmd, action))
                AnswerSurvey(action, result, player, userId);
            else if (IsCarnivalRequest(cmd, action))
                AnswerCarnival(action, parameters, result, player, userId);
            else if (IsExclusiveSignInRequest(cmd, action))
                AnswerExclusiveSignIn(action, result, player, userId);
            else if (IsYearCollectRequest(cmd, action))
                AnswerYearCollect(action, parameters, result, player, userId);
            else if (IsLuckyEggRequest(cmd, action))
                AnswerLuckyEgg(action, parameters, result);
            else if (IsDailyGachaRequest(cmd, action))
                AnswerDailyGacha(action, parameters, result, player, userId);
            else if (IsChipChallengeRequest(cmd, action))
                AnswerChipChallenge(action, parameters, result, player, userId);
            else if (IsGuideActRequest(cmd, action))
                AnswerGuideAct(action, parameters, result, player, userId);
            else if (IsMoreFortuneRequest(cmd, action))
                AnswerMoreFortune(action, parameters, result, player, userId);
            else if (IsPlayModeChallengeRequest(cmd, action))
                AnswerPlayModeChallenge(action, result, player, userId);
            else if (IsPalaceSupplyRequest(cmd, action, parameters))
                cmd = AnswerPalaceSupply(action, parameters, result, userId);
            else if (IsTreasureRequest(cmd, action, parameters))
                AnswerTreasure(action, parameters, result, player, userId);
            else if (IsLuckyHuntRequest(cmd, action))
                AnswerLuckyHunt(action, parameters, result, player, userId);
            else if (IsMarblesRequest(cmd, action))
                AnswerMarbles(action, parameters, result, player, userId);
            else if (IsFeedMonkeyRequest(cmd, action))
                AnswerFeedMonkey(action, parameters, result, player, userId);
            else if (IsChatRequest(cmd, action))
                cmd = AnswerChat(action, parameters, result, player, userId);
            else if (IsGiftPackRequest(cmd, action))
                AnswerGiftPack(result);
            else if (IsGiftPacksRequest(cmd, action))
                AnswerGiftPacks(action, parameters, result, userId);
            else if (IsMonthlyCardRequest(cmd, action))
                AnswerMonthlyCard(action, parameters, result, player, userId);
            else if (IsRechargeRequest(cmd, action))
                AnswerRecharge(action, parameters, result, player, userId);
            else if (IsGoBackRequest(cmd, action))
                AnswerGoBack(action, parameters, result, player, userId);
            else if (IsRoleDrawRequest(cmd, action))
                AnswerRoleDraw(action, parameters, result);
            else if (IsGuideRequest(cmd, action))
                AnswerGuide(action, parameters, result, player, userId);
            else if (IsAnchorPkRequest(cmd, action))
                AnswerAnchorPk(action, parameters, result, userId);
            else if (IsPeakRaceRequest(cmd, action))
                AnswerPeakRace(action, parameters, result, userId, player);
            else if (IsDefendingAnchorRequest(cmd, action))
                AnswerDefendingAnchor(action, parameters, result, userId, player);
            else if (IsVillageRequest(cmd, action))
                AnswerVillage(action, parameters, result, userId, player);
            else if (IsTableButtonRequest(cmd, action))
                AnswerTableButton(action, parameters, result, player, userId);
            else if (IsAnchorCupRequest(cmd, action))
                AnswerAnchorCup(action, parameters, result, userId);
            else if (IsAnchorReplayRequest(cmd, action))
                AnswerAnchorReplay(action, parameters, result, userId);
            else if (IsInvitationalRequest(cmd, action))
                AnswerInvitational(action, parameters, result, userId, player);
            else if (IsFansMatch310Request(cmd, action))
                AnswerFansMatch310(action, parameters, result, userId, player);
            else
                return false;
            replies.Add(new JsonObject { ["cmd"] = cmd, ["result"] = result });
            replies.AddRange(pushes);
            return true;
        }
    }
}
