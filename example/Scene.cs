// The scene that Unity would load, built by hand: an object for each script, with the
// child names that the scripts look up and the inspector fields set. The tests build it too.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene the tests use: a fixed-size screen, a canvas with the game's scripts as
/// children, and a Game object holding the manager components.
/// </summary>
public static class Scene
{
    public static void Build()
    {
        // The 1080 by 1920 screen matches the canvas rect below. The canvas sits at the screen's
        // centre (540, 960), so canvas positions are offset from screen points by that amount.
        Screen.width = 1080;
        Screen.height = 1920;
        Camera camera = Add("Main Camera", null).AddComponent<Camera>();

        GameObject canvas = Add("Canvas", null, 540, 960);
        ((RectTransform)canvas.transform).rect = new Rect { width = 1080, height = 1920 };
        canvas.AddComponent<UIInfoConfig>().canvas = canvas.AddComponent<Canvas>();

        GameObject effect = Add("ClickEffect", canvas);
        ((RectTransform)effect.transform).rect = new Rect { width = 1080, height = 1920 };
        ClickEffect clickEffect = effect.AddComponent<ClickEffect>();
        // The prefab is a child of ClickEffect and starts inactive. In the start test it comes
        // first among the children, and the spawned copy follows it.
        clickEffect.clickPfb = Add("clickPfb", effect);
        clickEffect.clickPfb.SetActive(false);
        clickEffect.nguiCamera = camera;

        GameObject msg = Add("MsgUI", canvas);
        msg.AddComponent<MsgUI>();
        // The Text sits on Msg inside msgBgm, and the tests look up both objects by these names.
        Add("Msg", Add("msgBgm", msg)).AddComponent<Text>();

        GameObject grid = Add("ItemBlockGrid", canvas, 0, -800);
        ItemBlockGrid itemBlockGrid = grid.AddComponent<ItemBlockGrid>();
        for (int i = 0; i < 5; i++)
        {
            // Blocks lie 200 apart, from x = -400 to 400 under the grid. Block 0 therefore ends up
            // at (540 - 400, 960 - 800) = (140, 160) on screen.
            Add("ItemBlock" + i, grid, (i - 2) * 200, 0);
        }
        itemBlockGrid.anim = grid.AddComponent<Animator>();
        itemBlockGrid.itemPfb = Add("itemPfb", grid);
        itemBlockGrid.itemPfb.AddComponent<Image>();
        itemBlockGrid.itemPfb.AddComponent<DragItem>();
        itemBlockGrid.itemPfb.SetActive(false);

        // Each callback prints its name, and the tests count these lines with Printed.
        Add("Button", canvas, -300, 300).AddComponent<ClickImageContainer>().onClickDown = go => Console.WriteLine("onClickDown " + go.name);
        Add("Hold", canvas, 300, 300).AddComponent<LongPressContainer>().onLongPress = go => Console.WriteLine("onLongPress " + go.name);
        Add("Head", canvas).AddComponent<RotateHead_Trigger>().onCircleEnd = go => Console.WriteLine("onCircleEnd " + go.name);
        Add("Target", canvas, 0, 500).AddComponent<DragItemContainer>().onDragDown = (go, id) => Console.WriteLine("onDragDown Target " + go.name + " " + id);

        GameObject game = Add("Game", null);
        // The tests treat nowLevel equal to this count as the last level.
        game.AddComponent<GameManager>().levelCount = 20;
        game.AddComponent<HintPanelCtrl>();
        game.AddComponent<AdmodSDKManager>();
        game.AddComponent<TalkingDataHelper>();
        game.AddComponent<BoomSDKMg>();
        game.AddComponent<GameTools>();
        game.AddComponent<ShareOrEvaluate>();
        game.AddComponent<GyroTool>().onGyroTrigger = type => Console.WriteLine("onGyroTrigger " + type);
    }

    // Frames of 1/30 s for that much game time.
    public static void Wait(float seconds)
    {
        // The 0.001 stops float error that lands a hair above a whole number from adding a frame.
        // 0.04 s gives 1.2, so 2 frames; 0.1 s gives 3 frames; zero or less gives none.
        for (int i = (int)Math.Ceiling(seconds * 30 - 0.001); i > 0; i--)
        {
            Host.Frame(1 / 30f);
        }
    }

    static GameObject Add(string name, GameObject parent, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name);
        // A null parent leaves the object at the top of the scene.
        go.transform.SetParent(parent?.transform);
        // Positions are local, so with no rotation or scale a child's screen position is the sum
        // of its parents' offsets.
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }
}
