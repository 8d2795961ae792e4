/*
 * Describes one reward, Air Force Cross: its Reward value, a menu texture looked up by path, and
 * English and Russian names and descriptions. The English description says it is given for
 * destroying 5 helicopters two levels above the player's own.
 */
using UnityEngine;

public class RewardAirForceCross : RewardBase
{
    public override Reward Reward
    {
        get
        {
            return Reward.AirForceCross;
        }
    }

    public override Texture Texture
    {
        get
        {
            return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardAirForceCross"];
        }
    }

    protected override string DescriptionEng
    {
        get
        {
            return "Issued to the player who destroyed 5 helicopters of two levels higher than player’s helicopter.";
        }
    }

    protected override string DescriptionRus
    {
        get
        {
            return "Выдается игроку, сбившему в одном раунде 5 вертолетов выше на два уровня вертолета игрока.";
        }
    }

    protected override string NameEng
    {
        get
        {
            return "Air Force Cross";
        }
    }

    protected override string NameRus
    {
        get
        {
            return "Крест военно-воздушных сил";
        }
    }
}
