// Plain stand-in for the game server's survey (dizhu "survey_icon", "survey_info", "survey_questionnaire",
// "survey_done"), a part of CardGameServer. The survey SurveyId asks the questions SurveyQuestions, each with its
// choices; its reward, SurveyCoins coins, is paid once, when the player sends the survey done; a second one pays
// nothing, and the survey then names no reward.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    public sealed partial class CardGameServer
    {
        public const string SurveyId = "survey_2024_tables";
        public const long SurveyCoins = 5000;

        /// <summary>The survey's questions: key, text and the choices' texts.</summary>
        public static readonly (string key, string title, string[] choices)[] SurveyQuestions =
        {
            ("q1", "Which table do you play most?", new[] { "Classic", "Combo bomb", "Dark cards", "Racing" }),
            ("q2", "How long is your usual sitting?", new[] { "Under an hour", "One to two hours", "Longer" }),
        };

        /// <summary>The players who sent the survey done, by user id.</summary>
        private readonly HashSet<int> surveysDone = new HashSet<int>();

        private static bool IsSurveyRequest(string cmd, string action) => cmd == "dizhu" && action.StartsWith("survey_");

        private void AnswerSurvey(string action, JsonObject result, Player player, int userId)
        {
            bool done;
            lock (surveysDone) done = surveysDone.Contains(userId);
            switch (action)
            {
                case "survey_icon":
                    result["showIcon"] = done ? 0 : 1;
                    result["surveyId"] = SurveyId;
                    result["userType"] = "";
                    result["icon"] = "surveySystem";
                    break;
                case "survey_info":
                    result["title"] = "Tables survey";
                    result["guideText"] = "Two questions on how you play; your coins come with the answers.";
                    result["endTime"] = "2024-04-15";
                    result["rewards"] = done ? new JsonArray()
                        : new JsonArray(new JsonObject { ["count"] = SurveyCoins, ["itemId"] = "user:chip", ["pic"] = "" });
                    break;
                case "survey_questionnaire":
                    var questionnaire = new JsonObject();
                    foreach (var q in SurveyQuestions)
                        questionnaire[q.key] = new JsonObject
                        {
                            ["title"] = q.title, ["type"] = "text", ["random"] = "false",
                            ["branches"] = new JsonArray(q.choices.Select((c, i) => (JsonNode)new JsonObject { ["key"] = ((char)('A' + i)).ToString(), ["txt"] = c }).ToArray()),
                        };
                    result["questionnaire"] = questionnaire;
                    break;
                case "survey_done":
                    bool paid;
                    lock (surveysDone) paid = surveysDone.Add(userId);
                    if (paid)
                    {
                        player.chip += SurveyCoins;
                        Push("update_notify", new JsonObject { ["userId"] = userId, ["changes"] = new JsonArray("udata") });
                    }
                    break;
            }
        }
    }
}
