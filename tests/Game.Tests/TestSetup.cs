using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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

    /// <summary>The exceptions the game logged during the test, as Unity's console would show them.</summary>
    protected readonly List<string> Exceptions = new List<string>();

    /// <summary>The game's static fields as a new run of the program starts with them.</summary>
    static readonly List<(FieldInfo field, object value)> freshStatics = typeof(MainController).Assembly.GetTypes()
        .Where(t => !t.IsGenericTypeDefinition)
        .Select(t => { RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t; })
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToList();

    protected GameTest()
    {
        Application.logMessageReceived += Record;
        PlayerLoop.Reset();
        foreach (var (field, value) in freshStatics) field.SetValue(null, value);
        if (Directory.Exists(Application.persistentDataPath)) Directory.Delete(Application.persistentDataPath, true);
        Directory.CreateDirectory(Application.persistentDataPath);
    }

    void Record(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Exception) Exceptions.Add(condition);
    }

    public virtual void Dispose()
    {
        Application.logMessageReceived -= Record;
        PlayerLoop.Reset();
    }

    /// <summary>Starts the game as the start program does.</summary>
    protected static Host Boot()
    {
        var host = new Host();
        host.Boot();
        return host;
    }

    /// <summary>Writes appConfig.txt's key:value lines, as a game saved before would have left them.</summary>
    protected static void Config(params string[] lines)
    {
        Directory.CreateDirectory(ELVAVAN.Globals.appUserDataPath);
        File.WriteAllLines(Path.Combine(ELVAVAN.Globals.appConfigPath, ELVAVAN.Globals.appConfigFileName), lines);
    }

    protected static string ConfigValue(string key) =>
        TXTReader.GetLineValue(ELVAVAN.Globals.appConfigPath, ELVAVAN.Globals.appConfigFileName, key);
}
