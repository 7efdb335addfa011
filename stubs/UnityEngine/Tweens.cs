// Stand-in for the third-party tween kit and sprite-animation component the scripts use (small
// working replacements: values move each frame while a tween is enabled and playing), and for the
// camera's RippleEffect image effect (a plain component).
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    /// <summary>Called when the tween reaches its end.</summary>
    public UnityEvent onFinished = new UnityEvent();
    float factor;
    int direction = 1;
    bool playing;

    public void PlayForward() { Play(1); }
    public void PlayReverse() { Play(-1); }

    void Play(int towards)
    {
        direction = towards;
        playing = true;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        factor = direction > 0 ? 0 : 1;
        Sample(factor);
    }

    public void ResetAndPlay()
    {
        direction = 1;
        ResetToBeginning();
        PlayForward();
    }

    void Update()
    {
        if (!playing) return;
        factor += direction * Time.deltaTime / duration;
        bool done = factor >= 1 || factor <= 0;
        if (done) factor = factor >= 1 ? 1 : 0;
        Sample(factor);
        if (!done) return;
        playing = false;
        onFinished.Invoke();
    }

    protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}

public class TweenAlpha : UITweener
{
    public float from = 1, to = 0;

    protected override void Sample(float f)
    {
        float alpha = from + (to - from) * f;
        var graphic = (Graphic)gameObject.Existing(typeof(Graphic));
        var sprite = (SpriteRenderer)gameObject.Existing(typeof(SpriteRenderer));
        if (graphic != null) graphic.color.a = alpha;
        if (sprite != null) sprite.color.a = alpha;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;

    protected override void Sample(float f)
    {
        var graphic = (Graphic)gameObject.Existing(typeof(Graphic));
        var sprite = (SpriteRenderer)gameObject.Existing(typeof(SpriteRenderer));
        if (graphic != null) graphic.color = Color.Lerp(from, to, f);
        if (sprite != null) sprite.color = Color.Lerp(from, to, f);
    }
}

public class SpriteAnimation : MonoBehaviour
{
    public Sprite[] frames = new Sprite[0];
    public float framesPerSecond = 12;
    int index;
    float time;

    public void Play() { enabled = true; }

    public void ResetToBeginning()
    {
        index = 0;
        time = 0;
        Show();
    }

    void Update()
    {
        time += Time.deltaTime;
        if (time < 1 / framesPerSecond || frames.Length == 0) return;
        time = 0;
        index = (index + 1) % frames.Length;
        Show();
    }

    void Show()
    {
        if (frames.Length == 0) return;
        var sprite = (SpriteRenderer)gameObject.Existing(typeof(SpriteRenderer));
        var image = (Image)gameObject.Existing(typeof(Image));
        if (sprite != null) sprite.sprite = frames[index];
        if (image != null) image.sprite = frames[index];
    }
}

/// <summary>
/// No body, so enabling it changes nothing on screen, whereas the real image effect distorts the
/// camera's picture.
/// </summary>
public class RippleEffect : MonoBehaviour { }
