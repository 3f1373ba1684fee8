using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine and the game's paths are static, so every test gets a fresh save folder and a
/// fresh player loop. The folder is set before the game's Globals first read it.
/// </summary>
public abstract class GameTest : IDisposable
{
    [ModuleInitializer]
    internal static void PointSavesAtTempFolder() =>
        Environment.SetEnvironmentVariable(Application.PersistentDataPathVariable, Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));

    protected GameTest()
    {
        PlayerLoop.Reset();
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
        Directory.CreateDirectory(Application.persistentDataPath);
    }

    public virtual void Dispose() => PlayerLoop.Reset();
}
