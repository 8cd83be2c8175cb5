using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game keeps static state (singletons, static events): one test at a time, each on a new scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
    protected GameScene scene = new GameScene();

    protected List<AudioClip> Played => scene.sound.audioSource.played;

    public void Dispose() => Application.Quit();

    protected static void Near(float x, float y, Vector3 actual)
    {
        Assert.Equal(x, actual.x, 3);
        Assert.Equal(y, actual.y, 3);
    }
}
