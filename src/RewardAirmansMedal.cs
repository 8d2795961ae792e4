using UnityEngine;

using Assets.Scripts.World.Players.Rewards;

/// <summary>
/// Reward presents to player when he buys all helicopters
/// </summary>
public class RewardAirmansMedal : RewardBase
{
    public override Reward Reward
    {
        get
        {
            return Reward.AirmansMedal;
        }
    }

    public override Texture Texture
    {
        get
        {
            // The texture key must match an entry in MenuAndGameTextures.
            return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardAirmansMedal"];
        }
    }

    protected override string DescriptionEng
    {
        get
        {
            return "Issued to the player who bought all helicopters in the game.";
        }
    }


    protected override string DescriptionRus
    { 
      get 
      {
        return
            "Выдается игроку, купившему все вертолеты в игре.";
      }
    }

    protected override string NameEng
    {
        get
        {
            return "Airman’s Medal";
        }
    }

    protected override string NameRus
    {
        get { return "Медаль Заслуженного Летчика"; }
    }

  /// <summary>
  /// True once the pilot owns every helicopter the shop sells, until the pilot has the medal.
  /// </summary>
  public static bool NeedToPresent()
  {
    return Profile.Pilot.HelicoptersCount >= GuiMenuShop.HelicoptersForShopCount
        && !RewardHelper.HasCurrentPilotGotReward(Reward.AirmansMedal);
  }
}
