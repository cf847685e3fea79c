/*
 * Holds the server action names for the v3 go-back-bundle messages and the monthly card, plus the
 * register name dizhu. Each value equals its own identifier, and each is the exact text sent or
 * received, so it must match the server's text character for character.
 */
namespace DDZ
{
    /// <summary>Action names of the game server's messages, as QMessageTools registers their replies.</summary>
    public static class DDZMessageActionName
    {
        /// <summary>
        /// go_back_bundle_play_card has no version part and is the same string as
        /// ModuleConst.ZjMethod.go_back_bundle_play_card.
        /// </summary>
        public const string go_back_bundle_play_card = "go_back_bundle_play_card";
        /// <summary>
        /// The v3 names differ in their text from ModuleConst's v2 names, so a v2 name and a v3
        /// name never denote the same action.
        /// </summary>
        public const string go_back_bundle_v3_buy_product = "go_back_bundle_v3_buy_product";
        public const string go_back_bundle_v3_get_exp_reward = "go_back_bundle_v3_get_exp_reward";
        public const string go_back_bundle_v3_homepage_reward_get = "go_back_bundle_v3_homepage_reward_get";
        public const string go_back_bundle_v3_info = "go_back_bundle_v3_info";
        public const string go_back_bundle_v3_login_reward = "go_back_bundle_v3_login_reward";
        public const string go_back_bundle_v3_login_reward_get = "go_back_bundle_v3_login_reward_get";
        public const string go_back_bundle_v3_login_reward_get_all = "go_back_bundle_v3_login_reward_get_all";
        public const string go_back_bundle_v3_privilege_get_cumulative = "go_back_bundle_v3_privilege_get_cumulative";
        public const string go_back_bundle_v3_privilege_get_trail = "go_back_bundle_v3_privilege_get_trail";
        public const string go_back_bundle_v3_privilege_info = "go_back_bundle_v3_privilege_info";
        public const string go_back_bundle_v3_recent_update = "go_back_bundle_v3_recent_update";
        public const string go_back_bundle_v3_recent_update_reward = "go_back_bundle_v3_recent_update_reward";
        public const string go_back_bundle_v3_task_get = "go_back_bundle_v3_task_get";
        public const string go_back_bundle_v3_task_info = "go_back_bundle_v3_task_info";
        /// <summary>
        /// monthlyCardInfo is camelCase, unlike the snake_case names above, and it must keep that
        /// exact casing.
        /// </summary>
        public const string monthlyCardInfo = "monthlyCardInfo";
    }

    /// <summary>Register (module) names the game server's messages are sent under.</summary>
    public static class DDZMessageRegisterName
    {
        /// <summary>
        /// Same string as ModuleConst.ZjModuleName.dizhu.
        /// </summary>
        public const string dizhu = "dizhu";
    }
}
