using UnityEngine;

using Assets.Scripts.Localization;

/// <summary>
/// Medal for 500 total kills. Its display data sits beside the 1st Degree cross.
/// </summary>
public class RewardStGeorgeCrossOf4ThDegree : RewardBase
{
    public override Reward Reward
    {
        get { return global::Reward.StGeorgeCrossOf4ThDegree; }
    }

    public override Texture Texture
    {
        // The lookup throws if the texture key is missing.
        get { return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardStGeorgeCrossOf4ThDegree"]; }
    }

    protected override string DescriptionEng
    {
        get { return "Issued to the player who destroyed 500 helicopters."; }
    }

    protected override string DescriptionRus
    {
        get { return "Выдается игроку, уничтожившему более в общей сложности более 500 вертолетов."; }
    }

    protected override string NameEng
    {
        get { return "St. George Cross of 4th Degree"; }
    }

    protected override string NameRus
    {
        get { return "Георгиевский Крест 4ой Степени"; }
    }

    /// <summary>
    /// Always false, so this medal never goes through the automatic award path.
    /// </summary>
    public static bool NeedToPresent()
    {
        return false;
    }
}
