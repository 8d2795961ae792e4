/*
 * Converts DateTime to and from strings. It writes in the invariant culture and reads with the
 * invariant culture first, then the current culture, returning a caller-given default when the
 * text is null, empty or fails both parses.
 */
using System;
using System.Globalization;

public static class DateTimeHelper
{
    public static string DateTimeToString(DateTime dateTime)
    {
        return dateTime.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A null value gives a null string.
    /// </summary>
    public static string DateTimeToString(DateTime? dateTime)
    {
        return dateTime != null ? DateTimeToString(dateTime.Value) : null;
    }

    public static DateTime? StringToDateTime(string dateTimeInString, DateTime? dateTimeDefaultValue)
    {
        const DateTimeStyles dateTimeStyles = DateTimeStyles.None;
        if (string.IsNullOrEmpty(dateTimeInString))
        {
            return dateTimeDefaultValue;
        }

        DateTime dateTime;

        if (DateTime.TryParse(dateTimeInString, CultureInfo.InvariantCulture, dateTimeStyles, out dateTime))
        {
            return dateTime;
        }

        // The current-culture attempt accepts text written with culture-specific formatting that
        // the invariant parse rejects.
        if (DateTime.TryParse(dateTimeInString, out dateTime))
        {
            return dateTime;
        }

        return dateTimeDefaultValue;
    }

    /// <summary>
    /// Non-nullable twin of the method above, with the same steps and the same fallback.
    /// </summary>
    public static DateTime StringToDateTime(string dateTimeInString, DateTime dateTimeDefaultValue)
    {
        const DateTimeStyles dateTimeStyles = DateTimeStyles.None;
        if (string.IsNullOrEmpty(dateTimeInString))
        {
            return dateTimeDefaultValue;
        }

        DateTime dateTime;
        if (DateTime.TryParse(dateTimeInString, CultureInfo.InvariantCulture, dateTimeStyles, out dateTime))
        {
            return dateTime;
        }

        if (DateTime.TryParse(dateTimeInString, out dateTime))
        {
            return dateTime;
        }

        return dateTimeDefaultValue;
    }
}
