/*
 * Extension helpers for 2D colliders (player tag check, Player lookup, position), for joining
 * arrays and stepping through array indices with wrap-around, and for stepping colours, alpha,
 * transforms and UI, sprite and line renderers toward targets. Each Move helper uses MoveTowards,
 * so one call changes a value by at most maxDelta and stops exactly on the target.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public static class Extensions
{
    public static bool IsPlayer(this Collider2D o)
    {
        return o.CompareTag("Player");
    }

    public static bool NotPlayer(this Collider2D o)
    {
        return !o.CompareTag("Player");
    }

    public static Player GetPlayer(this Collider2D o)
    {
        return o.GetComponent<Player>();
    }

    public static Vector2 GetPosition(this Collider2D o)
    {
        // The implicit conversion to Vector2 drops z.
        return o.transform.position;
    }

    public static T[] Add<T>(this T[] arr, T[] from)
    {
        // Returns a new array and leaves arr unchanged, e.g. [1, 2].Add([3]) gives [1, 2, 3].
        List<T> list = new List<T>(arr);
        list.AddRange(from);
        return list.ToArray();
    }

    #region Color

    public static Color SetAlpha(this Color color, float value)
    {
        return new Color(color.r, color.g, color.b, value);
    }

    public static Color MoveAlpha(this Color color, float value, float maxDelta)
    {
        // Color is a struct, so only the returned copy carries the change, and the caller must
        // assign it.
        color.a = Mathf.MoveTowards(color.a, value, maxDelta);
        return color;
    }

    public static Color MoveTowards(this Color color, Color value, float maxDelta)
    {
        // Channels move independently. From (0, 0, 0, 1) toward (1, 0.2, 0, 1) with maxDelta 0.1,
        // green arrives after 2 calls and red after 10.
        color.r = Mathf.MoveTowards(color.r, value.r, maxDelta);
        color.g = Mathf.MoveTowards(color.g, value.g, maxDelta);
        color.b = Mathf.MoveTowards(color.b, value.b, maxDelta);
        color.a = Mathf.MoveTowards(color.a, value.a, maxDelta);
        return color;
    }

    #endregion

    #region Vector3

    public static float DistanceTo(this Vector3 from, Vector3 to)
    {
        return (from - to).magnitude;
    }

    public static bool At(this Vector3 from, Vector3 at)
    {
        // Only an exact match counts, which works with the Move helpers because they land exactly
        // on their target.
        return (at - from).sqrMagnitude == 0.0f;
    }

    #endregion

    #region Transform

    public static void MoveScale(this Transform t, Vector3 to, float maxDistanceDelta)
    {
        t.localScale = Vector3.MoveTowards(t.localScale, to, maxDistanceDelta);
    }

    public static void MovePosition(this Transform t, Vector3 to, float maxDistanceDelta)
    {
        t.position = Vector3.MoveTowards(t.position, to, maxDistanceDelta);
    }

    public static void MoveLocalEuler(this Transform t, Vector3 to, float maxDistanceDelta)
    {
        // Euler components are stepped as plain numbers, so going from 350 to 10 turns back
        // through 340 degrees rather than across 0.
        t.localEulerAngles = Vector3.MoveTowards(t.localEulerAngles, to, maxDistanceDelta);
    }

    #endregion

    #region Array

    public static int IncIndexLoop(this Array arr, int current)
    {
        // Wraps past the end: for length 3, index 2 gives 0 and index 0 gives 1. For an empty
        // array it returns 0.
        if (current + 1 > arr.Length - 1)
            return 0;

        return current + 1;
    }

    public static int DecIndexLoop(this Array arr, int current)
    {
        // Index 0 wraps to Length - 1, which is -1 for an empty array.
        if (current - 1 < 0)
            return arr.Length - 1;

        return current - 1;
    }

    public static bool Empty(this Array arr)
    {
        // A null array also counts as empty.
        return arr == null || 0 == arr.Length;
    }

    #endregion

    #region Image

    public static void SetAlpha(this Image image, float value)
    {
        image.color = new Color(image.color.r, image.color.g, image.color.b, value);
    }

    public static float GetAlpha(this Image image)
    {
        return image.color.a;
    }

    public static void MoveColor(this Image image, Color value, float maxDelta)
    {
        image.color = MoveTowards(image.color, value, maxDelta);
    }

    #endregion

    #region Graphic

    public static void SetAlpha(this Graphic g, float value)
    {
        g.color = new Color(g.color.r, g.color.g, g.color.b, value);
    }

    public static float GetAlpha(this Graphic g)
    {
        return g.color.a;
    }

    public static void MoveColor(this Graphic g, Color value, float maxDelta)
    {
        g.color = MoveTowards(g.color, value, maxDelta);
    }

    #endregion

    #region SpriteRenderer
    public static void SetAlpha(this SpriteRenderer r, float value)
    {
        r.color = new Color(r.color.r, r.color.g, r.color.b, value);
    }

    public static float GetAlpha(this SpriteRenderer r)
    {
        return r.color.a;
    }

    public static void MoveColor(this SpriteRenderer r, Color value, float maxDelta)
    {
        // Each channel is stepped the same way as in the Color MoveTowards helper above.
        Color color = r.color;
        color.r = Mathf.MoveTowards(color.r, value.r, maxDelta);
        color.g = Mathf.MoveTowards(color.g, value.g, maxDelta);
        color.b = Mathf.MoveTowards(color.b, value.b, maxDelta);
        color.a = Mathf.MoveTowards(color.a, value.a, maxDelta);
        r.color = color;
    }

    public static void MoveAlpha(this SpriteRenderer r, float alpha, float maxDelta)
    {
        SetAlpha(r, Mathf.MoveTowards(GetAlpha(r), alpha, maxDelta));
    }
    #endregion

    #region LineRenderer
    public static void MoveAlpha(this LineRenderer r, float alpha, float maxDelta)
    {
        // Start and end alpha are stepped separately, so they can reach the target on different
        // calls.
        r.startColor = MoveAlpha(r.startColor, alpha, maxDelta);
        r.endColor = MoveAlpha(r.endColor, alpha, maxDelta);
    }

    public static void MoveStartAlpha(this LineRenderer r, float alpha, float maxDelta)
    {
        r.startColor = MoveAlpha(r.startColor, alpha, maxDelta);
    }

    public static void MoveEndAlpha(this LineRenderer r, float alpha, float maxDelta)
    {
        r.endColor = MoveAlpha(r.endColor, alpha, maxDelta);
    }
    #endregion
}
