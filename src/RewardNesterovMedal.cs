/*
 * Holds only display data for the Nesterov Medal: a fixed texture, plus English and Russian names
 * and descriptions that RewardBase picks by profile language. This class has no check for when the
 * medal is earned.
 */
using UnityEngine;

using Assets.Scripts.Localization;

public class RewardNesterovMedal : RewardBase
{
    public override Reward Reward
    {
        get { return global::Reward.NesterovMedal; }
    }

    public override Texture Texture
    {
        // Degree is ignored, so every degree shows this one texture.
        get { return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardNesterovMedal"]; }
    }

    protected override string DescriptionEng
    {
        get { return "Issued to the player who destroyed 10 helicopters or more and without being killed in one round."; }
    }

    protected override string DescriptionRus
    {
        get { return "Выдается, если игрок уничтожил более 10 вертолетов и ни разу не умер."; }
    }

    protected override string NameEng
    {
        get { return "Nesterov Medal"; }
    }

    protected override string NameRus
    {
        get { return "Медаль Нестерова"; }
    }
}
