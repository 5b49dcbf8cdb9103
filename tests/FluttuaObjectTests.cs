using UnityEngine;
using Xunit;

public class FluttuaObjectTests : EngineTest
{
    [Fact]
    public void FloatsBetweenStartPlusMinAndStartPlusMax()
    {
        FluttuaObject f = Add<FluttuaObject>("Nuvola", 3, 0);
        f.isMovingY = true;
        f.yMin = -1;
        f.yMax = 1;
        f.valYspeed = -0.5f;
        var ys = new System.Collections.Generic.List<float>();
        for (int i = 0; i < 12; i++)
        {
            FrameLoop.Run(1 / 60f);
            ys.Add(f.transform.localPosition.y);
        }
        // Start makes the speed positive: up to the max, where the same frame steps back, down to the min.
        Assert.Equal(new float[] { 0.5f, 0.5f, 0, -0.5f, -1, -0.5f, 0, 0.5f, 0.5f, 0, -0.5f, -1 }, ys);
        Assert.Equal(new Vector3(3, -1, 0), f.transform.localPosition);
    }
}
