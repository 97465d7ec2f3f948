using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example as a user would: its boot, its levels and its commands.</summary>
static class Game
{
    public static void Start(string level)
    {
        Program.Boot();
        if (level != "Menu") {
            Run("click LoadLevel" + level, "frames 60");
        }
    }

    public static void Run(params string[] lines)
    {
        foreach (var line in lines) {
            Program.Command(line);
        }
    }

    public static void AssertWheels(float stiffness, float asymptote)
    {
        foreach (var tag in new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" }) {
            var friction = GameObject.FindGameObjectWithTag(tag).GetComponent<WheelCollider>().sidewaysFriction;
            Assert.Equal(stiffness, friction.stiffness, 3);
            Assert.Equal(asymptote, friction.asymptoteValue, 3);
        }
    }
}
