/// <summary>
/// Describes the Air Force Medal of Honor: its Reward value, a menu texture looked up by path, and
/// English and Russian names and descriptions. The text names the condition: 20 helicopters
/// destroyed, 5 of them above the player's level, with at most 5 deaths. The Russian text says
/// fewer than 5 deaths.
/// </summary>
public class RewardAirForceMedalOfHonor : RewardBase
{
    public override Reward Reward
    {
        get { return Reward.AirForceMedalOfHonor; }
    }

    public override UnityEngine.Texture Texture
    {
        get { return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardAirForceMedalOfHonor"]; }
    }

    protected override string DescriptionEng
    {
        get
        {
            return "Issued to the player who destroyed 20 helicopters and got 5 deaths or less, 5 of 20 helicopters must be of higher level than player’s helicopter.";
        }
    }

    protected override string DescriptionRus
    {
        get
        {
            return "Выдается игроку, сбившему 20 вертолетов за раунд и получившему менее 5 смертей, 5 из 20 вертолетов должны быть выше уровня вертолета игрока.";
        }
    }

    protected override string NameEng
    {
        get { return "Air Force Medal of Honor"; }
    }

    protected override string NameRus
    {
        get { return "Медаль за Отвагу Военно-воздушных Сил"; }
    }
}
