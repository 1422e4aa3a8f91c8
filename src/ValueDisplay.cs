using System;
using System.Globalization;

public static class ValueDisplay
{
    private static readonly string[] _suffixes = { "K", "M", "B", "T" };

    /// <summary>
    /// Whole numbers under 1000, else one decimal, truncated, and a suffix: 95500 gives "95.5K",
    /// 206599999 gives "206.5M". Past T the number grows instead of the suffix.
    /// </summary>
    public static string DisplayViewsOrSubsValue(double value)
    {
        if (value < 1000)
        {
            return Math.Floor(value).ToString(CultureInfo.InvariantCulture);
        }

        int index = 0;
        double divisor = 1000;
        while (value / divisor >= 1000 && index < _suffixes.Length - 1)
        {
            divisor *= 1000;
            index++;
        }

        // Tenths are counted from the whole value so that 2300 gives 23 tenths exactly.
        double truncated = Math.Floor(value * 10 / divisor) / 10;
        return truncated.ToString("0.0", CultureInfo.InvariantCulture) + _suffixes[index];
    }

    public static string DisplayMoneyValue(double value)
    {
        return DisplayViewsOrSubsValue(value);
    }
}
