/*
 * Holds only display data for the Medal of Honor: a fixed texture, plus English and Russian names
 * and descriptions that RewardBase picks by profile language. This class has no check for when the
 * medal is earned.
 */
using UnityEngine;

using Assets.Scripts.Localization;

public class RewardMedalOfHonor : RewardBase
{
    public override Reward Reward
    {
        get { return global::Reward.MedalOfHonor; }
    }

    public override Texture Texture
    {
        // Degree is ignored, so every degree shows this one texture.
        get { return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardMedalOfHonor"]; }
    }

    protected override string DescriptionEng
    {
        get { return "Issued to the player who destroyed 10 or more helicopters and got less than 5 deaths in one round, " +
                "3 of 10 helicopters must be of higher level than player’s helicopter."; }
    }

    protected override string DescriptionRus
    {
        get { return "Выдается за уничтожение более 10 вертолетов и менее 5 смертей, 3 вертолета из 10 должны быть выше уровня игрока."; }
    }

    protected override string NameEng
    {
        get { return "Medal of Honor"; }
    }

    protected override string NameRus
    {
        get { return "Медаль за Отвагу"; }
    }
}
