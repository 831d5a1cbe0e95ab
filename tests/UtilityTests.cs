/*
 * Checks the static Utility helpers: time text, vector and angle math, box corners, UI viewport
 * and navigation helpers, list and text formatting, and the fade coroutines. The fades are
 * measured through the renderer's base-colour alpha in its property block. Each result is given as
 * a worked value, so the cases below show how inputs map to outputs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

public class UtilityTests
{
    /// <summary>
    /// Reads the alpha of _BaseColor from material 0's property block, which is where the fade
    /// coroutines write it.
    /// </summary>
    static float Alpha(Renderer renderer)
    {
        var block = new MaterialPropertyBlock();
        renderer.GetPropertyBlock(block, 0);
        return block.GetColor(Shader.PropertyToID("_BaseColor")).a;
    }

    [Fact]
    public void MathHelpersGiveTheirResults()
    {
        // 75.5 s is 1 minute 15.5 s. The long form keeps milliseconds and the short form drops the
        // fraction.
        Assert.Equal("1:15.500", Utility.SecondsToString(75.5f));
        Assert.Equal("1:15", Utility.SecondsToStringShort(75.5f));
        // x is 1+3 and z is 2+5, while y becomes 0.
        Assert.Equal("(4.00, 0.00, 7.00)", Utility.Vector2ToVector3z(new Vector2(1, 2), new Vector3(3, 4, 5)).ToString());
        var quarterTurn = new Quaternion(0, 0.70710678f, 0, 0.70710678f);
        // The quaternion is a quarter turn about Y. The offset (1,0,0) from the pivot turns to
        // (0,0,-1), and adding the pivot back gives (1,0,-1).
        Assert.Equal("(1.00, 0.00, -1.00)", Utility.RotatePointAroundPivot(new Vector3(2, 0, 0), new Vector3(1, 0, 0), quarterTurn).ToString());
        Assert.True(Utility.IsAtZeroPoint(new Vector3()));
        Assert.False(Utility.IsAtZeroPoint(new Vector3(0, 0, 1)));

        var box = new GameObject("Box").AddComponent<BoxCollider>();
        box.size = new Vector3(1, 2, 1);
        box.transform.position = new Vector3(1, 1, 1);
        box.transform.lossyScale = new Vector3(2, 2, 2);
        // Size (1,2,1) at scale 2 gives half extents (1,2,1) around (1,1,1). Corner 0 is min x,
        // max y, min z, and corner 6 is max x, min y, max z.
        var vertices = Utility.CalculateVertices(box.transform, box);
        Assert.Equal("(0.00, 3.00, 0.00)", vertices[0].ToString());
        Assert.Equal("(2.00, -1.00, 2.00)", vertices[6].ToString());

        Assert.Equal("(2.00, 3.00, 3.00)", Utility.CalculateBarrierPivotTranslation(new Vector3(1, 1, 1), new Vector3(2, 2, 2), new Vector3(1, 0, 0)).ToString());
        // The component products (1,-4,9) become (1,4,9) as absolute values.
        Assert.Equal("(1.00, 4.00, 9.00)", Utility.Vector3MultVector3Abs(new Vector3(1, -2, 3), new Vector3(-1, 2, 3)).ToString());
    }

    [Fact]
    public void MathHelpersTakeTheirBranches()
    {
        Vector3 begin = new Vector3(), end = new Vector3(2, 0, 0);
        // For the segment from the origin to (2,0,0), a point before the start measures to the
        // start (√2). A point beside the segment measures straight across (1), and a point past
        // the end measures to the end (2).
        Assert.Equal(1.41421356f, Utility.DistanceFromLine(begin, end, new Vector3(-1, 1, 0)), 5);
        Assert.Equal(1f, Utility.DistanceFromLine(begin, end, new Vector3(1, 1, 0)), 5);
        Assert.Equal(2f, Utility.DistanceFromLine(begin, end, new Vector3(4, 0, 0)), 5);

        // The fraction is the ratio along the nonzero axis. A zero second vector gives 0.
        Assert.Equal(0.25f, Utility.CalculatePositionFraction(new Vector3(1, 0, 0), new Vector3(4, 0, 0)));
        Assert.Equal(0.5f, Utility.CalculatePositionFraction(new Vector3(0, 3, 0), new Vector3(0, 6, 0)));
        Assert.Equal(0f, Utility.CalculatePositionFraction(new Vector3(1, 1, 1), new Vector3()));

        // 270 wraps to -90, while 180 stays 180, so 180 is the top of the range.
        Assert.Equal(-90f, Utility.NormalizeAngle(270));
        Assert.Equal(180f, Utility.NormalizeAngle(180));

        Vector3 forward = new Vector3(0, 0, 1), up = Vector3.up;
        // A target to the right gives +1, one to the left gives -1, and one straight behind gives
        // 0.
        Assert.Equal(1f, Utility.AngleDir(forward, new Vector3(1, 0, 0), up));
        Assert.Equal(-1f, Utility.AngleDir(forward, new Vector3(-1, 0, 0), up));
        Assert.Equal(0f, Utility.AngleDir(forward, new Vector3(0, 0, -1), up));
    }

    [Fact]
    public void UIHelpersGiveTheirResults()
    {
        // A 200×150 rect centred on an 800×600 screen covers x 300–500 and y 225–375. So x 499 is
        // inside, while x 501 and y 376 are outside, and each side is a quarter of the screen.
        Screen.width = 800;
        Screen.height = 600;
        var rect = new GameObject("Viewport").AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(200, 150);
        Mouse.current.position.value = new Vector2(499, 300);
        Assert.True(Utility.IsCursorInsideRectViewport(rect));
        Mouse.current.position.value = new Vector2(501, 300);
        Assert.False(Utility.IsCursorInsideRectViewport(rect));
        Mouse.current.position.value = new Vector2(400, 376);
        Assert.False(Utility.IsCursorInsideRectViewport(rect));
        Assert.Equal(new Vector2(0.25f, 0.25f), Utility.CalcRectScreenProportion(rect));

        var buttons = new List<Button>();
        for (int i = 0; i < 3; i++) buttons.Add(new GameObject("Button").AddComponent<Button>());
        // Links are explicit, each button points to its neighbours, and the first button's up and
        // the last button's down stay null.
        Utility.SetupButtonsNavigation_Vertical(buttons);
        Assert.Equal(Navigation.Mode.Explicit, buttons[0].navigation.mode);
        Assert.Equal(new Selectable[] { null, buttons[0], buttons[1] }, buttons.ConvertAll(b => b.navigation.selectOnUp));
        Assert.Equal(new Selectable[] { buttons[1], buttons[2], null }, buttons.ConvertAll(b => b.navigation.selectOnDown));

        // 8 to 10 are padded to two digits. A pad of 2 leaves "123" unshortened, and TrimText
        // strips leading zeros but keeps one digit.
        Assert.Equal(new[] { "08", "09", "10" }, Utility.GetIntList(8, 10, 2));
        Assert.Equal("123", Utility.ExpandText("123", 2));
        Assert.Equal("0", Utility.TrimText("000"));
        Assert.Equal("70", Utility.TrimText("0070"));
        Assert.Equal(new[] { Navigation.Mode.Automatic, Navigation.Mode.Explicit }, Utility.GetEnumTable<Navigation.Mode>());
        Assert.Equal(new[] { "None", "Sun", "Rain", "Snow" }, Utility.GetWeatherList());
    }

    [Fact]
    public void ShowFadesInAndEnablesOncePastTheThreshold()
    {
        var caller = new GameObject("Caller").AddComponent<CoroutineCaller>();
        var renderer = new GameObject("Mesh").AddComponent<Renderer>();
        renderer.enabled = false;
        Engine.RunFrame(0.1f);
        caller.StartNewCoroutine(Utility.ShowCoroutine(new[] { renderer }, 0.5f));
        Assert.Equal(0f, Alpha(renderer));
        Assert.False(renderer.enabled);
        Engine.RunFrame(0.1f);
        Assert.InRange(Alpha(renderer), 0.05f, 0.5f);
        Assert.True(renderer.enabled);
        for (int i = 0; i < 10; i++) Engine.RunFrame(0.1f);
        Assert.Equal(1f, Alpha(renderer));

        renderer.enabled = false;
        // A zero duration reaches full alpha and enables the renderer within one frame.
        caller.StartNewCoroutine(Utility.ShowCoroutine(new[] { renderer }, 0f));
        Engine.RunFrame(0.1f);
        Assert.Equal(1f, Alpha(renderer));
        Assert.True(renderer.enabled);
    }

    [Fact]
    public void HideFadesOutAndDisablesAtTheEnd()
    {
        var caller = new GameObject("Caller").AddComponent<CoroutineCaller>();
        var renderer = new GameObject("Mesh").AddComponent<Renderer>();
        Engine.RunFrame(0.1f);
        caller.StartNewCoroutine(Utility.HideCoroutine(new[] { renderer }, 0.5f));
        Engine.RunFrame(0.1f);
        Assert.InRange(Alpha(renderer), 0.5f, 0.95f);
        Assert.True(renderer.enabled);
        for (int i = 0; i < 10; i++) Engine.RunFrame(0.1f);
        Assert.Equal(0f, Alpha(renderer));
        Assert.False(renderer.enabled);
    }
}
