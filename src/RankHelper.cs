/*
 * Maps a pilot's experience to a rank, and a rank to the helicopter models it unlocks, and
 * supplies rank names and badge textures. GetRankByExperience compares experience against the
 * thresholds from GetMinExperienceForRank. GetMinRankForHelicopter sets each model's entry rank,
 * and CanThatRankHaveHelicopter and GetNewHelicoptersForRank compare ranks against it by their
 * enum values. Experience and money multipliers per model come from one table, with money always
 * twice experience. MaxRank, rank names and textures read shared profile or game-object state, so
 * their results depend on the current version type, language and loaded textures.
 */
using System;
using System.Linq;
using Assets.Resources.Objects.Helicopters.Scripts;
using UnityEngine;

public static class RankHelper
{
    /// <summary>
    /// Lite profiles cap at SecondLieutenant and every other version type at LieutenantGeneral;
    /// GetNextRank and GetRankByExperience don't consult this cap.
    /// </summary>
    public static Rank MaxRank { get { return Profile.ProfileData.EffectiveVersionType == Version.Lite ? Rank.SecondLieutenant : Rank.LieutenantGeneral; } }

    public static bool CanThatRankHaveHelicopter(Rank rank, HelicopterModelType helicopterModelType)
    {
        // Compares the enum's underlying values, so a rank qualifies when it is at or above the
        // model's entry rank.
        return rank >= GetMinRankForHelicopter(helicopterModelType);
    }

    /// <summary>
    /// Per-model table of experience multipliers; Md500, Uh1 and any model without a case get 1.0,
    /// so a model newly added to the enum earns the base rate until it gets its own case.
    /// </summary>
    public static float GetHelicopterExperienceMultiplier(HelicopterModelType helicopterModelType)
    {
        float experienceMultiplier = 0;
        switch (helicopterModelType)
        {
            case HelicopterModelType.As332:
                experienceMultiplier = 1.2285f;
                break;
            case HelicopterModelType.Mi8:
                experienceMultiplier = 1.17f;
                break;
            case HelicopterModelType.Md500:
            case HelicopterModelType.Uh1:
                experienceMultiplier = 1.0f;
                break;
            case HelicopterModelType.Uh60:
                experienceMultiplier = 2.2875f;
                break;
            case HelicopterModelType.Mi24:
                experienceMultiplier = 1.33f;
                break;
            case HelicopterModelType.Pah2:
                experienceMultiplier = 1.5f;
                break;
            case HelicopterModelType.Ka50:
                experienceMultiplier = 1.725f;
                break;
            case HelicopterModelType.Ah1W:
                experienceMultiplier = 1.463f;
                break;
            case HelicopterModelType.Mi28:
                experienceMultiplier = 1.83f;
                break;
            case HelicopterModelType.Ka52:
                experienceMultiplier = 1.67f;
                break;
            case HelicopterModelType.Ah64:
                experienceMultiplier = 2.004f;
                break;
            case HelicopterModelType.Rah66:
                experienceMultiplier = 2.600f;
                break;
            case HelicopterModelType.At99:
                experienceMultiplier = 3.27f;
                break;
            case HelicopterModelType.X2:
                experienceMultiplier = 2.92f;
                break;
            case HelicopterModelType.Ka58:
                experienceMultiplier = 2.0f;
                break;
            default:
                experienceMultiplier = 1f;
                break;
        }
        return experienceMultiplier;
    }

    public static float GetHelicopterMoneyMultiplier(HelicopterModelType helicopterModelType)
    {
        // Money always scales at twice the experience rate, e.g. Mi8 gives 2 × 1.17 = 2.34, so
        // editing the experience table changes money rewards too.
        return 2f*GetHelicopterExperienceMultiplier(helicopterModelType);
    }

    /// <summary>
    /// Cumulative experience needed to hold each rank. The thresholds rise with rank, which
    /// GetRankByExperience relies on when it walks them upward. A rank with no case returns 0.
    /// </summary>
    public static int GetMinExperienceForRank(Rank rank)
    {
        int minExperienceForRank = 0;

        switch (rank)
        {
            case Rank.Recruit:
                minExperienceForRank = 0;
                break;
            case Rank.SecondLieutenant:
                minExperienceForRank = 35000;
                break;
            case Rank.FirstLieutenant:
                minExperienceForRank = 450000;
                break;
            case Rank.Captain:
                minExperienceForRank = 1000000;
                break;
            case Rank.Major:
                minExperienceForRank = 1700000;
                break;
            case Rank.LieutenantColonel:
                minExperienceForRank = 2600000;
                break;
            case Rank.Colonel:
                minExperienceForRank = 3700000;
                break;
            case Rank.BrigadierGeneral:
                minExperienceForRank = 5000000;
                break;
            case Rank.MajorGeneral:
                minExperienceForRank = 6500000;
                break;
            case Rank.LieutenantGeneral:
                minExperienceForRank = 8000000;
                break;
        }
        return minExperienceForRank;
    }

    /// <summary>
    /// Entry rank per model, e.g. Mi24 and Ah1W need FirstLieutenant and At99 needs
    /// LieutenantGeneral; Uh1, Md500 and any unlisted model are open from Recruit.
    /// </summary>
    public static Rank GetMinRankForHelicopter(HelicopterModelType helicopterModelType)
    {
        var minRankForNewHelicopter = Rank.Recruit;
        switch (helicopterModelType)
        {
            case HelicopterModelType.Ka52:
                minRankForNewHelicopter = Rank.Major;
                break;
            case HelicopterModelType.Ka58:
                minRankForNewHelicopter = Rank.BrigadierGeneral;
                break;
            case HelicopterModelType.Mi24:
                minRankForNewHelicopter = Rank.FirstLieutenant;
                break;
            case HelicopterModelType.Rah66:
                minRankForNewHelicopter = Rank.Colonel;
                break;
            case HelicopterModelType.Ah64:
                minRankForNewHelicopter = Rank.Major;
                break;
            case HelicopterModelType.Uh1:
                minRankForNewHelicopter = Rank.Recruit;
                break;
            case HelicopterModelType.As332:
                minRankForNewHelicopter = Rank.SecondLieutenant;
                break;
            case HelicopterModelType.Pah2:
                minRankForNewHelicopter = Rank.Captain;
                break;
            case HelicopterModelType.Ah1W:
                minRankForNewHelicopter = Rank.FirstLieutenant;
                break;
            case HelicopterModelType.Mi8:
                minRankForNewHelicopter = Rank.SecondLieutenant;
                break;
            case HelicopterModelType.Md500:
                minRankForNewHelicopter = Rank.Recruit;
                break;
            case HelicopterModelType.Ka50:
                minRankForNewHelicopter = Rank.Captain;
                break;
            case HelicopterModelType.Uh60:
                minRankForNewHelicopter = Rank.LieutenantColonel;
                break;
            case HelicopterModelType.Mi28:
                minRankForNewHelicopter = Rank.LieutenantColonel;
                break;
            case HelicopterModelType.X2:
                minRankForNewHelicopter = Rank.MajorGeneral;
                break;
            case HelicopterModelType.At99:
                minRankForNewHelicopter = Rank.LieutenantGeneral;
                break;
            default:
                minRankForNewHelicopter = Rank.Recruit;
                break;
        }
        return minRankForNewHelicopter;
    }

    public static HelicopterModelType[] GetNewHelicoptersForRank(Rank oldRank, Rank newRank)
    {
        // Keeps the models that the old rank fails and the new rank passes, in Enum.GetValues
        // order. For a Captain to Major promotion it returns the models whose entry rank is Major
        // (Ka52 and Ah64), given that Captain sits below Major. If newRank is not above oldRank,
        // every model the new rank passes also passes for the old rank, so the result is empty.
        return Enum.GetValues(typeof(HelicopterModelType)).Cast<HelicopterModelType>().Where(helicopterModelType => !CanThatRankHaveHelicopter(oldRank, helicopterModelType) && CanThatRankHaveHelicopter(newRank, helicopterModelType)).ToArray();
    }

    public static Rank GetNextRank(Rank rank)
    {
        // Adds one to the underlying value, except that LieutenantGeneral returns itself, so
        // promotion stops at the top rank; MaxRank is not consulted.
        return (Rank) ((int) rank == (int) Rank.LieutenantGeneral ? (int) Rank.LieutenantGeneral : (int)rank + 1);
    }

    /// <summary>
    /// Walks the thresholds upward, and each one passed overwrites the rank, so the last one passed
    /// wins. For example, 1,200,000 passes 35,000, 450,000 and 1,000,000 but not 1,700,000, giving
    /// Captain. Anything below 35,000, including negative values, stays Recruit.
    /// </summary>
    public static Rank GetRankByExperience(int experience)
    {
        var rank = Rank.Recruit;

        if (experience >= GetMinExperienceForRank(Rank.SecondLieutenant))
        {
            rank = Rank.SecondLieutenant;
        }
        if (experience >= GetMinExperienceForRank(Rank.FirstLieutenant))
        {
            rank = Rank.FirstLieutenant;
        }
        if (experience >= GetMinExperienceForRank(Rank.Captain))
        {
            rank = Rank.Captain;
        }
        if (experience >= GetMinExperienceForRank(Rank.Major))
        {
            rank = Rank.Major;
        }
        if (experience >= GetMinExperienceForRank(Rank.LieutenantColonel))
        {
            rank = Rank.LieutenantColonel;
        }
        if (experience >= GetMinExperienceForRank(Rank.Colonel))
        {
            rank = Rank.Colonel;
        }
        if (experience >= GetMinExperienceForRank(Rank.BrigadierGeneral))
        {
            rank = Rank.BrigadierGeneral;
        }
        if (experience >= GetMinExperienceForRank(Rank.MajorGeneral))
        {
            rank = Rank.MajorGeneral;
        }
        // The top threshold ends the walk, so any experience of 8,000,000 or more maps to
        // LieutenantGeneral.
        if (experience >= GetMinExperienceForRank(Rank.LieutenantGeneral))
        {
            rank = Rank.LieutenantGeneral;
        }

        return rank;
    }

    /// <summary>
    /// Short display name for a rank. Russian has its own labels, and every other language,
    /// including German, French and Spanish, gets the English set. A rank with no case returns the
    /// empty string.
    /// </summary>
    public static string GetRankString(Rank rank)
    {
        var rankString = string.Empty;

        // The language is read on each call, so a language change shows up on the next call.
        var language = Profile.ProfileData.Language;

        if (language == Language.Russian)
        {
            switch (rank)
            {
                case Rank.Recruit:
                    rankString = "Новобранец";
                    break;
                case Rank.SecondLieutenant:
                    rankString = "Лейтенант";
                    break;
                case Rank.FirstLieutenant:
                    rankString = "Старлей";
                    break;
                case Rank.Captain:
                    rankString = "Капитан";
                    break;
                case Rank.Major:
                    rankString = "Майор";
                    break;
                case Rank.LieutenantColonel:
                    rankString = "Подполковник";
                    break;
                case Rank.Colonel:
                    rankString = "Полковник";
                    break;
                case Rank.BrigadierGeneral:
                    rankString = "Генерал-майор";
                    break;
                case Rank.MajorGeneral:
                    rankString = "Генерал-лейт.";
                    break;
                case Rank.LieutenantGeneral:
                    rankString = "Генерал-полк.";
                    break;
            }
        }
        else
        {
            switch (rank)
            {
                case Rank.Recruit:
                    rankString = "Recruit";
                    break;
                case Rank.SecondLieutenant:
                    rankString = "Second Lt.";
                    break;
                case Rank.FirstLieutenant:
                    rankString = "First Lt.";
                    break;
                case Rank.Captain:
                    rankString = "Captain";
                    break;
                case Rank.Major:
                    rankString = "Major";
                    break;
                case Rank.LieutenantColonel:
                    rankString = "Lt. Colonel";
                    break;
                case Rank.Colonel:
                    rankString = "Colonel";
                    break;
                case Rank.BrigadierGeneral:
                    rankString = "Brigadier";
                    break;
                case Rank.MajorGeneral:
                    rankString = "Maj. General";
                    break;
                case Rank.LieutenantGeneral:
                    rankString = "Lt. General";
                    break;
            }
        }  
        return rankString;
    }

    /// <summary>
    /// Looks up the badge by path in the shared texture dictionary on CommonGameObject.Instance.
    /// The path suffix for each rank is set case by case and doesn't follow rank order (Captain
    /// uses MenuRank7), so a new rank needs its own key here. A rank with no case returns null.
    /// </summary>
    public static Texture GetTextureOfRank(Rank rank)
    {
        Texture textureOfRank = null;

        switch (rank)
        {
            case Rank.Recruit:
                textureOfRank = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRank1"];
                break;
            case Rank.SecondLieutenant:
                textureOfRank = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRank2"];
                break;
            case Rank.FirstLieutenant:
                textureOfRank = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRank3"];
                break;
            case Rank.Captain:
                textureOfRank = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRank7"];
                break;
            case Rank.Major:
                textureOfRank = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRank4"];
                break;
            case Rank.LieutenantColonel:
                textureOfRank = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRank5"];
                break;
            case Rank.Colonel:
                textureOfRank = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRank9"];
                break;
            case Rank.BrigadierGeneral:
                textureOfRank = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRank8"];
                break;
            case Rank.MajorGeneral:
                textureOfRank = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRank10"];
                break;
            case Rank.LieutenantGeneral:
                textureOfRank = CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRank11"];
                break;
        }
        return textureOfRank;
    }
}
