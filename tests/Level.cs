using UnityEngine;
using Xunit;

// The stand-in keeps one scene at a time, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene at time zero, as a level would.</summary>
public abstract class Level
{
    protected Level() => Engine.Reset();

    protected static GameObject Body(string name, float x = 0f, float y = 0f, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = new Vector2(x, y);
        o.AddComponent<Rigidbody2D>();
        o.AddComponent<Collider2D>();
        return o;
    }

    protected static Vector2 Velocity(GameObject o) => o.GetComponent<Rigidbody2D>().velocity;

    protected static void Near(Vector2 expected, Vector2 actual)
    {
        Assert.Equal(expected.x, actual.x, 4);
        Assert.Equal(expected.y, actual.y, 4);
    }
}
