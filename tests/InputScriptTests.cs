using UnityEngine;
using Xunit;
using zalnonex.Selrelia;

// Scripts driven by mouse, buttons and axes.
public class InputScriptTests : EngineTest
{
    /// <summary>
    /// Three separate frames are needed so that the press, the move and the release each fall in
    /// their own frame.
    /// </summary>
    static void Swipe(float dx, float dy)
    {
        MouseAt(0, 0);
        Input.SetMouseButton(0, true);
        Play(1 / 60f);
        MouseAt(dx, dy);
        Play(1 / 60f);
        Input.SetMouseButton(0, false);
        Play(1 / 60f);
    }

    [Theory]
    [InlineData(0, 2, "up swipe")]
    [InlineData(0, -2, "down swipe")]
    [InlineData(-2, 0.5f, "left swipe")]
    [InlineData(2, -0.5f, "right swipe")]
    public void SwipeLogsItsDirection(float dx, float dy, string expected)
    {
        MainCamera();
        zalnonexSwipeTest swipe = Add<zalnonexSwipeTest>("Runa");
        swipe.gameObject.AddComponent<BoxCollider2D>();
        Play(0.1f);
        Assert.Equal(expected, Logged(() => Swipe(dx, dy)).Trim());
        // The collider ends up 1 by 1 after the swipe.
        Assert.Equal(Vector2.one, swipe.myColInteragible.size);
    }

    [Fact]
    public void SwipeDragFollowsTheMouseAfterTwoSidewaysSwipes()
    {
        MainCamera();
        zalnonexSwipeDragTest box = Add<zalnonexSwipeDragTest>("Scatola");
        box.gameObject.AddComponent<BoxCollider2D>();
        Play(0.1f);
        Swipe(2, 0);
        Swipe(0, 2);
        // A right swipe and then an up swipe leave boxLife at 1; one more left swipe brings it to
        // 0, and only then does the box follow a held pointer.
        Assert.Equal(1, box.boxLife);
        Swipe(-2, 0);
        Assert.Equal(0, box.boxLife);
        MouseAt(0, 0);
        Input.SetMouseButton(0, true);
        Play(1 / 60f);
        MouseAt(3, 1);
        Play(1 / 60f);
        Assert.Equal(0, (box.transform.position - new Vector3(3, 1, 0)).magnitude, 3);
    }

    [Fact]
    public void PlayerIsPushedWhileHorizontalIsHeldAndJumpsOnRelease()
    {
        ggjPlayerMovement player = Add<ggjPlayerMovement>("Mago");
        Rigidbody2D body = player.gameObject.AddComponent<Rigidbody2D>();
        Input.SetAxis("Horizontal", 0.5f);
        Play(1);
        // Setting the axis alone does nothing; the push starts only while the Horizontal button is
        // held, and the x velocity then equals the axis value, 0.5.
        Assert.Equal(0, body.velocity.x);
        Input.SetButton("Horizontal", true);
        Play(1);
        Assert.Equal(0.5f, body.velocity.x, 3);
        Assert.True(player.transform.position.x > 0);
        Input.SetButton("Horizontal", false);
        Input.SetButton("Jump", true);
        Play(1);
        // Holding Jump does not lift the player; the jump comes on release, and the velocity of 10
        // is still there one frame later.
        Assert.Equal(0, body.velocity.y);
        Input.SetButton("Jump", false);
        Play(1 / 60f);
        Assert.Equal(10, body.velocity.y, 3);
        Play(1 / 60f);
        Assert.Equal(10, body.velocity.y, 3);
    }
}
