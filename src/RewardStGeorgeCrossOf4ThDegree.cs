/*
 * Defines the St. George Cross of 4th Degree: a fixed texture, English and Russian texts that
 * RewardBase picks by profile language, and a check that reports 500 kills while the pilot does
 * not yet hold the cross.
 */
using UnityEngine;

using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.Rewards;

/// <summary>
/// Medal for 500 total kills.
/// </summary>
public class RewardStGeorgeCrossOf4ThDegree : RewardBase
{
    public override Reward Reward
    {
        get { return global::Reward.StGeorgeCrossOf4ThDegree; }
    }

    public override Texture Texture
    {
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
    /// True once 500 helicopters are destroyed, until the pilot has the medal.
    /// </summary>
    public static bool NeedToPresent()
    {
        // With 0 percent, the efficiency side is 0 and 500 kills already make frags × 100
        // positive, so deaths play no part and only the kill count matters.
        return HasDestroyed(500, 0)
            && !RewardHelper.HasCurrentPilotGotReward(global::Reward.StGeorgeCrossOf4ThDegree);
    }
}
