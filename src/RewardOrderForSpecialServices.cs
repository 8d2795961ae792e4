using UnityEngine;

using Assets.Scripts.Localization;

/// <summary>
/// Medal for 200 total kills. This class defines only the display strings and the texture.
/// </summary>
public class RewardOrderForSpecialServices : RewardBase
{
    public override Reward Reward
    {
        get { return global::Reward.OrderForSpecialServices; }
    }

    public override Texture Texture
    {
        // The lookup throws if the texture key is absent.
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
    /// Always false, so this medal is not presented by the automatic check.
    /// </summary>
    public static bool NeedToPresent()
    {
        return false;
    }
}
