/*
 * Drives the input scripts with stubbed Input values and hand-made pointer events: click effect,
 * click and long press, dragging an item onto a target, turning the head, orientation and shake.
 * Each test counts the printed callback lines to see how often a trigger fired.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class TriggerTests : SceneTest
{
    [Fact]
    public void MousePressPutsAClickEffectWhereItWasPressedForAWhile()
    {
        Transform effect = Host.Find("ClickEffect").transform;
        // The mouse is at the corner (1080, 1920), and ClickEffect sits at (540, 960), so the copy
        // lands at local (540, 960).
        Input.mousePosition = new Vector3(1080, 1920, 0);
        Input.mouseDown = true;
        Scene.Wait(0.1f);
        Assert.True(effect.GetChild(1).gameObject.activeSelf);
        Assert.Equal(new Vector3(540, 960, 0), effect.GetChild(1).localPosition);
        // 0.6 s later the copy is gone and only the prefab remains.
        Scene.Wait(0.6f);
        Assert.Equal(1, effect.childCount);

        // With isopen false, a press spawns nothing.
        ClickEffect.instance.isopen = false;
        Input.mouseDown = true;
        Scene.Wait(0.1f);
        Assert.Equal(1, effect.childCount);
    }

    [Fact]
    public void ClickCallsOnClickDown()
    {
        Host.Find("Button").GetComponent<ClickImageContainer>().OnPointerClick(Pointer(0, 0));
        Assert.Equal(1, Printed("onClickDown Button"));
    }

    [Fact]
    public void LongPressFiresOnceOnlyWhenHeldLongEnough()
    {
        LongPressContainer hold = Host.Find("Hold").GetComponent<LongPressContainer>();
        // Two holds of 0.9 s, ended by release and by exit, fire nothing; a 3 s hold fires once.
        // The threshold therefore lies between 0.9 and 3 s.
        hold.OnPointerDown(Pointer(0, 0));
        Scene.Wait(0.9f);
        hold.OnPointerUp(Pointer(0, 0));
        hold.OnPointerDown(Pointer(0, 0));
        Scene.Wait(0.9f);
        hold.OnPointerExit(Pointer(0, 0));
        Scene.Wait(0.5f);
        Assert.Equal(0, Printed("onLongPress"));
        hold.OnPointerDown(Pointer(0, 0));
        Scene.Wait(3);
        Assert.Equal(1, Printed("onLongPress Hold"));
    }

    [Fact]
    public void DraggedItemFollowsThePointerGoesHomeAndDropsOnTheContainer()
    {
        Scene.Wait(0.1f);
        ItemBlockGrid.instance.AddOneItem(3, new Sprite());
        Scene.Wait(0.1f);
        GameObject item = Host.Find("item3");
        DragItem drag = item.GetComponent<DragItem>();
        // pointerDrag names the dragged item, and the target reports it together with its id 3.
        PointerEventData pointer = new PointerEventData { position = new Vector2(600, 700), pointerDrag = item };
        drag.OnBeginDrag(pointer);
        Assert.Equal(new Vector3(600, 700, 0), item.transform.position);
        Assert.False(item.GetComponent<Image>().raycastTarget);

        Host.Find("Target").GetComponent<DragItemContainer>().OnDrop(pointer);
        drag.OnEndDrag(pointer);
        Assert.Equal(1, Printed("onDragDown Target item3 3"));
        // The item returns to block 0 at (140, 160), and raycastTarget, which was off during the
        // drag, is on again.
        Assert.Equal(new Vector3(140, 160, 0), item.transform.position);
        Assert.True(item.GetComponent<Image>().raycastTarget);
    }

    [Fact]
    public void HeadTurnsWithThePointerAfterTheHoldAndFiresAfterItsTurns()
    {
        Scene.Wait(0.1f);
        Transform head = Host.Find("Head").transform;
        RotateHead_Trigger trigger = head.GetComponent<RotateHead_Trigger>();
        // Four points 200 from the centre (540, 960): right, up, left, down, each a quarter turn
        // on.
        Vector2[] round = { new Vector2(740, 960), new Vector2(540, 1160), new Vector2(340, 960), new Vector2(540, 760) };
        trigger.OnPointerDown(Pointer(540, 960));
        trigger.OnDrag(Pointer(740, 960));
        trigger.OnDrag(Pointer(540, 1160));
        // Drags straight after the press don't turn the head; after 0.3 s they do.
        Assert.Equal(0, head.rotation.eulerAngles.z);

        Scene.Wait(0.3f);
        for (int i = 0; i <= 20; i++)
        {
            trigger.OnDrag(new PointerEventData { position = round[i % 4] });
            Assert.Equal(90 * i, head.rotation.eulerAngles.z, 2);
            // onCircleEnd fires first at i = 9, which is 810 degrees, and not again afterwards.
            Assert.Equal(i > 8 ? 1 : 0, Printed("onCircleEnd Head"));
        }
        // Releasing the pointer resets the rotation to 0.
        trigger.OnPointerUp(Pointer(540, 760));
        Assert.Equal(0, head.rotation.eulerAngles.z);
    }

    [Fact]
    public void OrientationHeldLongEnoughTriggersOnce()
    {
        // Portrait held for 1 s fires nothing; LandscapeLeft held for 4 s fires once.
        Input.deviceOrientation = DeviceOrientation.Portrait;
        Scene.Wait(1);
        Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
        Scene.Wait(4);
        Assert.Equal(0, Printed("Portrait"));
        Assert.Equal(1, Printed("onGyroTrigger LandscapeLeft"));
    }

    [Fact]
    public void ThreeQuickJoltsShakeAndTheNextShakeWaitsForAPause()
    {
        // Each jolt lasts 2 frames, with 2-frame gaps except 2.5 s before jolts 2 and 8. Jolts 0
        // and 1 are too few; jolts 2 to 4 shake at 4, jolts 5 to 7 are ignored, and after the
        // pause jolts 8 to 10 shake at 10.
        int[] shakesAfter = { 0, 0, 0, 0, 1, 1, 1, 1, 1, 1, 2 };
        for (int jolt = 0; jolt < 11; jolt++)
        {
            Scene.Wait(jolt == 2 || jolt == 8 ? 2.5f : 0.04f);
            Input.acceleration = new Vector3(0, 1, 0);
            Scene.Wait(0.04f);
            Input.acceleration = Vector3.zero;
            Assert.Equal(shakesAfter[jolt], Printed("onGyroTrigger Shake"));
        }
    }
}
