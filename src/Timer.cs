using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Counts whole seconds down and shows the remaining ones. The action runs once when the time is
/// up, unless RemoveAction or Deactivate came first. Counts in scaled time, so a paused game
/// (Time.timeScale 0) stops it, unless activated in real time.
/// </summary>
public class Timer : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;

    private Action action;
    private bool realtime;
    private bool blocker;
    private int seconds;
    private float remaining;

    public bool Active { get; private set; }

    /// <summary>
    /// Whole seconds gone since the countdown started, counting the ones it started advanced by.
    /// </summary>
    public int Passed => Mathf.FloorToInt(seconds - remaining);

    /// <summary>
    /// Starts counting down from seconds, already advanced by passed, and shows the remaining time.
    /// </summary>
    public void Activate(int seconds, Action onEnd = null, bool realtime = false, int passed = 0)
    {
        Begin(seconds, onEnd, realtime, passed, false);
        ShowRemaining();
    }

    /// <summary>
    /// The blocker: shows text (instead of the count) for its seconds, then runs the action.
    /// </summary>
    public void Activate(int seconds, string text, Action onEnd)
    {
        Begin(seconds, onEnd, false, 0, true);
        this.text.text = text;
    }

    private void Begin(int seconds, Action onEnd, bool realtime, int passed, bool blocker)
    {
        this.seconds = seconds;
        remaining = seconds - passed;
        action = onEnd;
        this.realtime = realtime;
        this.blocker = blocker;
        Active = true;
        gameObject.SetActive(true);
    }

    public void Deactivate()
    {
        Active = false;
        action = null;
    }

    /// <summary>
    /// Keeps the countdown running but nothing happens when it ends.
    /// </summary>
    public void RemoveAction()
    {
        action = null;
    }

    private void Update()
    {
        if (!Active)
        {
            return;
        }

        remaining -= realtime ? Time.unscaledDeltaTime : Time.deltaTime;
        if (remaining <= 0)
        {
            remaining = 0;
            Active = false;
        }

        if (!blocker)
        {
            ShowRemaining();
        }

        if (!Active && action != null)
        {
            Action end = action;
            action = null;
            end();
        }
    }

    private void ShowRemaining()
    {
        text.text = Mathf.CeilToInt(remaining).ToString();
    }
}
