using UnityEngine;
using Xunit;

// The engine is static state: the tests run one at a time, each on a fresh world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // The example's game scene after its first frame.
    public static GameScene Start()
    {
        // Clear comes first: the engine is static and would still hold the last test's objects.
        Engine.Clear();
        GameScene scene = GameScene.Build();
        Engine.Frame();
        return scene;
    }
}
