// Stand-in for the Bugly crash-report SDK: a plain stand-in with no service behind it; exceptions are already
// logged by the engine's log.
public static class BuglyAgent
{
    public static string UserId { get; private set; }
    public static void InitWithAppId(string appId) { }
    public static void EnableExceptionHandler() { }
    public static void ConfigCrashReporter(int type, int logLevel) { }
    public static void SetUserId(string userId) => UserId = userId;
}
