// Stand-in for NGUI 2's UITweener: after delay, tweens over duration on the stand-in clock, then
// disables itself and sends callWhenFinished to eventReceiver; enabling it again replays it.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool started;
    float startTime, lastUpdate;

    // The engine has no OnEnable: an Update that did not run in the previous frame means the tween
    // was disabled (or its object inactive) in between, and it starts again from the beginning.
    void Update()
    {
        if (started && PlayerLoop.Time - PlayerLoop.DeltaTime > lastUpdate + 0.0001f)
            started = false;
        lastUpdate = PlayerLoop.Time;
        if (!started)
        {
            started = true;
            startTime = PlayerLoop.Time + delay;
        }
        if (PlayerLoop.Time < startTime)
            return;
        float factor = duration > 0f ? (PlayerLoop.Time - startTime) / duration : 1f;
        if (factor < 1f)
        {
            Sample(factor);
            return;
        }
        Sample(1f);
        started = false;
        enabled = false;
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this);
    }

    // Sets the tweened value at factor (0 = from, 1 = to).
    protected abstract void Sample(float factor);
}
