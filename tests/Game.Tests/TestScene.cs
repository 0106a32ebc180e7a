/*
 * Resets the host and object pool and gives each test its own data folder, for tests that build
 * their own objects and advance frames by hand.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>A fresh scene and data folder for each test.</summary>
static class TestScene
{
    public static string Fresh()
    {
        Host.Reset();
        poolManger.pool.Clear();
        // A new GUID folder under the temp path keeps earlier saves out of each test.
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
        return dir;
    }

    public static T Add<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    public static void Frames(int n, float dt = 0.05f)
    {
        // Every frame advances a fixed dt, 0.05 s by default.
        for (int i = 0; i < n; i++) Host.Step(dt);
    }
}
