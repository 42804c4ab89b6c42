/*
 * Sends mission events to the TalkingData analytics SDK. Start opens the session and binds an
 * anonymous account to the device id, and OnDestroy ends the session. Level and hint events become
 * begin, completed or failed missions named by level number.
 */
using UnityEngine;

/// <summary>
/// 数据统计
/// </summary>
public class TalkingDataHelper : MonoBehaviour
{
    public static TalkingDataHelper instance;
    private TDGAAccount account;

    void Awake()
    {
        instance = this;
    }


    // Start is called before the first frame update
    void Start()
    {
        TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", "tap");

        account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());

        //设置为匿名账户
        account.SetAccountType(AccountType.ANONYMOUS);
    }

    /// <summary>
    /// 记录关卡数据
    /// </summary>
    /// <param name="level">Level.</param>
    /// <param name="leveltype">Leveltype.</param>
    /// <param name="failReason">Fail reason.</param>
    public void RecordLevelData(int level, int leveltype, string failReason="")
    {
        string MissionId;
        // Levels below 10 get a leading zero, e.g. level 7 ends in 07 and level 12 in 12;
        // leveltype 0, 1 and 2 map to begin, completed and failed, and any other value sends
        // nothing.
        if(level < 10)
        {
            MissionId = "关卡0" + level;
        }
        else
        {
            MissionId = "关卡" + level;
        }
        if (leveltype == 0)
        {
            TDGAMission.OnBegin(MissionId);
        }
        else if (leveltype == 1)
        {
            TDGAMission.OnCompleted(MissionId);
        }
        else if (leveltype == 2)
        {
            TDGAMission.OnFailed(MissionId, failReason);
        }
    }

    /// <summary>
    /// 记录提示数据
    /// </summary>
    /// <param name="level">Level.</param>
    /// <param name="hintid">Hintid.</param>
    /// <param name="hinttype">Hinttype.</param>
    /// <param name="failReason">Fail reason.</param>
    public void RecordHintData(int level, int hintid, int hinttype, string failReason = "")
    {
        string MissionId;
        // Same scheme with the hint id appended, e.g. level 3 hint 2 ends in 03-2; AdmodSDKManager
        // passes 0 for an ad attempt, 1 for a granted reward and 2 for a failure.
        if (level < 10)
        {
            MissionId = "提示0" + level + "-" + hintid;
        }
        else
        {
            MissionId = "提示" + level + "-" + hintid;
        }
        if (hinttype == 0)
        {
            TDGAMission.OnBegin(MissionId);
        }
        else if (hinttype == 1)
        {
            TDGAMission.OnCompleted(MissionId);
        }
        else if (hinttype == 2)
        {
            TDGAMission.OnFailed(MissionId, failReason);
        }
    }


    private void OnDestroy()
    {
        TalkingDataGA.OnEnd();
    }


}
