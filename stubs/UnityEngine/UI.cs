// Stand-in for Unity's UI package (UnityEngine.UI): an Image and a Text that keep what the game sets.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        float fill = 1;

        public float fillAmount
        {
            get { return fill; }
            set { fill = System.Math.Clamp(value, 0f, 1f); }
        }
    }

    public class Text : Component
    {
        public string text;
    }
}
