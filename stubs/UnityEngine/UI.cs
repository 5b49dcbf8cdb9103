// Stand-in for the Unity engine's UI (namespace UnityEngine.UI), not Unity's code: graphics keep their
// colour, images their sprites, texts their text; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite, overrideSprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    // The value always lies between minValue and maxValue.
    public class Slider : Behaviour
    {
        public float minValue = 0, maxValue = 1;
        float current;
        public float value { get => current; set => current = Math.Clamp(value, minValue, maxValue); }
    }
}
