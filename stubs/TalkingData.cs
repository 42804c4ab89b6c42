// Replacement for the TalkingData game analytics SDK: it sends nothing; each call is
// kept, in order, in TalkingDataGA.events, and printed.
using System;
using System.Collections.Generic;

public enum AccountType
{
    ANONYMOUS
}

public static class TalkingDataGA
{
    public static List<string> events = new List<string>();

    internal static void Record(string e)
    {
        events.Add(e);
        Console.WriteLine("TalkingData - " + e);
    }

    public static void OnStart(string appId, string channelId) => Record("OnStart " + appId + " " + channelId);
    /// <summary>
    /// This stub gives the machine name, unlike TalkingData, which gives its own identifier for the
    /// device.
    /// </summary>
    public static string GetDeviceId() => Environment.MachineName;
    public static void OnEnd() => Record("OnEnd");
}

public class TDGAAccount
{
    public static TDGAAccount SetAccount(string accountId)
    {
        TalkingDataGA.Record("SetAccount " + accountId);
        return new TDGAAccount();
    }

    public void SetAccountType(AccountType type) => TalkingDataGA.Record("SetAccountType " + type);
}

public static class TDGAMission
{
    public static void OnBegin(string missionId) => TalkingDataGA.Record("OnBegin " + missionId);
    public static void OnCompleted(string missionId) => TalkingDataGA.Record("OnCompleted " + missionId);
    public static void OnFailed(string missionId, string cause) => TalkingDataGA.Record("OnFailed " + missionId + " " + cause);
}
