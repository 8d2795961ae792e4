/*
 * Defines the Order for Special Services: a fixed texture, English and Russian texts that
 * RewardBase picks by profile language, and a check that reports 200 kills while the pilot does
 * not yet hold the order.
 */
using UnityEngine;

using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.Rewards;

/// <summary>
/// Medal for 200 total kills.
/// </summary>
public class RewardOrderForSpecialServices : RewardBase
{
    public override Reward Reward
    {
        get { return global::Reward.OrderForSpecialServices; }
    }

    public override Texture Texture
    {
        get { return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardOrderForSpecialServices"]; }
    }

    protected override string DescriptionEng
    {
        get { return "Issued to the player who destroyed 200 helicopters."; }
    }

    protected override string DescriptionRus
    {
        get { return "Выдается игроку, уничтожившему в общей сложности более 200 вертолетов."; }
    }

    protected override string NameEng
    {
        get { return "Order for Special Services"; }
    }

    protected override string NameRus
    {
        get { return "Орден за Особые Заслуги"; }
    }

    /// <summary>
    /// True once 200 helicopters are destroyed, until the pilot has the medal.
    /// </summary>
    public static bool NeedToPresent()
    {
        // With 0 percent, the efficiency side is 0 and 200 kills already make frags × 100
        // positive, so deaths play no part and only the kill count matters.
        return HasDestroyed(200, 0)
            && !RewardHelper.HasCurrentPilotGotReward(global::Reward.OrderForSpecialServices);
    }
}
