/*
 * These tests check the sideways friction that BrakePhysics sets on all four wheels. They cover
 * the handbrake key and buttons, the drift toggle, the slip-driven auto handbrake, low-speed grip,
 * which mode wins when several apply, and the one-frame input delay. Each test starts from City at
 * speed 15, where the wheels read 1 and 0.75.
 */
using Xunit;
using static Game;

public class WheelTests
{
    static void Drive()
    {
        Start("City");
        Run("speed 15", "frames 1");
        AssertWheels(1f, 0.75f);
    }

    [Fact]
    public void HandBrakeByKeyHoldsThenRecovers()
    {
        Drive();
        // Holding Space lowers the asymptote to 0.2. After release it returns to 0.75 within 15
        // frames.
        Run("press Space", "frames 2");
        AssertWheels(1f, 0.2f);
        Run("release Space", "frames 15");
        AssertWheels(1f, 0.75f);
    }

    [Fact]
    public void DriftTogglesOnAndOff()
    {
        Drive();
        Run("press G", "frames 2");
        AssertWheels(0.1f, 1f);
        // A second press of G turns drift back off.
        Run("release G", "press G", "frames 20");
        AssertWheels(1f, 0.75f);
    }

    [Fact]
    public void LongSlipBringsAutoHandBrakeAndRecoverySnapsDownFromAbove()
    {
        Drive();
        // Slip held for 210 frames triggers the auto handbrake (2, 0.2). When the slip ends, the
        // asymptote climbs back from 0.25 to 0.75.
        Run("slip 0.1", "frames 210");
        AssertWheels(2f, 0.2f);
        Run("slip 0", "frames 2");
        AssertWheels(1f, 0.25f);
        Run("frames 13");
        AssertWheels(1f, 0.75f);
    }

    [Fact]
    public void OneFrameOfLessSlipStartsTheCountAgain()
    {
        Drive();
        // One frame without slip resets the count, so 30 more frames are not enough to trigger it.
        Run("slip 0.1", "frames 190", "slip 0", "frames 1", "slip 0.1", "frames 30");
        AssertWheels(1f, 0.75f);
    }

    [Fact]
    public void LowSpeedGripGivesWayToHandBrake()
    {
        Drive();
        Run("speed 5", "frames 1");
        AssertWheels(1.5f, 0.75f);
        Run("press Space", "frames 2");
        AssertWheels(1f, 0.2f);
    }

    [Fact]
    public void BranchOrder_AutoOverHandBrake_DriftKeepsAutoOff_DriftOverGrip()
    {
        Drive();
        // Auto handbrake wins over the held key. With drift on, auto handbrake never starts.
        Run("press Space", "slip 0.1", "frames 210");
        AssertWheels(2f, 0.2f);
        Start("City");
        Run("press G", "slip 0.1", "frames 210");
        AssertWheels(0.1f, 1f);
    }

    [Fact]
    public void InputTakesEffectTheFrameAfter()
    {
        Drive();
        // A key pressed before a frame only shows in the friction on the following frame.
        Run("press Space", "frames 1");
        AssertWheels(1f, 0.75f);
        Run("frames 1");
        AssertWheels(1f, 0.2f);
    }

    [Fact]
    public void ButtonsHandBrakeAndDriftAllFourWheels()
    {
        Drive();
        Run("click HandBrakeTrue", "frames 60");
        AssertWheels(1f, 0.2f);
        Run("click HandBrakeFalse", "frames 15");
        AssertWheels(1f, 0.75f);
        Run("click DriftAktif", "frames 1");
        AssertWheels(0.1f, 1f);
        // The message name here is HandBrakerTrue, as written.
        Run("click DriftAktif", "frames 20", "click HandBrakerTrue", "frames 2");
        AssertWheels(1f, 0.2f);
    }
}
