/*
 * Tests ggjRuneButton driving a TestSpinObject through real mouse clicks on 2D colliders. A click
 * on one button starts the spin at that button's speed, and a click on another button stops it.
 * When one button has both flags set, it stops the spin but still writes its new speed.
 */
using UnityEngine;
using Xunit;

public class RuneButtonTests : EngineTest
{
    [Fact]
    public void ClickStartsTheSpinAndASecondButtonStopsIt()
    {
        MainCamera();
        TestSpinObject spin = Add<TestSpinObject>("Pentacolo");
        // The buttons sit at x -2 and x 2, so a click at either point hits only that button's
        // collider.
        ggjRuneButton start = Add<ggjRuneButton>("Fuoco", -2, 0), stop = Add<ggjRuneButton>("Sio", 2, 0);
        start.gameObject.AddComponent<BoxCollider2D>();
        stop.gameObject.AddComponent<BoxCollider2D>();
        start.targetSpinObject = stop.targetSpinObject = spin;
        start.influencePentRotation = true;
        start.newRotSpeed = 90;
        stop.stopTargetSpinObject = true;
        // A short first run lets the components start before any input is fed.
        Play(0.1f);

        MouseAt(-2, 0);
        Input.SetMouseButton(0, true);
        // Holding the button through one frame of 1/60 s delivers the click.
        Play(1 / 60f);
        Input.SetMouseButton(0, false);
        Assert.True(spin.isRotateZ);
        Assert.Equal(90, spin.myRotationZSpeed);
        Play(1);
        // At 90 degrees a second, one second of play turns the object about 90 degrees around z,
        // and the range allows for frame timing.
        Assert.InRange(spin.transform.localRotation.eulerAngles.z, 88, 92);
        Assert.Equal(0, spin.transform.localRotation.eulerAngles.x, 3);

        MouseAt(2, 0);
        Input.SetMouseButton(0, true);
        Play(1 / 60f);
        Assert.False(spin.isRotateZ);
        float z = spin.transform.localRotation.eulerAngles.z;
        Play(1);
        // A stopped object keeps the same angle through another whole second.
        Assert.Equal(z, spin.transform.localRotation.eulerAngles.z);
    }

    [Fact]
    public void BothFlagsLeaveTheNewSpeedButStop()
    {
        MainCamera();
        TestSpinObject spin = Add<TestSpinObject>("Pentacolo");
        spin.isRotateZ = true;
        ggjRuneButton button = Add<ggjRuneButton>("Lambda");
        button.gameObject.AddComponent<BoxCollider2D>();
        button.targetSpinObject = spin;
        button.influencePentRotation = button.stopTargetSpinObject = true;
        button.newRotSpeed = 45;
        Play(0.1f);

        MouseAt(0, 0);
        Input.SetMouseButton(0, true);
        Play(1 / 60f);
        // The stop flag wins even though the new speed of 45 was stored.
        Assert.False(spin.isRotateZ);
        Assert.Equal(45, spin.myRotationZSpeed);
    }
}
