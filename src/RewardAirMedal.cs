using System.Linq;

using Assets.Scripts.World.Players.Rewards;
using Irrelevant.Assets.Scripts.Menu;

/// <summary>
/// Reward presents to player when he accomplishes all missions on all difficulty levels
/// </summary>
public class RewardAirMedal : RewardBase
{
    public override Reward Reward
    {
        get
        {
            return Reward.AirMedal;
        }
    }

    public override UnityEngine.Texture Texture
    {
        get
        {
            // The texture key must match an entry in MenuAndGameTextures.
            return CommonGameObject.Instance.MenuAndGameTextures["GUI/Textures/Menu3/MenuRewardAirMedal"];
        }
    }

    protected override string DescriptionEng
    {
        get
        {
            return "Issued to the player who accomplished all single player missions on all difficulty levels.";
        }
    }


    protected override string DescriptionRus
    { 
      get 
      {
        return
            "Выдается игроку, выполнившему все миссии на всех уровнях сложности в режиме одиночной игры.";
      }
    }

    protected override string NameEng
    {
        get
        {
            return "Air Medal";
        }
    }

    protected override string NameRus
    {
        get { return "Авиационная Медаль"; }
    }

  /// <summary>
  /// True once every mission of the campaign screen is completed on Hard, which counts for the
  /// easier levels too, until the pilot has the medal.
  /// </summary>
  public static bool NeedToPresent()
  {
    return GuiMenuChooseMission.AllMissions.All(mission => MissionHelper.IsMissionCompleted(mission.Key, ComplexityDegree.Hard))
        && !RewardHelper.HasCurrentPilotGotReward(Reward.AirMedal);
  }
}
