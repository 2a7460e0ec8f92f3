/*
 * Helpers that return changed copies: Color and Vector3 are structs, so each method edits its own
 * copy and the caller's variable changes only if the result is assigned.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
    public static T RandomElement<T>(this List<T> list)
    {
        // Picks any index from 0 to Count - 1; an empty list makes the index access throw.
        return list[Random.Range(0, list.Count)];
    }

    public static Color ChangeA(this Color color, float a)
    {
        color.a = a;
        return color;
    }

    public static Vector3 ChangeY(this Vector3 vector, float y)
    {
        vector.y = y;
        return vector;
    }

    public static Vector3 ChangeZ(this Vector3 vector, float z)
    {
        vector.z = z;
        return vector;
    }

    public static Vector3 AddY(this Vector3 vector, float y)
    {
        vector.y += y;
        return vector;
    }

    /// <summary>
    /// For example, (1, 2, 3).MultiplyY(2) returns (1, 4, 3).
    /// </summary>
    public static Vector3 MultiplyY(this Vector3 vector, float factor)
    {
        vector.y *= factor;
        return vector;
    }
}
