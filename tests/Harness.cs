using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The tests share one engine: each starts a new scene, built by the start program's own code.</summary>
public static class Harness
{
    public static Shell Start(string[] commands = null)
    {
        EngineRunner.Reset();
        PlayerPrefs.DeleteAll();
        var shell = new Shell(Scene.Build(), TextWriter.Null);
        EngineRunner.Step();
        foreach (string c in commands ?? new string[0]) shell.Do(c);
        return shell;
    }

    /// <summary>From the menu into the game at menu index: the first press wakes the menu.</summary>
    public static Shell Play(int index)
    {
        Shell shell = Start(new[] { "next" });
        for (int i = 0; i < index; i++) shell.Do("next");
        shell.Do("accept");
        shell.Do("wait 0.1");
        return shell;
    }

    /// <summary>Puts every free pooled copy of a prefab in play, far from the field, so that the pool has none left.</summary>
    public static void EmptyPool(Shell shell, string prefab)
    {
        for (GameObject b; (b = shell.Scene.Pool.GetObjectInPooled(prefab)) != null;)
        {
            b.transform.position = new Vector3(100, 100, 0);
            b.SetActive(true);
        }
    }
}
