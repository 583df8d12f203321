using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on a new scene from the start's scene code, with no saved keys.</summary>
public static class TestScene
{
    public static Scene Start(int seed = 1)
    {
        PlayerPrefs.DeleteAll();
        Random.InitState(seed);
        Scene s = Scene.Build();
        Engine.Frame();
        return s;
    }
}
