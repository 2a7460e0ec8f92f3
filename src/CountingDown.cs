/*
 * Steps through the objects one per timeSpan of unscaled time, showing only the current one and
 * scaling it along the curve within its step, then hides all of them. Run restarts the sequence
 * from the first object.
 */
using UnityEngine;

public class CountingDown : MonoBehaviour
{
    [SerializeField] GameObject[] objects;
    [SerializeField] AnimationCurve numberScalingCurve;
    [SerializeField] float timeSpan = 1;

    float timer;
    bool isEnabled;

    void Update()
    {
        if (isEnabled)
        {
            // Unscaled time keeps the countdown running even when Time.timeScale is slowed or
            // zero.
            timer += Time.unscaledDeltaTime;
            // With timeSpan 1 and three objects, a timer of 1.5 shows index 1 and evaluates the
            // curve at 0.5.
            int i = (int)((timer / timeSpan) % objects.Length);
            SetActiveObject(i);
            objects[i].transform.localScale = CommonMethods.Vector3FromFloat(numberScalingCurve.Evaluate(timer % timeSpan / timeSpan));

            // Stops and hides everything once the timer passes timeSpan multiplied by the object
            // count.
            if (timer > (timeSpan * objects.Length))
            {
                Reset();
            }
        }
    }

    public void Run()
    {
        Reset();
        isEnabled = true;
    }

    void Reset()
    {
        isEnabled = false;
        timer = 0;
        TurnOffAll();
    }

    void SetActiveObject(int index)
    {
        for (int i = 0; i < objects.Length; i++)
        {
            objects[i].SetActive(i == index);
        }
    }

    void TurnOffAll()
    {
        SetActiveObject(-1);
    }

    public float GetRunTime()
    {
        // This is one step shorter than the full display; with three objects and timeSpan 1 it
        // returns 2 seconds.
        return timeSpan * (objects.Length - 1);
    }

	public float GetOneNumberTimeSpan()
	{
		return timeSpan;
	}
}
