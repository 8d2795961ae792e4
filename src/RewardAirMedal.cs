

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
  /// Always false, so callers never present this reward on their own.
  /// </summary>
  public static bool NeedToPresent()
  {
    return false;
  }
}
