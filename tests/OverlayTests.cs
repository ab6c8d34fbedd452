/*
 * Tests LinZeZaoCtr, which copies a target button into itself, opens a shader hole over it and
 * points an arrow at it. Also tests LinPoinImgCtr, which places an arrow beside a target. The
 * setup is built by hand: a camera, an 800 by 600 canvas, an arrow 40 wide and 60 high, and 80 by
 * 40 buttons at (200, 100). Clicks go through Player.Command, so they travel the stub's pointer
 * events. Arrows are checked at rest and then sampled over frames by AssertBobs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OverlayTests
{
    static LinZeZaoCtr Mask(string name = "ZeZao")
    {
        new GameObject("Main Camera").AddComponent<Camera>();
        Canvas canvas = new GameObject(name + "Canvas").AddComponent<Canvas>();
        canvas.transform.sizeDelta = new Vector2(800, 600);
        LinZeZaoCtr mask = new GameObject(name).AddComponent<LinZeZaoCtr>();
        mask.gameObject.AddComponent<Image>();
        mask.canvas = canvas;
        mask.pointImg = new GameObject(name + "Arrow").AddComponent<Image>();
        mask.pointImg.transform.SetParent(mask.transform, false);
        mask.pointImg.transform.sizeDelta = new Vector2(40, 60);
        return mask;
    }

    static Button Original(string name, float x = 200, float y = 100)
    {
        Button button = new GameObject(name).AddComponent<Button>();
        button.gameObject.AddComponent<Image>().sprite = new Sprite();
        button.transform.localPosition = new Vector3(x, y, 0);
        button.transform.sizeDelta = new Vector2(80, 40);
        return button;
    }

    [Fact]
    public void MaskCopiesAButtonWhoseClickRunsTheOriginalAndTheStep()
    {
        Engine.Fresh();
        LinZeZaoCtr mask = Mask();
        Button original = Original("Orig");
        int clicks = 0, steps = 0;
        original.onClick.AddListener(() => clicks++);
        mask.copedButtonAct = () => steps++;
        mask.copyButton(original);
        Button copy = mask.Target;
        Assert.NotSame(original, copy);
        Assert.Same(mask.transform, copy.transform.parent);
        Assert.Equal(original.transform.position, copy.transform.position);
        Assert.Equal(original.transform.sizeDelta, copy.transform.sizeDelta);
        Assert.Same(original.GetComponent<Image>().sprite, copy.GetComponent<Image>().sprite);

        mask.refreshSelf();
        Material material = mask.GetComponent<Image>().material;
        // Worked through: the hole is centred on the button at (200, 100) and starts at the
        // distance from (-400, -300), about 721.1. The arrow rests 60 (its height) plus 50 above
        // the button, at y 210.
        Assert.Equal(new Vector4(200, 100, 0, 0), material.vectors["_Center"]);
        float opening = material.floats["_Slider"];
        Assert.Equal(Vector2.Distance(new Vector2(-400, -300), new Vector2(200, 100)), opening, 3);
        Assert.Equal(new Vector3(200, 100 + 60 + 50, 0), mask.pointImg.transform.localPosition);
        Player.Wait(1);
        // After one second the opening lies between half the button's diagonal, about 44.7, and a
        // third of the start, about 240.4.
        float radius = Vector2.Distance(new Vector2(0, 0), new Vector2(80, 40)) / 2;
        Assert.InRange(material.floats["_Slider"], radius, opening / 3);

        // The click runs the original's listener and the step hook once each, and the copy is gone
        // afterwards.
        Player.Command("click Orig");
        Assert.Equal(1, clicks);
        Assert.Equal(1, steps);
        Assert.True(copy == null);
        Assert.Null(mask.Target);

        // With a 0.3 second delay the step has not run at the click. After 0.5 seconds of frames
        // both counts are 2 and the delay is back to 0.
        mask.yanChiZhiXing = 0.3f;
        mask.copyButton(original);
        Player.Command("click Orig");
        Assert.Equal(1, steps);
        Player.Wait(0.5f);
        Assert.Equal(2, clicks);
        Assert.Equal(2, steps);
        Assert.Equal(0f, mask.yanChiZhiXing);

        // A copy made with copyUI runs only the step on a click, not the original's listener, so
        // clicks stays at 2.
        mask.copyUI(original.transform);
        Player.Command("click Orig");
        Assert.Equal(2, clicks);
        Assert.Equal(3, steps);
    }

    [Fact]
    public void MaskTakesQueuedButtonsInOrderAndKeepsOneTarget()
    {
        Engine.Fresh();
        LinZeZaoCtr mask = Mask();
        Button first = Original("First"), second = Original("Second");
        mask.allDaiBtns = new List<Button> { first, second };
        // Queued buttons are taken from the front, and the list is empty after the second.
        mask.copyButton();
        Assert.Equal("First", mask.Target.name);
        mask.copyButton();
        Assert.Equal("Second", mask.Target.name);
        Assert.Empty(mask.allDaiBtns);
        mask.setCopedBtnClean();
        Assert.Equal(0f, mask.Target.GetComponent<Image>().color.a);

        Button[] buttons = new Button[6];
        for (int i = 0; i < 6; i++) buttons[i] = Original("Btn" + i);
        mask.btn1 = buttons[0]; mask.btn2 = buttons[1]; mask.btn3 = buttons[2];
        mask.fengYunBtn = buttons[3]; mask.fengGuBtn = buttons[4]; mask.fengYiBtn = buttons[5];
        // setCurrentTarget leaves active only the chosen one of the six buttons that getAllBtns
        // returns.
        mask.setCurrentTarget(buttons[1]);
        Assert.Equal(6, mask.getAllBtns().Count);
        for (int i = 0; i < 6; i++) Assert.Equal(i == 1, buttons[i].gameObject.activeSelf);
    }

    /// <summary>
    /// Unit offsets for LinDirection values 0 to 3, in the order the tests cast them.
    /// </summary>
    static readonly Vector3[] sides = { new Vector3(0, 1), new Vector3(0, -1), new Vector3(-1, 0), new Vector3(1, 0) };

    // Samples each arrow for a little over one loop: how far it goes out, and that it comes back.
    static void AssertBobs(Transform[] arrows, Vector3[] rests)
    {
        float[] farthest = new float[arrows.Length];
        DateTime end = DateTime.Now.AddSeconds(1.1);
        while (DateTime.Now < end)
        {
            Player.Frame();
            for (int i = 0; i < arrows.Length; i++)
            {
                Vector3 d = arrows[i].localPosition - rests[i];
                // The shift along the side's direction gives how far the arrow went out, and any
                // shift across that direction must stay under 0.01.
                farthest[i] = Math.Max(farthest[i], d.x * sides[i].x + d.y * sides[i].y);
                Assert.True(Math.Abs(d.x * sides[i].y) + Math.Abs(d.y * sides[i].x) < 0.01f, "off its side");
            }
            System.Threading.Thread.Sleep(15);
        }
        // Each arrow must have gone out at least 40 and at most about 50.
        foreach (float f in farthest) Assert.InRange(f, 40, 50.01f);
    }

    [Fact]
    public void MaskArrowSitsBesideTheTargetOnEachSideAndBobs()
    {
        Engine.Fresh();
        Transform[] arrows = new Transform[4];
        Vector3[] rests = new Vector3[4];
        for (int i = 0; i < 4; i++)
        {
            LinZeZaoCtr mask = Mask("ZeZao" + i);
            mask.copyButton(Original("Step" + i), true, (LinDirection)i);
            mask.refreshSelf();
            arrows[i] = mask.pointImg.transform;
            // The rest position is the target plus the side offset times the arrow's size on that
            // axis plus a 50 gap. For index 2 that is (200 - 90, 100), which is (110, 100).
            rests[i] = new Vector3(200 + sides[i].x * (40 + 50), 100 + sides[i].y * (60 + 50), 0);
            Assert.Equal(rests[i], arrows[i].localPosition);
            if ((LinDirection)i == LinDirection.you)
            {
                mask.refreshSelf();
                // Here the arrow turns 270 degrees. pointTo with LinDirection.shang and a gap of
                // 10 sets y to 100 + 60 + 10 = 170 and the angle to 0, and the last refreshSelf
                // puts the arrow back at its rest for the bob check.
                Assert.Equal(270f, arrows[i].localEulerAngles.z);
                mask.pointTo(new Vector2(200, 100), LinDirection.shang, 10);
                Assert.Equal(new Vector3(200, 100 + 60 + 10, 0), arrows[i].localPosition);
                Assert.Equal(0f, arrows[i].localEulerAngles.z);
                mask.refreshSelf();
            }
        }
        AssertBobs(arrows, rests);
    }

    [Fact]
    public void PointerArrowPointsAtTargetsAndPointsAndHides()
    {
        Engine.Fresh();
        Transform[] arrows = new Transform[4];
        Vector3[] rests = new Vector3[4];
        Image target = new GameObject("PointTarget").AddComponent<Image>();
        target.transform.localPosition = new Vector3(300, 100, 0);
        for (int i = 0; i < 4; i++)
        {
            LinPoinImgCtr pointer = new GameObject("Pointer" + i).AddComponent<LinPoinImgCtr>();
            pointer.gameObject.AddComponent<Canvas>();
            pointer.transform.localPosition = new Vector3(100, 0, 0);
            pointer.pointImg = new GameObject("PointerArrow" + i).AddComponent<Image>();
            pointer.pointImg.transform.SetParent(pointer.transform, false);
            pointer.pointImg.transform.sizeDelta = new Vector2(40, 60);
            Assert.Same(pointer, LinPoinImgCtr.ins);
            pointer.pointToWordPos(new Vector3(150, 50, 0), LinDirection.zuo);
            // Seen from the pointer at (100, 0), world (150, 50) is local (50, 50). Moving back by
            // the arrow's width of 40 gives (10, 50).
            Assert.Equal(new Vector3(10, 50, 0), pointer.pointImg.transform.localPosition);
            pointer.hidePointImg();
            Assert.False(pointer.pointImg.gameObject.activeSelf);
            pointer.pointTo(target.transform, (LinDirection)i);
            Assert.True(pointer.pointImg.gameObject.activeSelf);
            Assert.Same(target.transform, pointer.currentPointTrans);
            arrows[i] = pointer.pointImg.transform;
            // The pointer adds no gap: the target is local (200, 100), offset by 40 or 60 along
            // the side. Only LinDirection.xia turns the arrow 180 degrees.
            rests[i] = new Vector3(200 + sides[i].x * 40, 100 + sides[i].y * 60, 0);
            Assert.Equal(rests[i], arrows[i].localPosition);
            Assert.Equal((LinDirection)i == LinDirection.xia ? 180f : 0f, arrows[i].eulerAngles.z);
        }
        AssertBobs(arrows, rests);
        Vector3 stopped = arrows[0].localPosition;
        // Once the arrow is hidden, it no longer moves during 0.2 seconds of frames.
        arrows[0].parent.GetComponent<LinPoinImgCtr>().hidePointImg();
        Player.Wait(0.2f);
        Assert.Equal(stopped, arrows[0].localPosition);
    }
}
