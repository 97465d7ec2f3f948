/*
 * These tests check the chase camera in City and the Garage's PlayerCamera by booting a level
 * through Game's commands and reading the one Camera's transform. They cover following and easing
 * to the target's heading, zoom and free-orbit clamps, ClampAngle, and the speed-driven field of
 * view, shake and damping. Each test boots afresh, so no state carries over between them.
 */
using UnityEngine;
using Xunit;
using static Game;

public class CameraTests
{
    /// <summary>
    /// Build puts exactly one Camera in each non-menu level, so the first one found is the view.
    /// </summary>
    static Transform View => Object.FindObjectOfType<Camera>().transform;

    static void AssertAt(float x, float y, float z)
    {
        Assert.Equal(x, View.position.x, 2);
        Assert.Equal(y, View.position.y, 2);
        Assert.Equal(z, View.position.z, 2);
    }

    [Fact]
    public void ChaseCameraSitsBehindTargetAndEasesToItsHeading()
    {
        Start("City");
        Run("frames 1");
        // The expected numbers fit a point 6 units back along a 10° pitch, raised by 2: 6·cos10° ≈
        // 5.91, and 6·sin10° ≈ 1.04, plus 2 gives 3.04.
        AssertAt(0f, 3.04f, -5.91f);
        Assert.Equal(10f, View.eulerAngles.x, 2);
        Run("turn 90", "frames 60");
        // After 60 frames the yaw has eased to about 83, not 90, so the turn is not instant.
        Assert.InRange(View.eulerAngles.y, 82.5f, 83.5f);
        Run("frames 600");
        // Once settled, the same offset has turned 90°, putting the camera behind the target on
        // -x.
        AssertAt(-5.91f, 3.04f, 0f);
        Run("turn 0", "frames 60");
        Assert.InRange(View.eulerAngles.y, 6.5f, 7.5f);
    }

    [Fact]
    public void ZoomAndFreeOrbitAreClamped()
    {
        Start("City");
        var orbit = Object.FindObjectOfType<CameraPhysics>();
        // A 0.1 scroll brings the distance to 5.4 in one frame. Further frames stop at the minimum
        // of 5, and a -0.5 scroll stops at the maximum of 20.
        Run("axis Mouse ScrollWheel 0.1", "frames 1");
        Assert.Equal(5.4f, orbit.distance, 3);
        Run("frames 5");
        Assert.Equal(5f, orbit.distance);
        Run("axis Mouse ScrollWheel -0.5", "frames 10");
        Assert.Equal(20f, orbit.distance);
        // Holding V with mouse axes orbits freely, and a large Mouse Y clamps the pitch at 80.
        // Pressing V again brings the pitch back to 10.
        Run("axis Mouse ScrollWheel 0", "press V", "axis Mouse X 1", "axis Mouse Y -1", "frames 10");
        Assert.Equal(50f, View.eulerAngles.y, 2);
        Assert.Equal(34f, View.eulerAngles.x, 2);
        Run("axis Mouse Y -10", "frames 10");
        Assert.Equal(80f, View.eulerAngles.x, 2);
        Run("release V", "press V", "frames 1");
        Assert.Equal(10f, View.eulerAngles.x, 2);
    }

    [Fact]
    public void ClampAngleWrapsOneTurnThenClamps()
    {
        // Both ClampAngle versions must wrap by one turn before clamping: 370 gives 10, -370 gives
        // -10, and 100 is clamped to 80.
        foreach (var clamp in new System.Func<float, float, float, float>[] { CameraPhysics.ClampAngle, PlayerCamera.ClampAngle }) {
            Assert.Equal(10f, clamp(370f, -10f, 80f), 3);
            Assert.Equal(-10f, clamp(-370f, -10f, 80f), 3);
            Assert.Equal(80f, clamp(100f, -10f, 80f), 3);
        }
    }

    [Fact]
    public void PlayerCameraFollowsItsSetTargetWithoutSpeedEffects()
    {
        Start("Garage");
        Run("frames 1");
        AssertAt(0f, 3.04f, -5.91f);
        // In the Garage, speed leaves the field of view at the 50 set in Build. After 60 frames
        // the yaw is near 86, closer to 90 than the chase camera's 83.
        Run("turn 90", "speed 100", "frames 60");
        Assert.InRange(View.eulerAngles.y, 85.5f, 86.5f);
        Assert.Equal(50f, Object.FindObjectOfType<Camera>().fieldOfView);
        Run("axis Mouse ScrollWheel 0.5", "frames 3");
        Assert.Equal(5f, Object.FindObjectOfType<PlayerCamera>().distance);
        var before = View.position;
        // With the target cleared, the camera's x and z no longer follow a turn.
        Object.FindObjectOfType<PlayerCamera>().target = null;
        Run("turn 0", "frames 30");
        Assert.Equal(before.x, View.position.x);
        Assert.Equal(before.z, View.position.z);
    }

    [Fact]
    public void SpeedWidensViewShakesAndSetsDamping()
    {
        Start("City");
        var orbit = Object.FindObjectOfType<CameraPhysics>();
        var camera = Object.FindObjectOfType<Camera>();
        Run("speed 15", "frames 1");
        // At speed 15 the view widens to 53 with no shake and a damping of 3. At 25, the height
        // shakes near 1.6 and the damping is 3.9. At 100 the view tops out at 60, and at 5 the
        // damping drops to 2.5.
        Assert.Equal((53f, 2f, 0f, 3f), (camera.fieldOfView, orbit.targetHeight, orbit.targetRight, orbit.rotationDampening));
        Run("speed 25", "frames 1");
        Assert.Equal(55f, camera.fieldOfView, 3);
        Assert.InRange(orbit.targetHeight, 1.58f, 1.62f);
        Assert.InRange(orbit.targetRight, -0.02f, 0f);
        Assert.Equal(3.9f, orbit.rotationDampening);
        Run("speed 100", "frames 1");
        Assert.Equal(60f, camera.fieldOfView);
        Run("speed 5", "frames 1");
        Assert.Equal((2f, 0f, 2.5f), (orbit.targetHeight, orbit.targetRight, orbit.rotationDampening));
    }
}
