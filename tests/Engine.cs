using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty engine and plays frames through the stand-in's frame loop.
public abstract class EngineTest
{
    protected EngineTest()
    {
        FrameLoop.Reset();
        ggjRuneManager.CANPLAY = false;
    }

    protected static void Play(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds * 60); i++) FrameLoop.Run(1 / 60f);
    }

    protected static T Add<T>(string name = "GameObject", float x = 0, float y = 0) where T : Component, new()
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, y, 0);
        return g.AddComponent<T>();
    }

    protected static Camera MainCamera()
    {
        Camera camera = Add<Camera>("Main Camera");
        camera.tag = "MainCamera";
        return camera;
    }

    // What the code logs while it runs.
    protected static string Logged(System.Action run)
    {
        var log = new System.IO.StringWriter();
        System.IO.TextWriter console = System.Console.Out;
        System.Console.SetOut(log);
        try { run(); }
        finally { System.Console.SetOut(console); }
        return log.ToString();
    }

    // Moves the pointer to a world point, as seen by the main camera.
    protected static void MouseAt(float x, float y) => Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
}
