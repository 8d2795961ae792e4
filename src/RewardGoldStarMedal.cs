/*
 * Defines the Gold Star Medal: a fixed texture, English and Russian texts that RewardBase picks by
 * profile language, and a check for 500 kills at 60% efficiency while the pilot does not yet hold
 * the medal.
 */
using UnityEngine;

using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.Rewards;

/// <summary>
/// Medal for 500 kills at 60% efficiency.
/// </summary>
public class RewardGoldStarMedal : RewardBase
{
    public override Reward Reward
    {
        get { return global::Reward.GoldStarMedal; }
    }

    public override Texture Texture
    {
        get { return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardGoldStarMedal"]; }
    }

    protected override string DescriptionEng
    {
        get { return "Issued to the player who destroyed 500 helicopters, having 60% of efficiency (death to kill ratio)."; }
    }

    protected override string DescriptionRus
    {
        get { return "Выдается игроку, уничтожившему более 500 вертолетов и эффективность которого не менее 60% (соотношение фрагов к смертям)."; }
    }

    protected override string NameEng
    {
        get { return "Gold Star Medal"; }
    }

    protected override string NameRus
    {
        get { return "Медаль «Золотая Звезда»"; }
    }

    /// <summary>
    /// True once 500 helicopters are destroyed at 60% efficiency, until the pilot has the medal.
    /// </summary>
    public static bool NeedToPresent()
    {
        // HasDestroyed needs frags × 100 ≥ 60 × (frags + deaths). With 500 kills, up to 333 deaths
        // pass, since 50000 ≥ 49980, while 334 deaths give 50040 and fail.
        return HasDestroyed(500, 60)
            && !RewardHelper.HasCurrentPilotGotReward(global::Reward.GoldStarMedal);
    }
}
