using System;
using UnityEngine;

/// <summary>
/// Runs a phase from 0 to 1 over duration seconds of unscaled time, so it is not slowed by the
/// time scale.
/// </summary>
public class BaseAnimation : MonoBehaviour
{
    [SerializeField] float duration = 1;

    public Action OnAnimationStart = () => { };
    public Action OnAnimationEnd = () => { };

    float phase;
    bool isRunning;

    void Awake()
    {
        Init();
    }

    protected virtual void Init()
    {
    }

    public void StartAnimation()
    {
        OnAnimationStart();
        phase = 0;
        isRunning = true;
    }

    void Update()
    {
        if (!isRunning)
        {
            return;
        }

        phase = Mathf.Min(1, phase + Time.unscaledDeltaTime / duration);
        Calculate(phase);

        if (phase >= 1)
        {
            isRunning = false;
            OnAnimationEnd();
        }
    }

    protected virtual void Calculate(float phase)
    {
    }
}
