using UnityEngine;
using Xunit;

// The frame loop and its objects are one static world: tests take turns on it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Parts.Tests
{
    // Starts each test on an empty scene at simulated time zero.
    public abstract class FrameTest
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this reset runs before each one.
        /// </summary>
        protected FrameTest()
        {
            FrameLoop.Reset();
        }

        protected static T Spawn<T>(string name, Vector3 position) where T : Component
        {
            var gameObject = new GameObject(name);
            gameObject.transform.position = position;
            return gameObject.AddComponent<T>();
        }
    }
}
