// Stand-in for the engine's UI package (UnityEngine.UI) and the SocialPlatforms namespace: only
// what the scripts in src/ use.
namespace UnityEngine.UI
{
    public class Button : Component
    {
    }

    public class Image : Component
    {
        public float fillAmount = 1;
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Text : Component
    {
        public string text = "";
        public Color color;
    }
}

namespace UnityEngine.SocialPlatforms
{
    // Billing.cs has the using; nothing in it is used.
    public interface ISocialPlatform
    {
    }
}
