// Stand-in for the AIHelp customer-service SDK: a plain stand-in with no service behind it; it keeps the user
// info it is given.
namespace AIHelp
{
    public static class AIHelpSupport
    {
        public static UserConfig CurrentUser { get; private set; }
        public static void UpdateUserInfo(UserConfig userConfig) => CurrentUser = userConfig;
    }
}
