/*
 * Tests the scripts that place, follow or shake objects on each frame: camera and object
 * followers, a moving cube that logs triggers and clicks, and the position and rotation shakers.
 * Each test sets public fields after adding the component, so Awake and Start see those values on
 * the first frame played, then counts frames or jumps to check rates, ranges and which axes move.
 */
using UnityEngine;
using Xunit;

// Scripts that move, follow or shake their objects each frame.
public class MotionTests : EngineTest
{
    [Fact]
    public void CameraFollowsTheTargetsXAndYAndKeepsItsZ()
    {
        GrezzoCameraFollow follow = Add<GrezzoCameraFollow>("Main Camera");
        follow.transform.position = new Vector3(0, 0, -10);
        follow.target = new GameObject("Mago");
        follow.target.transform.position = new Vector3(3, 4, 5);
        Play(1 / 60f);
        // Only x and y are taken from the target: z keeps the camera's -10 rather than the
        // target's 5.
        Assert.Equal(new Vector3(3, 4, -10), follow.transform.position);
    }

    [Fact]
    public void FollowerKeepsItsOffsetFromTheTarget()
    {
        ObjFollowObj follow = Add<ObjFollowObj>("Luce");
        follow.target = new GameObject("Mago");
        follow.target.transform.position = new Vector3(3, 4, 5);
        follow.varX = 1;
        follow.varY = -1;
        follow.varZ = 2;
        Play(1 / 60f);
        // The offset is added per axis: (3 + 1, 4 - 1, 5 + 2) gives (4, 3, 7).
        Assert.Equal(new Vector3(4, 3, 7), follow.transform.position);
    }

    [Fact]
    public void CubeMovesAlongItsOwnXAndLogsEnemiesAndClicks()
    {
        CubeTest cube = Add<CubeTest>("Cubo");
        cube.speed = 2;
        cube.transform.rotation = Quaternion.Euler(0, 0, 90);
        cube.gameObject.AddComponent<SphereCollider>();
        Play(1);
        // A rotation of 90 degrees about z turns the cube's own x axis into world y, so speed 2
        // for one second ends at (0, 2, 0).
        Assert.Equal(0, (cube.transform.position - new Vector3(0, 2, 0)).magnitude, 3);

        SphereCollider enemy = Add<SphereCollider>("Nemico", 5, 5);
        enemy.isTrigger = true;
        enemy.tag = "enemy";
        SphereCollider friend = Add<SphereCollider>("Amico", 5, 5);
        friend.isTrigger = true;
        cube.speed = 0;
        // With the speed at 0, this frame lets the new trigger colliders settle before the frame
        // whose output is captured.
        Play(1 / 60f);
        string log = Logged(() =>
        {
            cube.transform.position = new Vector3(5, 5.5f, 0);
            Play(1 / 60f);
        });
        // Both triggers overlap the cube at (5, 5), yet only one position is logged, so the
        // untagged friend gives no output.
        Assert.Equal("(5.00, 5.00, 0.00)", log.Trim());
        Assert.Equal("On Button clicked", Logged(cube.ClickPulsante).Trim());
    }

    [Fact]
    public void ShakeByPositionAwakeGivesZeroRatesADefault()
    {
        TestShakeObjectbyPosition shake = Add<TestShakeObjectbyPosition>("Foglia");
        shake.shakeRate = 0;
        shake.shakeRateY = 2;
        Play(1 / 60f);
        // A zero rate becomes 0.1; the Y rate of 2 is kept, and the X and Z rates also end up at
        // 0.1.
        Assert.Equal(0.1f, shake.shakeRate);
        Assert.Equal(0.1f, shake.shakeRateX);
        Assert.Equal(2, shake.shakeRateY);
        Assert.Equal(0.1f, shake.shakeRateZ);
    }

    [Fact]
    public void ShakeByPositionRunsATimerPerAxisWithinItsRanges()
    {
        TestShakeObjectbyPosition shake = Add<TestShakeObjectbyPosition>("Foglia");
        shake.transform.position = new Vector3(0, 0, 7);
        shake.onlyX = shake.onlyY = true;
        shake.minPosX = 10;
        shake.maxPosX = 11;
        shake.minPosY = -3;
        shake.maxPosY = -2;
        shake.shakeRateX = 0.5f;
        shake.shakeRateY = 2;
        int xJumps = 0, yJumps = 0;
        Vector3 last = shake.transform.position;
        for (int i = 0; i < 240; i++)
        {
            FrameLoop.Run(1 / 60f);
            Vector3 now = shake.transform.position;
            if (now.x != last.x) xJumps++;
            if (now.y != last.y) yJumps++;
            Assert.InRange(now.x, 10, 11);
            Assert.InRange(now.y, -3, -2);
            Assert.Equal(7, now.z);
            last = now;
        }
        // 240 frames are four seconds, so a 0.5 s X timer gives 8 jumps and a 2 s Y timer gives 2,
        // while z stays at 7; this relies on each new random value differing from the one before.
        Assert.Equal(8, xJumps);
        Assert.Equal(2, yJumps);
    }

    [Fact]
    public void ShakeByPositionWritesLocalOrWorldValues()
    {
        var parent = new GameObject("Ramo");
        parent.transform.position = new Vector3(100, 0, 0);
        TestShakeObjectbyPosition local = Add<TestShakeObjectbyPosition>("Foglia"), world = Add<TestShakeObjectbyPosition>("Foglia");
        foreach (TestShakeObjectbyPosition shake in new[] { local, world })
        {
            shake.transform.SetParent(parent.transform);
            shake.onlyX = true;
        }
        // The parent sits at x = 100; the local shaker writes localPosition into the 0 to 1 range,
        // while the world shaker writes world x into that range, so its local x ends up near -100.
        local.useLocalPosReference = true;
        // Array mode writes world values too when the local reference is off.
        TestShakeObjectbyPosition array = Add<TestShakeObjectbyPosition>("Vento");
        array.useArray = array.onlyX = true;
        Transform target = new GameObject("Foglia").transform;
        target.SetParent(parent.transform);
        target.localPosition = Vector3.zero;
        array.myTargetsToShake = new[] { target };
        Play(0.1f);
        Assert.InRange(local.transform.localPosition.x, 0, 1);
        Assert.InRange(world.transform.position.x, 0, 1);
        // The array target is a child of the parent, yet its world x lands in 0 to 1, because
        // array mode writes world values when the local reference is off.
        Assert.InRange(target.position.x, 0, 1);
    }

    [Fact]
    public void ShakeByPositionArrayModeMovesTheTargetsOnOneTimerAndKeepsTheOtherAxes()
    {
        TestShakeObjectbyPosition shake = Add<TestShakeObjectbyPosition>("Vento", 50, 50);
        shake.useArray = shake.useLocalPosReference = shake.onlyY = true;
        shake.shakeRate = 0.5f;
        shake.shakeRateY = 10;
        Transform a = new GameObject("Foglia").transform, b = new GameObject("Foglia").transform;
        a.localPosition = new Vector3(5, 5, 3);
        shake.myTargetsToShake = new[] { a, b };
        int jumps = 0;
        float last = a.localPosition.y;
        for (int i = 0; i < 120; i++)
        {
            FrameLoop.Run(1 / 60f);
            if (a.localPosition.y != last) jumps++;
            last = a.localPosition.y;
        }
        // All targets share the shaker's 0.5 s timer: 120 frames give 4 jumps, and the Y rate of
        // 10 plays no part in array mode.
        Assert.Equal(4, jumps);
        Assert.Equal(new Vector3(5, a.localPosition.y, 3), a.localPosition);
        Assert.InRange(b.localPosition.y, 0, 1);
        // In array mode, target a keeps its x and z, target b gets a y in 0 to 1, and the shaker
        // itself is not moved.
        Assert.Equal(new Vector3(50, 50, 0), shake.transform.position);
    }

    [Fact]
    public void ShakeByRotationPicksTheAxesByItsFlags()
    {
        TestShakeObjectbyRotation all = Add<TestShakeObjectbyRotation>(), mixed = Add<TestShakeObjectbyRotation>(), yFirst = Add<TestShakeObjectbyRotation>();
        foreach (TestShakeObjectbyRotation shake in new[] { all, mixed, yFirst })
        {
            shake.transform.localRotation = Quaternion.Euler(5, 5, 5);
            shake.minRotX = shake.minRotY = shake.minRotZ = 20;
            shake.maxRotX = shake.maxRotY = shake.maxRotZ = 40;
        }
        // With no flags set, all three axes move; mixed with onlyX and onlyY moves x and y; onlyX
        // and onlyY without mixed moves y alone, so y wins over x.
        mixed.mixed = mixed.onlyX = mixed.onlyY = true;
        yFirst.onlyX = yFirst.onlyY = true;
        Play(1 / 60f);
        Vector3 e = all.transform.localRotation.eulerAngles;
        Assert.All(new[] { e.x, e.y, e.z }, a => Assert.InRange(a, 19.99f, 40.01f));
        e = mixed.transform.localRotation.eulerAngles;
        Assert.InRange(e.x, 19.99f, 40.01f);
        Assert.InRange(e.y, 19.99f, 40.01f);
        Assert.Equal(5, e.z, 3);
        e = yFirst.transform.localRotation.eulerAngles;
        Assert.Equal(5, e.x, 3);
        Assert.InRange(e.y, 19.99f, 40.01f);
        Assert.Equal(5, e.z, 3);

        Quaternion before = all.transform.localRotation;
        Play(0.5f);
        // The first shake comes on the first frame; the rotation then holds for 0.5 s and has
        // changed again by 1.1 s.
        Assert.Equal(before, all.transform.localRotation);
        Play(0.6f);
        Assert.NotEqual(before, all.transform.localRotation);
    }
}
