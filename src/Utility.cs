/*
 * Static helpers used across the game: angle and direction math, segment distance, box corners and
 * barrier position fractions. It also formats time and zero-padded numbers, checks the mouse
 * against the screen, and wires vertical button navigation. Its coroutines fade renderers in and
 * out by writing alpha into _BaseColor through per-renderer MaterialPropertyBlocks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Unity.Mathematics;

public static class Utility
{
    /// <summary>
    /// Angles above 180 get one subtraction of 360, so 270 gives -90 and 540 gives 180. 180 itself,
    /// smaller values and negatives pass through unchanged.
    /// </summary>
    public static float NormalizeAngle(float a)
    {
        if (a > 180f)
        {
            return a - 360;
        }
        else
        {
            return a;
        }
    }

    /// <summary>
    /// Formats minutes, seconds and milliseconds, so 75.5 gives 1:15.500. The m specifier shows
    /// only the minutes component, so 3700 seconds gives 1:40.000.
    /// </summary>
    public static string SecondsToString(float seconds)
    {
        TimeSpan timeSpan = TimeSpan.FromSeconds(seconds);
        return timeSpan.ToString(@"m\:ss\.fff");
    }

    public static string SecondsToStringShort(float seconds)
    {
        TimeSpan timeSpan = TimeSpan.FromSeconds(seconds);
        return timeSpan.ToString(@"m\:ss");
    }

    /// <summary>
    /// Measures to the segment, not the infinite line: a point past either end is measured to that
    /// end, any other point to its projection. With ends (0,0,0) and (10,0,0), point (-3,4,0) is
    /// measured to the start and gives 5, while (5,2,0) gives 2.
    /// </summary>
    public static float DistanceFromLine(Vector3 beginLine, Vector3 endLine, Vector3 point)
    {
        Vector3 calculatedPoint;
        if (Vector3.Dot(beginLine - endLine, point - beginLine) > 0)
        {
            calculatedPoint = beginLine;
        }
        else if (Vector3.Dot(endLine - beginLine, point - endLine) > 0)
        {
            calculatedPoint = endLine;
        }
        else
        {
            calculatedPoint = beginLine + Vector3.Project(point - beginLine, endLine - beginLine);
        }

        return Vector3.Distance(calculatedPoint, point);
    }

    /// <summary>
    /// x and z are sums, y is 0, and vec2.y is not read.
    /// </summary>
    public static Vector3 Vector2ToVector3z(Vector2 vec1, Vector3 vec2)
    {
        return new Vector3(vec1.x + vec2.x, 0, vec1.y + vec2.z);
    }

    public static Vector3 RotatePointAroundPivot(Vector3 point, Vector3 pivot, Quaternion rotation)
    {
        return rotation * (point - pivot) + pivot;
    }

    /// <summary>
    /// math.any is true when any component is nonzero, so this returns true only when all three
    /// components are exactly 0.
    /// </summary>
    public static bool IsAtZeroPoint(Vector3 position)
    {
        return !math.any((float3)position);
    }

    /// <summary>
    /// Compares the mouse to a box of sizeDelta centred on the screen, ignoring where the rect
    /// actually sits. On 1920×1080 with sizeDelta 400×300, x must lie within 760 to 1160 and y
    /// within 390 to 690, edges included.
    /// </summary>
    public static bool IsCursorInsideRectViewport(RectTransform rect)
    {
        Vector2 mousePos = Mouse.current.position.ReadValue();

        if (Mathf.Abs(mousePos.x - Screen.width / 2) > rect.sizeDelta.x / 2f)
        {
            return false;
        }

        if (Mathf.Abs(mousePos.y - Screen.height / 2) > rect.sizeDelta.y / 2f)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Gives the fraction of the screen the rect covers, so a 480-wide rect on a 1920-wide screen
    /// gives 0.25 for x.
    /// </summary>
    public static Vector2 CalcRectScreenProportion(RectTransform rect)
    {
        return new Vector2(rect.rect.width / Screen.width, rect.rect.height / Screen.height);
    }

    /// <summary>
    /// Half extents are lossyScale halved, then multiplied by the collider size, and the box is
    /// centred on the transform position. The array holds the four top corners first, then the four
    /// bottom ones in the same x/z order, each rotated by the transform's rotation.
    /// </summary>
    public static Vector3[] CalculateVertices(Transform transform, BoxCollider boxCollider)
    {
        Vector3 pos = transform.position;
        Quaternion rot = transform.rotation;
        Vector3 scale = transform.lossyScale / 2f;
        scale.Scale(boxCollider.size);

        return new[]
        {
            RotatePointAroundPivot(pos + new Vector3(-scale.x, scale.y, -scale.z), pos, rot),
            RotatePointAroundPivot(pos + new Vector3(-scale.x, scale.y, scale.z), pos, rot),
            RotatePointAroundPivot(pos + new Vector3(scale.x, scale.y, scale.z), pos, rot),
            RotatePointAroundPivot(pos + new Vector3(scale.x, scale.y, -scale.z), pos, rot),
            RotatePointAroundPivot(pos + new Vector3(-scale.x, -scale.y, -scale.z), pos, rot),
            RotatePointAroundPivot(pos + new Vector3(-scale.x, -scale.y, scale.z), pos, rot),
            RotatePointAroundPivot(pos + new Vector3(scale.x, -scale.y, scale.z), pos, rot),
            RotatePointAroundPivot(pos + new Vector3(scale.x, -scale.y, -scale.z), pos, rot),
        };
    }

    public static Vector3 CalculateBarrierPivotTranslation(Vector3 grabbingPosition,
        Vector3 vectorFromGrabbingPositionToBarrierPivot, Vector3 barrierMinPosition)
    {
        return grabbingPosition + vectorFromGrabbingPositionToBarrierPivot - barrierMinPosition;
    }

    /// <summary>
    /// Gives the signed position along the barrier axis by projecting the translation onto it and
    /// dividing by the first nonzero axis component. Axis (0,0,4) with translation (1,0,2) gives
    /// 0.5, and a zero axis gives 0.
    /// </summary>
    public static float CalculatePositionFraction(Vector3 pivotTranslation, Vector3 barrierVectorFromMinToMaxPosition)
    {
        var newProj = Vector3.Project(pivotTranslation, barrierVectorFromMinToMaxPosition);
        if (barrierVectorFromMinToMaxPosition.x != 0f) return newProj.x / barrierVectorFromMinToMaxPosition.x;
        if (barrierVectorFromMinToMaxPosition.y != 0f) return newProj.y / barrierVectorFromMinToMaxPosition.y;
        if (barrierVectorFromMinToMaxPosition.z != 0f) return newProj.z / barrierVectorFromMinToMaxPosition.z;
        return 0f;
    }

    static readonly int BaseColorHash = Shader.PropertyToID("_BaseColor");

    /// <summary>
    /// Renderers are enabled only once alpha passes 0.05 so they do not show fully transparent; the
    /// final pass sets alpha to exactly 1 and enables them all.
    /// </summary>
    public static IEnumerator ShowCoroutine(Renderer[] renderers, float fadeInTime)
    {
        float time = 0;
        var handleRenderers = new List<HandleRenderer>();

        foreach (var r in renderers)
        {
            var pb = new MaterialPropertyBlock();
            r.GetPropertyBlock(pb, 0);

            handleRenderers.Add(new HandleRenderer(r, pb));
        }

        float startAlpha = 0;
        float targetAlpha = 1f;

        while (time <= fadeInTime)
        {
            // SmoothStep eases the normalized time, so alpha changes slowly at the start and end
            // of the fade.
            float t = Mathf.SmoothStep(0, 1f, time / fadeInTime);
            float alpha = Mathf.Lerp(startAlpha, targetAlpha, t);

            foreach (var item in handleRenderers)
            {
                item.GetPB().SetColor(BaseColorHash, new Color(1f, 1f, 1f, alpha));
                item.GetRenderer().SetPropertyBlock(item.GetPB());

                if (alpha > 0.05f)
                {
                    item.GetRenderer().enabled = true;
                }
            }

            time += Time.deltaTime;
            yield return null;
        }

        foreach (var item in handleRenderers)
        {
            item.GetPB().SetColor(BaseColorHash, new Color(1f, 1f, 1f, targetAlpha));
            item.GetRenderer().SetPropertyBlock(item.GetPB());
            item.GetRenderer().enabled = true;
        }
    }

    public static Vector3 Vector3MultVector3Abs(Vector3 vec1, Vector3 vec2)
    {
        Vector3 newVec = new Vector3(vec1.x * vec2.x, vec1.y * vec2.y, vec1.z * vec2.z);
        return new Vector3(Mathf.Abs(newVec.x), Mathf.Abs(newVec.y), Mathf.Abs(newVec.z));
    }

    /// <summary>
    /// Runs the same fade as ShowCoroutine in reverse, but renderers stay enabled throughout and
    /// are disabled only after alpha is set to exactly 0.
    /// </summary>
    public static IEnumerator HideCoroutine(Renderer[] renderers, float fadeInTime)
    {
        float time = 0;
        var handleRenderers = new List<HandleRenderer>();

        foreach (var r in renderers)
        {
            var pb = new MaterialPropertyBlock();
            r.GetPropertyBlock(pb, 0);

            handleRenderers.Add(new HandleRenderer(r, pb));
        }

        float startAlpha = 1f;
        float targetAlpha = 0;

        while (time <= fadeInTime)
        {
            float t = Mathf.SmoothStep(0, 1f, time / fadeInTime);
            float alpha = Mathf.Lerp(startAlpha, targetAlpha, t);

            foreach (var item in handleRenderers)
            {
                item.GetPB().SetColor(BaseColorHash, new Color(1f, 1f, 1f, alpha));
                item.GetRenderer().SetPropertyBlock(item.GetPB());
            }

            time += Time.deltaTime;
            yield return null;
        }

        foreach (var item in handleRenderers)
        {
            item.GetPB().SetColor(BaseColorHash, new Color(1f, 1f, 1f, targetAlpha));
            item.GetRenderer().SetPropertyBlock(item.GetPB());
            item.GetRenderer().enabled = false;
        }
    }

    /// <summary>
    /// MaterialPropertyBlock is a reference type, so the block stored here is the one changed and
    /// reapplied every frame.
    /// </summary>
    struct HandleRenderer
    {
        Renderer renderer;
        MaterialPropertyBlock pb;

        public Renderer GetRenderer()
        {
            return renderer;
        }

        public MaterialPropertyBlock GetPB()
        {
            return pb;
        }

        public HandleRenderer(Renderer renderer, MaterialPropertyBlock pb)
        {
            this.renderer = renderer;
            this.pb = pb;
        }
    }

    /// <summary>
    /// Navigation is a struct, so the edited copy must be assigned back. The first button's up
    /// target and the last button's down target keep their existing values, and the same list is
    /// returned.
    /// </summary>
    public static List<Button> SetupButtonsNavigation_Vertical(List<Button> buttons)
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            var navigation = buttons[i].navigation;
            navigation.mode = Navigation.Mode.Explicit;

            if (i > 0)
            {
                navigation.selectOnUp = buttons[i - 1];
            }

            if (i < buttons.Count - 1)
            {
                navigation.selectOnDown = buttons[i + 1];
            }

            buttons[i].navigation = navigation;
        }

        return buttons;
    }

    /// <summary>
    /// Takes the sign of the dot with cross(up, fwd). With up (0,1,0) and fwd (0,0,1) the cross is
    /// (1,0,0), so targets on that side give 1, the other side gives -1, and straight ahead or
    /// behind gives 0.
    /// </summary>
    public static float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
    {
        float dir = Vector3.Dot(Vector3.Cross(up, fwd), targetDir);
        if (dir > 0f)
        {
            return 1f;
        }
        else if (dir < 0f)
        {
            return -1f;
        }
        else
        {
            return 0f;
        }
    }

    /// <summary>
    /// Builds zero-padded labels from min to max inclusive, so (1, 12, 2) gives 01 through 12.
    /// </summary>
    public static List<string> GetIntList(int minInt, int maxInt, int minNumberOfLetters = 1)
    {
        var list = new List<string>();
        for (int i = minInt; i <= maxInt; i++)
        {
            list.Add(ExpandText(i.ToString(), minNumberOfLetters));
        }

        return list;
    }

    public static string ExpandText(string text, int minNumberOfLetters)
    {
        while (text.Length < minNumberOfLetters)
        {
            text = "0" + text;
        }

        return text;
    }

    /// <summary>
    /// Strips leading zeros but keeps at least one character, so 007 gives 7 and 000 gives 0.
    /// </summary>
    public static string TrimText(string text)
    {
        while (text.Length > 1 && text[0] == '0')
        {
            text = text.Substring(1, text.Length - 1);
        }

        return text;
    }

    public static T[] GetEnumTable<T>()
    {
        return (T[])Enum.GetValues(typeof(T));
    }

    /// <summary>
    /// Returns the Weather names in declaration order: None, Sun, Rain, Snow.
    /// </summary>
    public static List<string> GetWeatherList()
    {
        var weatherList = new List<string>();
        foreach (var w in GetEnumTable<FootstepsSystem.Weather>())
        {
            weatherList.Add(w.ToString());
        }
        return weatherList;
    }
}
