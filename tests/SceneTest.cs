using System;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: tests run one at a time, each on a fresh world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
        Anti_Hack.clear_hack_data();
        Soomla.Store.StoreInventory.Paid = false;
    }

    /// <summary>An object with these components; inactive ones get their Awake when activated.</summary>
    protected static GameObject Make(string name, params Type[] components)
    {
        var go = new GameObject(name);
        foreach (var type in components) go.AddComponent(type);
        return go;
    }

    protected static T Add<T>(string name, string tag = "Untagged") where T : Component
    {
        var go = new GameObject(name) { tag = tag };
        return go.AddComponent<T>();
    }
}
