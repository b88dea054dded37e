using System;
using Xunit;

// The engine stand-in holds one open scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Steps the open scene through the start program, as lines typed on its input would.
static class Play
{
    // Opens the scene with no key held over from an earlier test.
    public static void Open(string scene)
    {
        UnityEngine.Engine.Step(new string[0]);
        Game.Open(scene);
    }

    public static void Frames(int count, string line = "")
    {
        for (int i = 0; i < count; i++)
            Game.Frame(line);
    }

    // The lowest and highest value seen over the frames.
    public static (float low, float high) Span(int count, Func<float> value, string line = "")
    {
        float low = float.MaxValue, high = float.MinValue;
        for (int i = 0; i < count; i++)
        {
            Game.Frame(line);
            low = Math.Min(low, value());
            high = Math.Max(high, value());
        }
        return (low, high);
    }
}
