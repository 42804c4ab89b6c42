/*
 * Checks the item bar, the message box, the saved-data helper, the analytics helper and the
 * BoomSDK start on a freshly built scene. Error lines are counted from the console output.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameDataTests : SceneTest
{
    static Transform Block(int i) => Host.Find("ItemBlock" + i).transform;

    [Fact]
    public void ItemBarFillsTheFirstFreeBlocksAndEmptiesThem()
    {
        Scene.Wait(0.1f);
        ItemBlockGrid grid = ItemBlockGrid.instance;
        Sprite star = new Sprite();
        for (int id = 0; id < 5; id++)
        {
            // The grid has five blocks, so the sixth add at 359 is refused.
            Assert.True(grid.AddOneItem(id, star));
        }
        // An added item becomes child 0 of its block and is named item plus its id.
        GameObject item4 = Block(4).GetChild(0).gameObject;
        Assert.Equal("item4", item4.name);
        Assert.Same(star, item4.GetComponent<Image>().sprite);
        Assert.Equal(4, item4.GetComponent<DragItem>().itemId);
        // The uplist flag is expected on while items are held and off after CleanItemList.
        Assert.True(grid.anim.GetBool("uplist"));
        Assert.False(grid.AddOneItem(5, star));

        // RemoveOneItem takes an item id. Freed block 2 is the first free block, so item 7 fills
        // it.
        grid.RemoveOneItem(2);
        Assert.True(grid.AddOneItem(7, star));
        Assert.Equal("item7", Block(2).GetChild(0).gameObject.name);

        grid.CleanItemList();
        Assert.Equal(0, Block(0).childCount + Block(2).childCount + Block(4).childCount);
        Assert.False(grid.anim.GetBool("uplist"));
    }

    [Fact]
    public void ItemBarRefusesBadItemsAndUnknownIds()
    {
        Scene.Wait(0.1f);
        // A negative id and a null sprite are both refused, and each prints the add error.
        // Removing an id not in the bar prints the remove error.
        Assert.False(ItemBlockGrid.instance.AddOneItem(-1, new Sprite()));
        Assert.False(ItemBlockGrid.instance.AddOneItem(1, null));
        ItemBlockGrid.instance.RemoveOneItem(9);
        Assert.Equal(2, Printed("Error: 添加物品失败"));
        Assert.Equal(1, Printed("Error: 删除列表中物体失败"));
        Assert.Equal(0, Block(0).childCount);
    }

    [Fact]
    public void MessageShowsItsTextAndHidesAfterItsTimeStartedAgainByTheNext()
    {
        Scene.Wait(0.1f);
        GameObject bg = Host.Find("msgBgm");
        // The message is shown, shown again at 1.5 s, still up at 3.0 s and gone at 3.6 s. It
        // therefore hides between 1.5 and 2.1 s after the latest message.
        MsgUI.instance.ShowMessage("hello");
        Assert.True(bg.activeSelf);
        Scene.Wait(1.5f);
        MsgUI.instance.ShowMessage("again");
        Assert.Equal("again", Host.Find("Msg").GetComponent<Text>().text);
        Scene.Wait(1.5f);
        Assert.True(bg.activeSelf);
        Scene.Wait(0.6f);
        Assert.False(bg.activeSelf);
    }

    [Fact]
    public void SavedDataReadsBackGivesDefaultsAndClears()
    {
        Memory_Tool.SetString("s", "text");
        Memory_Tool.SetInt("i", 7);
        Memory_Tool.SetFloat("f", 1.5f);
        Assert.Equal("text", Memory_Tool.GetString("s"));
        // Memory_Tool stores key i in PlayerPrefs as mem_i.
        Assert.Equal(7, PlayerPrefs.GetInt("mem_i"));
        Assert.Equal(1.5f, Memory_Tool.GetFloat("f"));
        // Missing keys give an empty string, or -1 for numbers unless a default is passed.
        Assert.Equal("", Memory_Tool.GetString("none"));
        Assert.Equal(-1, Memory_Tool.GetInt("none"));
        Assert.Equal(-1, Memory_Tool.GetFloat("none"));
        Assert.Equal(5, Memory_Tool.GetInt("none", 5));

        Memory_Tool.ClearMemory("i");
        Assert.False(Memory_Tool.HasMemory("i"));
        Assert.True(Memory_Tool.HasMemory("s"));
        Memory_Tool.ClearMemory();
        Assert.False(Memory_Tool.HasMemory("s"));
    }

    [Fact]
    public void AnalyticsStartsRecordsMissionsAndEndsWithTheScene()
    {
        Scene.Wait(0.1f);
        Assert.Equal(new[] { "OnStart YOUR_TALKINGDATA_APP_ID tap", "SetAccount " + TalkingDataGA.GetDeviceId(), "SetAccountType ANONYMOUS" }, TalkingDataGA.events);
        TalkingDataGA.events.Clear();
        TalkingDataHelper data = TalkingDataHelper.instance;
        // State 0 begins, 1 completes and 2 fails with its cause, and level numbers are padded to
        // two digits. State 3, and a hint call with state 5, record nothing.
        data.RecordLevelData(9, 0);
        data.RecordLevelData(10, 1);
        data.RecordLevelData(3, 2, "timeout");
        data.RecordLevelData(3, 3);
        data.RecordHintData(12, 2, 2, "closed");
        data.RecordHintData(4, 1, 5);
        // Quitting the scene adds OnEnd.
        Host.Quit();
        Assert.Equal(new[] { "OnBegin 关卡09", "OnCompleted 关卡10", "OnFailed 关卡03 timeout", "OnFailed 提示12-2 closed", "OnEnd" }, TalkingDataGA.events);
    }

    [Fact]
    public void BoomSdkStartsWithItsAppId()
    {
        // appId is static, so it is cleared first to show that this test's start sets it.
        BoomSDK.appId = null;
        Scene.Wait(0.1f);
        Assert.Equal("YOUR_BOOM_APP_ID", BoomSDK.appId);
    }
}
