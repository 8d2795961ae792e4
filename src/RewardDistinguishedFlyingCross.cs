/*
 * Defines the flight-time cross: a fixed texture, English and Russian texts that RewardBase picks
 * by profile language, and a check that reports when the pilot has 20 flight hours and does not
 * yet hold the cross.
 */
using UnityEngine;

using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.Rewards;

public class RewardDistinguishedFlyingCross : RewardBase
{
    public override Reward Reward
    {
        get { return global::Reward.DistinguishedFlyingCross; }
    }

    public override Texture Texture
    {
        get { return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardDistinguishedFlyingCross"]; }
    }

    protected override string DescriptionEng
    {
        get { return "Issued to the player who has 20 flight hours."; }
    }

    protected override string DescriptionRus
    {
        get { return "Выдается игроку, налетавшему в общей сложности 20 и более часов летного времени."; }
    }

    protected override string NameEng
    {
        get { return "Distinguished Flying Cross"; }
    }

    protected override string NameRus
    {
        get { return "Крест «За летные боевые заслуги»"; }
    }

    /// <summary>
    /// True once the pilot has 20 flight hours, until the pilot has the medal.
    /// </summary>
    public static bool NeedToPresent()
    {
        // 20 × 60 × 60 is 72000 seconds. The check for holding the cross goes through
        // RewardHelper, which matches the stored key.
        return Profile.Pilot.FlightSeconds >= 20 * 60 * 60
            && !RewardHelper.HasCurrentPilotGotReward(global::Reward.DistinguishedFlyingCross);
    }
}
