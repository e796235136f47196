// Stand-in for the Unity engine's UI module (UnityEngine.UI): the widgets keep their values so they can be read.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Slider : Behaviour
    {
        float current;

        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;

        // Kept between minValue and maxValue, as Unity's slider does.
        public float value
        {
            get => current;
            set => current = System.Math.Max(minValue, System.Math.Min(maxValue, value));
        }

        // minValue..maxValue seen as 0..1.
        public float normalizedValue
        {
            get => maxValue == minValue ? 0f : (value - minValue) / (maxValue - minValue);
            set => this.value = minValue + value * (maxValue - minValue);
        }
    }

    public class ScrollRect : Behaviour
    {
        float position = 1f;

        public RectTransform content { get; set; }

        // 1 is the top. The content's sizeDelta.y stands for the scrollable height: scrolling down by
        // that fraction raises the content by as much.
        public float verticalNormalizedPosition
        {
            get => position;
            set
            {
                position = value;
                if (content == null) return;
                Vector3 p = content.localPosition;
                content.localPosition = new Vector3(p.x, (1 - value) * content.sizeDelta.y, p.z);
            }
        }
    }
}
