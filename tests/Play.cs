// Test helper: starts the game as the example does (same scenes, same settings) and drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    static bool registered;
    static string prefsPath;
    // The game's static fields as a new process has them, put back by Restart.
    static readonly Dictionary<FieldInfo, object> firstValues = new Dictionary<FieldInfo, object>();

    /// <summary>A first start on this device: no save, no objects, the example's scenes registered.</summary>
    public static void Fresh()
    {
        if (!registered)
        {
            foreach (Type t in typeof(CritterEscape).Assembly.GetTypes())
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!t.ContainsGenericParameters && !f.IsInitOnly && !f.IsLiteral) firstValues[f] = Copy(f.GetValue(null));
            Resources.RootPath = Path.Combine(Root(), "Resources");
            Scenes.RegisterAll();
            WWW.Proxy = PaymentServer.Start();
            registered = true;
        }
        prefsPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");
        Restart();
        PlayerPrefs.DeleteAll();
        AndroidJavaObject.CallLog.Clear();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Screen.width = 1280;
        Screen.height = 720;
    }

    /// <summary>The program ends and starts again on the same device: objects and memory go, the save file stays.</summary>
    public static void Restart()
    {
        Host.Reset();
        PlayerPrefs.FilePath = prefsPath;
        foreach (KeyValuePair<FieldInfo, object> first in firstValues) first.Key.SetValue(null, Copy(first.Value));
        xmGameData.ResetProgress();
    }

    static object Copy(object value)
    {
        if (value is Array) return ((Array)value).Clone();
        if (value is IList && value.GetType().IsGenericType) return Activator.CreateInstance(value.GetType(), value);
        return value;
    }

    /// <summary>Loads a scene as the game does and lets it run a while.</summary>
    public static void Load(string scene, float seconds = 0.5f)
    {
        Application.LoadLevel(scene);
        Host.Run(seconds);
    }

    public static void Run(float seconds) { Host.Run(seconds); }

    /// <summary>Opens level num of a chapter as its level button does and returns the player.</summary>
    public static CEPlayer Level(int chapter, int num)
    {
        int id = xmGameData.GetLevelId(chapter, num);
        xmGameData.selectChapterNum = chapter;
        xmGameData.selectLevelNum = id;
        xmGameData.selectChapterLevelNum = num;
        Load("Level" + id, 1f);
        return CritterEscape.Player;
    }

    public static T Get<T>(string name) where T : Component
    {
        GameObject go = GameObject.Find(name);
        Assert.True(go != null, "no object " + name);
        return go.GetComponent<T>();
    }

    /// <summary>Taps the named control and steps a frame.</summary>
    public static void Click(string name)
    {
        dfControl control = Get<dfControl>(name);
        Assert.True(control.IsVisible, name + " is hidden");
        control.DoClick();
        Host.Step();
    }

    public static bool Visible(string name)
    {
        GameObject go = GameObject.Find(name);
        return go != null && go.GetComponent<dfControl>().IsVisible;
    }

    public static string Text(string name) { return Get<dfLabel>(name).Text; }

    /// <summary>Holds a key for some seconds of game time.</summary>
    public static void Hold(KeyCode key, float seconds)
    {
        Input.SetKey(key, true);
        Host.Run(seconds);
        Input.SetKey(key, false);
        Host.Step();
    }

    static string Root()
    {
        for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
            if (Directory.Exists(Path.Combine(d.FullName, "Resources", "Texts"))) return d.FullName;
        throw new DirectoryNotFoundException("Resources");
    }
}
