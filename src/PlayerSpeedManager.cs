using System;
using UnityEngine;

public class PlayerSpeedManager : MonoBehaviour
{
    public static int CurrentWorldLevel;
    public static Action<int> OnWorldChange = (level) => { };

    public float Speed;
}
