// Replacement of the NGUI tween components (UITweener, TweenPosition, TweenScale, TweenRotation):
// small working code written from the game's calls, not taken from the asset. Enabling a tween (or
// adding it) plays it from its start; PlayForward and PlayReverse play on toward `to` or `from`. At
// its end a tween disables itself and calls what AddOnFinished gave it. A ping-pong tween runs for ever.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, PingPong }

    public Style style;
    public float duration = 1, delay;
    float factor, wait;
    int direction = 1;
    bool begun, keepFactor;
    readonly List<Action> finished = new List<Action>();

    public void AddOnFinished(Action callback) => finished.Add(callback);
    public void PlayForward() => Play(1);
    public void PlayReverse() => Play(-1);

    void Play(int towards)
    {
        direction = towards;
        keepFactor = true;
        enabled = true;
        keepFactor = false;
    }

    internal override void OnEnabledChanged()
    {
        if (!enabled) return;
        if (!keepFactor) factor = direction > 0 ? 0 : 1;
        begun = false;
    }

    void Update()
    {
        if (!begun) { begun = true; wait = delay; }
        if (wait > 1e-4f) { wait -= Time.deltaTime; return; }
        factor += direction * Time.deltaTime / Math.Max(duration, 1e-4f);
        if (style == Style.PingPong)
        {
            if (factor > 1) { factor = 2 - factor; direction = -1; }
            if (factor < 0) { factor = -factor; direction = 1; }
            Sample(factor);
            return;
        }
        if (factor < 1 - 1e-4f && factor > 1e-4f) { Sample(factor); return; }
        factor = direction > 0 ? 1 : 0;
        Sample(factor);
        enabled = false;
        foreach (var callback in finished.ToArray()) callback();
    }

    protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) => transform.localPosition = Vector3.Lerp(from, to, f);
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void Sample(float f) => transform.localScale = Vector3.Lerp(from, to, f);
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Sample(float f) => transform.angle = from.z + (to.z - from.z) * f;
}
