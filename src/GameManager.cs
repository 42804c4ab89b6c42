/*
 * Keeps the current level and the level count, shared through a static instance set in Awake, and
 * compares them to tell the last level.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    //当前关卡
    public int nowLevel = 1;
    //关卡总数，在场景中设置
    public int levelCount;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 是否最后一关
    /// </summary>
    public bool IsLastLevel()
    {
        return nowLevel == levelCount;
    }
}
