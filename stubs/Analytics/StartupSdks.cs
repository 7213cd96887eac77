// Stand-in for the Tenjin and Bugly start-up SDKs: each call is logged.
using UnityEngine;

public class Tenjin
{
    readonly string apiKey;
    Tenjin(string apiKey) { this.apiKey = apiKey; }
    public static Tenjin getInstance(string apiKey) => new Tenjin(apiKey);
    public void Connect() => Debug.Log("[Tenjin] connect " + apiKey);
}

public static class BuglyAgent
{
    public static void ConfigDebugMode(bool enable) => Debug.Log("[Bugly] debug mode " + enable);
    public static void InitWithAppId(string appId) => Debug.Log("[Bugly] init " + appId);
    public static void EnableExceptionHandler() => Debug.Log("[Bugly] exception handler on");
}
