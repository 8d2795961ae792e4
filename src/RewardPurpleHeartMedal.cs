/*
 * Holds only display data for the Purple Heart Medal: a fixed texture, plus English and Russian
 * names and descriptions that RewardBase picks by profile language. This class has no check for
 * when the medal is earned.
 */
using UnityEngine;

using Assets.Scripts.Localization;

public class RewardPurpleHeartMedal : RewardBase
{
    public override Reward Reward
    {
        get { return global::Reward.PurpleHeartMedal; }
    }

    public override Texture Texture
    {
        // Degree is ignored, so every degree shows this one texture.
        get { return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardPurpleHeartMedal"]; }
    }

    protected override string DescriptionEng
    {
        get { return "Issued to the player who destroyed 5 helicopters without being killed in one round."; }
    }

    protected override string DescriptionRus
    {
        get { return "Выдается игроку, сбившему более 5 вертолетов при этом ни разу не умерев."; }
    }

    protected override string NameEng
    {
        get { return "Purple Heart Medal"; }
    }

    protected override string NameRus
    {
        get { return "Медаль Пурпурное Сердце"; }
    }
}
