using System;
using System.Collections.Generic;
using UnityEngine;

public class WeatherManager : MonoBehaviour
{
    [Serializable]
    public class WorldWeather : WorldDependent
    {
    }

    [SerializeField] List<WorldWeather> worldWeathers;

    public int GetWorldDependentAmount()
    {
        return worldWeathers.Count;
    }
}
