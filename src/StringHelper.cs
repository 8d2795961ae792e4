/*
 * Cleans a label for GUI display. ProcessString optionally truncates to maxLength and trims both
 * ends, replaces "TY" with "Ty", drops every character above 0x7F, strips CR and LF, trims the
 * start and collapses runs of spaces. A null label returns null.
 */
using UnityEngine;

public static class StringHelper
{
    /// <summary>
    /// Truncation runs before the cleanup, so the result can be shorter than maxLength; a maxLength
    /// of 0 or less disables it. With needToTrimEnd false, "  a   b  " becomes "a b ".
    /// </summary>
    public static string ProcessString(string label, bool needToTrimEnd, int maxLength = 0)
    {
        if (label == null)
        {
            return null;
        }
        if ((maxLength > 0) && (label.Length > maxLength))
        {
            label = label.Substring(0, maxLength);
        }
        if (needToTrimEnd)
        {
            return Trim(RemoveNextLineCharacters(ReplaceUnityNotTypedCharacters(label.Trim())));
        }
        return Trim(RemoveNextLineCharacters(ReplaceUnityNotTypedCharacters(label)));
    }

    private static string RemoveNextLineCharacters(string label)
    {
        return label.Replace("\r", string.Empty).Replace("\n", string.Empty);
    }

    private static string RemoveNotEnglishChars(string label)
    {
        if (!string.IsNullOrEmpty(label))
        {
            int length = label.Length;
            for (int i = 0; i < length; i++)
            {
                // Walking from the end means a removal never shifts the indexes still to be
                // visited.
                if (label[(length - 1) - i] > '\x007f')
                {
                    label = label.Remove((length - 1) - i, 1);
                }
            }
        }
        return label;
    }

    private static string ReplaceUnityNotTypedCharacters(string label)
    {
        return RemoveNotEnglishChars(label.Replace("TY", "Ty"));
    }

    private static string Trim(string label)
    {
        label = label.TrimStart();
        const string doubleSpace = "  ", singleSpace = " ";
        // A single Replace pass can leave a pair behind: three spaces become two, so the loop
        // repeats until none remain.
        while (label.Contains(doubleSpace))
        {
            label = label.Replace(doubleSpace, singleSpace);
        }
        return label;
    }
}
