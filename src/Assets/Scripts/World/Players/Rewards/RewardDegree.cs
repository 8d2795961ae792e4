/*
 * First to Fourth equal 1 to 4 and None is 5, so the default value 0 matches no member.
 */
namespace Assets.Scripts.World.Players.Rewards
{
    public enum RewardDegree { First = 1, Second = 2, Third = 3, Fourth = 4, None=5 };
}
