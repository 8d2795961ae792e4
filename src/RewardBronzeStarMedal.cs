using UnityEngine;

using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.Rewards;

/// <summary>
/// Medal for taking part in 500 multiplayer combats.
/// </summary>
public class RewardBronzeStarMedal : RewardBase
{
    public override Reward Reward
    {
        get { return global::Reward.BronzeStarMedal; }
    }

    public override Texture Texture
    {
        // The texture key must exist in MenuAndGameTextures, otherwise the dictionary lookup
        // throws.
        get { return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardBronzeStarMedal"]; }
    }

    protected override string DescriptionEng
    {
        get { return "Issued to the player who took part in 500 multiplayer combats."; }
    }

    protected override string DescriptionRus
    {
        get { return "Выдается игроку, принявшему участие в 500 сражениях в режиме мультиплеер."; }
    }

    protected override string NameEng
    {
        get { return "Bronze Star Medal"; }
    }

    protected override string NameRus
    {
        get { return "Медаль «Бронзовая Звезда»"; }
    }

    /// <summary>
    /// True once the pilot has joined 500 multiplayer games of any type, until the pilot has the medal.
    /// </summary>
    public static bool NeedToPresent()
    {
        return Profile.Pilot.DeathMatchJoined + Profile.Pilot.TeamJoined + Profile.Pilot.VictimJoined >= 500
            && !RewardHelper.HasCurrentPilotGotReward(global::Reward.BronzeStarMedal);
    }
}
