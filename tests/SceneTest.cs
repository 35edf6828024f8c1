using System;
using UnityEngine;
using Xunit;

// The engine's stand-in keeps its scene in static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a clean scene and builds objects as a scene load does.</summary>
public abstract class SceneTest
{
    protected static readonly AnimationCurve Linear = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

    protected SceneTest() { Host.Reset(); }

    /// <summary>Adds T to a new inactive object, lets setup set its fields, then activates it.</summary>
    protected static T Make<T>(Action<T> setup = null, Transform parent = null) where T : MonoBehaviour, new()
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        go.transform.SetParent(parent);
        var component = go.AddComponent<T>();
        setup?.Invoke(component);
        go.SetActive(true);
        return component;
    }

    protected static void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.25f)
            Host.Frame(0.25f);
    }

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }
}
