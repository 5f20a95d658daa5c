using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-ins keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and empty PlayerPrefs, with the example's scenes
/// registered and the console captured in log.
/// </summary>
public abstract class EngineTest
{
    protected readonly StringWriter log = new StringWriter();

    protected EngineTest()
    {
        Scenes.Register();
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Console.SetOut(log);
    }
}
