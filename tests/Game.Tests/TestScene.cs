using System.Globalization;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test on a new scene from the start's scene code, with no saved keys.</summary>
public static class TestScene
{
    /// <summary>The tests read English labels unless they set a language themselves, whatever the machine's.</summary>
    [ModuleInitializer]
    internal static void English() { CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture; }

    public static Scene Start(int seed = 1)
    {
        PlayerPrefs.DeleteAll();
        Random.InitState(seed);
        Scene s = Scene.Build();
        Engine.Frame();
        return s;
    }
}
