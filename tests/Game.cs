using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Opens the example's scenes and presses their controls, as a player would.
/// </summary>
static class Game
{
    /// <summary>
    /// The scripts that act on their own in Single: off where a test looks at something else.
    /// </summary>
    public static readonly Type[] Calm = { typeof(Soldier_Bot), typeof(Lazer), typeof(Saw) };

    public static void Open(string scene, params Type[] off)
    {
        Scenes.Open(scene);
        foreach (Type type in off)
            foreach (MonoBehaviour b in Object.FindObjectsOfType(type))
                b.enabled = false;
        // The bot's Start would have sheathed its sword.
        if (System.Array.IndexOf(off, typeof(Soldier_Bot)) >= 0)
            GameObject.Find("Hit_Bot").GetComponent<Collider2D>().enabled = false;
    }

    public static void Press(params string[] names)
    {
        foreach (string name in names)
            Assert.True(Scenes.Press(name), name);
    }

    public static T Get<T>(string name = null)
    {
        return Object.FindObjectsOfType(typeof(T)).Cast<T>().FirstOrDefault(c => name == null || (c as Component).name == name);
    }

    public static Soldier Player => Get<Soldier>("Soldier_Player");
    public static Soldier Bot => Get<Soldier>("Soldier_Bot");
}
