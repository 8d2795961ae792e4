/*
 * Defines the St. George Cross of 1st Degree: a fixed texture, English and Russian texts that
 * RewardBase picks by profile language, and a check that reports 1000 kills while the pilot does
 * not yet hold the cross.
 */
using UnityEngine;

using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.Rewards;

/// <summary>
/// Medal for 1000 total kills.
/// </summary>
public class RewardStGeorgeCrossOf1StDegree : RewardBase
{
    public override Reward Reward
    {
        get { return global::Reward.StGeorgeCrossOf1StDegree; }
    }

    public override Texture Texture
    {
        get { return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardStGeorgeCrossOf1StDegree"]; }
    }

    protected override string DescriptionEng
    {
        get { return "Issued to the player who destroyed 1000 helicopters."; }
    }

    protected override string DescriptionRus
    {
        get { return "Выдается игроку, уничтожившему более 1000 вертолетов."; }
    }

    protected override string NameEng
    {
        get { return "St. George Cross of 1st Degree"; }
    }

    protected override string NameRus
    {
        get { return "Георгиевский Крест 1ой Степени"; }
    }

    /// <summary>
    /// True once 1000 helicopters are destroyed, until the pilot has the medal.
    /// </summary>
    public static bool NeedToPresent()
    {
        // With 0 percent, the efficiency side is 0 and 1000 kills already make frags × 100
        // positive, so deaths play no part and only the kill count matters.
        return HasDestroyed(1000, 0)
            && !RewardHelper.HasCurrentPilotGotReward(global::Reward.StGeorgeCrossOf1StDegree);
    }
}
