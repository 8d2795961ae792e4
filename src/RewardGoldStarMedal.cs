using UnityEngine;

using Assets.Scripts.Localization;

/// <summary>
/// Medal for 500 kills at 60% efficiency. Only the display data is defined here.
/// </summary>
public class RewardGoldStarMedal : RewardBase
{
    public override Reward Reward
    {
        get { return global::Reward.GoldStarMedal; }
    }

    public override Texture Texture
    {
        // Texture path lookup; the key has to be present in MenuAndGameTextures.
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
    /// Always false, so the automatic presentation flow skips this medal and it has to be granted
    /// elsewhere.
    /// </summary>
    public static bool NeedToPresent()
    {
        return false;
    }
}
