/*
 * Remembers the clicked hint and stores 1 through Memory_Tool under "hint" + level + "_" + hint,
 * so level 3, hint 2 gives hint3_2.
 */
using UnityEngine;

public class HintPanelCtrl : MonoBehaviour
{
    public static HintPanelCtrl instance;

    //玩家点击的提示
    public int nowClickLevel;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 看完激励视频，解锁当前关卡的这条提示并保存
    /// </summary>
    public void UpdateNowClickHint()
    {
        Memory_Tool.SetInt("hint" + GameManager.instance.nowLevel + "_" + nowClickLevel, 1);
    }
}
