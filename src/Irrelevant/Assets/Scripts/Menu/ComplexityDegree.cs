/*
 * Difficulty levels valued 50, 100 and 200, each value double the previous.
 */
namespace Irrelevant.Assets.Scripts.Menu
{
    public enum ComplexityDegree
    {
        Hard = 200,
        Normal = 100,
        Easy = 50
    }
}
