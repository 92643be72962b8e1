using System.IO;
using StartApp;
using UnityEngine;
using Xunit;

// The stand-in engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a new engine and a fresh install: no stored prefs, no banner.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        File.Delete(PlayerPrefs.path);
        StartAppWrapper.banners.Clear();
    }
}
