/*
 * Holds one text in five languages and picks the one that matches the profile's current language
 * each time Value is read, so a language change shows up on the next read.
 */
namespace Assets.Scripts.Localization
{
    public class LocalizedString
    {
        public readonly string DeValue;
        public readonly string EnValue;
        public readonly string FrValue;
        public readonly string RuValue;
        public readonly string SpValue;

        /// <summary>
        /// Arguments come in English, Russian, French, German, Spanish order, which differs from
        /// the field order, so pass them by position with care.
        /// </summary>
        public LocalizedString(string enValue, string ruValue, string frValue, string deValue, string spValue)
        {
            EnValue = enValue;
            RuValue = ruValue;
            FrValue = frValue;
            DeValue = deValue;
            SpValue = spValue;
        }

        public string Value
        {
            get
            {
                switch (Profile.ProfileData.Language)
                {
                    case Language.English:
                        return EnValue;
                    case Language.Russian:
                        return RuValue;
                    case Language.German:
                        return DeValue;
                    case Language.French:
                        return FrValue;
                    case Language.Spanish:
                        return SpValue;
                }
                // Any language without a case here falls back to the English text.
                return EnValue;
            }
        }
    }
}
