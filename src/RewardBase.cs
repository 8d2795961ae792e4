/*
 * Base for every reward. Each subclass supplies its Reward enum value and its texture. It either
 * overrides Name and Description, or fills in the English and Russian texts that the default
 * properties choose between by profile language. Degree is held per instance and set by callers
 * such as RewardHelper. UniqueKey comes from the enum value and is the key stored for the pilot.
 */
using Assets.Scripts.World.Players.Rewards;

public abstract class RewardBase
{
    public RewardDegree Degree { get; set; }

    public abstract Reward Reward { get; }

    public virtual string Description
    {
        // Any language other than Russian gets the English text, and texts a subclass leaves unset
        // are empty.
        get { return Profile.ProfileData.Language == Language.Russian ? DescriptionRus : DescriptionEng; }
    }

    public virtual string Name
    {
        get { return Profile.ProfileData.Language == Language.Russian ? NameRus : NameEng; }
    }

    public string UniqueKey
    {
        // The enum's number as text; for example, a value of 5 gives "5".
        get { return ((int)Reward).ToString(); }
    }

    public abstract UnityEngine.Texture Texture { get; }

    protected virtual string DescriptionEng
    {
        get { return string.Empty; }
    }

    protected virtual string DescriptionRus
    {
        get { return string.Empty; }
    }

    protected virtual string NameEng
    {
        get { return string.Empty; }
    }

    protected virtual string NameRus
    {
        get { return string.Empty; }
    }

    /// <summary>
    /// True once the current pilot has destroyed that many helicopters with at least that
    /// efficiency, read as the kills' share of kills and deaths (60% is three kills to two deaths).
    /// </summary>
    protected static bool HasDestroyed(int helicopters, int efficiencyPercent)
    {
        int frags = Profile.Pilot.Frags;
        // Uses integer cross-multiplication, so no division is needed even with no kills and no
        // deaths. For example, 500 kills and 300 deaths give 50000 against 60 × 800 = 48000, which
        // passes at 60%.
        return frags >= helicopters && frags * 100 >= efficiencyPercent * (frags + Profile.Pilot.Deaths);
    }

    protected string GetDegreeEn()
    {
        return this.Degree.ToString();
    }

    protected string GetDegreeRus()
    {
        switch (Degree)
        {
            case RewardDegree.First:
                return "Первой";
            case RewardDegree.Second:
                return "Второй";
            case RewardDegree.Third:
                return "Третьей";
            case RewardDegree.Fourth:
                return "Четвертой";
            default:
                return string.Empty;
        }
    }

    protected string GetDegreeText()
    {
        // Fourth and any other value, None included, give "4".
        switch (Degree)
        {
            case RewardDegree.First:
                return "1";
            case RewardDegree.Second:
                return "2";
            case RewardDegree.Third:
                return "3";
            case RewardDegree.Fourth:
            default:
                return "4";
        }
    }
}
