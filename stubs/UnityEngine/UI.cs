// Stand-in for Unity's UI: Image and Text, with CrossFadeAlpha fading their alpha over time.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        float fadeFrom, fadeTo, fadeTime, fadeDuration;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fadeFrom = color.a;
            fadeTo = alpha;
            fadeTime = 0;
            fadeDuration = duration;
            if (duration <= 0) color.a = alpha;
        }

        void Update()
        {
            if (fadeTime >= fadeDuration) return;
            fadeTime += Time.deltaTime;
            color.a = fadeTime >= fadeDuration ? fadeTo : fadeFrom + (fadeTo - fadeFrom) * fadeTime / fadeDuration;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// Empty here; Unity's resizes the RectTransform to the sprite's pixel size.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}
