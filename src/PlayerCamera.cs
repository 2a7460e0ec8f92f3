using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Follows the player at the offset it starts with, and remembers its last moves.
/// </summary>
public class PlayerCamera : MonoBehaviour
{
    const int HISTORY_SIZE = 5;

    Queue<Vector3> history = new Queue<Vector3>();
    Vector3 offset;
    bool isWorking = true;

    void Start()
    {
        offset = transform.position - Singleton<PrefabReferences>.Instance.Player.position;
    }

    void Update()
    {
        if (!isWorking)
        {
            return;
        }

        Vector3 newPosition = Singleton<PrefabReferences>.Instance.Player.position + offset;
        history.Enqueue(newPosition - transform.position);
        if (history.Count > HISTORY_SIZE)
        {
            history.Dequeue();
        }
        transform.position = newPosition;
    }

    public Vector3 GetHistoryAverage()
    {
        Vector3 sum = Vector3.zero;
        foreach (Vector3 move in history)
        {
            sum += move;
        }
        return history.Count > 0 ? sum / history.Count : sum;
    }

    public void StopWorking()
    {
        isWorking = false;
    }
}
