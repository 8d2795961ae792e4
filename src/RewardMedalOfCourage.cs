/*
 * Holds only display data for the Medal of Courage: a fixed texture, plus English and Russian
 * names and descriptions that RewardBase picks by profile language. This class has no check for
 * when the medal is earned.
 */
using UnityEngine;

using Assets.Scripts.Localization;

public class RewardMedalOfCourage : RewardBase
{
    public override Reward Reward
    {
        get { return global::Reward.MedalOfCourage; }
    }

    public override Texture Texture
    {
        // Degree is ignored, so every degree shows this one texture.
        get { return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardMedalOfCourage"]; }
    }

    protected override string DescriptionEng
    {
        get { return "Issued to the player who destroyed 10 or more helicopters and got less than 5 deaths in one round."; }
    }

    protected override string DescriptionRus
    {
        get { return "Выдается за уничтожение в бою более 10 вертолетов и менее 5 смертей."; }
    }

    protected override string NameEng
    {
        get { return "Medal of Courage"; }
    }

    protected override string NameRus
    {
        get { return "Медаль за Мужество"; }
    }
}
