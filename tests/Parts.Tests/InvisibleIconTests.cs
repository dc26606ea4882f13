/*
 * Checks that an InvisibleIcon destroys its own object soon after Start: it is still there after
 * 0.08 s of simulated time and gone one frame later.
 */
using UnityEngine;
using Xunit;

namespace Parts.Tests
{
    public class InvisibleIconTests : FrameTest
    {
        [Fact]
        public void IconObjectIsGoneAnInstantOfSimulatedTimeAfterStart()
        {
            var icon = Spawn<InvisibleIcon>("Icon", Vector3.zero);

            FrameLoop.Step(); // Start
            FrameLoop.Run(0.08f);
            Assert.True(icon.gameObject != null);

            FrameLoop.Step();
            Assert.True(icon.gameObject == null);
        }
    }
}
