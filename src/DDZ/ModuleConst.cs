/*
 * Holds the dizhu module name and the v2 go-back-bundle method names, nested in ZjModuleName and
 * ZjMethod. Each value equals its own identifier.
 */
namespace DDZ
{
    /// <summary>The register (module) names and action names the game server's messages are routed by.</summary>
    public static class ModuleConst
    {
        public static class ZjModuleName
        {
            /// <summary>
            /// Same text as DDZMessageRegisterName.dizhu.
            /// </summary>
            public const string dizhu = "dizhu";
        }

        public static class ZjMethod
        {
            /// <summary>
            /// Same text as DDZMessageActionName.go_back_bundle_play_card, so both name one action.
            /// </summary>
            public const string go_back_bundle_play_card = "go_back_bundle_play_card";
            public const string go_back_bundle_v2_buy_product = "go_back_bundle_v2_buy_product";
            public const string go_back_bundle_v2_get_exp_reward = "go_back_bundle_v2_get_exp_reward";
            /// <summary>
            /// homepage appears only in v2; the v3 list in DDZMessageActionName has
            /// homepage_reward_get but no homepage.
            /// </summary>
            public const string go_back_bundle_v2_homepage = "go_back_bundle_v2_homepage";
            public const string go_back_bundle_v2_homepage_reward_get = "go_back_bundle_v2_homepage_reward_get";
            public const string go_back_bundle_v2_info = "go_back_bundle_v2_info";
            public const string go_back_bundle_v2_login_reward = "go_back_bundle_v2_login_reward";
            public const string go_back_bundle_v2_login_reward_get = "go_back_bundle_v2_login_reward_get";
            public const string go_back_bundle_v2_login_reward_get_all = "go_back_bundle_v2_login_reward_get_all";
            public const string go_back_bundle_v2_privilege_get_cumulative = "go_back_bundle_v2_privilege_get_cumulative";
            public const string go_back_bundle_v2_privilege_info = "go_back_bundle_v2_privilege_info";
            public const string go_back_bundle_v2_task_get = "go_back_bundle_v2_task_get";
            public const string go_back_bundle_v2_task_info = "go_back_bundle_v2_task_info";
        }
    }
}
