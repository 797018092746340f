using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The engine is static: each test starts from a fresh scene, with time running, no saved prefs, and its own log.
/// </summary>
public abstract class SceneTest
{
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        SceneManager.LoadScene(0);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Console.SetOut(log);
    }

    /// <summary>
    /// A level past its first frame, with the intro's Play pressed.
    /// </summary>
    protected static Level Started()
    {
        Level level = Level.Build();
        Engine.Step(0.02f);
        level.ui.ResumeGame();
        return level;
    }

    protected static Collider Tagged(string tag)
    {
        GameObject g = new GameObject(tag);
        g.tag = tag;
        return g.AddComponent<CapsuleCollider>();
    }

    protected static string TextOf(GameObject g)
    {
        return g.GetComponent<Text>().text;
    }
}
