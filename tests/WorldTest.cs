using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh world with its own PlayerPrefs file, and fails if a script threw.
/// </summary>
public abstract class WorldTest : IDisposable
{
    protected static readonly string PrefsPath = Path.Combine(Path.GetTempPath(), "creature-tests-prefs.txt");

    protected WorldTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", PrefsPath);
        File.Delete(PrefsPath);
        EngineHost.Reset();
        UnityEngine.Random.InitState(1);
    }

    public void Dispose()
    {
        Assert.Empty(EngineHost.errors);
    }
}
