// Stand-in for BoomSDK, another vendor's SDK: it keeps and prints that it started.
using System;

public static class BoomSDK
{
    public static string appId;

    public static void SDKInit(string appId, bool debug)
    {
        BoomSDK.appId = appId;
        Console.WriteLine("BoomSDK stand-in - SDKInit " + appId + " debug " + debug);
    }
}
