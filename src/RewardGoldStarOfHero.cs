/*
 * Defines the Gold Star of Hero: a fixed texture, English and Russian texts that RewardBase picks
 * by profile language, and a check for 1500 kills at 65% efficiency while the pilot does not yet
 * hold it.
 */
using UnityEngine;

using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.Rewards;

/// <summary>
/// Medal for 1500 kills at 65% efficiency.
/// </summary>
public class RewardGoldStarOfHero : RewardBase
{
    public override Reward Reward
    {
        get { return global::Reward.GoldStarOfHero; }
    }

    public override Texture Texture
    {
        get { return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardGoldStarOfHero"]; }
    }

    protected override string DescriptionEng
    {
        get { return "Issued to the player who destroyed 1500 helicopters, having 65% of efficiency (death to kill ratio)."; }
    }

    protected override string DescriptionRus
    {
        get { return "Выдается игроку, уничтожившему более 1500 вертолетов, имея эффективность не менее 65% (соотношение убийств к смертям)."; }
    }

    protected override string NameEng
    {
        get { return "«Gold Star» of Hero"; }
    }

    protected override string NameRus
    {
        get { return "«Золотая звезда» Героя"; }
    }

    /// <summary>
    /// True once 1500 helicopters are destroyed at 65% efficiency, until the pilot has the medal.
    /// </summary>
    public static bool NeedToPresent()
    {
        // With 1500 kills, up to 807 deaths pass, since 65 × 2307 = 149955 is within 150000. At
        // 808 deaths the product is 150020, which fails.
        return HasDestroyed(1500, 65)
            && !RewardHelper.HasCurrentPilotGotReward(global::Reward.GoldStarOfHero);
    }
}
