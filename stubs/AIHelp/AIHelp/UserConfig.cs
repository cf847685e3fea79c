// Stand-in for AIHelp's UserConfig and its builder.
namespace AIHelp
{
    public class UserConfig
    {
        public string UserId { get; private set; }
        public string UserName { get; private set; }
        public string UserTags { get; private set; }

        public class Builder
        {
            readonly UserConfig config = new UserConfig();
            public Builder SetUserId(string userId) { config.UserId = userId; return this; }
            public Builder SetUserName(string userName) { config.UserName = userName; return this; }
            public Builder SetUserTags(string userTags) { config.UserTags = userTags; return this; }
            public UserConfig build() => config;
        }
    }
}
