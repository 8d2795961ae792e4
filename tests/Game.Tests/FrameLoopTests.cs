/*
 * Runs single engine frames through Host.Frame and checks that a Flares object sits at a fixed
 * offset from its target.
 */
using UnityEngine;
using UnityEngine.Hosting;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class FrameLoopTests
    {
        [Fact]
        public void FlaresFollowTheirTargetEachFrame()
        {
            var target = new GameObject("target");
            var flares = new GameObject("flares").AddComponent<Flares>();
            flares.target = target.transform;

            Host.Frame();
            Assert.Equal(new Vector3(2, 2, 2), flares.transform.position);

            // (10, 0, -5) plus the offset (2, 2, 2) gives (12, 2, -3), showing the position is
            // retaken every frame.
            target.transform.position = new Vector3(10, 0, -5);
            Host.Frame();
            Assert.Equal(new Vector3(12, 2, -3), flares.transform.position);
        }
    }
}
