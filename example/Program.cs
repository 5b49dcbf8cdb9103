// Plays the game's scenes on the engine stand-in: loads scene 0, then reads commands from standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    const string Usage = "commands: mouse X Y | press | release | wait S | show";

    static void Main()
    {
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        FrameLoop.Run(1 / 60f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float[] numbers = Array.ConvertAll(words.Length > 1 ? words[1..] : new string[0], w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN);
            string command = words.Length > 0 ? words[0] + "/" + numbers.Length : "";
            if (Array.Exists(numbers, float.IsNaN)) command = "";
            switch (command)
            {
                case "mouse/2": Input.mousePosition = new Vector3(numbers[0], numbers[1], 0); break;
                case "press/0": Input.SetMouseButton(0, true); break;
                case "release/0": Input.SetMouseButton(0, false); break;
                case "wait/1":
                    for (int i = 0; i < Math.Round(numbers[0] * 60); i++) FrameLoop.Run(1 / 60f);
                    break;
                case "show/0": Show(); break;
                default: Console.WriteLine(Usage); break;
            }
        }
    }

    // What the screen would show.
    static void Show()
    {
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
            Console.WriteLine(FormattableString.Invariant($"text {text.name}: \"{text.text}\" alpha {text.color.a:F2}"));
        foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
            Console.WriteLine(FormattableString.Invariant($"time bar {slider.value:F2}"));
        foreach (GemmaScript gem in UnityEngine.Object.FindObjectsOfType<GemmaScript>())
        {
            Vector3 p = Camera.main.WorldToScreenPoint(gem.transform.position);
            Console.WriteLine(FormattableString.Invariant($"gem {gem.mSillabe} at {p.x:F0} {p.y:F0}"));
        }
    }
}
