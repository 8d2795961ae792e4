/// <summary>
/// Numbering starts at 1, so 0 is not a valid reward.
/// </summary>
public enum Reward //Rewards names in English
{
    //Levels Bonus
    GoldStarOfHero = 1,
    OrderForSpecialServices,
    MedalOfHonor,
    MedalOfOrderForServicesToMotherland,
    MedalOfCourage,
    NesterovMedal,
    StGeorgeCrossOf4ThDegree,
    StGeorgeCrossOf1StDegree,

    //Air Force Rewards
    GoldStarMedal,
    PurpleHeartMedal, 
    AirForceMedalOfHonor,
    DistinguishedFlyingCross,
    BronzeStarMedal,
    AirMedal,
    AirmansMedal,
    AirForceCross,

    //Training Bonus
    RewardSniper,
    RewardWarrior,
    RewardExperienced
}
