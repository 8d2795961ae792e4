/*
 * Draws a slider that picks the interface language and maps between languages and slider
 * positions. Each language has a fixed order number from 1 to 5. GetLanguageFloatValue spreads
 * those numbers evenly over 0 to 1 for the slider, and GetLanguageByFloatValue maps the slider
 * value back by thresholds. The slider result is written to the profile on every draw.
 */
using System;
using Assets.Scripts.Localization;
using UnityEngine;

public static class LanguageHelper
{
    private const int NumberOfLanguages = 5;

    public static void DrawLanguageSlider(int top, int left, bool isLong = false, bool isBigThumb = false)
    {
        var languageFloatValue = GetLanguageFloatValue(Profile.ProfileData.Language);
        var languageHeading = LocalizationManager.ToLocalizedString(LocalizationKey.Language);
        var language = GetLanguageName(Profile.ProfileData.Language);
        Irrelevant.Assets.Scripts.GuiMenu.GuiMenuCommon.Draw.DrawSlider(left, top, languageHeading, language, ref languageFloatValue, 0, 1, isLong, isBigThumb, null, true);
        Profile.ProfileData.Language = GetLanguageByFloatValue(languageFloatValue);
    }

    public static void SetDefaultLanguage()
    {
        // System languages not listed here leave the stored language unchanged.
        if (Application.systemLanguage == SystemLanguage.Russian
            || Application.systemLanguage == SystemLanguage.Belarusian
            || Application.systemLanguage == SystemLanguage.Ukrainian
            || Application.systemLanguage == SystemLanguage.SerboCroatian)
        {
            Profile.ProfileData.Language = Language.Russian;
        }
        else if (Application.systemLanguage == SystemLanguage.German)
        {
            Profile.ProfileData.Language = Language.German;
        }
        else if (Application.systemLanguage == SystemLanguage.French)
        {
            Profile.ProfileData.Language = Language.French;
        }
        else if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            Profile.ProfileData.Language = Language.Spanish;
        }
    }

    private static Language GetLanguageByFloatValue(float languageFloatValue)
    {
        var language = Language.English;

        // Checks numbers 2 to 5 in rising order and keeps the last one whose threshold, (number −
        // 1) / 5, the value reaches; the thresholds are 0.2, 0.4, 0.6 and 0.8, and anything below
        // 0.2 stays English. For example, German's slider position 0.5 passes 0.2 and 0.4 but not
        // 0.6, so German comes back.
        for (var i = 1; i < NumberOfLanguages; i++)
        {
            var l = GetLanguageByNumber(i + 1);

            if (languageFloatValue >= ((GetLanguageNumber(l) - 1) / (float)NumberOfLanguages))
            {
                language = l;
            }
        }

        return language;
    }

    private static Language GetLanguageByNumber(int number)
    {
        var language = Language.English;

        // Scans every enum value, and the last match wins. English is returned when no value has
        // that number.
        foreach (Language l in Enum.GetValues(typeof(Language)))
        {
            if (GetLanguageNumber(l) == number)
            {
                language = l;
            }
        }

        return language;
    }

    private static float GetLanguageFloatValue(Language language)
    {
        // Numbers 1 to 5 map to 0, 0.25, 0.5, 0.75 and 1.
        return ((GetLanguageNumber(language) - 1) / (NumberOfLanguages - 1f));
    }

    private static string GetLanguageName(Language language)
    {
        switch (language)
        {
            case Language.English:
                return LocalizationManager.ToLocalizedString(LocalizationKey.English);

            case Language.Russian:
                return LocalizationManager.ToLocalizedString(LocalizationKey.Russian);

            case Language.French:
                return LocalizationManager.ToLocalizedString(LocalizationKey.French);

            case Language.German:
                return LocalizationManager.ToLocalizedString(LocalizationKey.German);

            case Language.Spanish:
                return LocalizationManager.ToLocalizedString(LocalizationKey.Spanish);

            // Languages without a localized name show their enum name.
            default:
                return language.ToString();
        }
    }

    private static int GetLanguageNumber(Language language)
    {
        switch (language)
        {
            case Language.English:
                return 1;

            case Language.Russian:
                return 2;

            case Language.German:
                return 3;

            case Language.French:
                return 4;

            case Language.Spanish:
                return 5;
        }

        // Languages outside the switch count as number 1, the same as English.
        return 1;
    }
}
