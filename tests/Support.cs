using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new engine and from the game's statics as a new run has them, then loads
/// the example's scenes.
/// </summary>
public abstract class SceneTest
{
    /// <summary>The game's static fields as they were before the first test ran.</summary>
    static readonly Dictionary<FieldInfo, object> initial = typeof(Audio).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .ToDictionary(f => f, f => f.GetValue(null));

    protected SceneTest()
    {
        Host.Reset();
        foreach (KeyValuePair<FieldInfo, object> field in initial)
            field.Key.SetValue(null, field.Value);
        AdNetwork.shown.Clear();
        Scenes.Register();
    }

    protected static void Load(int buildIndex) => Host.LoadScene(buildIndex);

    /// <summary>The object of that name in the loaded scenes, active or not.</summary>
    protected static GameObject Find(string name) => Host.Objects.First(g => g.name == name);

    protected static T Find<T>() => Host.Objects.Select(g => g.GetComponent<T>()).First(c => c != null);

    protected static bool Shown(string name) => Find(name).activeInHierarchy;

    /// <summary>Switched on, whether or not its panel is shown.</summary>
    protected static bool On(string name) => Find(name).activeSelf;

    /// <summary>The clips played on the GameManager's AudioSources, by name.</summary>
    protected static string[] Played() => Find("GameManager").GetComponents<AudioSource>().SelectMany(s => s.played).Select(c => c.name).ToArray();

    protected static void Touch(GameObject what, string message, GameObject by) => what.SendMessage(message, by.GetComponent<Collider2D>());
}
