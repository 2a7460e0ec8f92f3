/*
 * Drives the camera during a crash sequence. When the animation starts, OnStart picks a target
 * point and moves the render-texture camera there. It also records the PlayerCamera history
 * average, offset and rotation, then stops PlayerCamera. On each phase, Calculate sets the time
 * scale from a curve and blends the camera from its start offset toward the target. It adds
 * accumulated drift from the recorded history, clamps the height, and turns the camera toward the
 * target rotation and the player.
 */
using UnityEngine;

public class CrashAnimation : BaseAnimation
{
	[SerializeField] Transform[] availableTargetPoints;
	[SerializeField] AnimationCurve timeScale;
    [SerializeField] AnimationCurve offsetVector;
    [SerializeField] AnimationCurve cameraLastMoveImpactMoment;
    [SerializeField] AnimationCurve cameraLastMoveImpactTotal;
    [SerializeField] AnimationCurve endRotation;
    [SerializeField] AnimationCurve playerForwardRotation;

    [SerializeField] Transform renderTextureCamera;

    Vector3 cameraMovingHistoryAvg;
    Vector3 targetOffset;
    Vector3 startOffset;
    Vector3 lastMoveImpactSum;
    Quaternion startRotation;
    Quaternion targetRotation;
    PlayerCamera playerCamera;
    Transform player;
    Transform target; 
    float targetYPosition;

	/// <summary>
	/// OnStart is attached to the base class's start event here, so each time the animation starts
	/// the target and start state are captured again.
	/// </summary>
	protected override void Init()
	{
        OnAnimationStart += OnStart;
        playerCamera = GetComponent<PlayerCamera>();
        player = Singleton<PrefabReferences>.Instance.Player;
    }
    
    void OnStart()
    {
        target = GetTargetPoint();
        targetYPosition = target.position.y;
        renderTextureCamera.position = target.position;
        renderTextureCamera.rotation = target.rotation;
        cameraMovingHistoryAvg = playerCamera.GetHistoryAverage();
        startOffset = transform.position - player.position;
        startRotation = transform.rotation;
        lastMoveImpactSum = Vector3.zero;
        playerCamera.StopWorking();
    }

    /// <summary>
    /// Starts at a random point and casts down from height 500 over 1000 units on the Buildings
    /// layer, skipping points with a building hit and wrapping around the array. After Length−1
    /// rejections the next point is accepted regardless. With four points starting at index 2, it
    /// tries 2, 3 and 0, then takes 1 unconditionally.
    /// </summary>
    Transform GetTargetPoint()
    {
        Transform result = null;
        RaycastHit hit = new RaycastHit();
        int i = 1;
        int j = Random.Range(0, availableTargetPoints.Length);
        while (result == null)
        {
            result = availableTargetPoints[j % availableTargetPoints.Length];
            Ray ray = new Ray(result.position.ChangeY(500), Vector3.down);
            if (Physics.Raycast(ray, out hit, 1000, LayerMask.GetMask("Buildings")) && i < availableTargetPoints.Length)
            {
                result = null;
            }
            i++;
            j++;
        }
        return result;
    }

	protected override void Calculate(float phase)
    {
        if (player == null)
        {
            return;
        }

        CommonMethods.SetTimeScaleSmoothed(timeScale.Evaluate(phase));

        float lastMoveImpactMoment = cameraLastMoveImpactMoment.Evaluate(phase);

        Vector3 naturalCameraPosition = transform.position + cameraMovingHistoryAvg;
        // The recorded camera velocity average is added on every call, weighted by the
        // impact-moment curve, so drift builds up over the animation.
        lastMoveImpactSum += cameraMovingHistoryAvg * lastMoveImpactMoment;
        Vector3 animationCameraPosition = player.position +
            Vector3.Lerp(startOffset, target.position - player.position, offsetVector.Evaluate(phase)) +
            lastMoveImpactSum * cameraLastMoveImpactTotal.Evaluate(phase);
        // Keeps the camera no lower than the chosen target point and no higher than 100.
        animationCameraPosition.y = Mathf.Clamp(animationCameraPosition.y, targetYPosition, 100);

        // The impact-moment curve blends between the scripted position and the camera's natural
        // continuation from its recorded movement.
        transform.position = Vector3.Lerp(animationCameraPosition, naturalCameraPosition, lastMoveImpactMoment);
        Quaternion lookRotation = Quaternion.LookRotation(player.position - transform.position);
        Quaternion rotation = Quaternion.Lerp(transform.rotation, target.rotation, endRotation.Evaluate(phase));
        Quaternion result = Quaternion.Lerp(rotation, lookRotation, playerForwardRotation.Evaluate(phase));
        // The playerForwardRotation weight is applied here and again above, so the turn toward the
        // player strengthens faster than the curve value alone.
        transform.rotation = Quaternion.Lerp(transform.rotation, result, playerForwardRotation.Evaluate(phase));
    }
}
