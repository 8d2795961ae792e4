/*
 * Defines the Medal of Order for Services to Motherland: a fixed texture, English and Russian
 * texts that RewardBase picks by profile language, and a check for 700 kills at 60% efficiency
 * while the pilot does not yet hold it.
 */
using UnityEngine;

using Assets.Scripts.Localization;
using Assets.Scripts.World.Players.Rewards;

/// <summary>
/// Medal for 700 kills at 60% efficiency.
/// </summary>
public class RewardMedalOfOrderForServicesToMotherland : RewardBase
{
    public override Reward Reward
    {
        get { return global::Reward.MedalOfOrderForServicesToMotherland; }
    }

    public override Texture Texture
    {
        get { return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardMedalOfOrderForServicesToMotherland"]; }
    }

    protected override string DescriptionEng
    {
        get { return "Issued to the player who destroyed 700 helicopters, having 60% of efficiency (death to kill ratio)."; }
    }

    protected override string DescriptionRus
    {
        get { return "Выдается игроку, уничтожившему более 700 вертолетов и эффективность которого не менее 60% (соотношение фрагов к смертям)."; }
    }

    protected override string NameEng
    {
        get { return "Medal of Order for Services to Motherland"; }
    }

    protected override string NameRus
    {
        get { return "Медаль Ордена за Заслуги перед Отечеством"; }
    }

    /// <summary>
    /// True once 700 helicopters are destroyed at 60% efficiency, until the pilot has the medal.
    /// </summary>
    public static bool NeedToPresent()
    {
        // HasDestroyed needs frags × 100 ≥ 60 × (frags + deaths). With 700 kills, up to 466 deaths
        // pass, since 60 × 1166 = 69960 is within 70000, while 467 deaths give 70020 and fail.
        return HasDestroyed(700, 60)
            && !RewardHelper.HasCurrentPilotGotReward(global::Reward.MedalOfOrderForServicesToMotherland);
    }
}
