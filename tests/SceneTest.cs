/*
 * Base class for the scene tests. Tests run one at a time because each one redirects the console
 * and resets static input, saved data and analytics.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the start's scene afresh for each test and keeps what it prints.
public abstract class SceneTest : IDisposable
{
    readonly StringWriter output = new StringWriter();

    protected SceneTest()
    {
        Console.SetOut(output);
        PlayerPrefs.DeleteAll();
        TalkingDataGA.events.Clear();
        Input.touchCount = 0;
        Input.deviceOrientation = DeviceOrientation.Unknown;
        Input.acceleration = Vector3.zero;
        Scene.Build();
    }

    public void Dispose() => Host.Quit();

    /// <summary>
    /// The text is a regular expression, matched against everything printed since the test began.
    /// </summary>
    protected int Printed(string text) => Regex.Matches(output.ToString(), text).Count;

    protected static PointerEventData Pointer(float x, float y) => new PointerEventData { position = new Vector2(x, y) };
}
