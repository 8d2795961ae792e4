using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests that run the engine stand-in and the game inside the test process share their static
    /// state, so they run one at a time, never beside each other.
    /// </summary>
    [CollectionDefinition("Game", DisableParallelization = true)]
    public class GameCollection
    {
    }
}
