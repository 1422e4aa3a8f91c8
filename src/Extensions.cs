using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Extensions
{
    /// <summary>
    /// A random element of a list or array; it must not be empty.
    /// </summary>
    public static T Random<T>(this IList<T> list)
    {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }

    public static void SetAlpha(this Image image, float alpha)
    {
        Color color = image.color;
        color.a = alpha;
        image.color = color;
    }
}
